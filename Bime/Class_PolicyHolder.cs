/*
 * Reads and writes the PolicyHolder table and counts rows of the Main table through an OleDb
 * connection held by a Class_Connect instance. Each public method opens that connection, runs one
 * parameterized command or query, and closes it again, so no call relies on another having left
 * the connection open. Values travel through the nested PolicyFeilds holder. The update methods
 * copy its properties into command parameters, GetOnce fills a caller's instance, and
 * GetPolicyFromDT builds a new one from a DataTable. Write methods let exceptions reach the
 * caller, while the read-and-parse methods swallow parsing failures.
 */
namespace Bime
{
    using System;
    using System.Data;
    using System.Data.OleDb;

    /// <summary>
    /// Groups the PolicyHolder and Main table operations; its only state is the connection wrapper
    /// below.
    /// </summary>
    internal class Class_PolicyHolder
    {
        /// <summary>
        /// One wrapper per instance, shared by every method. Each method opens it before its
        /// command and closes it afterwards, so a caller needs no Open or Close of its own.
        /// </summary>
        private Class_Connect myAccess = new Class_Connect();

        public void Update(PolicyFeilds myFeilds)
        {
            // A failure closes the connection and goes on to the caller, as in UpdateAfterImport.
            try
            {
                this.myAccess.Open();
                // There is no WHERE clause, so the nine columns are set on every row of
                // PolicyHolder; UpdateAfterImport is the variant limited to ID=1. OleDb binds
                // parameters by position rather than by name, so the AddWithValue calls below must
                // stay in the same order as the placeholders in this text.
                OleDbCommand command = new OleDbCommand("update  PolicyHolder set Province_Cod=@Province_Cod, City_Cod=@City_Cod, Contract_Num=@Contract_Num, Policy_Holder_Nam=@Policy_Holder_Nam, Info_Stat=@Info_Stat, Error_Count=@Error_Count, Edit_Dat=@Edit_Dat,App_Desc=@App_Desc,ListType=@ListType ", this.myAccess.oledbconn);
                command.Parameters.AddWithValue("@Province_Cod", myFeilds.ProvinceCod);
                command.Parameters.AddWithValue("@City_Cod", myFeilds.CityCod);
                command.Parameters.AddWithValue("@Contract_Num", myFeilds.ContractNum);
                command.Parameters.AddWithValue("@Policy_Holder_Nam", myFeilds.Name);
                command.Parameters.AddWithValue("@Info_Stat", myFeilds.InfoStat);
                command.Parameters.AddWithValue("@Error_Count", myFeilds.ErrorCount);
                command.Parameters.AddWithValue("@Edit_Dat", myFeilds.EditDat);
                // App_Desc is not taken from myFeilds. It is rebuilt on every call from a fixed
                // prefix, the machine name, the user name, the OS version and the current local
                // time, whose text form follows the current culture.
                command.Parameters.AddWithValue("@App_Desc", "V8.8|MACHINENAME:" + Environment.MachineName + "|USERNAME:" + Environment.UserName + "|OS:" + Environment.OSVersion + "|LASTDAETIME:" + DateTime.Now.ToString());
                command.Parameters.AddWithValue("@ListType", myFeilds.ListType);
                command.ExecuteNonQuery();
                this.myAccess.Close();
            }
            catch
            {
                this.myAccess.Close();
                throw;
            }
        }

        /// <summary>
        /// Writes the same column set as Update but only to the row with ID=1, and Info_Stat is
        /// written as "0" whatever myFeilds.InfoStat holds.
        /// </summary>
        public void UpdateAfterImport(PolicyFeilds myFeilds)
        {
            // There is no catch here. The finally closes the connection on success and on failure,
            // and any exception still reaches the caller.
            try
            {
                this.myAccess.Open();
                OleDbCommand command = new OleDbCommand("update  PolicyHolder set    \r\n            Province_Cod=@Province_Cod, City_Cod=@City_Cod, Contract_Num=@Contract_Num, \r\n            Policy_Holder_Nam=@Policy_Holder_Nam, Info_Stat=@Info_Stat, Error_Count=@Error_Count, \r\n            Edit_Dat=@Edit_Dat,App_Desc=@App_Desc,ListType=@ListType where ID=1", this.myAccess.oledbconn);
                command.Parameters.AddWithValue("@Province_Cod", myFeilds.ProvinceCod);
                command.Parameters.AddWithValue("@City_Cod", myFeilds.CityCod);
                command.Parameters.AddWithValue("@Contract_Num", myFeilds.ContractNum);
                command.Parameters.AddWithValue("@Policy_Holder_Nam", myFeilds.Name);
                command.Parameters.AddWithValue("@Info_Stat", "0");
                command.Parameters.AddWithValue("@Error_Count", myFeilds.ErrorCount);
                command.Parameters.AddWithValue("@Edit_Dat", myFeilds.EditDat);
                command.Parameters.AddWithValue("@App_Desc", "V8.8|MACHINENAME:" + Environment.MachineName + "|USERNAME:" + Environment.UserName + "|OS:" + Environment.OSVersion + "|LASTDAETIME:" + DateTime.Now.ToString());
                command.Parameters.AddWithValue("@ListType", myFeilds.ListType);
                command.ExecuteNonQuery();
            }
            finally
            {
                this.myAccess.Close();
            }
        }

