/*
 * Makes Return advance one cell to the right instead of down, and opens cells for editing as soon
 * as they are entered. At the end of a row, Return wraps to the first column of the next row.
 */
using System.Windows.Forms;
namespace Garvilin
{
    public class DataGridViewEx : DataGridView
    {
        public DataGridViewEx()
            : base()
        {
            this.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
        }
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Return)
            {
                this.MoveToNextCell();
                // Returning true marks Return as handled, so the base grid does not process it as
                // well.
                return true;
            }
            else
                return base.ProcessDialogKey(keyData);
        }
        public void MoveToNextCell()
        {
            if (this.CurrentCell == null)
                return;
            int colInd = this.CurrentCell.ColumnIndex;
            int rowInd = this.CurrentCell.RowIndex;
                // The last cell of the last row gets no wrap and stays where it is.
                if (colInd == this.Columns.Count - 1 && rowInd != this.Rows.Count - 1)
                {
                    // Home moves to the first column of the current row, and Down then drops to
                    // the next row, which together give the wrap.
                    base.ProcessDataGridViewKey(new KeyEventArgs(Keys.Home));
                    base.ProcessDataGridViewKey(new KeyEventArgs(Keys.Down));
                }
                else
                    this.CurrentCell = this[System.Math.Min(colInd + 1, this.Columns.Count - 1), rowInd];
        }
    }
}
