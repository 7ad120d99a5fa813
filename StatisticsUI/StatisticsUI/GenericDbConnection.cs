using System;
using System.Data;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace StatisticsUI
{
    /// <summary>
    /// Connection to the scan results database that the engine's DbConfig names (a SQLite file).
    /// GetDataSet runs the callers' SQL and returns its rows as the first table of a DataSet.
    /// </summary>
    public class GenericDbConnection
    {
        private const string GUID_KEY = "7C5B7940-3BC4-4888-A8E4-F948A163BD20";

        private SqliteConnection connection;

        static GenericDbConnection()
        {
            SqliteFunction.RegisterFunction(typeof(IsNullFunction));
        }

        public void Connect()
        {
            CRMIMODULELib.DbConfig config = new CRMIMODULELib.DbConfigClass();
            connection = new SqliteConnection(config.GetConnectionString(GUID_KEY));
            connection.Open();
        }

        public DataSet GetDataSet(string sql)
        {
            DataSet result = new DataSet();
            // ISNULL is an operator keyword in SQLite: the given SQL's ISNULL(value) calls IsNullValue.
            sql = Regex.Replace(sql, @"\bISNULL\s*\(", "IsNullValue(", RegexOptions.IgnoreCase);
            using (SqliteDataAdapter adapter = new SqliteDataAdapter(sql, connection))
            {
                adapter.Fill(result);
            }
            return result;
        }

        public void Close()
        {
            connection.Close();
        }

        /// <summary>The ISNULL(value) function of the given SQL's dialect.</summary>
        [SqliteFunction(Name = "IsNullValue", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class IsNullFunction : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                return args[0] == null || args[0] is DBNull;
            }
        }
    }
}
