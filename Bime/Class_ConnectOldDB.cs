namespace Bime
{
    /// <summary>
    /// Class_Connect on another database file, such as the data file of an older version.
    /// </summary>
    class Class_ConnectOldDB : Class_Connect
    {
        public Class_ConnectOldDB(string CnString)
        {
            oledbconn.ConnectionString = CnString;
        }
    }
}
