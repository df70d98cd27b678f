/*
 * A read-only help window that shows, in one docked multi-line text box, how the Excel files for
 * the two imports must be laid out. It covers the sheet to use, the date format and the order of
 * columns for principal members and for dependents.
 */
using System;
using System.Windows.Forms;

namespace Bime
{
    /// <summary>
    /// راهنمای تهیه فایل های اکسل: ترتیب ستون های هر دو انتقال
    /// </summary>
    public class FormTrustInformation : Form
    {
        /// <summary>
        /// The guide text is fixed in InitializeComponent, and nothing in this form checks a chosen
        /// file against it.
        /// </summary>
        private System.Windows.Forms.TextBox txtGuide;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public FormTrustInformation()
        {
            InitializeComponent();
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
            this.txtGuide = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtGuide
            // 
            this.txtGuide.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtGuide.Multiline = true;
            this.txtGuide.Name = "txtGuide";
            this.txtGuide.ReadOnly = true;
            this.txtGuide.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtGuide.TabIndex = 0;
            this.txtGuide.Text = string.Join(Environment.NewLine, new string[] {
                "راهنمای تهیه فایل اکسل",
                "",
                "اطلاعات در برگه sheet1 فایل قرار گیرد. سطر اول عنوان ستون ها است و اطلاعات از سطر دوم آغاز می شود.",
                "تاریخ ها هشت رقمی و خورشیدی مانند 13700512 یا 1370/05/12 نوشته شوند.",
                "",
                "افراد اصلی، ستون ها به ترتیب از چپ:",
                "1. کد پرسنلی",
                "2. نام",
                "3. نام خانوادگی",
                "4. نام پدر",
                "5. تاریخ تولد",
                "6. شماره شناسنامه",
                "7. کد ملی",
                "8. تاریخ استخدام",
                "9. کد جنسیت (1 مرد، 2 زن)",
                "10. کد وضعیت تاهل (1 مجرد، 2 متاهل، 3 مطلقه، 4 معیل)",
                "11. نوع لیست",
                "12. کد بیمه گر اول",
                "13. شماره دفترچه بیمه",
                "14. کد بانک",
                "15. شماره حساب",
                "16. تلفن",
                "17. تلفن همراه (11 رقم، آغاز با 09)",
                "18. شماره شبا",
                "19. تاریخ پایان حمایت",
                "",
                "افراد تحت تکفل، ستون ها به ترتیب از چپ:",
                "1. ردیف بیمه شده اصلی یا کد پرسنلی سرپرست",
                "2. نسبت (همسر، پسر، دختر، پدر، مادر، برادر، خواهر، سایر یا کد آن)",
                "3. نام",
                "4. نام خانوادگی",
                "5. نام پدر",
                "6. تاریخ تولد",
                "7. شماره شناسنامه",
                "8. کد ملی",
                "9. تحت تکفل (تحت تکفل، غیر تحت تکفل یا 1 و 2)",
                "10. وضعیت تاهل (مجرد، متاهل، مطلقه، معیل یا کد آن)",
                "11. بیمه گر اول (تامین اجتماعی، بیمه ایران، خدمات درمانی، سایر یا کد آن)",
                "12. شماره دفترچه بیمه",
                "13. تاریخ پایان حمایت"});
            // 
            // FormTrustInformation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 600);
            this.Controls.Add(this.txtGuide);
            this.MaximizeBox = false;
            this.Name = "FormTrustInformation";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.RightToLeftLayout = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "راهنمای تهیه فایل اکسل";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
