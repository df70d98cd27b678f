/*
 * Shows the error log in a report viewer window. On load, the table adapter fills the ErrLogDS
 * table of the form's typed dataset. The binding source set up in InitializeComponent then passes
 * that table to the embedded RptErr report under the data source name ds_ErrorLogg_ErrLogDS, which
 * the report definition has to match. The viewer is refreshed only when at least one row was
 * loaded.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;

namespace Bime {
    public class ReportErrorForm : Form {

        private Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
        private System.Windows.Forms.BindingSource ErrLogDSBindingSource;
        private ds_ErrorLogg ds_ErrorLogg;
        private Bime.ds_ErrorLoggTableAdapters.ErrLogDSTableAdapter ErrLogDSTableAdapter;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

      
      public ReportErrorForm()
        {
            InitializeComponent();
        }

        private void ReportErrorForm_Load(object sender, EventArgs e) {
            try {

                // A load that throws is shown to the user, and the row check below leaves the
                // report empty.
                this.ErrLogDSTableAdapter.Fill(this.ds_ErrorLogg.ErrLogDS);
            }
            catch (Exception ex) {
                // The failure is shown with the exception message appended, in a right-aligned box
                // with one OK button. Loading then goes on to the row check.
                FarsiMessageBox.MsgBox.ShowMessage(0, "خطا در خواندن اشکالات\n" + ex.Message, "هشدار", "پیام بسته شود", "", "",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
            // When there are no rows the viewer is never refreshed, so the window stays blank.
            if (ds_ErrorLogg.ErrLogDS.Rows.Count == 0) {
                return;
            }
            this.reportViewer1.RefreshReport();
            this.reportViewer1.RefreshReport();

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here, and it owns the binding source created
            // with it.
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
            this.components = new System.ComponentModel.Container();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource2 = new Microsoft.Reporting.WinForms.ReportDataSource();
            this.ErrLogDSBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ds_ErrorLogg = new Bime.ds_ErrorLogg();
            this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
            this.ErrLogDSTableAdapter = new Bime.ds_ErrorLoggTableAdapters.ErrLogDSTableAdapter();
            ((System.ComponentModel.ISupportInitialize)(this.ErrLogDSBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds_ErrorLogg)).BeginInit();
            this.SuspendLayout();
            // 
            // ErrLogDSBindingSource
            // 
            this.ErrLogDSBindingSource.DataMember = "ErrLogDS";
            this.ErrLogDSBindingSource.DataSource = this.ds_ErrorLogg;
            // 
            // ds_ErrorLogg
            // 
            this.ds_ErrorLogg.DataSetName = "ds_ErrorLogg";
            this.ds_ErrorLogg.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // reportViewer1
            // 
            this.reportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            reportDataSource2.Name = "ds_ErrorLogg_ErrLogDS";
            reportDataSource2.Value = this.ErrLogDSBindingSource;
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource2);
            this.reportViewer1.LocalReport.ReportEmbeddedResource = "Bime.RptErr.rdlc";
            this.reportViewer1.Location = new System.Drawing.Point(0, 0);
            this.reportViewer1.Margin = new System.Windows.Forms.Padding(0);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.Size = new System.Drawing.Size(812, 616);
            this.reportViewer1.TabIndex = 0;
            // 
            // ErrLogDSTableAdapter
            // 
            this.ErrLogDSTableAdapter.ClearBeforeFill = true;
            // 
            // ReportErrorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(812, 616);
            this.Controls.Add(this.reportViewer1);
            this.MaximizeBox = false;
            this.Name = "ReportErrorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "گزارش اشکالات";
            this.Load += new System.EventHandler(this.ReportErrorForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ErrLogDSBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds_ErrorLogg)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
