/*
 * Holds the latest statistics in one shared instance and persists it as XML at a path relative to
 * the process's current directory. Panels set fields such as VulnLevelCount on GetInstance. Save
 * serialises the public read-write properties not marked XmlIgnore, and Load replaces the shared
 * instance with the file's contents. Exists is never written to the file, and Load sets it true
 * only on success.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;
using NorveRio;

namespace StatisticsUI
{
    [Serializable]
    public class LastStatistics
    {
        #region Constants
        private const string LAST_STATISTICS_FILE = "Data/Cache/statui.xml";
        #endregion

        #region Singleton
        /// <summary>
        /// Created lazily by GetInstance and replaced wholesale by Load, so a reference obtained
        /// before Load keeps pointing at the old object.
        /// </summary>
        static LastStatistics lastStatistics;
        [XmlIgnore]
        public static LastStatistics GetInstance
        {
            get
            {
                if (lastStatistics == null)
                {
                    lastStatistics = new LastStatistics();
                }
                return lastStatistics;
            }
        }
        #endregion

        #region Properties
        private bool exists = false;
        [XmlIgnore]
        public bool Exists
        {
            get { return exists; }
            set { exists = value; }
        }

        private int overallVulnLevel = 0;
        public int OverallVulnLevel
        {
            get { return overallVulnLevel; }
            set { overallVulnLevel = value; }
        }

        private int highCompCount = 0;
        public int HighCompCount
        {
            get { return highCompCount; }
            set { highCompCount = value; }
        }

        private int mediumCompCount = 0;
        public int MediumCompCount
        {
            get { return mediumCompCount; }
            set { mediumCompCount = value; }
        }

        private int lowCompCount = 0;
        public int LowCompCount
        {
            get { return lowCompCount; }
            set { lowCompCount = value; }
        }

        private int naCompCount = 0;
        public int NaCompCount
        {
            get { return naCompCount; }
            set { naCompCount = value; }
        }

        private List<DbComputer> dbComputers = new List<DbComputer>();
        [XmlArray]
        public List<DbComputer> DbComputers
        {
            get { return dbComputers; }
            set { dbComputers = value; }
        }

        /// <summary>
        /// Assigned by VulnLevelsOverTimePanel.Refresh and plotted again by its LoadLastStatistics.
        /// </summary>
        private SerializableDictionary<DateTime, VulnerabilityLevelCount> vulnLevelCount = new SerializableDictionary<DateTime, VulnerabilityLevelCount>();
        public SerializableDictionary<DateTime, VulnerabilityLevelCount> VulnLevelCount
        {
            get { return vulnLevelCount; }
            set { vulnLevelCount = value; }
        }
        #endregion

        #region Constructor
        private LastStatistics() { }
        #endregion
        
        #region Methods
        /// <summary>
        /// On success, the deserialised object becomes the shared instance with exists set, and the
        /// instance Load was called on is left unchanged. On a missing file or bad XML, the error
        /// is logged and Exists is set false on the calling instance, which is the shared one when
        /// called through GetInstance.
        /// </summary>
        public void Load()
        {
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(LastStatistics));
                using (StreamReader reader = new StreamReader(LAST_STATISTICS_FILE))
                {
                    lastStatistics = (LastStatistics)xmlSerializer.Deserialize(reader);
                }
                if (lastStatistics != null)
                {
                    lastStatistics.exists = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                GFILog.LogError("Could not deserialize the last statistics : " + ex.Message);
            }
            this.Exists = false;
        }

        /// <summary>
        /// Overwrites the cache file with this instance. Failures, such as a missing Data/Cache
        /// directory, are logged and not rethrown.
        /// </summary>
        public void Save()
        {
            try
            {
                StreamWriter writer = new StreamWriter(LAST_STATISTICS_FILE);
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(LastStatistics));
                xmlSerializer.Serialize(writer, this);
                writer.Close();
            }
            catch (Exception ex)
            {
                GFILog.LogError("Could not serialize the last statistics : " + ex.Message);
            }
        }
        #endregion
    }
}
