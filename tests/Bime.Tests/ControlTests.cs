/*
 * Checks Class_Control's field validators on literal inputs, comparing each result with the text
 * Class_Errors.Select returns for a code; an empty string means the value passed. xUnit builds a
 * new class instance for each test, so both fields are fresh every time.
 */
using Xunit;

namespace Bime.Tests
{
    public class ControlTests
    {
        private readonly Class_Control control = new Class_Control();
        private readonly Class_Errors errors = new Class_Errors();

        [Fact]
        public void National_code_takes_only_ten_digits_with_the_right_check_digit()
        {
            // Under the usual mod-11 national-code rule, the first nine digits weighted 10 down to
            // 2 give 8+14+18+20+20+18+14 = 112, and 112 mod 11 is 2. So the check digit is 11 - 2
            // = 9, which is why the code ending in 9 passes and the one ending in 8 fails.
            Assert.True(control.is_valid_melli_cod("0012345679"));
            Assert.False(control.is_valid_melli_cod("0012345678"));
            // A code of one repeated digit is refused even though the sum rule alone would accept
            // it: 5 × 54 = 270, 270 mod 11 is 6, and 11 - 6 is 5.
            Assert.False(control.is_valid_melli_cod("5555555555"));
            // Nine digits, and a letter in place of a digit, must both return false rather than
            // throw.
            Assert.False(control.is_valid_melli_cod("001234567"));
            Assert.False(control.is_valid_melli_cod("00123456a9"));
            // Ties the two helpers together: whatever check digit Get_National_CodeDigit appends
            // to a nine-digit prefix must satisfy is_valid_melli_cod.
            Assert.True(control.is_valid_melli_cod(new Helper().Get_National_CodeDigit("990000001")));
        }

        [Fact]
        public void Dates_after_today_bad_months_and_30_Esfand_of_a_common_year_fail()
        {
            // Dates are eight digits, year then month then day; the year 1500 lies after today and
            // must give that error rather than a day or month one.
            Assert.Equal(errors.Select("1004"), control.CntrlDate("15000101"));
            // 1399 is a leap year in the Persian calendar, so its 30 Esfand (month 12, day 30)
            // passes. 1400 is a common year, so the same day fails.
            Assert.Equal("", control.CntrlDate("13991230"));
            Assert.Equal(errors.Select("1002"), control.CntrlDate("14001230"));
            // Day 32 and month 13 are caught as separate errors.
            Assert.Equal(errors.Select("1000"), control.CntrlDate("13990132"));
            Assert.Equal(errors.Select("1003"), control.CntrlDate("13991301"));
            // A date written with slashes fails the format check before any range check runs.
            Assert.Equal(errors.Select("001"), control.CntrlDate("1399/01/01"));
        }

        [Fact]
        public void Iban_needs_a_valid_check_and_a_value()
        {
            Assert.Equal("", control.Cntrl_Iban(TestData.Iban));
            Assert.Equal(errors.Select("1011"), control.Cntrl_Iban("IR280170000000100324200001"));
            Assert.Equal(errors.Select("1012"), control.Cntrl_Iban(""));
            Assert.Equal(errors.Select("1011"), control.Cntrl_Iban("0"));
            // Guards the assertions above: if these messages were empty, an accepted IBAN and a
            // rejected one would give the same result.
            Assert.NotEqual("", errors.Select("1011"));
            Assert.NotEqual("", errors.Select("1012"));
        }

        [Fact]
        public void Mobile_numbers_have_eleven_digits_from_09_and_a_known_operator()
        {
            // A number passes only with eleven digits starting 09. The 0920 and 0942 prefixes are
            // refused even though their length and leading digits are right.
            Assert.Equal("", control.CntrlMobileNum("09121234567"));
            Assert.Equal(errors.Select("10011"), control.CntrlMobileNum("0912123456"));
            Assert.Equal(errors.Select("10011"), control.CntrlMobileNum("08121234567"));
            Assert.Equal(errors.Select("10011"), control.CntrlMobileNum("09201234567"));
            Assert.Equal(errors.Select("10011"), control.CntrlMobileNum("09421234567"));
        }

        [Fact]
        public void Contract_number_has_four_parts_a_year_and_a_branch()
        {
            // The four slash-separated parts are checked in turn. 1379 is refused as a year while
            // 1395 passes, a two-digit second part is refused, and a three-part number fails the
            // format check, whose message continues past the compared prefix.
            Assert.Equal("", control.CheckContractNumber("1395/123/45/6"));
            Assert.Equal("سال شماره قرارداد را صحیح وارد کنید", control.CheckContractNumber("1379/123/45/6"));
            Assert.Equal("شماره قرارداد صحیح را وارد کنید", control.CheckContractNumber("1395/12/45/6"));
            Assert.StartsWith("فرمت شماره قرارداد مشکل دارد", control.CheckContractNumber("1395/123/45"));
        }

        [Fact]
        public void A_head_needs_an_employment_date_except_in_list_types_1_to_3()
        {
            // As used throughout these tests, TestData.Person takes the person's insured number,
            // the head's number, a relation code (01 for a head) and the national code; a head's
            // first two values are equal.
            Class_Main.MainFeilds head = TestData.Person("001234567900", "001234567900", "01", "0012345679");
            Assert.Equal("", control.MainControl(head, 0));
            head.EmplDat = "";
            // The one error found comes back after a newline. List types 1 and 3 leave the
            // employment date unchecked.
            Assert.Equal("\n" + errors.Select("001"), control.MainControl(head, 0));
            Assert.Equal("", control.MainControl(head, 1));
            Assert.Equal("", control.MainControl(head, 3));
        }

        [Fact]
        public void Non_digit_personnel_code_account_phone_and_iban_are_reported_not_thrown()
        {
            Class_Main.MainFeilds head = TestData.Person("001234567900", "001234567900", "01", "0012345679");
            // Each of these fields has a letter or a dash where only digits belong. MainControl
            // must collect all four messages in one string instead of stopping or throwing at the
            // first.
            head.PersonnelCode = "12a4";
            head.Bank_Type_ID = 1;
            head.Bank_Account_Number = "123456789012a";
            head.Tell_Number = "021-88888888";
            head.IBAN_NUM = "IR27017000000010032420000A";
            string found = control.MainControl(head, 0);
            Assert.Contains(errors.Select("005"), found);
            // The account message is obtained by calling CntrlACCOUNT_CODE with an empty number
            // and bank type 1, so this check relies on that call giving the same text as for the
            // bad number set above.
            Assert.Contains(control.CntrlACCOUNT_CODE("", 1), found);
            Assert.Contains(errors.Select("10010"), found);
            Assert.Contains(errors.Select("1011"), found);
        }

        [Fact]
        public void Names_take_Persian_letters_only()
        {
            // A space between Persian words is allowed. An empty name has its own error, and Latin
            // letters in a family name fail.
            Assert.Equal("", control.CntrlNam("علی اکبر"));
            Assert.Equal(errors.Select("0002"), control.CntrlNam(""));
            Assert.Equal(errors.Select("000301"), control.CntrlFamily("Ali"));
        }
    }
}
