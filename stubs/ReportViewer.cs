// Stand-in for the report viewer control of Microsoft.Reporting.WinForms, a renderer that no
// package serves here. RefreshReport reads the .rdlc named by LocalReport.ReportEmbeddedResource
// from the assembly that named it and shows the rows of the report's data source in a read-only
// grid, one column per field of the report's DataSet; a missing report is shown as an error.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    public class ReportDataSource
    {
        public string Name { get; set; }

        public object Value { get; set; }
    }

    public class LocalReport
    {
        private string reportEmbeddedResource;

        public LocalReport()
        {
            DataSources = new List<ReportDataSource>();
        }

        public IList<ReportDataSource> DataSources { get; private set; }

        public string ReportEmbeddedResource
        {
            get { return reportEmbeddedResource; }
            set
            {
                reportEmbeddedResource = value;
                ResourceAssembly = Assembly.GetCallingAssembly();
            }
        }

        internal Assembly ResourceAssembly { get; private set; }
    }

    public class ReportViewer : UserControl
    {
        private readonly DataGridView grid = new DataGridView();
        private readonly Label message = new Label();

        public ReportViewer()
        {
            LocalReport = new LocalReport();
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            message.Dock = DockStyle.Top;
            message.Visible = false;
            Controls.Add(grid);
            Controls.Add(message);
        }

        public LocalReport LocalReport { get; private set; }

        public void RefreshReport()
        {
            Stream report = LocalReport.ResourceAssembly == null || LocalReport.ReportEmbeddedResource == null
                ? null
                : LocalReport.ResourceAssembly.GetManifestResourceStream(LocalReport.ReportEmbeddedResource);
            message.Visible = report == null;
            if (report == null)
            {
                message.Text = "The report '" + LocalReport.ReportEmbeddedResource + "' was not found.";
                grid.DataSource = null;
                return;
            }
            // Only the first DataSet of the report is filled in this stub, unlike the library
            // viewer, which renders every dataset the report defines.
            XElement dataSet = XDocument.Load(report).Descendants().First(e => e.Name.LocalName == "DataSet");
            string name = dataSet.Attribute("Name").Value;
            List<string> fields = dataSet.Descendants().Where(e => e.Name.LocalName == "DataField").Select(e => e.Value).ToList();
            DataTable rows = new DataTable(name);
            foreach (string field in fields)
                rows.Columns.Add(field);
            ReportDataSource source = LocalReport.DataSources.FirstOrDefault(s => s.Name == name);
            if (source != null)
            {
                // Only a Value that is itself IEnumerable is read here; a DataTable, which the
                // library's ReportDataSource accepts, fails this cast in the stub.
                foreach (object item in (IEnumerable)source.Value)
                {
                    PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(item);
                    rows.Rows.Add(fields.Select(f => properties[f] == null ? null : properties[f].GetValue(item)).ToArray());
                }
            }
            grid.DataSource = rows;
        }
    }
}
