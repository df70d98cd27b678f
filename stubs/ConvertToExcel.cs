// Stand-in for the ConvertToExcel library's reader of XML spreadsheets (Excel 2003 XML,
// ss:Workbook), which is not served here: one table per worksheet, every cell read as text.
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace ConvertToExcel
{
    public static class ExcelImport
    {
        private static readonly XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";

        /// <summary>
        /// With hasHeaders the first row gives the column names. Columns are text whatever
        /// autoDetectColumnType says: the program reads every cell with ToString.
        /// </summary>
        public static DataSet ImportExcelXML(Stream inputFileStream, bool hasHeaders, bool autoDetectColumnType)
        {
            DataSet result = new DataSet();
            foreach (XElement sheet in XDocument.Load(inputFileStream).Root.Elements(ss + "Worksheet"))
            {
                List<List<string>> rows = new List<List<string>>();
                foreach (XElement row in sheet.Descendants(ss + "Row"))
                {
                    List<string> cells = new List<string>();
                    foreach (XElement cell in row.Elements(ss + "Cell"))
                    {
                        XAttribute index = cell.Attribute(ss + "Index");
                        while (index != null && cells.Count < int.Parse(index.Value) - 1)
                            cells.Add(null);
                        XElement data = cell.Element(ss + "Data");
                        cells.Add(data == null ? null : data.Value);
                    }
                    rows.Add(cells);
                }

                DataTable table = result.Tables.Add((string)sheet.Attribute(ss + "Name"));
                int width = rows.Count == 0 ? 0 : rows.Max(r => r.Count);
                for (int i = 0; i < width; i++)
                {
                    string name = hasHeaders && i < rows[0].Count ? rows[0][i] : null;
                    table.Columns.Add(string.IsNullOrEmpty(name) || table.Columns.Contains(name) ? "Column" + (i + 1) : name, typeof(string));
                }
                foreach (List<string> cells in rows.Skip(hasHeaders ? 1 : 0))
                    table.Rows.Add(cells.Cast<object>().ToArray());
            }
            return result;
        }
    }
}
