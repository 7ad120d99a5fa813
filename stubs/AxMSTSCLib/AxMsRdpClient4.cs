// Stand-in for the Remote Desktop ActiveX client (AxMSTSCLib): a plain control that keeps the
// server, user and settings it is given, shows them, and connects to nothing.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AxMSTSCLib
{
    public class IMsTscAxEvents_OnDisconnectedEvent
    {
        public int discReason;

        public IMsTscAxEvents_OnDisconnectedEvent(int discReason)
        {
            this.discReason = discReason;
        }
    }

    public delegate void IMsTscAxEvents_OnDisconnectedEventHandler(object sender, IMsTscAxEvents_OnDisconnectedEvent e);

    public class MsRdpClientAdvancedSettings
    {
        public string ClearTextPassword = "";
        public bool RedirectDrives;
        public bool RedirectPrinters;
    }

    public class AxMsRdpClient4 : Control
    {
        public string Server = "";
        public string Domain = "";
        public string UserName = "";
        public int ColorDepth;
        public MsRdpClientAdvancedSettings AdvancedSettings2 = new MsRdpClientAdvancedSettings();
        private short connected;

        public event IMsTscAxEvents_OnDisconnectedEventHandler OnDisconnected;

        public short Connected
        {
            get { return connected; }
        }

        public void Connect()
        {
            connected = 1;
            Invalidate();
        }

        /// <summary>
        /// Like the client, reports the end of the session through OnDisconnected from the message
        /// loop, after the call has returned (reason 1: local disconnection).
        /// </summary>
        public void Disconnect()
        {
            connected = 0;
            Invalidate();
            if (OnDisconnected != null && IsHandleCreated)
                BeginInvoke(OnDisconnected, this, new IMsTscAxEvents_OnDisconnectedEvent(1));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            string user = Domain != "" ? Domain + "\\" + UserName : UserName;
            string text = string.Format("{0}\n{1}\n{2} bpp, drives: {3}, printers: {4}\n{5}", Server, user, ColorDepth,
                AdvancedSettings2.RedirectDrives, AdvancedSettings2.RedirectPrinters, connected != 0 ? "connected" : "disconnected");
            TextRenderer.DrawText(e.Graphics, text, Font, ClientRectangle, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
