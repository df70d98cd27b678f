/*
 * Exercises Class_Main, Class_PolicyHolder and Class_Control's lookups directly against stored
 * data: inserting, reading back, renumbering and deleting people, the export queries, list numbers
 * and the policyholder row. Each people test starts from TestData.Clear and stores its rows
 * through TestData.Store, then reads them back through the class under test.
 */
using System.Data;
using System.Linq;
using Xunit;

namespace Bime.Tests
{
    public class RecordsTests
    {
        private readonly Class_Main main = new Class_Main();

        [Fact]
        public void A_stored_head_reads_back_and_its_number_is_not_taken_twice()
        {
            TestData.Clear();
            Class_Main.MainFeilds head = TestData.Person("001234567900", "001234567900", "01", "0012345679");
            head.PersonnelCode = "1001";
            // A slashed birth date is accepted and read back as eight digits, 13600101.
            head.BirthDat = "1360/01/01";
            int errors = 0;
            string desc = "";
            // errors and desc are passed by ref so that Insert can count a failure and describe
            // it.
            Assert.True(main.Insert(head, ref errors, ref desc));

            Class_Main.MainFeilds read = new Class_Main.MainFeilds();
            main.GetOnce("1001", read);
            Assert.Equal("001234567900", read.RadifBimehShodeh_Num);
            Assert.Equal("13600101", read.BirthDat);
            Assert.Equal("0012345679", read.Meli_Cod);
            Assert.Equal(2, read.Marital_Cod);
            Assert.Equal(TestData.Iban, read.IBAN_NUM);

            // Inserting the same head again fails, raising errors from 0 to 1 and setting the
            // duplicate message.
            Assert.False(main.Insert(head, ref errors, ref desc));
            Assert.Equal("اطلاعات وارد شده تکراری می باشند", desc);
            Assert.Equal(1, errors);
        }

        [Fact]
        public void A_new_national_code_renumbers_the_head_and_its_family()
        {
            TestData.Clear();
            TestData.Store(TestData.Person("001234567900", "001234567900", "01", "0012345679"),
                TestData.Person("001234567901", "001234567900", "02", "0023456787"),
                TestData.Person("001234567902", "001234567900", "03", "0034567895"));

            // Two steps: the head is rewritten, found by its old national code, and then the
            // dependants are moved from the old national code to the new one.
            main.UpdateMainWithNational(TestData.Person("123456789100", "123456789100", "01", "1234567891"), "0012345679");
            main.UpdateSubMainRadif_mtn("0012345679", "1234567891");

            DataTable family = main.GetAll_SubMain("123456789100");
            // Dependants keep their own suffix, so 001234567901 becomes 123456789101, and the
            // PersonelCode column follows the new number.
            Assert.Equal(new[] { "123456789101", "123456789102" }, family.Rows.Cast<DataRow>().Select(r => r["RadifBimehShodeh"].ToString()));
            Assert.Equal(new[] { "123456789101", "123456789102" }, family.Rows.Cast<DataRow>().Select(r => r["PersonelCode"].ToString()));
            Assert.Null(main.GetParent("001234567900"));
        }

        [Fact]
        public void Deleting_a_head_deletes_its_dependants_and_deleting_all_family_keeps_the_heads()
        {
            TestData.Clear();
            TestData.Store(TestData.Person("001234567900", "001234567900", "01", "0012345679"),
                TestData.Person("001234567901", "001234567900", "02", "0023456787"),
                TestData.Person("123456789100", "123456789100", "01", "1234567891"),
                TestData.Person("123456789101", "123456789100", "03", "0034567895"));

            // Deleting the first head also removes its spouse and leaves the other family
            // untouched.
            main.Delete("001234567900");
            Assert.Equal(new[] { "123456789100", "123456789101" }, main.GetAll().Rows.Cast<DataRow>().Select(r => r["RadifBimehShodeh"].ToString()));

            // DeleteAllFamily then clears every dependant but leaves the heads.
            main.DeleteAllFamily();
            Assert.Equal(new[] { "123456789100" }, main.GetAll().Rows.Cast<DataRow>().Select(r => r["RadifBimehShodeh"].ToString()));
        }

