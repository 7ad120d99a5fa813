using System.Data;
using System.IO;
using CRMIMODULELib;
using Mono.Data.Sqlite;
using StatisticsUI;
using Xunit;

namespace Tests
{
    public class DatabaseTests
    {
        [Fact]
        public void GenericDbConnectionReturnsTheRowsOfTheCallersSql()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            EngineStore.DatabasePath = Path.Combine(dir, "scans.db");

            // The first connection makes the database from the schema.
            GenericDbConnection db = new GenericDbConnection();
            db.Connect();
            db.Close();
            using (SqliteConnection con = new SqliteConnection("Data Source=" + EngineStore.DatabasePath))
            using (SqliteCommand cmd = con.CreateCommand())
            {
                con.Open();
                cmd.CommandText = "INSERT INTO [Scans] VALUES (1, 10, '2024-01-01 10:00:00', 'host1');" +
                    "INSERT INTO [AppsInstalled] VALUES (1, 'Editor', NULL, 'Pub', 1);" +
                    "INSERT INTO [AppsInstalled] VALUES (1, 'Viewer', '2.0', 'Pub', 0);";
                cmd.ExecuteNonQuery();
            }

            db = new GenericDbConnection();
            db.Connect();
            DataSet ds = db.GetDataSet("SELECT [A].[AppName], IIF(ISNULL([A].[AppVersion]), 'Empty Version', [A].[AppVersion]) AS [V] " +
                "FROM [AppsInstalled] AS [A] INNER JOIN [Scans] AS [C] ON [A].[ScanID] = [C].[ScansID] WHERE [A].[Unauthorized] = 1");
            db.Close();

            DataTable rows = ds.Tables[0];
            Assert.Equal(1, rows.Rows.Count);
            Assert.Equal("Editor", rows.Rows[0]["AppName"].ToString());
            Assert.Equal("Empty Version", rows.Rows[0]["V"].ToString());
            Directory.Delete(dir, true);
        }
    }
}
