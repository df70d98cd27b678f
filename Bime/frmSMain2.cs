/*
 * The main window of the insured list, with a read-only grid of insured people and a status bar.
 * The status bar shows the policy holder, the counts of principal and dependent members, and the
 * last alert. Each menu command picks a file or starts a check, hands the work to Class_Import or
 * Class_Control, and then calls RefreshList, so the window shows the database again from scratch.
 * RefreshList also runs once when the form loads. The form keeps no data between calls, because
 * every step creates fresh helper objects.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Bime
{
    /// <summary>
    /// پنجره اصلی: فهرست بیمه شدگان، وضعیت بیمه گذار و انتقال اطلاعات
    /// </summary>
    public class frmSMain2 : Form
    {
        /// <summary>
        /// آخرین پیام هشدار انتقال اطلاعات، که در نوار وضعیت نمایش داده می شود
        /// </summary>
        public static string LastAlertMSG = "";

        /// <summary>
        /// The DataSource of this read-only grid is replaced with a new table on every RefreshList.
        /// </summary>
        private Garvilin.DataGridViewEx dgvMain;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnuImportAccess;
        private System.Windows.Forms.ToolStripMenuItem mnuImportExcelMain;
        private System.Windows.Forms.ToolStripMenuItem mnuImportExcelFamily;
        private System.Windows.Forms.ToolStripMenuItem mnuCheckFamily;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lblPolicy;
        private System.Windows.Forms.ToolStripStatusLabel lblCount;
        /// <summary>
        /// The label takes LastAlertMSG only when RefreshList runs, so a message set later appears
        /// after the next refresh.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel lblAlert;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public frmSMain2()
        {
            InitializeComponent();
        }

        private void frmSMain2_Load(object sender, EventArgs e)
        {
            RefreshList();
        }

        //نمایش بیمه شدگان و وضعیت
        private void RefreshList()
        {
            // GetOnce fills the empty fields object that is passed to it, and the holder's name
            // and contract number are then read from that object. The three counts are separate
            // calls, each queried anew.
            Class_Main myMain = new Class_Main();
            this.dgvMain.DataSource = myMain.GetAll();
            Class_PolicyHolder myPolicy = new Class_PolicyHolder();
            Class_PolicyHolder.PolicyFeilds myFeilds = new Class_PolicyHolder.PolicyFeilds();
            myPolicy.GetOnce(myFeilds);
            this.lblPolicy.Text = "بیمه گذار: " + myFeilds.Name + "   شماره قرارداد: " + myFeilds.ContractNum;
            this.lblCount.Text = "تعداد کل: " + myPolicy.CountAll() + "   اصلی: " + myPolicy.CountAsli() + "   تحت تکفل: " + myPolicy.CountFamily();
            this.lblAlert.Text = LastAlertMSG;
        }

        /// <summary>
        /// Returns the chosen path, or null when the dialog is cancelled. The menu handlers then do
        /// nothing.
        /// </summary>
        private string ChooseFile(string filter)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = filter;
            return dlg.ShowDialog() == DialogResult.OK ? dlg.FileName : null;
        }

        private void mnuImportAccess_Click(object sender, EventArgs e)
        {
            string path = ChooseFile("فایل نسخه قبلی (*.mdb)|*.mdb");
            if (path != null)
                ImportAccessFile(path);
        }

        private void mnuImportExcelMain_Click(object sender, EventArgs e)
        {
            // Both Excel imports use the same filter. Only the flag passed to ImportExcelFile
            // tells principal members apart from dependents.
            string path = ChooseFile("فایل اکسل (*.xls;*.xlsx)|*.xls;*.xlsx");
            if (path != null)
                ImportExcelFile(path, false);
        }

        private void mnuImportExcelFamily_Click(object sender, EventArgs e)
        {
            string path = ChooseFile("فایل اکسل (*.xls;*.xlsx)|*.xls;*.xlsx");
            if (path != null)
                ImportExcelFile(path, true);
        }

        private void mnuCheckFamily_Click(object sender, EventArgs e)
        {
            CheckFamily();
        }

        //انتقال اطلاعات از فایل نسخه قبلی
        internal void ImportAccessFile(string path)
        {
            Class_Import myImport = new Class_Import("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + path);
            Class_PolicyHolder.PolicyFeilds policy = myImport.GetFilePolicy();
            // A file without policy holder data stops here with a warning, before the policy
            // holder is updated or any row is imported.
            if (policy == null)
            {
                FarsiMessageBox.MsgBox.ShowMessage(0, "اطلاعات بیمه گذار در فایل انتخاب شده یافت نشد", "هشدار", "پیام بسته شود", "", "",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            // The policy holder is updated from the file first. The file's ListType is then passed
            // on to the row import.
            new Class_PolicyHolder().UpdateAfterImport(policy);
            myImport.Import_AccessFile(policy.ListType);
            RefreshList();
        }

        //انتقال افراد اصلی یا تحت تکفل از فایل اکسل
        internal void ImportExcelFile(string path, bool family)
        {
            // HDR=NO makes the driver read the first sheet row as data rather than as column
            // names. IMEX=1 makes it read columns of mixed types as text.
            string excelConnStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + path + ";Extended Properties=\"Excel 8.0;HDR=NO;IMEX=1\"";
            Class_PolicyHolder.PolicyFeilds policy = new Class_PolicyHolder.PolicyFeilds();
            new Class_PolicyHolder().GetOnce(policy);
            string listNo = new Class_Main().GetLastList().ToString();
            // The import call fills count by reference, and the message shows it: 25 copied rows
            // give "تعداد 25 ردیف انتقال یافت". The policy holder's ListType is used only by the
            // principal import.
            int count = 0;
            Class_Import myImport = new Class_Import();
            if (family)
                myImport.Import_ExcelFileChild(excelConnStr, ref count, path, listNo);
            else
                myImport.Import_ExcelFile(excelConnStr, ref count, policy.ListType, path, listNo);
            FarsiMessageBox.MsgBox.ShowMessage(0, "تعداد " + count + " ردیف انتقال یافت", "پیام", "پیام بسته شود", "", "",
                MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            RefreshList();
        }

        //کنترل افراد تحت تکفل و نمایش گزارش اشکالات
        internal void CheckFamily()
        {
            Class_Control myControl = new Class_Control();
            // The error log is cleared first, so the report shows only what this run finds. Each
            // principal row is then checked by its RadifBimehShodeh value, and the modal report is
            // shown before the list refreshes.
            myControl.ClearLogError();
            DataTable dt = new Class_Main().GetAll_Main();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                myControl.CheckSubMain(dt.Rows[i]["RadifBimehShodeh"].ToString());
            }
            ReportErrorForm frm = new ReportErrorForm();
            frm.ShowDialog();
            RefreshList();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgvMain = new Garvilin.DataGridViewEx();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnuImportAccess = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImportExcelMain = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImportExcelFamily = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCheckFamily = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lblPolicy = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblAlert = new System.Windows.Forms.ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvMain
            // 
            this.dgvMain.AllowUserToAddRows = false;
            this.dgvMain.AllowUserToDeleteRows = false;
            this.dgvMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvMain.Name = "dgvMain";
            this.dgvMain.ReadOnly = true;
            this.dgvMain.TabIndex = 0;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuImportAccess,
            this.mnuImportExcelMain,
            this.mnuImportExcelFamily,
            this.mnuCheckFamily});
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.TabIndex = 1;
            // 
            // mnuImportAccess
            // 
            this.mnuImportAccess.Name = "mnuImportAccess";
            this.mnuImportAccess.Text = "انتقال از فایل نسخه قبلی";
            this.mnuImportAccess.Click += new System.EventHandler(this.mnuImportAccess_Click);
            // 
            // mnuImportExcelMain
            // 
            this.mnuImportExcelMain.Name = "mnuImportExcelMain";
            this.mnuImportExcelMain.Text = "انتقال افراد اصلی از اکسل";
            this.mnuImportExcelMain.Click += new System.EventHandler(this.mnuImportExcelMain_Click);
            // 
            // mnuImportExcelFamily
            // 
            this.mnuImportExcelFamily.Name = "mnuImportExcelFamily";
            this.mnuImportExcelFamily.Text = "انتقال افراد تحت تکفل از اکسل";
            this.mnuImportExcelFamily.Click += new System.EventHandler(this.mnuImportExcelFamily_Click);
            // 
            // mnuCheckFamily
            // 
            this.mnuCheckFamily.Name = "mnuCheckFamily";
            this.mnuCheckFamily.Text = "کنترل افراد تحت تکفل";
            this.mnuCheckFamily.Click += new System.EventHandler(this.mnuCheckFamily_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblPolicy,
            this.lblCount,
            this.lblAlert});
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.TabIndex = 2;
            // 
            // lblPolicy
            // 
            this.lblPolicy.Name = "lblPolicy";
            // 
            // lblCount
            // 
            this.lblCount.Name = "lblCount";
            // 
            // lblAlert
            // 
            this.lblAlert.Name = "lblAlert";
            // 
            // frmSMain2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 600);
            this.Controls.Add(this.dgvMain);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmSMain2";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.RightToLeftLayout = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "لیست بیمه شدگان";
            this.Load += new System.EventHandler(this.frmSMain2_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
