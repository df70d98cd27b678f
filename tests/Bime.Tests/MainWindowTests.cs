/*
 * Opens the main form over two heads and one dependant and checks what it shows: the grid's rows,
 * the status strip texts, and how Enter moves the current cell. The helper returns a shown form,
 * which each test disposes through using.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Garvilin;
using Xunit;

namespace Bime.Tests
{
    public class MainWindowTests
    {
        private static frmSMain2 OpenOnTwoHeadsAndADependant()
        {
            TestData.Clear();
            TestData.Store(TestData.Person("001234567900", "001234567900", "01", "0012345679"),
                TestData.Person("123456789100", "123456789100", "01", "1234567891"),
                TestData.Person("001234567901", "001234567900", "02", "0023456787"));
            frmSMain2 form = new frmSMain2();
            // Show creates the window; a grid only builds its rows from a data source once its
            // window exists, so the counts below depend on this call.
            form.Show();
            return form;
        }

        [Fact]
        public void Start_lists_the_insured_and_shows_the_counts()
        {
            using (frmSMain2 form = OpenOnTwoHeadsAndADependant())
            {
                Assert.Equal(3, form.Controls.OfType<DataGridViewEx>().Single().Rows.Count);
                string status = string.Join(" ", form.Controls.OfType<StatusStrip>().Single().Items.Cast<ToolStripItem>().Select(i => i.Text));
                // This test writes no policyholder, so the company name and contract number come
                // from whatever policyholder the data already holds.
                Assert.Contains("شرکت نمونه", status);
                Assert.Contains("1395/123/45/6", status);
                // The total of 3 splits into two heads, whose insured number equals their head
                // number, and one dependant.
                Assert.Contains("تعداد کل: 3", status);
                Assert.Contains("اصلی: 2", status);
                Assert.Contains("تحت تکفل: 1", status);
            }
        }

        [Fact]
        public void Enter_moves_to_the_next_cell_and_from_the_last_to_the_next_row()
        {
            using (frmSMain2 form = OpenOnTwoHeadsAndADependant())
            {
                DataGridViewEx grid = form.Controls.OfType<DataGridViewEx>().Single();
                // Enter on the first cell moves one column right in the same row.
                grid.CurrentCell = grid[0, 0];
                PressEnter(grid);
                Assert.Equal(new[] { 1, 0 }, new[] { grid.CurrentCell.ColumnIndex, grid.CurrentCell.RowIndex });

                // From the last column, Enter wraps to the first column of the next row.
                grid.CurrentCell = grid[grid.Columns.Count - 1, 0];
                PressEnter(grid);
                Assert.Equal(new[] { 0, 1 }, new[] { grid.CurrentCell.ColumnIndex, grid.CurrentCell.RowIndex });
            }
        }

        /// <summary>
        /// Enter reaches the grid as a dialog key, as it does from a cell being edited.
        /// </summary>
        private static void PressEnter(DataGridViewEx grid)
        {
            // ProcessDialogKey is protected, so it is reached by reflection. Its bool result says
            // whether the grid handled the key, and the assert requires that it did.
            MethodInfo processDialogKey = typeof(DataGridViewEx).GetMethod("ProcessDialogKey", BindingFlags.Instance | BindingFlags.NonPublic);
            Assert.True((bool)processDialogKey.Invoke(grid, new object[] { Keys.Return }));
        }
    }
}