        [Fact]
        public void Export_queries_keep_the_import_column_order_and_group_orphans_by_their_own_number()
        {
            TestData.Clear();
            TestData.Store(TestData.Person("001234567900", "001234567900", "01", "0012345679"),
                TestData.Person("001234567901", "001234567900", "02", "0023456787"),
                TestData.Person("555555555501", "", "03", "0034567895"));
            // The third person is a dependant with no head at all; its head number is set to NULL
            // by SQL instead of being left empty.
            TestData.Sql("update Main set RadifBimehShodehAsli = NULL where RadifBimehShodeh = '555555555501'");

            DataTable heads = (DataTable)main.GetAllMain();
            // Nineteen columns in the order of the head sheets the import tests build, and only
            // heads among the rows.
            Assert.Equal("PersonelCode Name Family FatherName DateOfBirth ShomareShenasnameh CodeMelli EmploymentDate CodeJensiat MaritalStatus KindCode FirstInsuranceId ShomareDaftarcheBim BANK_ID ACCOUNT_CODE TEL_NUM MOBILE_NUM IBAN_NUM ExpDate",
                string.Join(" ", heads.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
            Assert.Equal(1, heads.Rows.Count);

            DataTable dependants = (DataTable)main.GetAllSubMain();
            // Thirteen columns, matching the dependant sheets of the import tests.
            Assert.Equal("RadifBimeShodeAsli CodeNesbat Name Family FatherName DateOfBirth ShomareShenasnameh CodeMelli SubordinateCode MaritalStatus FirstInsuranceId ShomareDaftarcheBim ExpDate",
                string.Join(" ", dependants.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
            // The orphan's first column shows its own number, 555555555501, because it has no head
            // to group under, while the spouse shows its head's number.
            Assert.Equal(new[] { "001234567900", "555555555501" }, dependants.Rows.Cast<DataRow>().Select(r => r[0].ToString()));
        }

        [Fact]
        public void List_numbers_start_at_one_and_count_their_people()
        {
            TestData.Clear();
            // With no people stored, the last list number is 1, not 0.
            Assert.Equal(1, main.GetLastList());

            Class_Main.MainFeilds first = TestData.Person("001234567900", "001234567900", "01", "0012345679");
            Class_Main.MainFeilds second = TestData.Person("123456789100", "123456789100", "01", "1234567891");
            Class_Main.MainFeilds third = TestData.Person("002345678700", "002345678700", "01", "0023456787");
            first.List_No = 3;
            second.List_No = 3;
            third.List_No = 2;
            TestData.Store(first, second, third);

            // The last list is the highest List_No stored, which is 3, not the list written last.
            Assert.Equal(3, main.GetLastList());
            Assert.Equal(2, main.CountPersonByList(3));
            // A list with no people counts 0.
            Assert.Equal(0, main.CountPersonByList(9));
        }

        [Fact]
        public void The_policyholder_is_written_and_read_back()
        {
            Class_PolicyHolder holder = new Class_PolicyHolder();
            Class_PolicyHolder.PolicyFeilds policy = new Class_PolicyHolder.PolicyFeilds();
            policy.ProvinceCod = 21;
            policy.CityCod = 5;
            policy.ContractNum = "1398/210/12/77";
            policy.Name = "شرکت آزمون";
            policy.InfoStat = "1";
            policy.ErrorCount = 2;
            policy.EditDat = 14000101;
            policy.ListType = 2;
            policy.BranchName = "شعبه مرکزی";
            policy.BranchTell = "02188888888";
            policy.ContractStartDate = "14000101";
            policy.ContractEndDate = "14001229";
            policy.ContractFax = "02188888889";
            policy.SurgeryGeneralCost = "1000";
            policy.SurgeryExpertCost = "2000";
            policy.SezarianCost = "3000";
            policy.FranshizPercent = "10%";
            // Update writes the main fields, UpdateList the last list number and UpdateGreenCard
            // the costs and franchise percent; all three show up in the single read below.
            holder.Update(policy);
            holder.UpdateList("4");
            holder.UpdateGreenCard(policy);

            Class_PolicyHolder.PolicyFeilds read = new Class_PolicyHolder.PolicyFeilds();
            holder.GetOnce(read);
            Assert.Equal(new object[] { 21, 5, "1398/210/12/77", "شرکت آزمون", "1", 2, 14000101, 2, 4 },
                new object[] { read.ProvinceCod, read.CityCod, read.ContractNum, read.Name, read.InfoStat, read.ErrorCount, read.EditDat, read.ListType, read.LastListNo });
            // The franchise percent is stored without its percent sign, so 10% becomes 10.
            Assert.Equal("10", TestData.Sql("select Franshiz_Percent from PolicyHolder"));

            holder.UpdateAfterImport(policy);
            holder.GetOnce(read);
            // UpdateAfterImport sets InfoStat back to 0.
            Assert.Equal("0", read.InfoStat);

            // A PolicyFeilds with nothing set makes Update throw instead of storing it.
            Assert.ThrowsAny<System.Exception>(() => holder.Update(new Class_PolicyHolder.PolicyFeilds()));
        }

        [Fact]
        public void A_stored_national_code_is_free_for_its_own_person_only()
        {
            TestData.Clear();
            Class_Main.MainFeilds head = TestData.Person("001234567900", "001234567900", "01", "0012345679");
            head.PersonnelCode = "1001";
            TestData.Store(head);
            Class_Control control = new Class_Control();
            string taken = new Class_Errors().Select("0008");

            // A national code is free only for the personnel code that already holds it; any other
            // personnel code gets the taken message, from both variants of the check.
            Assert.Equal("", control.CntrlCodeMelli("0012345679", "1001"));
            Assert.Equal(taken, control.CntrlCodeMelli("0012345679", "2002"));
            Assert.Equal("", control.CntrlCodeMelli_mtn("0012345679", "1001"));
            Assert.Equal(taken, control.CntrlCodeMelli_mtn("0012345679", "2002"));
            // A national code nobody holds is free.
            Assert.Equal("", control.CntrlCodeMelli("1234567891", "2002"));

            Assert.False(control.Exist_PersonleCod("1001"));
            Assert.True(control.CheckExist_PersonleCod("1001", "001234567900"));
            Assert.False(control.CheckExist_PersonleCod("1001", "123456789100"));
            // Exist_RadifBimeAsli is true only for a head number that is stored.
            Assert.True(control.Exist_RadifBimeAsli("001234567900"));
            Assert.False(control.Exist_RadifBimeAsli("123456789100"));
        }
    }
}
