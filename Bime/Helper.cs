using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace Bime
{
    class Helper
    {
        private const string ss = "urn:schemas-microsoft-com:office:spreadsheet";

        /// <summary>
        /// ارقام فارسی و عربی به لاتین تبدیل و هر نویسه غیر عددی حذف می شود
        /// </summary>
        public static string cleanNumber(string str)
        {
            StringBuilder ret = new StringBuilder();
            foreach (char chr in str ?? "")
            {
                if (chr >= '0' && chr <= '9')
                    ret.Append(chr);
                else if (chr >= '\u06F0' && chr <= '\u06F9')
                    ret.Append((char)('0' + chr - '\u06F0'));
                else if (chr >= '\u0660' && chr <= '\u0669')
                    ret.Append((char)('0' + chr - '\u0660'));
            }
            return ret.ToString();
        }

        /// <summary>
        /// ی و ک عربی به فارسی تبدیل می شود
        /// </summary>
        public static string cleanString(string str)
        {
            return (str ?? "").Replace('\u064A', '\u06CC').Replace('\u0643', '\u06A9').Trim();
        }

        /// <summary>
        /// علاوه بر cleanString نیم فاصله به فاصله و فاصله های پشت سر هم به یک فاصله تبدیل می شود
        /// </summary>
        public static string AdvancedcleanString(string str)
        {
            return Regex.Replace(cleanString(str).Replace('\u200C', ' '), " {2,}", " ").Trim();
        }

        //تبدیل رشته به آرایه ارقام
        public int[] To_Int_Array(string p_code)
        {
            int[] codes = new int[p_code.Length];
            for (int i = 0; i < p_code.Length; i++)
            {
                codes[i] = p_code[i] - '0';
            }
            return codes;
        }

        /// <summary>
        /// مجموع نه رقم اول کد ملی ضرب در 10 تا 2
        /// </summary>
        public int Calculate(int[] codes)
        {
            int sum = 0;
            for (int i = 0; i < 9; i++)
            {
                sum += codes[i] * (10 - i);
            }
            return sum;
        }

        /// <summary>
        /// نه رقم کد ملی به همراه رقم کنترل
        /// </summary>
        public string Get_National_CodeDigit(string p_code)
        {
            int remain = Calculate(To_Int_Array(p_code)) % 11;
            return p_code + (remain < 2 ? remain : 11 - remain).ToString();
        }

        /// <summary>
        /// عنوان فارسی ستون های جدول Main، که سرستون های فایل خطا می شوند
        /// </summary>
        public void initAllCaption(DataTable dt)
        {
            string[,] captions = {
                { "RadifBimehShodeh", "ردیف بیمه شده" }, { "CodeJensiat", "جنسیت" }, { "Name", "نام" },
                { "Family", "نام خانوادگی" }, { "DateOfBirth", "تاریخ تولد" }, { "KindCode", "نوع لیست" },
                { "ShomareShenasnameh", "شماره شناسنامه" }, { "CodeMelli", "کد ملی" }, { "ShomareDaftarcheBim", "شماره دفترچه بیمه" },
                { "CodeNesbat", "نسبت" }, { "PersonelCode", "کد پرسنلی" }, { "RadifBimehShodehAsli", "ردیف بیمه شده اصلی" },
                { "EmploymentDate", "تاریخ استخدام" }, { "FatherName", "نام پدر" }, { "FirstInsuranceId", "بیمه گر اول" },
                { "SubordinateCode", "تحت تکفل" }, { "RecordStatus", "وضعیت" }, { "MaritalStatus", "وضعیت تاهل" },
                { "BANK_ID", "بانک" }, { "ACCOUNT_CODE", "شماره حساب" }, { "TEL_NUM", "تلفن" },
                { "MOBILE_NUM", "تلفن همراه" }, { "ActiveFlag", "فعال" }, { "Janbazi_Percent", "درصد جانبازی" },
                { "List_No", "شماره لیست" }, { "IBAN_NUM", "شماره شبا" }, { "ExpDate", "تاریخ پایان حمایت" },
                { "ImportFlag", "نوع ورود" } };
            for (int i = 0; i < captions.GetLength(0); i++)
            {
                if (dt.Columns.Contains(captions[i, 0]))
                    dt.Columns[captions[i, 0]].Caption = captions[i, 1];
            }
        }

        /// <summary>
        /// جدول های ds را در یک فایل XML اکسل (Excel 2003 XML) ذخیره می کند، هر جدول یک برگه
        /// با نام ستون ها در سطر اول
        /// </summary>
        public void exportToExcel(DataSet ds, string path)
        {
            path = path.Replace('\\', Path.DirectorySeparatorChar);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter writer = XmlWriter.Create(path, settings))
            {
                writer.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                writer.WriteStartElement("", "Workbook", ss);
                writer.WriteAttributeString("xmlns", "ss", null, ss);
                foreach (DataTable dt in ds.Tables)
                {
                    writer.WriteStartElement("", "Worksheet", ss);
                    writer.WriteAttributeString("Name", ss, dt.TableName);
                    writer.WriteStartElement("", "Table", ss);
                    writer.WriteStartElement("", "Row", ss);
                    foreach (DataColumn column in dt.Columns)
                        WriteCell(writer, column.ColumnName);
                    writer.WriteEndElement();
                    foreach (DataRow row in dt.Rows)
                    {
                        writer.WriteStartElement("", "Row", ss);
                        foreach (object item in row.ItemArray)
                            WriteCell(writer, item.ToString());
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        private static void WriteCell(XmlWriter writer, string value)
        {
            writer.WriteStartElement("", "Cell", ss);
            writer.WriteStartElement("", "Data", ss);
            writer.WriteAttributeString("Type", ss, "String");
            writer.WriteString(value);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }
}
