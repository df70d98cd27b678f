using System.Data;

namespace Bime
{
    /// <summary>
    /// The data of the error report: table ErrLogDS holds the rows of LogErrors.
    /// </summary>
    public class ds_ErrorLogg : DataSet
    {
        private DataTable tableErrLogDS;

        public ds_ErrorLogg()
        {
            this.tableErrLogDS = new DataTable("ErrLogDS");
            this.tableErrLogDS.Columns.Add("ErrCode", typeof(string));
            this.tableErrLogDS.Columns.Add("ErrDes", typeof(string));
            this.tableErrLogDS.Columns.Add("RadifBimehShodeh", typeof(string));
            this.Tables.Add(this.tableErrLogDS);
        }

        public DataTable ErrLogDS
        {
            get
            {
                return this.tableErrLogDS;
            }
        }
    }
}

namespace Bime.ds_ErrorLoggTableAdapters
{
    /// <summary>
    /// Reads LogErrors into ds_ErrorLogg.ErrLogDS through Class_Connect, the program's connection.
    /// </summary>
    public class ErrLogDSTableAdapter
    {
        public bool ClearBeforeFill { get; set; }

        public int Fill(DataTable dataTable)
        {
            if (this.ClearBeforeFill)
            {
                dataTable.Clear();
            }
            DataTable dt = new Class_Connect().Select("SELECT ErrCode, ErrDes, RadifBimehShodeh FROM LogErrors");
            dataTable.Load(dt.CreateDataReader());
            return dt.Rows.Count;
        }
    }
}
