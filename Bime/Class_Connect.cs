/*
 * Wraps one OLE DB connection built from the application's saved connection string. SQL text runs
 * through a single reusable command and adapter, and each result comes back as a new DataTable.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace Bime
{
    class Class_Connect
    {
        public OleDbConnection oledbconn = new OleDbConnection();

        private OleDbCommand myCmd;
        private OleDbDataAdapter myAdapt;

        public Class_Connect()
        {
            oledbconn.ConnectionString = Properties.Settings.Default.CNString.ToString();

            // The command starts with empty text because the adapter wraps this same command
            // object, so setting CommandText in Select changes what the adapter fetches.
            myCmd = new OleDbCommand("", oledbconn);

            myAdapt = new OleDbDataAdapter(myCmd);

        }

        public void Open()
        {
            // Only a Closed connection is opened. Any other state is left as it is, so repeated
            // calls do not reopen it.
            if (oledbconn.State == ConnectionState.Closed)
                oledbconn.Open();
        }
        public void Close()
        {
            if (oledbconn.State == ConnectionState.Open)
                oledbconn.Close();
        }

        public static void CloseAllConnection()
        {
        }

        public DataTable Select(string Sql)
        {
            try
            {
                DataTable dt = new DataTable();
                myCmd.CommandText = Sql;
                // Fill opens a closed connection itself and closes it afterwards, but leaves an
                // already open connection open.
                myAdapt.Fill(dt);
                return dt;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
