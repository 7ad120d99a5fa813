using System;
using System.Diagnostics;
using System.IO;
using NorveRio;

namespace ExecutiveReportsUI
{
    /// <summary>
    /// Generates one executive report: runs the report exporter (HtmlExport.exe, beside the data folder)
    /// for the scan session into a new %TEMP%\Rpexportop* folder and returns the path of the report;
    /// it throws when no report was written.
    /// </summary>
    public class GenerateReportThread
    {
        private MainForm owner;
        private int scanSessionID;
        private string reportID;
        private string dataDir;

        public GenerateReportThread(MainForm owner)
        {
            this.owner = owner;
        }

        public int ScanSessionID
        {
            get { return scanSessionID; }
            set { scanSessionID = value; }
        }

        public string ReportID
        {
            get { return reportID; }
            set { reportID = value; }
        }

        public string DataDir
        {
            get { return dataDir; }
            set { dataDir = value; }
        }

        /// <summary>
        /// Runs the exporter and waits for it. It writes outputDir/ReportID/ReportID.htm, or the call throws.
        /// </summary>
        public string ThreadStart()
        {
            string outputDir = Path.Combine(Path.GetTempPath(), "Rpexportop" + Guid.NewGuid().ToString("N"));

            Process exporter = new Process();
            exporter.StartInfo.FileName = Path.Combine(Path.GetDirectoryName(DataDir), "HtmlExport.exe");
            exporter.StartInfo.Arguments = string.Format("/reportId:{0} /session:{1} \"/outputDir:{2}\"", ReportID, ScanSessionID, outputDir);
            exporter.StartInfo.UseShellExecute = false;
            exporter.StartInfo.CreateNoWindow = true;
            LANDETROLog.LogInfo("Exporting {0} for session {1}.", ReportID, ScanSessionID);
            exporter.Start();
            exporter.WaitForExit();

            string report = Path.Combine(Path.Combine(outputDir, ReportID), ReportID + ".htm");
            if (!File.Exists(report))
            {
                throw new FileNotFoundException(string.Format("The exporter wrote no report {0} for session {1} (exit code {2})", ReportID, ScanSessionID, exporter.ExitCode), report);
            }
            return report;
        }
    }
}
