// Stand-in for the scan results plug-in (idSecurityScanner), a native module of the larger product that is not
// in this repo. It shows no content of its own. It answers the STATE call of the executive report pages the way
// the plug-in reports a finished scan: a BroadcastFromDelphiPlugin call back to the caller with ScanStarted 0 and
// the newest session of the scan database (none when the database holds no scan). Every other call does nothing.
using System.Data;
using System.Xml;
using GfiAppFramework.UI;
using StatisticsUI;

namespace SecurityScannerUI
{
    public class ScanResultsPage : PageControl
    {
        public override object OnRequest(string senderId, string method, params object[] list)
        {
            string requestXML = list.Length > 0 ? list[0] as string : null;
            if (requestXML == null)
                return null;
            XmlDocument request = new XmlDocument();
            request.LoadXml(requestXML);
            XmlElement call = (XmlElement)request.SelectSingleNode("module/call[@method='STATE']");
            if (call == null)
                return null;

            GenericDbConnection db = new GenericDbConnection();
            db.Connect();
            DataTable newest = db.GetDataSet("SELECT [Session] FROM [Scans] WHERE [ScansID] = (SELECT MAX([ScansID]) FROM [Scans])").Tables[0];
            db.Close();
            if (newest.Rows.Count == 0)
                return null;

            string caller = call.GetAttribute("caller");
            string broadcast = string.Format("<module name=\"SecurityScannerUI\"><call module=\"{0}\" method=\"BroadcastFromDelphiPlugin\"><params>" +
                "<param name=\"ScanStarted\" value=\"0\"/><param name=\"SessionID\" value=\"{1}\"/></params></call></module>", caller, newest.Rows[0][0]);
            Framework.SendRequest(ID, caller, "BroadcastFromDelphiPlugin", false, broadcast);
            return null;
        }
    }
}
