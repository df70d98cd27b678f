// Stand-in for the FarsiMessageBox library, which is not served here: a small right-to-left modal
// message box whose buttons carry the captions the caller gives.
using System.Drawing;
using System.Windows.Forms;

namespace FarsiMessageBox
{
    public static class MsgBox
    {
        /// <summary>
        /// Shows text with one button per place that buttons has (OK; Yes, No; Yes, No, Cancel),
        /// captioned button1, button2 and button3, and returns the result of the one pressed.
        /// </summary>
        public static DialogResult ShowMessage(int owner, string text, string caption, string button1, string button2, string button3,
            MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options)
        {
            DialogResult[] results;
            if (buttons == MessageBoxButtons.YesNoCancel)
                results = new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
            else if (buttons == MessageBoxButtons.YesNo)
                results = new[] { DialogResult.Yes, DialogResult.No };
            else
                results = new[] { DialogResult.OK };
            string[] captions = { button1, button2, button3 };

            using (Form dialog = new Form())
            {
                dialog.Text = caption;
                dialog.RightToLeft = RightToLeft.Yes;
                dialog.RightToLeftLayout = true;
                dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                dialog.MinimizeBox = false;
                dialog.MaximizeBox = false;
                dialog.ShowInTaskbar = false;
                dialog.StartPosition = FormStartPosition.CenterScreen;

                Label label = new Label();
                label.Text = text;
                label.Location = new Point(12, 12);
                label.Size = label.GetPreferredSize(new Size(420, 0));
                dialog.Controls.Add(label);

                FlowLayoutPanel panel = new FlowLayoutPanel();
                panel.Dock = DockStyle.Bottom;
                panel.Height = 40;
                for (int i = 0; i < results.Length; i++)
                {
                    Button button = new Button();
                    button.Text = captions[i];
                    button.DialogResult = results[i];
                    button.AutoSize = true;
                    panel.Controls.Add(button);
                }
                dialog.Controls.Add(panel);
                dialog.ClientSize = new Size(444, label.Bottom + 12 + panel.Height);

                int place = defaultButton == MessageBoxDefaultButton.Button3 ? 2 : defaultButton == MessageBoxDefaultButton.Button2 ? 1 : 0;
                dialog.ActiveControl = panel.Controls[System.Math.Min(place, results.Length - 1)];
                return dialog.ShowDialog();
            }
        }
    }
}
