/*
 * Drives the main form's import commands end to end. Each test empties the data, builds or copies
 * a source file, runs the import through Run and then reads the stored rows back through
 * Class_Main. Run opens a fresh frmSMain2 and lets TestData.Answer answer every dialog the import
 * opens, recording each dialog's text in messages in the order shown. Sheet writes a one-table
 * DataSet to the temp folder with Helper.exportToExcel. Error files go to the desktop under a
 * date-stamped name, so tests that read one delete it first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Bime.Tests
{
    public class ImportTests
    {
        private readonly Class_Main main = new Class_Main();
        private readonly List<string> messages = new List<string>();

        private void Run(Action<frmSMain2> menuItem, DialogResult firstRowAnswer = DialogResult.OK)
        {
            using (frmSMain2 form = new frmSMain2())
            {
                TestData.Answer(() => menuItem(form), dialog =>
                {
                    // A FormTrustInformation is recorded by its title; any other dialog is
                    // recorded by the text TestData.Text extracts from it.
                    messages.Add(dialog is FormTrustInformation ? dialog.Text : TestData.Text(dialog));
                    // Only the first-row prompt titled توجه gets firstRowAnswer, so a test can
                    // steer that one prompt while every other dialog is simply acknowledged with
                    // OK.
                    return dialog.Text == "توجه" ? firstRowAnswer : DialogResult.OK;
                });
            }
        }

        private static string Sheet(string name, string[] header, params string[][] rows)
        {
            // Headers are only numbered, so the import is expected to read cells by position; each
            // row is a string array in column order.
            DataTable sheet = new DataTable("sheet1");
            foreach (string column in header)
                sheet.Columns.Add(column);
            foreach (string[] row in rows)
                sheet.Rows.Add(row);
            DataSet ds = new DataSet();
            ds.Tables.Add(sheet);
            string path = Path.Combine(Path.GetTempPath(), name);
            new Helper().exportToExcel(ds, path);
            return path;
        }

        [Fact]
        public void An_older_data_file_renumbers_heads_links_dependants_and_reports_bad_rows()
        {
            TestData.Clear();
            // Old data in the live database: heads with personnel codes 11 and 22, a spouse with
            // gender 2, and a dependant whose head, 9900, is never stored.
            Class_Main.MainFeilds first = TestData.Person("1100", "1100", "01", "0012345679");
            Class_Main.MainFeilds second = TestData.Person("2200", "2200", "01", "1234567891");
            Class_Main.MainFeilds spouse = TestData.Person("1101", "1100", "02", "0023456787");
            Class_Main.MainFeilds orphan = TestData.Person("9901", "9900", "03", "0034567895");
            first.PersonnelCode = "11";
            second.PersonnelCode = "22";
            spouse.CodeJensiat_FK = "2";
            TestData.Store(first, second, spouse, orphan);
            // The second head keeps blank bank, marital, first-insurance, mobile and IBAN fields,
            // so the test can show how blanks import.
            TestData.Sql("update Main set BANK_ID = '', MaritalStatus = '', FirstInsuranceId = '', MOBILE_NUM = '', IBAN_NUM = '' where RadifBimehShodeh = '2200'");
            // The spouse's head number gets surrounding spaces; the import must still trim it to
            // 1100 and link the spouse.
            TestData.Sql("update Main set RadifBimehShodehAsli = ' 1100 ' where RadifBimehShodeh = '1101'");
            Class_PolicyHolder.PolicyFeilds policy = new Class_PolicyHolder.PolicyFeilds();
            policy.Name = "شرکت قدیم";
            policy.ContractNum = "1390/100/1/1";
            new Class_PolicyHolder().UpdateAfterImport(policy);
            string oldFile = Path.Combine(Path.GetTempPath(), "old.mdb");
            // The copy is taken after the rows and policyholder above were written, and Clear then
            // empties the live data, so everything asserted later has to come back through the
            // import.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "darman8.mdb"), oldFile, true);
            TestData.Clear();
            // Rejected rows are written to this desktop file, named with today's date with slashes
            // turned to underscores. Deleting it first means its contents below come from this
            // run.
            string errorFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "Access_Error_" + DateTime.Now.ToShortDateString().Replace("/", "_") + ".xls");
            File.Delete(errorFile);

            Run(form => form.ImportAccessFile(oldFile));

            // Heads are renumbered from their national code plus 00 (0012345679 → 001234567900).
            // The spouse, linked through the trimmed 1100, gets the head's number plus 01.
            Assert.Equal(new[] { "001234567901" }, main.GetAll_SubMain("001234567900").Rows.Cast<DataRow>().Select(r => r["RadifBimehShodeh"].ToString()));
            Class_Main.MainFeilds withoutBank = new Class_Main.MainFeilds();
            // Personnel code 22 finds the second head, numbered 123456789100 from national code
            // 1234567891. Its blank fields come back as empty strings and zero codes.
            main.GetOnce("22", withoutBank);
            Assert.Equal(new object[] { "123456789100", "", "", 0, 0 },
                new object[] { withoutBank.RadifBimehShodeh_Num, withoutBank.Mob_Number, withoutBank.IBAN_NUM, withoutBank.Marital_Cod, withoutBank.Insrnc_IdFk });
            // Three of the four people count; the dependant of the missing head 9900 is left out
            // and appears in the error file.
            Assert.Equal("3", new Class_PolicyHolder().CountAll());
            Assert.StartsWith("تعداد1رديف", frmSMain2.LastAlertMSG);
            // The count of bad rows is the only dialog, because importing a data file asks no
            // first-row question.
            Assert.Equal(new[] { frmSMain2.LastAlertMSG }, messages);
            Assert.Contains("9901", File.ReadAllText(errorFile));
            Class_PolicyHolder.PolicyFeilds ours = new Class_PolicyHolder.PolicyFeilds();
            new Class_PolicyHolder().GetOnce(ours);
            Assert.Equal("شرکت قدیم", ours.Name);
        }

        [Fact]
        public void Main_insured_come_from_an_xlsx_sheet()
        {
            TestData.Clear();

            Run(form => form.ImportExcelFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fixtures", "heads.xlsx"), false));

            Assert.Equal(new[] { "تعداد 2 ردیف انتقال یافت" }, messages);
            Class_Main.MainFeilds head = new Class_Main.MainFeilds();
            main.GetOnce("1001", head);
            // Head 1001's number is its national code 0023456787 plus 00. The IBAN keeps its
            // digits without the two-letter country prefix.
            Assert.Equal("002345678700", head.RadifBimehShodeh_Num);
            Assert.Equal("13600101", head.BirthDat);
            Assert.Equal("270170000000100324200001", head.IBAN_NUM);
            Assert.NotNull(main.GetParent("1002"));
        }

        [Fact]
        public void Main_insured_come_from_an_xml_spreadsheet_such_as_a_fixed_error_file()
        {
            TestData.Clear();
            string[] header = Enumerable.Range(1, 19).Select(i => "ستون " + i).ToArray();
            // Row one is written the way a hand-fixed file may come back: Persian digits in the
            // personnel code, an Arabic yeh in the first name and a slashed birth date.
            string path = Sheet("Main_Error_fixed.xls", header,
                new[] { "۱۰۰۱", "علي", "رضایی", "حسن", "1360/01/01", "123", "0023456787", "13900101", "1", "2", "01", "1", "456", "0", "", "", "09121234567", TestData.Iban, "" },
                new[] { "1002", "مریم", "احمدی", "رضا", "13650202", "456", "0034567895", "13920101", "2", "1", "01", "1", "789", "0", "", "", "09351234567", TestData.Iban, "" });

            Run(form => form.ImportExcelFile(path, false));

            Assert.Equal(new[] { "تعداد 2 ردیف انتقال یافت" }, messages);
            Class_Main.MainFeilds head = new Class_Main.MainFeilds();
            // Looking the row up by 1001 in Latin digits only works if the import converted the
            // Persian digits; the name and date asserts check the other two normalisations.
            main.GetOnce("1001", head);
            Assert.Equal("002345678700", head.RadifBimehShodeh_Num);
            Assert.Equal("علی", head.FName);
            Assert.Equal("13600101", head.BirthDat);
        }

        [Fact]
        public void Blank_extra_columns_are_dropped_and_a_row_with_a_bad_bank_type_is_reported()
        {
            TestData.Clear();
            // Twenty-one columns, with columns 14 and 15 blank in every row. They must be dropped
            // so that bank type, account, phone, mobile, IBAN and expiry date fall into the places
            // of a nineteen-column sheet.
            string[] header = Enumerable.Range(1, 21).Select(i => "ستون " + i).ToArray();
            string path = Sheet("extra_columns.xls", header,
                new[] { "1001", "علی", "رضایی", "حسن", "13600101", "123", "0023456787", "13900101", "1", "2", "01", "1", "456", "", "", "0", "0123456789012", "02188888888", "09121234567", TestData.Iban, "14001229" },
                new[] { "1002", "مریم", "احمدی", "رضا", "13650202", "456", "0034567895", "13920101", "2", "1", "01", "1", "789", "", "", "ملی", "", "", "09351234567", "", "" });

            Run(form => form.ImportExcelFile(path, false));

            // Three dialogs appear: the count of bad rows, one whose text is not checked, and the
            // number transferred. The row whose bank type is the word ملی instead of a number is
            // reported and not stored.
            Assert.Equal(3, messages.Count);
            Assert.StartsWith("تعداد1رديف", messages[0]);
            Assert.Equal("تعداد 1 ردیف انتقال یافت", messages[2]);
            Class_Main.MainFeilds head = new Class_Main.MainFeilds();
            main.GetOnce("1001", head);
            // Leading zeros survive, because account and phone stay text, and the value from the
            // last column lands in ExpDate.
            Assert.Equal(new[] { "0123456789012", "02188888888", "14001229" }, new[] { head.Bank_Account_Number, head.Tell_Number, head.ExpDate });
            Assert.Null(main.GetParent("1002"));
        }

        [Fact]
        public void A_bad_first_row_is_shown_first_and_the_guide_stops_the_import()
        {
            TestData.Clear();
            string[] header = Enumerable.Range(1, 19).Select(i => "ستون " + i).ToArray();
            // The only row has an empty father name, so the first-row check reports it before
            // anything is stored.
            string path = Sheet("first_row.xls", header,
                new[] { "1001", "علی", "رضایی", "", "13600101", "123", "0023456787", "13900101", "1", "2", "01", "1", "456", "0", "", "", "09121234567", TestData.Iban, "" });

            // Answering Yes to the first-row prompt opens the Excel guide, and the import then
            // transfers nothing.
            Run(form => form.ImportExcelFile(path, false), DialogResult.Yes);

            Assert.Equal(3, messages.Count);
            Assert.StartsWith("کاربر گرامی\nسطر اول فایل بررسی شد", messages[0]);
            Assert.Contains(new Class_Errors().Select("009"), messages[0]);
            Assert.Equal("راهنمای تهیه فایل اکسل", messages[1]);
            Assert.Equal("تعداد 0 ردیف انتقال یافت", messages[2]);
        }

        [Fact]
        public void Dependants_are_numbered_after_their_head()
        {
            TestData.Clear();
            TestData.Store(TestData.Person("001234567900", "001234567900", "01", "0012345679"));
            // Thirteen columns, the dependant layout, with the head's number first and the
            // relation as a word second.
            string[] header = Enumerable.Range(1, 13).Select(i => "ستون " + i).ToArray();
            string path = Sheet("family.xls", header,
                new[] { "001234567900", "همسر", "زهرا", "رضایی", "محمد", "13620303", "555", "0045678901", "تحت تکفل", "متاهل", "تامین اجتماعی", "456", "" },
                new[] { "001234567900", "پسر", "رضا", "رضایی", "علی", "13900404", "666", "0056789017", "تحت تکفل", "مجرد", "تامین اجتماعی", "456", "" });

            // The true flag selects the dependant import, where false was used for heads.
            Run(form => form.ImportExcelFile(path, true));

            Assert.Equal(new[] { "تعداد 2 ردیف انتقال یافت" }, messages);
            DataTable family = main.GetAll_SubMain("001234567900");
            // Dependants take the head's number plus 01, 02 in file order. The sheet gives no
            // gender, yet the spouse comes out 2 and the son 1, with relation codes 02 and 03
            // taken from the words همسر and پسر.
            Assert.Equal(new[] { "001234567901 02 2", "001234567902 03 1" },
                family.Rows.Cast<DataRow>().Select(r => r["RadifBimehShodeh"] + " " + r["CodeNesbat"] + " " + r["CodeJensiat"]));
        }

        [Fact]
        public void A_dependant_finds_its_head_by_national_code_and_a_row_with_a_bad_cell_is_reported()
        {
            TestData.Clear();
            TestData.Store(TestData.Person("001010567000", "001010567000", "01", "0010105670"));
            // The family error file's name also carries the contract number 1395/123/45/6, with
            // slashes turned to underscores; this test does not write that policyholder.
            string errorFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "Family_Error_1395_123_45_6_" + DateTime.Now.ToShortDateString().Replace("/", "_") + ".xls");
            File.Delete(errorFile);
            string[] header = Enumerable.Range(1, 13).Select(i => "ستون " + i).ToArray();
            // The first row names its head by the ten-digit national code instead of the
            // twelve-digit number and must still be linked. The second row leaves the marital
            // status blank and is rejected.
            string path = Sheet("family_bad_cell.xls", header,
                new[] { "0010105670", "همسر", "زهرا", "رضایی", "محمد", "13620303", "555", "0045678901", "تحت تکفل", "متاهل", "تامین اجتماعی", "456", "" },
                new[] { "001010567000", "پسر", "رضا", "رضایی", "علی", "13900404", "666", "0056789017", "تحت تکفل", "", "تامین اجتماعی", "456", "" });

            Run(form => form.ImportExcelFile(path, true));

            Assert.Equal(3, messages.Count);
            Assert.StartsWith("تعداد1رديف", messages[0]);
            Assert.Equal("تعداد 1 ردیف انتقال یافت", messages[2]);
            // Only the spouse is stored, numbered 01 under the head. The rejected son is found in
            // the error file by his national code.
            Assert.Equal(new[] { "001010567001" }, main.GetAll_SubMain("001010567000").Rows.Cast<DataRow>().Select(r => r["RadifBimehShodeh"].ToString()));
            Assert.Contains("0056789017", File.ReadAllText(errorFile));
        }
    }
}
