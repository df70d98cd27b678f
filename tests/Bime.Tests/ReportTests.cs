/*
 * Checks that CheckSubMain rejects a family with one bad dependant and marks each dependant's
 * RecordStatus, and that CheckFamily then shows a report listing only the bad one. The report form
 * is answered through TestData.Answer, whose callback reads the rows bound to its ReportViewer
 * before returning OK.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using Xunit;

namespace Bime.Tests
{
    public class ReportTests
    {
        [Fact]
        public void Checking_dependants_logs_the_bad_one_and_the_report_shows_it()
        {
            TestData.Clear();
            // 0034567890 fails its check digit: weighted 10 down to 2, the nine digits sum to 182,
            // and 182 mod 11 is 6, so a valid code ends in 11 - 6 = 5, as 0034567895 does
            // elsewhere.
            TestData.Store(TestData.Person("001234567900", "001234567900", "01", "0012345679"),
                TestData.Person("001234567901", "001234567900", "02", "0023456787"),
                TestData.Person("001234567902", "001234567900", "03", "0034567890"));
            Assert.False(new Class_Control().CheckSubMain("001234567900"));

            List<string> shown = new List<string>();
            using (frmSMain2 form = new frmSMain2())
            {
                TestData.Answer(() => form.CheckFamily(), report =>
                {
                    ReportViewer viewer = report.Controls.OfType<ReportViewer>().Single();
                    // The first data source's Value is cast to BindingSource, and each item is a
                    // DataRowView of the error rows.
                    foreach (DataRowView row in (BindingSource)viewer.LocalReport.DataSources[0].Value)
                        shown.Add(row["ErrCode"] + " " + row["RadifBimehShodeh"]);
                    return DialogResult.OK;
                });
            }

            Assert.Equal(new[] { "1006 001234567902" }, shown);
            Class_Main main = new Class_Main();
            // RecordStatus is 2 for the rejected dependant and 1 for the accepted spouse.
            Assert.Equal("2", main.GetParent("001234567902").Rows[0]["RecordStatus"]);
            Assert.Equal("1", main.GetParent("001234567901").Rows[0]["RecordStatus"]);
        }
    }
}
