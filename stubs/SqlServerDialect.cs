// Stand-in for a SQL Server connection (SQL Server can't be had here): LINQ to SQL speaks only
// SQL Server's dialect, so this wrapper hands every command to MariaDB through MySqlConnector
// after rewriting the few constructs LINQ to SQL emits that MariaDB reads differently.
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace SqlServerDialect
{
    public class SqlServerConnection : DbConnection
    {
        internal readonly MySqlConnection Inner;

        public SqlServerConnection(string connectionString) { Inner = new MySqlConnection(connectionString); }

        public override string ConnectionString { get => Inner.ConnectionString; set => Inner.ConnectionString = value; }
        public override string Database => Inner.Database;
        public override string DataSource => Inner.DataSource;
        /// <summary>
        /// Reports MariaDB's version string, not a SQL Server one.
        /// </summary>
        public override string ServerVersion => Inner.ServerVersion;
        public override ConnectionState State => Inner.State;
        public override void ChangeDatabase(string databaseName) => Inner.ChangeDatabase(databaseName);
        public override void Open() => Inner.Open();
        public override void Close() => Inner.Close();
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => new SqlServerTransaction(this, Inner.BeginTransaction(isolationLevel));
        protected override DbCommand CreateDbCommand() => new SqlServerCommand { Connection = this };
    }

    public class SqlServerTransaction : DbTransaction
    {
        readonly SqlServerConnection connection;
        internal readonly MySqlTransaction Inner;

        internal SqlServerTransaction(SqlServerConnection connection, MySqlTransaction inner) { this.connection = connection; Inner = inner; }

        protected override DbConnection DbConnection => connection;
        public override IsolationLevel IsolationLevel => Inner.IsolationLevel;
        public override void Commit() => Inner.Commit();
        public override void Rollback() => Inner.Rollback();
    }

    public class SqlServerCommand : DbCommand
    {
        readonly MySqlCommand inner = new MySqlCommand();
        SqlServerConnection connection;
        SqlServerTransaction transaction;

        public override string CommandText { get; set; }
        public override int CommandTimeout { get => inner.CommandTimeout; set => inner.CommandTimeout = value; }
        public override CommandType CommandType { get => inner.CommandType; set => inner.CommandType = value; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get => inner.UpdatedRowSource; set => inner.UpdatedRowSource = value; }
        protected override DbParameterCollection DbParameterCollection => inner.Parameters;

        protected override DbConnection DbConnection
        {
            get => connection;
            set { connection = (SqlServerConnection)value; inner.Connection = connection?.Inner; }
        }

        protected override DbTransaction DbTransaction
        {
            get => transaction;
            set { transaction = (SqlServerTransaction)value; inner.Transaction = transaction?.Inner; }
        }

        public override void Cancel() => inner.Cancel();
        /// <summary>
        /// Does nothing here, while SqlCommand.Prepare makes a prepared statement on the server.
        /// </summary>
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() => inner.CreateParameter();
        /// <summary>
        /// Unlike SqlCommand, which sends CommandText as set, each execute method passes it through
        /// Rewrite and copies the result into the MySqlCommand.
        /// </summary>
        public override int ExecuteNonQuery() { inner.CommandText = Rewrite(CommandText); return inner.ExecuteNonQuery(); }
        public override object ExecuteScalar() { inner.CommandText = Rewrite(CommandText); return inner.ExecuteScalar(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { inner.CommandText = Rewrite(CommandText); return inner.ExecuteReader(behavior); }

        /// <summary>Turns the SQL Server text LINQ to SQL writes into MariaDB's.</summary>
        public static string Rewrite(string sql)
        {
            sql = sql.Replace("[dbo].", "");
            // "EXEC @RETURN_VALUE = [SP_GetParkingLog] @Start_Date = @p0, @End_Date = @p1" becomes
            // "CALL SP_GetParkingLog(@p0, @p1)", keeping argument order and dropping the return
            // value.
            var call = Regex.Match(sql, @"^\s*EXEC @RETURN_VALUE = \[(\w+)\](.*)$", RegexOptions.Singleline);
            if (call.Success)
            {
                var arguments = Regex.Matches(call.Groups[2].Value, @"= (@p\d+)").Cast<Match>().Select(m => m.Groups[1].Value);
                return "CALL " + call.Groups[1].Value + "(" + string.Join(", ", arguments) + ")";
            }
            sql = Regex.Replace(sql, @"\s*SELECT CONVERT\(Int,SCOPE_IDENTITY\(\)\)", ";SELECT LAST_INSERT_ID()");
            sql = Regex.Replace(sql, @"\[(\w+)\]", "`$1`").Replace("GETDATE()", "NOW()");
            for (var top = Regex.Match(sql, @"SELECT TOP \((\w+|@\w+)\) "); top.Success; top = Regex.Match(sql, @"SELECT TOP \((\w+|@\w+)\) "))
            {
                // LIMIT goes where the query that TOP belongs to ends: before the parenthesis
                // that closes its subquery, or at the end of the text.
                int end = top.Index + top.Length, depth = 0;
                for (; end < sql.Length; end++)
                {
                    if (sql[end] == '(') depth++;
                    else if (sql[end] == ')' && depth-- == 0) break;
                }
                sql = sql.Substring(0, top.Index) + "SELECT " + sql.Substring(top.Index + top.Length, end - top.Index - top.Length)
                    + " LIMIT " + top.Groups[1].Value + sql.Substring(end);
            }
            return sql;
        }
    }
}
