/*
 * Looks up error descriptions by code in the Errors table and adds entries to the LogErrors table.
 * Each method opens the shared Class_Connect connection around one command and closes it again.
 * ErrorLOgFeilds carries the three values that one log entry needs.
 */
using System.Data.OleDb;

namespace Bime
{
    class Class_Errors
    {
        private Class_Connect myAccess = new Class_Connect();

        //متن خطا بر اساس کد خطا
        public string Select(string Err_Cod)
        {
            // A null code is sent as an empty string. A code with no matching row gives "" rather
            // than null.
            OleDbCommand cmd = new OleDbCommand("select Err_Desc from Errors where Err_Cod=?", myAccess.oledbconn);
            cmd.Parameters.AddWithValue("@Err_Cod", Err_Cod ?? "");
            myAccess.Open();
            object result = cmd.ExecuteScalar();
            myAccess.Close();
            return result == null ? "" : result.ToString();
        }

        //ثبت خطا در جدول خطاها
        public void Insert(ErrorLOgFeilds myFeilds)
        {
            myAccess.Open();
            // OleDb binds the @ names by position, so the AddWithValue calls below must follow the
            // column order of the statement.
            OleDbCommand cmd = new OleDbCommand("insert into LogErrors (ErrCode, ErrDes, RadifBimehShodeh) values (@ErrCode, @ErrDes, @RadifBimehShodeh)", myAccess.oledbconn);
            cmd.Parameters.AddWithValue("@ErrCode", myFeilds.ErrCode);
            cmd.Parameters.AddWithValue("@ErrDes", myFeilds.ErrDes);
            cmd.Parameters.AddWithValue("@RadifBimehShodeh", myFeilds.ErrRadifBimehShodeh);
            cmd.ExecuteNonQuery();
            myAccess.Close();
        }

        public class ErrorLOgFeilds
        {
            public string ErrCode { get; set; }
            public string ErrDes { get; set; }
            public string ErrRadifBimehShodeh { get; set; }
        }
    }
}
