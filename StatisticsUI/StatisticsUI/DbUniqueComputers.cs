using System;
using System.Collections.Generic;
using System.Data;

namespace StatisticsUI
{
    /// <summary>
    /// The computers of the scan results database, each once (by IP, with the vulnerability level of
    /// its latest scan), and for each scan the number of its computers at each level category.
    /// </summary>
    public class DbUniqueComputers
    {
        // A computer without a vulnerability level row has none (Na).
        private const string COMPUTERS_QUERY = "SELECT [S].[IP], [V].[VulnLevel], [C].[CreatedOn] " +
                                               "FROM ([Scan] AS [S] INNER JOIN [Scans] AS [C] ON [S].[ScansID] = [C].[ScansID]) " +
                                               "LEFT JOIN [VulnLevels] AS [V] ON [S].[ScanID] = [V].[ScanID] ORDER BY [C].[CreatedOn]";

        private Dictionary<string, DbComputer> computers = new Dictionary<string, DbComputer>();
        public Dictionary<string, DbComputer> Computers
        {
            get { return computers; }
        }

        private SerializableDictionary<DateTime, VulnerabilityLevelCount> vulnComputersHistory = new SerializableDictionary<DateTime, VulnerabilityLevelCount>();
        public SerializableDictionary<DateTime, VulnerabilityLevelCount> VulnComputersHistory
        {
            get { return vulnComputersHistory; }
        }

        /// <summary>
        /// Reads the computers of every scan, oldest scan first.
        /// </summary>
        public DbUniqueComputers()
        {
            GenericDbConnection db = new GenericDbConnection();
            db.Connect();
            DataSet ds = db.GetDataSet(COMPUTERS_QUERY);
            db.Close();

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                DbComputer computer = new DbComputer();
                computer.VulnLevel = row["VulnLevel"] is DBNull ? 0 : Convert.ToInt32(row["VulnLevel"]);
                computers[row["IP"].ToString()] = computer;

                DateTime timestamp = Convert.ToDateTime(row["CreatedOn"]);
                VulnerabilityLevelCount count;
                if (!vulnComputersHistory.TryGetValue(timestamp, out count))
                {
                    count = new VulnerabilityLevelCount();
                    vulnComputersHistory.Add(timestamp, count);
                }
                // The categories of DashboardPanels.OverallVulnLevelPanel.GetVulnLevelCategoryText.
                count.Total++;
                if (computer.VulnLevel <= 0)
                    count.Na++;
                else if (computer.VulnLevel <= 4)
                    count.Low++;
                else if (computer.VulnLevel <= 7)
                    count.Medium++;
                else
                    count.High++;
            }
        }
    }
}

namespace StatisticsUI.Utils
{
    // The dashboard panels import this namespace; nothing of theirs is left in it.
}