        /// <summary>
        /// Writes the branch, contract and cost columns, again without a WHERE clause, so every
        /// PolicyHolder row receives them. These columns are separate from the ones Update and
        /// UpdateAfterImport write.
        /// </summary>
        public void UpdateGreenCard(PolicyFeilds myFeilds)
        {
            try
            {
                this.myAccess.Open();
                OleDbCommand command = new OleDbCommand("update  PolicyHolder set \r\n            Branch_Name=@Branch_Name, Branch_Tell=@Branch_Tell, Contract_Start_Date=@Contract_Start_Date, Contract_End_Date=@Contract_End_Date, Contract_Fax=@Contract_Fax, Surgery_General_Cost=@Surgery_General_Cost, \r\n            Surgery_Expert_Cost=@Surgery_Expert_Cost,Sezarian_Cost=@Sezarian_Cost,Franshiz_Percent=@Franshiz_Percent", this.myAccess.oledbconn);
                command.Parameters.AddWithValue("@Branch_Name", myFeilds.BranchName);
                command.Parameters.AddWithValue("@Branch_Tell", myFeilds.BranchTell);
                command.Parameters.AddWithValue("@Contract_Start_Date", myFeilds.ContractStartDate);
                command.Parameters.AddWithValue("@Contract_End_Date", myFeilds.ContractEndDate);
                command.Parameters.AddWithValue("@Contract_Fax", myFeilds.ContractFax);
                command.Parameters.AddWithValue("@Surgery_General_Cost", myFeilds.SurgeryGeneralCost);
                command.Parameters.AddWithValue("@Surgery_Expert_Cost", myFeilds.SurgeryExpertCost);
                command.Parameters.AddWithValue("@Sezarian_Cost", myFeilds.SezarianCost);
                // Every percent sign is removed before storing, so "10%" is saved as "10" and "10"
                // stays "10". A null FranshizPercent throws here, and the finally below still
                // closes the connection.
                command.Parameters.AddWithValue("@Franshiz_Percent", myFeilds.FranshizPercent.Replace("%", ""));
                command.ExecuteNonQuery();
            }
            finally
            {
                this.myAccess.Close();
            }
        }

        /// <summary>
        /// Counts all rows in Main and returns the count as text, falling back to "0" only when
        /// ExecuteScalar gives null; a table with 42 rows yields "42".
        /// </summary>
        public string CountAll()
        {
            string myStr = "0";
            OleDbCommand command = new OleDbCommand("SELECT     COUNT(*) AS Expr1 FROM  Main ", this.myAccess.oledbconn);
            this.myAccess.Open();
            object result = command.ExecuteScalar();
            if (result != null)
            {
                myStr = result.ToString();
            }
            this.myAccess.Close();
            return myStr;
        }

        /// <summary>
        /// Counts Main rows whose CodeNesbat equals '01', returned as text in the same way as
        /// CountAll.
        /// </summary>
        public string CountAsli()
        {
            string myStr = "0";
            OleDbCommand command = new OleDbCommand("SELECT COUNT(*) AS Expr1 FROM  Main where CodeNesbat='01'", this.myAccess.oledbconn);
            this.myAccess.Open();
            object result = command.ExecuteScalar();
            if (result != null)
            {
                myStr = result.ToString();
            }
            this.myAccess.Close();
            return myStr;
        }

        /// <summary>
        /// Counts Main rows whose CodeNesbat is not '01'. Under SQL comparison rules a row with a
        /// NULL CodeNesbat matches neither this filter nor the one in CountAsli, so the two counts
        /// add up to CountAll only when no such row exists.
        /// </summary>
        public string CountFamily()
        {
            string myStr = "0";
            OleDbCommand command = new OleDbCommand("SELECT  COUNT(*) AS Expr1 FROM  Main where CodeNesbat <>'01'", this.myAccess.oledbconn);
            this.myAccess.Open();
            object result = command.ExecuteScalar();
            if (result != null)
            {
                myStr = result.ToString();
            }
            this.myAccess.Close();
            return myStr;
        }

