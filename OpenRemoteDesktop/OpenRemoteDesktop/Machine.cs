using System;

namespace OpenRemoteDesktop
{
    /// <summary>
    /// The settings of one remote desktop connection, handed to RemoteDesktopControllerTabPage.Connect.
    /// </summary>
    public class Machine
    {
        /// <summary>
        /// Colour depths of the RDP client, in bits per pixel.
        /// </summary>
        public enum Colors
        {
            Colors256 = 8,
            HighColor15 = 15,
            HighColor16 = 16,
            TrueColor = 24
        }

        public string RemoteDesktopConnectionName = "";
        public string MachineName = "";
        public string DomainName = "";
        public string UserName = "";
        public string Password = "";
        public Colors ColorDepth = Colors.TrueColor;
        public bool ShareDiskDrives;
        public bool SharePrinters;
    }
}
