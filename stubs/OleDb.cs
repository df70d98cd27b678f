// Stand-in for the Jet/ACE engine that the program reaches through System.Data.OleDb, which does
// not exist on these machines. Only the members the program calls are here. A database connection
// runs the program's SQL on the SQLite file named by Data Source (|DataDirectory| is the program's
// folder) through Mono.Data.Sqlite; a connection whose Extended Properties name Excel is a workbook,
// read with ExcelDataReader, and takes only the "SELECT * INTO [MS Access;Database=F].[T] FROM
// [S$]" copy of a sheet into a table of a database file.
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using ExcelDataReader;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbException : Exception
    {
        public OleDbException(string message, Exception inner = null)
            : base(message, inner)
        {
        }
    }

    public class OleDbConnection
    {
        private SqliteConnection sqlite;

        public OleDbConnection()
        {
        }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }

        public ConnectionState State { get; private set; }

        internal string DataSource
        {
            get
            {
                string source = Setting("Data Source");
                return source.StartsWith("|DataDirectory|")
                    ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, source.Substring("|DataDirectory|".Length))
                    : source;
            }
        }

        internal bool IsWorkbook
        {
            get { return Setting("Extended Properties").IndexOf("Excel", StringComparison.OrdinalIgnoreCase) >= 0; }
        }

        internal SqliteConnection Sqlite
        {
            get
            {
                if (State != ConnectionState.Open)
                    throw new InvalidOperationException("The command needs an open connection.");
                return sqlite;
            }
        }

        private string Setting(string key)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = ConnectionString ?? "";
            object value;
            return builder.TryGetValue(key, out value) ? value.ToString() : "";
        }

        public void Open()
        {
            if (State == ConnectionState.Open)
                throw new InvalidOperationException("The connection is already open.");
            // For a workbook, this stub only checks that the file exists and opens nothing,
            // whereas OleDb opens the workbook through the Excel driver at this point.
            if (!IsWorkbook)
                sqlite = OpenDatabase(DataSource);
            else if (!File.Exists(DataSource))
                throw new OleDbException("Could not find file '" + DataSource + "'.");
            State = ConnectionState.Open;
        }

        public void Close()
        {
            if (sqlite != null)
                sqlite.Close();
            sqlite = null;
            State = ConnectionState.Closed;
        }

        /// <summary>
        /// Opens an existing database file; a missing one is an error, as in Jet, not a new file.
        /// Passwords are not read: SQLite files have none.
        /// </summary>
        internal static SqliteConnection OpenDatabase(string file)
        {
            if (!File.Exists(file))
                throw new OleDbException("Could not find file '" + file + "'.");
            SqliteConnection connection = new SqliteConnection("Data Source=" + file + ";FailIfMissing=True");
            try
            {
                connection.Open();
                return connection;
            }
            catch (SqliteException ex)
            {
                throw new OleDbException(ex.Message, ex);
            }
        }
    }

    public class OleDbParameter
    {
        public OleDbParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        public string ParameterName { get; set; }

        public object Value { get; set; }
    }

    public class OleDbParameterCollection : List<OleDbParameter>
    {
        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            OleDbParameter parameter = new OleDbParameter(parameterName, value);
            Add(parameter);
            return parameter;
        }
    }

    public class OleDbCommand
    {
        private const string DuplicateMessage = "The changes you requested to the table were not successful because they would create duplicate values in the index, primary key, or relationship.  Change the data in the field or fields that contain duplicate data, remove the index, or redefine the index to permit duplicate entries and try again.";

        private static readonly Regex Top = new Regex(@"^\s*SELECT\s+TOP\s+(\d+)\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex TableColumn = new Regex(@"\[(\w+)\.(\w+)\]");
        private static readonly Regex IsNull = new Regex(@"\bISNULL\s*\(([^()]*)\)", RegexOptions.IgnoreCase);
        private static readonly Regex SelectInto = new Regex(@"^\s*SELECT\s+\*\s+INTO\s+\[MS Access;Database=(?<db>[^;\]]+)[^\]]*\]\.\[(?<table>[^\]]+)\]\s+FROM\s+\[(?<sheet>[^\]]+)\$\]\s*$", RegexOptions.IgnoreCase);

        public OleDbCommand()
            : this("", null)
        {
        }

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
            Parameters = new OleDbParameterCollection();
        }

        public string CommandText { get; set; }

        public OleDbConnection Connection { get; set; }

        public OleDbParameterCollection Parameters { get; private set; }

        public int ExecuteNonQuery()
        {
            // A command with no Connection fails here with a NullReferenceException in this stub,
            // where OleDb throws InvalidOperationException.
            if (Connection.IsWorkbook)
                return CopySheet();
            using (SqliteCommand command = Prepare())
            {
                return Run(command.ExecuteNonQuery);
            }
        }

        public object ExecuteScalar()
        {
            DataTable result = Query();
            return result.Rows.Count == 0 ? null : result.Rows[0][0];
        }

        public OleDbDataReader ExecuteReader()
        {
            // The rows are read at once, so the program can run other commands on the same
            // connection while it walks them, as it does under Jet.
            return new OleDbDataReader(Query());
        }

        internal DataTable Query()
        {
            using (SqliteCommand command = Prepare())
            {
                return Run(delegate
                {
                    DataTable result = new DataTable();
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        for (int i = 0; i < reader.FieldCount; i++)
                            result.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
                        while (reader.Read())
                        {
                            object[] values = new object[reader.FieldCount];
                            reader.GetValues(values);
                            result.Rows.Add(values);
                        }
                    }
                    return result;
                });
            }
        }

        private static T Run<T>(Func<T> action)
        {
            try
            {
                return action();
            }
            catch (SqliteException ex)
            {
                if (ex.Message.IndexOf("UNIQUE constraint failed", StringComparison.OrdinalIgnoreCase) >= 0)
                    throw new OleDbException(DuplicateMessage, ex);
                throw new OleDbException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Turns the Jet SQL into SQLite's and binds the parameters by position, as OleDb does:
        /// each ? or @name outside quotes takes the next parameter, whatever its name.
        /// </summary>
        private SqliteCommand Prepare()
        {
            string sql = CommandText;
            Match top = Top.Match(sql);
            // This stub turns TOP into LIMIT only when it follows the first SELECT. Jet also
            // accepts TOP after DISTINCT or in a subquery, and in those places this stub passes it
            // to SQLite unchanged.
            if (top.Success)
                sql = "SELECT " + top.Groups[2].Value + " LIMIT " + top.Groups[1].Value;
            sql = TableColumn.Replace(sql, "$1.$2");
            // This stub rewrites ISNULL only when its argument holds no parentheses, while Jet
            // accepts any expression there.
            sql = IsNull.Replace(sql, "(($1) IS NULL)");

            SqliteCommand command = new SqliteCommand("", Connection.Sqlite);
            StringBuilder text = new StringBuilder();
            char quote = '\0';
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (quote != '\0')
                {
                    if (c == quote)
                        quote = '\0';
                    text.Append(c);
                }
                else if (c == '\'' || c == '"')
                {
                    quote = c;
                    text.Append(c);
                }
                else if (c == '[')
                {
                    quote = ']';
                    text.Append(c);
                }
                else if (c == '?' || c == '@')
                {
                    if (c == '@')
                        while (i + 1 < sql.Length && (char.IsLetterOrDigit(sql[i + 1]) || sql[i + 1] == '_'))
                            i++;
                    int index = command.Parameters.Count;
                    if (index >= Parameters.Count)
                        throw new OleDbException("No value given for one or more required parameters.");
                    if (Parameters[index].Value == null)
                        throw new OleDbException("Parameter " + Parameters[index].ParameterName + " has no default value.");
                    command.Parameters.Add(new SqliteParameter("@p" + index, Parameters[index].Value));
                    text.Append("@p" + index);
                }
                else
                    text.Append(c);
            }
            command.CommandText = text.ToString();
            return command;
        }

        /// <summary>
        /// Copies every row of the sheet, the header row too, as text into a new table of the named
        /// database file, with columns F1..Fn, as Jet does with HDR=NO.
        /// </summary>
        private int CopySheet()
        {
            if (Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("The command needs an open connection.");
            Match into = SelectInto.Match(CommandText);
            if (!into.Success)
                throw new OleDbException("A workbook takes only SELECT * INTO [MS Access;Database=...].[table] FROM [sheet$].");
            List<object[]> rows = new List<object[]>();
            int width = 0;
            try
            {
                using (FileStream file = File.OpenRead(Connection.DataSource))
                using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(file))
                {
                    while (!string.Equals(reader.Name, into.Groups["sheet"].Value, StringComparison.OrdinalIgnoreCase))
                        if (!reader.NextResult())
                            throw new OleDbException("The Microsoft Jet database engine could not find the object '" + into.Groups["sheet"].Value + "$'.");
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        for (int i = 0; i < row.Length; i++)
                            row[i] = reader.GetValue(i);
                        rows.Add(row);
                        width = Math.Max(width, row.Length);
                    }
                }
            }
            catch (OleDbException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new OleDbException("External table is not in the expected format.", ex);
            }

            using (SqliteConnection database = OleDbConnection.OpenDatabase(into.Groups["db"].Value))
            {
                string[] columns = new string[width];
                string[] names = new string[width];
                for (int i = 0; i < width; i++)
                {
                    columns[i] = "F" + (i + 1) + " TEXT";
                    names[i] = "@p" + i;
                }
                Run(new SqliteCommand("CREATE TABLE [" + into.Groups["table"].Value + "] (" + string.Join(", ", columns) + ")", database).ExecuteNonQuery);
                using (SqliteTransaction transaction = database.BeginTransaction())
                {
                    foreach (object[] row in rows)
                    {
                        SqliteCommand insert = new SqliteCommand("INSERT INTO [" + into.Groups["table"].Value + "] VALUES (" + string.Join(", ", names) + ")", database, transaction);
                        for (int i = 0; i < width; i++)
                            insert.Parameters.Add(new SqliteParameter("@p" + i, i < row.Length && row[i] != null ? (object)Convert.ToString(row[i], CultureInfo.InvariantCulture) : DBNull.Value));
                        Run(insert.ExecuteNonQuery);
                    }
                    transaction.Commit();
                }
            }
            return rows.Count;
        }
    }

    public class OleDbDataReader
    {
        private readonly DataTable rows;
        private int current = -1;

        internal OleDbDataReader(DataTable rows)
        {
            this.rows = rows;
        }

        public bool HasRows
        {
            get { return rows.Rows.Count > 0; }
        }

        public bool Read()
        {
            return ++current < rows.Rows.Count;
        }

        public object this[int ordinal]
        {
            get { return rows.Rows[current][ordinal]; }
        }
    }

    public class OleDbDataAdapter
    {
        private readonly OleDbCommand selectCommand;

        /// <summary>
        /// This stub gives no way to set a select command later. Fill on an adapter made this way
        /// fails with a NullReferenceException, where OleDb throws InvalidOperationException.
        /// </summary>
        public OleDbDataAdapter()
        {
        }

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            this.selectCommand = selectCommand;
        }

        /// <summary>
        /// Opens a closed connection for the query and closes it again, as OleDb does.
        /// </summary>
        public int Fill(DataTable dataTable)
        {
            OleDbConnection connection = selectCommand.Connection;
            bool opened = connection.State == ConnectionState.Closed;
            if (opened)
                connection.Open();
            try
            {
                DataTable result = selectCommand.Query();
                dataTable.Load(result.CreateDataReader());
                return result.Rows.Count;
            }
            finally
            {
                if (opened)
                    connection.Close();
            }
        }
    }
}
