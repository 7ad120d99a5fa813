using System;
using System.Windows.Forms;
using AxMSTSCLib;

namespace OpenRemoteDesktop
{
    /// <summary>
    /// A tab that holds one remote desktop session: the RDP client control, filling the tab.
    /// </summary>
    public class RemoteDesktopControllerTabPage : TabPage
    {
        public AxMsRdpClient4 rdpc;

        /// <summary>
        /// The window of the page that owns the tab.
        /// </summary>
        public IntPtr AppHandle;

        public RemoteDesktopControllerTabPage()
        {
            rdpc = new AxMsRdpClient4();
            rdpc.Dock = DockStyle.Fill;
            this.Controls.Add(rdpc);
        }

        /// <summary>
        /// Hands the machine's server, credentials and settings to the client and connects.
        /// </summary>
        public void Connect(Machine machine)
        {
            rdpc.Server = machine.MachineName;
            rdpc.Domain = machine.DomainName;
            rdpc.UserName = machine.UserName;
            rdpc.AdvancedSettings2.ClearTextPassword = machine.Password;
            rdpc.ColorDepth = (int)machine.ColorDepth;
            rdpc.AdvancedSettings2.RedirectDrives = machine.ShareDiskDrives;
            rdpc.AdvancedSettings2.RedirectPrinters = machine.SharePrinters;
            rdpc.Connect();
        }

        /// <summary>
        /// Returns the client's connection state before the call: 1 if a session was disconnected,
        /// 0 if there was none.
        /// </summary>
        public int Disconnect()
        {
            int connected = rdpc.Connected;
            if (connected != 0)
                rdpc.Disconnect();
            return connected;
        }
    }
}