        /// <summary>
        /// Fills the caller's object from the PolicyHolder row with ID=1 instead of returning a new
        /// one. If no row matches, myFeilds is left exactly as it was.
        /// </summary>
        public void GetOnce(PolicyFeilds myFeilds)
        {
            DataTable dataTable = new DataTable();
            string myStr = "select * from PolicyHolder where ID=1";
            this.myAccess.Open();
            // The query runs between Open and Close. The rows are read afterwards from the
            // in-memory DataTable, so the closed connection does not affect the parsing below.
            dataTable = this.myAccess.Select(myStr);
            this.myAccess.Close();
            if (dataTable.Rows.Count > 0)
            {
                try
                {
                    // Assignments run in order, and the empty catch stops at the first value that
                    // fails to parse while keeping the earlier ones. If Error_Count holds "abc",
                    // ProvinceCod through InfoStat are updated, but ErrorCount, ListType, EditDat
                    // and LastListNo keep their previous values. A NULL column becomes an empty
                    // string, which int.Parse rejects in the same way.
                    myFeilds.ProvinceCod = int.Parse(dataTable.Rows[0]["Province_Cod"].ToString());
                    myFeilds.CityCod = int.Parse(dataTable.Rows[0]["City_Cod"].ToString());
                    myFeilds.Name = dataTable.Rows[0]["Policy_Holder_Nam"].ToString();
                    myFeilds.ContractNum = dataTable.Rows[0]["Contract_Num"].ToString();
                    myFeilds.InfoStat = dataTable.Rows[0]["Info_Stat"].ToString();
                    myFeilds.ErrorCount = int.Parse(dataTable.Rows[0]["Error_Count"].ToString());
                    myFeilds.ListType = int.Parse(dataTable.Rows[0]["ListType"].ToString());
                    myFeilds.EditDat = int.Parse(dataTable.Rows[0]["Edit_Dat"].ToString());
                    myFeilds.LastListNo = int.Parse(dataTable.Rows[0]["Last_List_No"].ToString());
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Builds a new PolicyFeilds from the first row of a DataTable the caller has already
        /// loaded. It returns null when the table has no rows or when any required value fails to
        /// parse. Later rows are ignored, and LastListNo and the branch and cost fields stay at
        /// their defaults.
        /// </summary>
        public PolicyFeilds GetPolicyFromDT(DataTable myTable)
        {
            PolicyFeilds feilds = new PolicyFeilds();
            if (myTable.Rows.Count > 0)
            {
                try
                {
                    feilds.ProvinceCod = int.Parse(myTable.Rows[0]["Province_Cod"].ToString());
                    feilds.CityCod = int.Parse(myTable.Rows[0]["City_Cod"].ToString());
                    feilds.Name = myTable.Rows[0]["Policy_Holder_Nam"].ToString();
                    feilds.ContractNum = myTable.Rows[0]["Contract_Num"].ToString();
                    feilds.InfoStat = myTable.Rows[0]["Info_Stat"].ToString();
                    feilds.ErrorCount = int.Parse(myTable.Rows[0]["Error_Count"].ToString());
                    // ListType alone has a fallback. A missing column or a non-numeric value gives
                    // 0 instead of making the whole result null, so a table loaded without a
                    // ListType column still converts.
                    try
                    {
                        feilds.ListType = int.Parse(myTable.Rows[0]["ListType"].ToString());
                    }
                    catch
                    {
                        feilds.ListType = 0;
                    }
                    feilds.EditDat = int.Parse(myTable.Rows[0]["Edit_Dat"].ToString());
                    // Reaching this return means every parse above succeeded; any earlier failure
                    // falls through the empty catch to the null return below.
                    return feilds;
                }
                catch
                {
                }
            }
            return null;
        }

        /// <summary>
        /// Stores the list number as passed, as a string parameter, into Last_List_No on every
        /// PolicyHolder row. GetOnce reads it back with int.Parse, so a non-numeric value stops
        /// that read at LastListNo, after all its other fields are set.
        /// </summary>
        public void UpdateList(string LastListNo)
        {
            this.myAccess.Open();
            OleDbCommand command = new OleDbCommand("update  PolicyHolder set Last_List_No=@LastListNo", this.myAccess.oledbconn);
            command.Parameters.AddWithValue("@LastListNo", LastListNo);
            command.ExecuteNonQuery();
            this.myAccess.Close();
        }

        /// <summary>
        /// Property bag passed between the methods above and their callers. Unset int properties
        /// read 0 and unset string properties read null, which matters for FranshizPercent in
        /// UpdateGreenCard.
        /// </summary>
        public class PolicyFeilds
        {
            private int _XmlRowCount;
            private int list_Type;
            private int Province_Cod;
            private int City_Cod;
            private string Policy_Holder_Nam;
            private string Info_Stat;
            private string Contract_Num;
            private int Error_Count;
            /// <summary>
            /// Held as an int because GetOnce and GetPolicyFromDT parse the Edit_Dat column's text
            /// into it, while the update methods hand it back as an int parameter.
            /// </summary>
            private int Edit_Dat;
            private string Zon;
            private string branchName;
            private string branchTell;
            private string contractStartDate;
            private string contractEndDate;
            private string contractFax;
            private string surgeryGeneralCost;
            private string surgeryExpertCost;
            private string sezarianCost;
            private string franshizPercent;
            private int lastListNo;

            public int XmlRowCount
            {
                get
                {
                    return this._XmlRowCount;
                }
                set
                {
                    this._XmlRowCount = value;
                }
            }

            /// <summary>
            /// GetPolicyFromDT sets this to 0 when the ListType column can't be parsed, so 0 can
            /// mean either a stored 0 or an unreadable value.
            /// </summary>
            public int ListType
            {
                get
                {
                    return this.list_Type;
                }
                set
                {
                    this.list_Type = value;
                }
            }

            public int ProvinceCod
            {
                get
                {
                    return this.Province_Cod;
                }
                set
                {
                    this.Province_Cod = value;
                }
            }

            public int CityCod
            {
                get
                {
                    return this.City_Cod;
                }
                set
                {
                    this.City_Cod = value;
                }
            }

            public string Name
            {
                get
                {
                    return this.Policy_Holder_Nam;
                }
                set
                {
                    this.Policy_Holder_Nam = value;
                }
            }

            public string InfoStat
            {
                get
                {
                    return this.Info_Stat;
                }
                set
                {
                    this.Info_Stat = value;
                }
            }

            public string ContractNum
            {
                get
                {
                    return this.Contract_Num;
                }
                set
                {
                    this.Contract_Num = value;
                }
            }

            public int ErrorCount
            {
                get
                {
                    return this.Error_Count;
                }
                set
                {
                    this.Error_Count = value;
                }
            }

            public int EditDat
            {
                get
                {
                    return this.Edit_Dat;
                }
                set
                {
                    this.Edit_Dat = value;
                }
            }

            public string Zone
            {
                get
                {
                    return this.Zon;
                }
                set
                {
                    this.Zon = value;
                }
            }

            public string BranchName
            {
                get
                {
                    return this.branchName;
                }
                set
                {
                    this.branchName = value;
                }
            }

            public string BranchTell
            {
                get
                {
                    return this.branchTell;
                }
                set
                {
                    this.branchTell = value;
                }
            }

            public string ContractStartDate
            {
                get
                {
                    return this.contractStartDate;
                }
                set
                {
                    this.contractStartDate = value;
                }
            }

            public string ContractEndDate
            {
                get
                {
                    return this.contractEndDate;
                }
                set
                {
                    this.contractEndDate = value;
                }
            }

            public string ContractFax
            {
                get
                {
                    return this.contractFax;
                }
                set
                {
                    this.contractFax = value;
                }
            }

            public string SurgeryGeneralCost
            {
                get
                {
                    return this.surgeryGeneralCost;
                }
                set
                {
                    this.surgeryGeneralCost = value;
                }
            }

            public string SurgeryExpertCost
            {
                get
                {
                    return this.surgeryExpertCost;
                }
                set
                {
                    this.surgeryExpertCost = value;
                }
            }

            public string SezarianCost
            {
                get
                {
                    return this.sezarianCost;
                }
                set
                {
                    this.sezarianCost = value;
                }
            }

            /// <summary>
            /// Text that may carry a percent sign; UpdateGreenCard strips every "%" before writing
            /// it to Franshiz_Percent.
            /// </summary>
            public string FranshizPercent
            {
                get
                {
                    return this.franshizPercent;
                }
                set
                {
                    this.franshizPercent = value;
                }
            }

            /// <summary>
            /// Filled only by GetOnce. UpdateList writes the column from its own string argument,
            /// not from this property.
            /// </summary>
            public int LastListNo
            {
                get
                {
                    return this.lastListNo;
                }
                set
                {
                    this.lastListNo = value;
                }
            }
        }
    }
}
