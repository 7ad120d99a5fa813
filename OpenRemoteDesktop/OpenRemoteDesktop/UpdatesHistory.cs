/*
 * Hosts remote desktop sessions in tabs next to a list of scanned computers, and can switch remote
 * desktop on or off for a listed computer. OnRequest takes an XML request: "OpenRemoteConnection"
 * finds credentials (a matching computer profile first, then the default options) and opens a
 * session through CreateNewConnection, while "LoadComputers" fills lvComputers from the SQLite
 * scan database for one session. Tab 0 is always the computer list, and each later tab is a
 * session whose Machine is held in lstMachines at the tab index minus one; the disconnect handler
 * and DisconnectAllAction remove from both together to keep that pairing. Switching a computer's
 * remote desktop state first opens an authenticated connection to \\host with WNetAddConnection2,
 * then writes fDenyTSConnections in that host's remote registry. The action links and context menu
 * items are enabled, disabled, shown or hidden as sessions open and close and as the selected
 * computer changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;

using GfiAppFramework;
using GfiAppFramework.UI;
using bralavio;
using AxMSTSCLib;
using CRMIMODULELib;


namespace OpenRemoteDesktop
{

    /// <summary>
    /// A framework page: its ID, caption and context menu are set at the end of
    /// InitializeComponent, and OnRequest overrides the PageControl entry point that receives a
    /// sender id, a method name and arguments.
    /// </summary>
    [PagePart]
    public class UpdatesHistory : PageControl
    {
        #region Private members

        /// <summary>
        /// Key passed both to DbConfig.GetConnectionString and to PasswordStorageConfig.Connect, so
        /// the database reads and the password decryption depend on the same value.
        /// </summary>
        private const string GUID_KEY = "7C5B7940-3BC4-4888-A8E4-F948A163BD20";
        /// <summary>
        /// Window message ids: WM_CLOSE_TAB is WM_USER + 6, that is 1024 + 6 = 1030, which sits in
        /// the private message range above WM_USER.
        /// </summary>
        private const int WM_USER = 1024;
        private const int WM_CLOSE_TAB = WM_USER + 6;
        
        /// <summary>
        /// Zero, written into all four integer fields of NETRESOURCE by both remote status methods.
        /// </summary>
        private const int RESOURCETYPE_ANY = 0;

        //NPAddConnection3 Function
        //Connects to a network resource and redirects a local device to the network resource. 
        private const int CONNECT_UPDATE_PROFILE = 0x00000001;
        private const int CONNECT_INTERACTIVE = 0x00000008;
        private const int CONNECT_PROMPT = 0x00000010;

        /// <summary>
        /// True only while CreateNewConnection retries after running regsvr32. A second "class not"
        /// failure during that retry then skips the registration branch, so regsvr32 runs at most
        /// once per call and the recursion stops.
        /// </summary>
        private bool m_bRegisteringOcx = false;

        #region DLL Member

        /// <summary>
        /// Mirrors the Win32 NETRESOURCE layout field by field, so the field order must not change.
        /// Strings go out as wide-character pointers to match the W entry points imported below.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        internal struct NETRESOURCE
        {
            /// <summary>
            /// Both callers set the four integer fields to RESOURCETYPE_ANY (0).
            /// </summary>
            public int dwScope;
            public int dwType;
            public int dwDisplayType;
            public int dwUsage;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpLocalName;
            /// <summary>
            /// Set to "\\" plus the host name, and the same string is passed to
            /// WNetCancelConnection2 afterwards.
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpRemoteName;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpComment;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpProvider;
        }

        /// <summary>
        /// Win32 SendMessage with int wParam and lParam. SetLastError lets
        /// Marshal.GetLastWin32Error read the failure code after a call.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage", SetLastError = true)]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);

        /// <summary>
        /// Returns 0 on success and a Win32 error code otherwise; callers only test for 0. The
        /// password comes before the user name, as in the native signature, so swapping the
        /// arguments would send the user name as the password.
        /// </summary>
        [DllImport("mpr.dll", EntryPoint = "WNetAddConnection2W", CharSet = CharSet.Unicode)]
        private static extern int WNetAddConnection2(
        ref NETRESOURCE lpNetResource,
        string lpPassword,
        string lpUsername,
        int dwFlags);

        /// <summary>
        /// With bForce true the connection is dropped even if it is in use. Both remote status
        /// methods call this whether or not the add succeeded.
        /// </summary>
        [DllImport("mpr.dll", EntryPoint = "WNetCancelConnection2W", CharSet = CharSet.Unicode)]
        private static extern int WNetCancelConnection2(string lpHostName, int dwFlags, bool bForce);

        #endregion

        #endregion

        #region Public members

        /// <summary>
        /// This list is indexed in parallel with the session tabs (tab 1 onwards) by the disconnect
        /// handler, so its entries must stay in the same order as the tabs.
        /// </summary>
        public List<Machine> lstMachines = new List<Machine>();

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UpdatesHistory class.
        /// </summary>
        public UpdatesHistory()
        {
            // Logging starts first so that the constructor's own messages and any
            // InitializeComponent failure are recorded.
            NorveRio.GFILog.InitializeLogging("OpenRemoteDesktop", "simpletools");
            NorveRio.GFILog.LogInfo("UpdatesHistory>>1");
            try
            {
                // A failure here is logged and swallowed, and construction goes on with whatever
                // controls were created.
                this.InitializeComponent();
            }
            catch (Exception ex)
            {
                NorveRio.GFILog.LogError("UpdatesHistory error>>" + ex.Message);
            }
            
            NorveRio.GFILog.LogInfo("UpdatesHistory>>2");
            // Forces the window handle to exist; CreateNewConnection later passes this.Handle to
            // each session tab as AppHandle.
            this.CreateControl();
            //
            //Call column sorter
            //
            lvwColumnSorter = new ListViewColumnSorter();
            // Set after InitializeComponent because lvComputers exists only from then on.
            // lvComputers_ColumnClick changes the sorter's column and order and then calls Sort.
            this.lvComputers.ListViewItemSorter = lvwColumnSorter;
        }
        #endregion

        #region Events

        public override object OnRequest(string senderId, string method, params object[] list)
        {
            NorveRio.GFILog.LogInfo("OnRequest>> {0} {1}", senderId, method);
            if (list.Length == 1 && list[0]!=null && list[0] is string)
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(list[0].ToString());

                    XmlNode rootNode = doc.DocumentElement;

                    XmlNode params_Node = null;
                    // Both nodes are optional. A missing call element leaves methodToCall empty,
                    // so neither branch runs; a missing params element under a known method throws
                    // NullReferenceException, which the catch below logs.
                    if (rootNode.SelectSingleNode("call/params") != null)
                    {
                        params_Node = rootNode.SelectSingleNode("call/params");
                    }

                    XmlNode call_Node = null;
                    if (rootNode.SelectSingleNode("call") != null)
                    {
                        call_Node = rootNode.SelectSingleNode("call");
                    }

                    string methodToCall = "";
                    if (call_Node != null && call_Node.Attributes.GetNamedItem("method") != null)
                        methodToCall = call_Node.Attributes.GetNamedItem("method").Value;


                    // Method names are matched exactly and are case-sensitive; unknown names do
                    // nothing.
                    if (methodToCall == "OpenRemoteConnection")
                    {
                        // Only the first child of params is read; its value attribute is the host
                        // to connect to.
                        String strHostName = params_Node.ChildNodes[0].Attributes.GetNamedItem("value").Value;
                        String strUserName = "";
                        String strPassword = "";
                        //
                        // try to get the credentials from profiles
                        //
                        GetCredentialsProfiles(strHostName, ref strUserName, ref strPassword);
                        //
                        // if the default credentials is empty , try to get default credentials
                        //
                        if (strUserName == "")
                            GetDefaultCredetials(ref strUserName, ref strPassword);
                        // The credential lookups fill these through out parameters of COM calls,
                        // which can leave null. They become empty strings so that Trim in
                        // CreateNewConnection does not throw.
                        if (strUserName == null)
                            strUserName = "";
                        if (strPassword == null)
                            strPassword = "";
                        // Requests always connect with no domain, TrueColor depth, and disk and
                        // printer sharing on.
                        CreateNewConnection(strHostName, "", strUserName, strPassword, Machine.Colors.TrueColor, true, true);
                    }

                    if (methodToCall == "LoadComputers")
                    {
                        String sessionID = params_Node.ChildNodes[0].Attributes.GetNamedItem("value").Value;
                        // The returned row count is not used here; GetComputersDB switches the
                        // panels itself.
                        GetComputersDB(sessionID);
                    }

                }
                catch (Exception ex)
                {
                    NorveRio.GFILog.LogError("OnRequest<<" + ex.Message);
                }
            }
            NorveRio.GFILog.LogInfo("OnRequest<<");
            return null;
        }

        public override void OnSelect()
        {
            // Clears the framework status bar each time the page is selected, before the base
            // class handles selection.
            Framework.SetStatusBar("", -1, false);
            base.OnSelect();
        }

        /// <summary>
        /// Returns false when the target is the local computer by name or by one of its addresses,
        /// or when the remote desktop client cannot be created and mstscax.dll is absent. Returns
        /// true when a tab with the same name already exists or a new session is started, and also
        /// after the register-and-retry path, whatever the retry returned. Example: with local name
        /// PC01, a request for "pc01" becomes "PC01" and is refused.
        /// </summary>
        private Boolean CreateNewConnection(string MachineName, string DomainName, string UserName, string Password, Machine.Colors ColorDepth, bool ShareDiskDrives, bool SharePrinters )
        {
            NorveRio.GFILog.LogInfo("CreateNewConnection>>");
            try
            {
                //
                // Check the command not be called from local machine
                //
                String strLocalMachineName = System.Windows.Forms.SystemInformation.ComputerName.ToUpper();
                // Hidden on every call, so a client-missing page shown by an earlier failure goes
                // away when a new attempt starts.
                webBrowserRDCP.Visible = false;
                if (MachineName.ToUpper() == strLocalMachineName)
                {
                    MessageBox.Show("You can not connect to local computer!");
                    return false;
                }
                //
                // Check the IP
                //
                IPAddress[] arrLocalIP;
                arrLocalIP = GetLocalIP();
                // Compares MachineName exactly as given, before the Trim below, against each local
                // address written as text.
                for (int i = 0; i < arrLocalIP.Length; i++)
                {
                    if (MachineName == arrLocalIP[i].ToString())
                    {

                        MessageBox.Show("You can not connect to local computer!");
                        return false;
                    }
                }
                if (!tcOpenRemoteDesktop.Visible)
                    tcOpenRemoteDesktop.Visible = true;
                //
                // Add new tabpage (new connection) to tabcontrol
                //
                Machine machine = new Machine();
                machine.RemoteDesktopConnectionName = MachineName.Trim();
                // Null user name and password become empty first because Trim on null throws.
                if (UserName == null)
                    UserName = "";
                if (Password == null)
                    Password = "";

                machine.UserName = UserName.Trim();
                machine.Password = Password.Trim();

                machine.MachineName = MachineName.Trim();
                machine.DomainName = DomainName.Trim();
                machine.ColorDepth = ColorDepth;

                machine.ShareDiskDrives = ShareDiskDrives;
                machine.SharePrinters = SharePrinters;

                RemoteDesktopControllerTabPage tab = new RemoteDesktopControllerTabPage();
                tab.MouseEnter += new EventHandler(tabPage1_MouseEnter);
                // The tab text is the connection name and serves as the tab's identity in the
                // duplicate check below.
                tab.Text = machine.RemoteDesktopConnectionName;
                tab.AppHandle = this.Handle;

                // A tab with the same text, the computer list tab included, is reused: it is
                // selected and true is returned before anything is added, so lstMachines stays
                // aligned with the tabs. Opening "srv1" twice selects the first "srv1" tab.
                foreach (TabPage tabTemp in tcOpenRemoteDesktop.TabPages)
                {
                    if (tabTemp.Text == tab.Text)
                    {
                        tcOpenRemoteDesktop.SelectTab(tabTemp);
                        return true;
                    }
                }

                // The tab and its Machine are appended together, so tab n always pairs with
                // lstMachines[n - 1]. The disconnect handler is attached before Connect, so a
                // disconnection raised during Connect is still handled.
                tcOpenRemoteDesktop.TabPages.Add(tab);
                lstMachines.Add(machine);
                tab.rdpc.OnDisconnected += new IMsTscAxEvents_OnDisconnectedEventHandler(rdConnection_OnDisconnected);

                tab.Connect(machine);

                tcOpenRemoteDesktop.SelectTab(tab);
                
                
                // Disconnect actions are switched on here; the disconnect paths and
                // tcOpenRemoteDesktop_SelectedIndexChanged switch them off again.
                commonTaskDisconnectAll.Enabled = true;
                disconnectAllToolStripMenuItem.Enabled = true;
                actionDisconnect.Enabled = true;
                disconnectToolStripMenuItem.Enabled = true;
            }
            catch (Exception ex)
            {
                // Any failure while building or connecting the tab ends up here. The recovery
                // taken depends on whether mstscax.dll exists in the system folder.
                NorveRio.GFILog.LogInfo("CreateNewConnection connection faild>>" + ex.Message );
                //
                // try to repaire the server module
                //
                String strOcx;
                strOcx = Environment.GetFolderPath(Environment.SpecialFolder.System);
                strOcx += @"\mstscax.dll";
                if (File.Exists(strOcx))
                {
                    // When the message mentions "CLASS NOT" and no retry is running, every session
                    // tab is removed and the computer list tab is put back. regsvr32 then
                    // registers the dll silently (/s), and this thread waits for it to exit before
                    // retrying.
                    if (ex.Message.ToUpper().Contains("CLASS NOT") && !m_bRegisteringOcx)
                    {
                        tcOpenRemoteDesktop.TabPages.Clear();
                        tcOpenRemoteDesktop.TabPages.Add(tabComputerList);
                         System.Diagnostics.Process childproc = new System.Diagnostics.Process(); 
                         childproc.EnableRaisingEvents = false; 
                         childproc.StartInfo.FileName = "regsvr32";
                         childproc.StartInfo.Arguments = "/s " + strOcx;
                         childproc.StartInfo.CreateNoWindow = false;
                         childproc.Start(); 
                         childproc.WaitForExit();
                         
                         // The flag is set for the recursive retry and cleared in finally, even if
                         // the retry throws. Control then falls through to the final return true.
                         m_bRegisteringOcx = true;
                         try
                         {
                             CreateNewConnection(MachineName, DomainName, UserName, Password, ColorDepth, ShareDiskDrives, SharePrinters);
                         }
                         finally
                         {
                             m_bRegisteringOcx = false;
                         }
                    }

                }
                else
                {
                    // Without the dll, a message naming the ActiveX client class or "class not"
                    // hides the tab control and the scan panel and shows a local template page in
                    // the browser. In every case this branch returns false.
                    if (ex.Message.ToUpper().Contains("AXMSTSCLIB.AXMSRDPCLIENT") || ex.Message.ToUpper().Contains("CLASS NOT"))
                    {
                        tcOpenRemoteDesktop.TabPages.Clear();
                        tcOpenRemoteDesktop.Visible = false;
                        pnlPerformScan.Visible = false;
                        webBrowserRDCP.Visible = true;
                        String strFolderPath = "";

                        // Removing the module file name from the full executable path leaves the
                        // folder with its trailing separator, and the template's relative path is
                        // appended to it. For example, C:\App\app.exe becomes
                        // C:\App\Data/Templates/template_remotedesktopclientnotinstalled.xml.
                        strFolderPath = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
                        strFolderPath = strFolderPath.Replace(System.Diagnostics.Process.GetCurrentProcess().MainModule.ModuleName, "");
                        strFolderPath += @"Data/Templates/template_remotedesktopclientnotinstalled.xml";
                        webBrowserRDCP.Navigate(strFolderPath);

                    }
                    NorveRio.GFILog.LogInfo("CreateNewConnection<<");
                    return false;
                }
                
            }
            NorveRio.GFILog.LogInfo("CreateNewConnection<<");
            return true;
        }

        /// <summary>
        /// The sender is the session tab; keyboard focus moves to its client when the mouse enters
        /// the tab.
        /// </summary>
        private void tabPage1_MouseEnter(object sender, EventArgs e)
        {
            (sender as RemoteDesktopControllerTabPage).rdpc.Focus();
        }

        /// <summary>
        /// The client's tab gives the index, and the matching entries are removed from both
        /// lstMachines and the tab pages. A tab already removed (Disconnect All) is left alone.
        /// </summary>
        private void rdConnection_OnDisconnected(object sender, AxMSTSCLib.IMsTscAxEvents_OnDisconnectedEvent e)
        {
            int nIndex = -1;
            // Only AxMsRdpClient4 senders are resolved, through the client's parent tab. nIndex
            // below 1 covers -1 (not found or another sender type) and 0 (the list tab). With tabs
            // [list, A, B], a disconnection from B gives index 2, so lstMachines[1] and tab 2 are
            // removed.
            if(sender is AxMsRdpClient4)
                nIndex = tcOpenRemoteDesktop.TabPages.IndexOf((sender as AxMsRdpClient4).Parent as TabPage);
            if (nIndex < 1)
                return;
            lstMachines.RemoveAt(nIndex - 1);
            //
            //remove tabpage
            //
            tcOpenRemoteDesktop.TabPages.RemoveAt(nIndex);
            
            // The disconnect actions are disabled here only once the tab control holds no pages at
            // all.
            if (tcOpenRemoteDesktop.TabPages.Count == 0)
            {
                actionDisconnect.Enabled = false;
                disconnectToolStripMenuItem.Enabled = false;
                commonTaskDisconnectAll.Enabled = false;
                
            }
        }

        /// <summary>
        /// The colour combo is filled with every Machine.Colors value. On OK the trimmed fields go
        /// to CreateNewConnection and its result is ignored. Exceptions are not caught here, unlike
        /// in lblNewConnection_Click.
        /// </summary>
        private void NewConnectionAction()
        {
            frmNewConnection frmnewConnection = new frmNewConnection();

            frmnewConnection.cmbColorDepth.DataSource = Enum.GetValues(typeof(Machine.Colors));

            if (frmnewConnection.ShowDialog() == DialogResult.OK)
            {
                pnlPerformScan.Visible = false;
                tcOpenRemoteDesktop.Visible = true;
                this.CreateNewConnection(frmnewConnection.txtMachineName.Text.Trim(), frmnewConnection.txtDomainName.Text.Trim(), frmnewConnection.txtUserName.Text.Trim(), frmnewConnection.txtPassword.Text.Trim(), (Machine.Colors)frmnewConnection.cmbColorDepth.SelectedItem, frmnewConnection.chkShareDiskDrives.Checked, frmnewConnection.chkSharePrinters.Checked);
            }
        }

        private void DisconnectAllAction()
        {
            try
            {
                int i;
               
                // Walks from the last tab down to index 1, so each removal leaves the indexes
                // still to be visited unchanged and the list tab at 0 is kept. Each tab's
                // Disconnect is called before the tab is removed.
                for (i = tcOpenRemoteDesktop.TabPages.Count - 1; i > 0; i--)
                {
                    (tcOpenRemoteDesktop.TabPages[i] as RemoteDesktopControllerTabPage).Disconnect();
                    tcOpenRemoteDesktop.TabPages.Remove(tcOpenRemoteDesktop.TabPages[i]);
                }
                // Cleared in one step to match the tabs, which now hold only the list tab.
                lstMachines.Clear();
                commonTaskDisconnectAll.Enabled = false;
                disconnectAllToolStripMenuItem.Enabled = false;
                actionDisconnect.Enabled = false;
                disconnectToolStripMenuItem.Enabled = false;
                // With no computers listed, the empty tab control is hidden and the scan prompt
                // panel is shown instead.
                if (lvComputers.Items.Count == 0)
                {
                    actionDisconnect.Enabled = false;
                    disconnectToolStripMenuItem.Enabled = false;
                    commonTaskDisconnectAll.Enabled = false;
                    disconnectAllToolStripMenuItem.Enabled = false;
                    tcOpenRemoteDesktop.Visible = false;
                    pnlPerformScan.Visible = true;
                }
            }
            catch (Exception ex)
            {
                NorveRio.GFILog.LogError("commonTaskDisconnectAll_LinkClicked<<" + ex.Message);
            }
        }
        /// <summary>
        /// Link handlers forward to shared actions so that the links and the context menu items
        /// behave the same way.
        /// </summary>
        private void commonTaskNewConnection_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            NewConnectionAction();
        }

        private void commonTaskDisconnectAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DisconnectAllAction();
        }

        private void actionDisconnect_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DisconnectSelectedTabAction();
            
        }

        #endregion

        /// <summary>
        /// Same flow as NewConnectionAction, but failures are logged. Both lblNewConnection and
        /// lblNewConnectionLV are wired to this handler.
        /// </summary>
        private void lblNewConnection_Click(object sender, EventArgs e)
        {
            try
            {
                frmNewConnection frmnewConnection = new frmNewConnection();

                frmnewConnection.cmbColorDepth.DataSource = Enum.GetValues(typeof(Machine.Colors));

                if (frmnewConnection.ShowDialog() == DialogResult.OK)
                {
                    pnlPerformScan.Visible = false;
                    tcOpenRemoteDesktop.Visible = true;
                    this.CreateNewConnection(frmnewConnection.txtMachineName.Text.Trim(), frmnewConnection.txtDomainName.Text.Trim(), frmnewConnection.txtUserName.Text.Trim(), frmnewConnection.txtPassword.Text.Trim(), (Machine.Colors)frmnewConnection.cmbColorDepth.SelectedItem, frmnewConnection.chkShareDiskDrives.Checked, frmnewConnection.chkSharePrinters.Checked);
                }
            }
            catch (Exception ex)
            {
                NorveRio.GFILog.LogError("lblNewConnection_Click<<" + ex.Message);
            }
        }

        /// <summary>
        /// Sends a StartScanUI request to the module idRemoteDesktopConnections, with an XML body
        /// whose call element has an empty method attribute. Both scan labels are wired to this
        /// handler.
        /// </summary>
        private void lblPerformScanNow_Click(object sender, EventArgs e)
        {
            try
            {
                //
                // switch to profiles view
                //
                String strBody = "";
                strBody = @"<module><call caller=""idRemoteDesktopConnections"" module=""StartScanUI"" run_in_background=""0"" method="""">";
                strBody += "</call></module>";

                Framework.SendRequest("idRemoteDesktopConnections", "StartScanUI", "", true, true, new object[] { strBody });

            }
            catch (Exception ex)
            {
                NorveRio.GFILog.LogError("lblPerformScanNow_Click<<" + ex.Message);
            }
        }

        /// <summary>
        /// Clears the list first, so on failure it stays empty, and returns the number of rows
        /// added (0 on failure). A row is skipped when its OS gets no image index or its host name
        /// matches the local computer name, compared case-insensitively.
        /// </summary>
        private int GetComputersDB(String strSessionID)
        {
            int i;
            i = 0;
            lvComputers.Items.Clear();
            try
            {
                //
                // build connection
                //
                CRMIMODULELib.DbConfig oConfig = new CRMIMODULELib.DbConfigClass();
                // The connection string comes from DbConfig, keyed by GUID_KEY.
                string connectionString = oConfig.GetConnectionString(GUID_KEY);
                Mono.Data.Sqlite.SqliteConnection m_cDb_Conn = new Mono.Data.Sqlite.SqliteConnection(connectionString);
                Mono.Data.Sqlite.SqliteDataAdapter m_cDb_Command = new Mono.Data.Sqlite.SqliteDataAdapter();
                System.Data.DataSet dsTable = new System.Data.DataSet();
                m_cDb_Conn.Open();
                // Joins scans to scan on scansid. The LEFT OUTER JOIN keeps only registry entries
                // mentioning DenyTerminalServerConnections, so a host without one still appears
                // with a null regentry, and a host with several matching entries yields one row
                // per entry.
                m_cDb_Command.SelectCommand = new Mono.Data.Sqlite.SqliteCommand("select [s].[ip], [s].[os], [s].[hostname],[r].[regentry] " +
                                                                                                " from ([scans] as [ss] INNER JOIN [scan] as [s]  ON [ss].[scansid]=[s].[scansid]) " +
                                                                                                " LEFT OUTER JOIN [registry] as [r] on ([s].[scanid]=[r].[scanid] and ([r].[regentry] like '%DenyTerminalServerConnections%')) " +
                                                                                                " WHERE [ss].[session]=?", m_cDb_Conn);
                // The session is bound as a positional parameter, so the "?" in the text
                // and the order of AddWithValue calls must match. A null session becomes an empty
                // string.
                m_cDb_Command.SelectCommand.Parameters.AddWithValue("@session", strSessionID ?? "");
                m_cDb_Command.Fill(dsTable);
                //
                //Get computer name
                //
                String strLocalMachineName = System.Windows.Forms.SystemInformation.ComputerName.ToUpper();
                foreach (System.Data.DataRow row in dsTable.Tables[0].Rows)
                {
                    ListViewItem li = new ListViewItem();
                    // GetImageIndex returns 2 to 8 for recognised systems and -1 otherwise, so
                    // this test keeps only recognised systems.
                    int nImageIndex = GetImageIndex(row["os"].ToString());
                    if (nImageIndex > 0 && strLocalMachineName != row["hostname"].ToString().ToUpper())
                    {
                        li.Text = row["ip"].ToString();
                        li.SubItems.Add(row["hostname"].ToString());
                        li.SubItems.Add(row["os"].ToString());
                        li.ImageIndex = nImageIndex;
                        //
                        //  Check remote desktop status
                        //
                        int nValue = 0;
                        // "0" is checked before "1", so text containing both counts as enabled. A
                        // null regentry becomes empty text and gives -1, which is then treated as
                        // disabled. Example: text ending in "=0" gives enabled; text ending in
                        // "=1" gives disabled.
                        if (row["regentry"].ToString().ToLower().Contains("0"))
                            nValue = 0;
                        else if (row["regentry"].ToString().ToLower().Contains("1"))
                            nValue = 1;
                        else
                        {
                            //
                            //If can not get the remote desktop status , it is disabled (default).
                            //
                            nValue = -1;
                        }
                        if (nValue == -1)
                            nValue = 1;
                        // The status text is the fourth column (SubItems[3]). The selection,
                        // double-click and Enter handlers compare it against these same resource
                        // strings.
                        if (nValue == 0)
                            li.SubItems.Add(OpenRemoteDesktop.Properties.Resources.IDS_RemoteEnabled);
                        else if (nValue == 1)
                            li.SubItems.Add(OpenRemoteDesktop.Properties.Resources.IDS_RemoteDisabled );
                        else
                            li.SubItems.Add(OpenRemoteDesktop.Properties.Resources.IDS_RemoteDisabled );

                        lvComputers.Items.Add(li);
                        // Counts only the rows actually added, which sets the return value and the
                        // panel choice below.
                        i ++;
                    }
                    
                }
                m_cDb_Conn.Close();
                // Both branches show and raise the tab control. The prompt panel inside the list
                // tab appears only when no computer was added.
                if (i > 0)
                {
                    pnlPerformScan.Visible = false;
                    tcOpenRemoteDesktop.Visible = true;
                    tcOpenRemoteDesktop.BringToFront();
                    pnlPerformScanLV.Visible = false;
                }
                else
                {
                    pnlPerformScan.Visible = false;
                    tcOpenRemoteDesktop.Visible = true;
                    tcOpenRemoteDesktop.BringToFront();
                    pnlPerformScanLV.Visible = true;
                }
            }
            catch (Exception ex)
            {
                NorveRio.GFILog.LogError("GetComputersDB<<" + ex.Message);
            }

            return i;

        }

        /// <summary>
        /// The order of tests matters: "2003" comes before "XP", and "2000" and "NT" are tested
        /// only after both. For example, "Microsoft Windows Server 2003" gives 5 and "Windows XP
        /// Professional" gives 4. Indexes point into imglstOperatingSystems, where 9 and 10 are the
        /// sort arrows. A null string throws in ToUpper, is logged, and gives -1.
        /// </summary>
        private int GetImageIndex(String strOS)
        {
            try
            {
                if (strOS.ToUpper().Contains("WINDOWS") && strOS.ToUpper().Contains("2003"))
                    return 5;
                else if (strOS.ToUpper().Contains("WINDOWS XP"))
                    return 4;
                else if (strOS.ToUpper().Contains("WINDOWS") && strOS.ToUpper().Contains("2000"))
                    return 3;
                else if (strOS.ToUpper().Contains("WINDOWS") && strOS.ToUpper().Contains("NT"))
                    return 6;
                else if (strOS.ToUpper().Contains("WINDOWS ME"))
                    return 2;
                else if (strOS.ToUpper().Contains("WINDOWS") && strOS.ToUpper().Contains("VISTA"))
                    return 7;
                else if (strOS.ToUpper().Contains("WINDOWS") && strOS.ToUpper().Contains("2008"))
                    return 8;
            }
            catch (Exception ex)
            {
                NorveRio.GFILog.LogError("GetImageIndex<<" + ex.Message);
            }

            return -1;
        }

        private void button1_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Reads "User" and the encrypted "Password" from the option snapshot and decrypts the
        /// password with PasswordStorageConfig connected on GUID_KEY. On an exception it logs and
        /// keeps whatever was assigned so far, so the user name may be set while the password is
        /// not.
        /// </summary>
        private void GetDefaultCredetials(ref String strUserName, ref String strPassword)
        {
            NorveRio.GFILog.LogInfo("GetDefaultCredetials>>");
            try
            {
                CRMIMODULELib.OptionConfig oConfig = new CRMIMODULELib.OptionConfigClass();
                oConfig.ConnectToSnapshot("");
                CRMIMODULELib.PasswordStorageConfig oConfig2 = new CRMIMODULELib.PasswordStorageConfigClass();
                oConfig2.Connect(GUID_KEY);
                //
                // get default user name 
                //
                oConfig.GetString("User", out strUserName);
                String strPasswordEncrypted = "";
                //
                // get default password
                //
                oConfig.GetString("Password", out strPasswordEncrypted);
                //
                //decrypt
                //
                oConfig2.Get(strPasswordEncrypted, out strPassword);
                oConfig.DisconnectSnapshot();
            }
            catch (Exception ex)
            {
                NorveRio.GFILog.LogError("GetDefaultCredetials<<" + ex.Message);
            }
            NorveRio.GFILog.LogInfo("GetDefaultCredetials<<");
        }

        /// <summary>
        /// Walks the computer profiles with GetFirst and GetNext and takes Logon Username and the
        /// decrypted Logon Password from the first profile whose name matches case-insensitively.
        /// Values are read under the caller's spelling, strProfileName. If nothing matches, the ref
        /// values are left unchanged, and callers then fall back to the defaults.
        /// </summary>
        private void GetCredentialsProfiles(String strProfileName, ref String strUserName, ref String strPassword)
        {
            try
            {
                CRMIMODULELib.ComputerProfileConfig oConfig = new CRMIMODULELib.ComputerProfileConfigClass();

                String strCurProfile = "";

                CRMIMODULELib.PasswordStorageConfig oConfig2 = new CRMIMODULELib.PasswordStorageConfigClass();
                oConfig2.Connect(GUID_KEY);
                oConfig.GetFirst(out strCurProfile);

                // The match compares both names upper-cased, so the case of the host name does not
                // matter.
                if (strCurProfile != null && strCurProfile.Trim().Length>0)
                    if ( strCurProfile.ToUpper()== strProfileName.ToUpper())
                    {
                        //
                        // get remote desktop user name 
                        //
                        oConfig.GetComputerValue(strProfileName, "Logon", "Username", out strUserName);
                        String strPasswordEncrypted = "";
                        //
                        // get remote desktop password
                        //
                        oConfig.GetComputerValue(strProfileName, "Logon", "Password", out strPasswordEncrypted);
                        //
                        //decrypt
                        //
                        oConfig2.Get(strPasswordEncrypted, out strPassword);
                        //
                        // end function
                        //
                        return;
                    }
                
                // The first profile is tested above; this loop tests each following name and ends
                // when GetNext returns null or a blank name. Example: with profiles WS1 and SRV2,
                // a request for "srv2" misses WS1 and matches SRV2 on the first GetNext.
                while (strCurProfile != null && strCurProfile.Trim().Length > 0)
                {
                    oConfig.GetNext(out strCurProfile);
                    if (strCurProfile != null && strCurProfile.Trim().Length > 0)
                        if (strCurProfile.ToUpper() == strProfileName.ToUpper())
                        {
                            //
                            // get remote desktop user name 
                            //
                            oConfig.GetComputerValue(strProfileName, "Logon", "Username", out strUserName);
                            String strPasswordEncrypted = "";
                            //
                            // get remote desktop password
                            //
                            oConfig.GetComputerValue(strProfileName, "Logon", "Password", out strPasswordEncrypted);
                            //
                            //decrypt
                            //
                            oConfig2.Get(strPasswordEncrypted, out strPassword);
                            return;
                        }
                }
            }
            catch (Exception ex)
            {
                NorveRio.GFILog.LogError("GetCredentialsProfiles<<" + ex.Message);
            }
        }

        /// <summary>
        /// The focused row's status column decides the flow. Disabled asks to enable, writes 0
        /// through SetRemoteStatus using credentials found by the row's IP, then connects; enabled
        /// connects at once. Any other status text leaves res at No, so nothing happens. A null
        /// FocusedItem throws, and the catch below logs it.
        /// </summary>
        private void lvComputers_DoubleClick(object sender, EventArgs e)
        {
            String strUserName = "";
            String strPassword = "";
            try
            {
                DialogResult res = DialogResult.No;
                if (lvComputers.FocusedItem.SubItems[3].Text == OpenRemoteDesktop.Properties.Resources.IDS_RemoteDisabled)
                {
                    //
                    // ask to enable remote desktop first
                    //
                    res = MessageBox.Show(string.Format(OpenRemoteDesktop.Properties.Resources.IDS_DisabledSelected, lvComputers.FocusedItem.SubItems[1].Text),
                        "LANguard", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (res == DialogResult.Yes)
                    {
                        String strProfileName = lvComputers.FocusedItem.SubItems[0].Text;
                        //
                        // try to get the credentials from profiles
                        //
                        GetCredentialsProfiles(strProfileName, ref strUserName, ref strPassword);
                        //
                        // if the default credentials is empty , try to get default credentials
                        //
                        if (strUserName == "")
                            GetDefaultCredetials(ref strUserName, ref strPassword);
                        String strErrorMessage = "";
                        // SetRemoteStatus returns 0 on success and -1 on failure, so this test
                        // means success.
                        int errno = SetRemoteStatus(lvComputers.FocusedItem.Text, strUserName, strPassword, 0, ref strErrorMessage);
                        if (errno >= 0)
                        {
                            lvComputers.FocusedItem.SubItems[3].Text = OpenRemoteDesktop.Properties.Resources.IDS_RemoteEnabled;
                            actionLinkLabelRemoteStatus.Text = OpenRemoteDesktop.Properties.Resources.IDS_DisableRemoteConnection;
                            remoteStatusToolStripMenuItem.Text = actionLinkLabelRemoteStatus.Text;
                            // Tag 1 makes the next status action offer to disable;
                            // RemoteStatusAction reads the Tag as a string.
                            actionLinkLabelRemoteStatus.Tag = 1;
                            MessageBox.Show(string.Format(OpenRemoteDesktop.Properties.Resources.IDS_EnableSuccessfully, lvComputers.FocusedItem.SubItems[1].Text),
                               "LANguard", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show(strErrorMessage, "LANguard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            // Resetting res stops the connection attempt after a failed enable.
                            res = DialogResult.No;
                        }
                    }
                }
                else if (lvComputers.FocusedItem.SubItems[3].Text == OpenRemoteDesktop.Properties.Resources.IDS_RemoteEnabled)
                {
                    res = DialogResult.Yes;
                }
                //
                // create new connection
                //
                if (res == DialogResult.Yes && lvComputers.FocusedItem != null)
                {
                    String strHostName = lvComputers.FocusedItem.Text;
                    // Credentials are looked up again only if the enable step did not already find
                    // a user name.
                    if (strUserName == "")
                    {
                        //
                        // try to get the credentials from profiles
                        //
                        GetCredentialsProfiles(strHostName, ref strUserName, ref strPassword);
                        //
                        // if the default credentials is empty , try to get default credentials
                        //
                        if (strUserName == "")
                            GetDefaultCredetials(ref strUserName, ref strPassword);
                    }
                    CreateNewConnection(strHostName, "", strUserName, strPassword, Machine.Colors.TrueColor, true, true);
                }
            }
            catch (Exception ex)
            {
                NorveRio.GFILog.LogError("lvComputers_DoubleClick<<" + ex.Message);
            }
        }

        /// <summary>
        /// Constans variable for updating column sorter
        /// </summary>
        /// 
        private ListViewColumnSorter lvwColumnSorter;

        /// <summary>
        /// Owns the image list and the context menu, and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Panel panelPlaceHolder2;
        private ActionsNavigationPanel navActions;
        private ActionsNavigationPanel navCommonTasks;
        private ActionLinkLabel commonTaskNewConnection;
        private ActionLinkLabel commonTaskDisconnectAll;
        private Panel panelContentMain;
        private ActionLinkLabel commonTaskNewScheduledScan;
        private ActionLinkLabel actionDisconnect;
        private ActionLinkLabel actionDisconnectAll;
        private TabControl tcOpenRemoteDesktop;
        private PageHeaderEx pageHeaderOperations;
        private WebBrowser webBrowserRDCP;
        private Panel pnlPerformScan;
        private Label label1;
        private Label label2;
        private Label lblNewConnection;
        private Label lblPerformScanNow;
        private TabPage tabComputerList;
        private BorderedPanel pnlComputers;
        public ListView lvComputers;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private Label lblComputerListTitle;
        private ImageList imglstOperatingSystems;
        private ColumnHeader columnHeader4;
        private ActionLinkLabel actionLinkLabelRemoteStatus;
        private ContextMenuStrip contextMenuStripRemoteDC;
        private ToolStripMenuItem newConnectionToolStripMenuItem;
        private ToolStripMenuItem disconnectAllToolStripMenuItem;
        private ToolStripMenuItem disconnectToolStripMenuItem;
        private ToolStripMenuItem remoteStatusToolStripMenuItem;
        private Panel pnlPerformScanLV;
        private Label lblNewConnectionLV;
        private Label lblPerformScanLV;
        private Label label5;
        private Label label6;

        /// <summary>
        /// read the remote desktop status
        /// 0 : enable
        /// 1 : disable
        /// </summary>
        private int GetRemoteStatus(String strHostName, String strUserName, String strPassword)
        {
            // Returns the host's fDenyTSConnections value, or -1 when the connection fails or the
            // registry read throws, for example when the value is missing and the cast fails. The
            // \\host connection is made with the given credentials before the remote registry is
            // opened.
            NETRESOURCE myNetResource = new NETRESOURCE();
            myNetResource.dwScope = RESOURCETYPE_ANY;
            myNetResource.dwType = RESOURCETYPE_ANY;
            myNetResource.dwDisplayType = RESOURCETYPE_ANY;
            myNetResource.dwUsage = RESOURCETYPE_ANY;
            myNetResource.lpLocalName = null;
            myNetResource.lpRemoteName = @"\\" + strHostName;
            myNetResource.lpComment = null;
            myNetResource.lpProvider = null;
            int nRemoteStatus = -1;
            // Only CONNECT_UPDATE_PROFILE is passed, and no local device is mapped (lpLocalName is
            // null).
            int errno = WNetAddConnection2(ref myNetResource, strPassword, strUserName, CONNECT_UPDATE_PROFILE);
            if (errno == 0)
            {
                try
                {
                    Microsoft.Win32.RegistryKey subKey = Microsoft.Win32.RegistryKey.OpenRemoteBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, strHostName);
                    subKey = subKey.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Terminal Server");
                    nRemoteStatus = (int)subKey.GetValue("fDenyTSConnections");
                }
                catch (Exception ex)
                {
                    NorveRio.GFILog.LogInfo("GetRemoteStatus<<" + ex.Message);
                }
            }
            // Runs whether or not the add succeeded, so no connection is left behind after the
            // read.
            WNetCancelConnection2(myNetResource.lpRemoteName, 0, true);
            return nRemoteStatus;
            
        }

        /// <summary>
        /// modify the remote desktop status
        /// 0 : enable
        /// 1 : disable
        /// </summary>
        private int SetRemoteStatus(String strHostName, String strUserName, String strPassword, int nValue, ref String strErrorMessage)
        {
            // Returns 0 on success and -1 otherwise, with strErrorMessage set to the exception
            // text, or to the connection-failure resource when the add fails. Callers pass 0 to
            // enable and 1 to disable; the value is written as a DWORD.
            NETRESOURCE myNetResource = new NETRESOURCE();
            myNetResource.dwScope = RESOURCETYPE_ANY;
            myNetResource.dwType = RESOURCETYPE_ANY;
            myNetResource.dwDisplayType = RESOURCETYPE_ANY;
            myNetResource.dwUsage = RESOURCETYPE_ANY;
            myNetResource.lpLocalName = null;
            myNetResource.lpRemoteName = @"\\" + strHostName;
            myNetResource.lpComment = null;
            myNetResource.lpProvider = null;
            int nErrorCode = -1;
            int errno = WNetAddConnection2(ref myNetResource, strPassword, strUserName, CONNECT_UPDATE_PROFILE);
            if (errno == 0)
            {
                try
                {
                    Microsoft.Win32.RegistryKey subKey = Microsoft.Win32.RegistryKey.OpenRemoteBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, strHostName);
                    // Opened writable (true) because SetValue on a read-only key throws.
                    subKey = subKey.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Terminal Server", true);
                    subKey.SetValue("fDenyTSConnections", nValue, Microsoft.Win32.RegistryValueKind.DWord);
                    nErrorCode = 0;
                    /*
                     * Value: SYSTEM\CurrentControlSet\Control\Terminal Server\fDenyTSConnections
                     * Type: DWORD
                     * Value: 1 - Connections are disabled; 0 - Connections are enabled.
                     */
                }
                catch (Exception ex)
                {
                    strErrorMessage = ex.Message;
                    NorveRio.GFILog.LogInfo("SetRemoteStatus<<" + ex.Message);
                }
            }
            else
            {
                strErrorMessage = OpenRemoteDesktop.Properties.Resources.IDS_FaildToConnect;
            }
            // Runs on every path so no connection is left behind after the write.
            WNetCancelConnection2(myNetResource.lpRemoteName, 0, true);   
            return nErrorCode ;
            
        }

        /// <summary>
        /// Sets the status link from the focused row: an enabled row offers Disable and gets Tag 1,
        /// a disabled row offers Enable and gets Tag 0. Any other text, or no focused row, blanks
        /// the link, disables it, hides the menu item and sets Tag -1, which makes
        /// RemoteStatusAction do nothing.
        /// </summary>
        private void lvComputers_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvComputers.FocusedItem != null)
            {
                if (lvComputers.FocusedItem.SubItems[3].Text == OpenRemoteDesktop.Properties.Resources.IDS_RemoteEnabled)
                {
                    actionLinkLabelRemoteStatus.Text = OpenRemoteDesktop.Properties.Resources.IDS_DisableRemoteConnection;
                    remoteStatusToolStripMenuItem.Text = actionLinkLabelRemoteStatus.Text;
                    actionLinkLabelRemoteStatus.Tag = 1;
                    actionLinkLabelRemoteStatus.Enabled = true;
                    remoteStatusToolStripMenuItem.Visible = true;
                }
                else if (lvComputers.FocusedItem.SubItems[3].Text == OpenRemoteDesktop.Properties.Resources.IDS_RemoteDisabled)
                {
                    actionLinkLabelRemoteStatus.Text = OpenRemoteDesktop.Properties.Resources.IDS_EnableRemoteConnection ;
                    remoteStatusToolStripMenuItem.Text = actionLinkLabelRemoteStatus.Text;
                    actionLinkLabelRemoteStatus.Tag = 0;
                    actionLinkLabelRemoteStatus.Enabled = true;
                    remoteStatusToolStripMenuItem.Visible = true;
                }
                else
                {
                    actionLinkLabelRemoteStatus.Text = "";
                    actionLinkLabelRemoteStatus.Enabled = false;
                    actionLinkLabelRemoteStatus.Tag = -1;

                    remoteStatusToolStripMenuItem.Visible = false;
                }
            }
            else
            {
                actionLinkLabelRemoteStatus.Enabled = false;
                actionLinkLabelRemoteStatus.Text = "";
                actionLinkLabelRemoteStatus.Tag = -1;
                remoteStatusToolStripMenuItem.Visible = false;
            }
        }

        private void lvComputers_ItemActivate(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Clears every column's arrow, then toggles the order when the same column is clicked
        /// again, or starts a new column at ascending. Image 9 marks ascending and 10 descending.
        /// Clicking column 1 twice gives ascending, then descending.
        /// </summary>
        private void lvComputers_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            int nColumn;
            for (nColumn = 0; nColumn < lvComputers.Columns.Count; nColumn++)
                lvComputers.Columns[nColumn].ImageIndex = -1;
            if (e.Column == lvwColumnSorter.SortColumn)
            {
                if (lvwColumnSorter.Order == SortOrder.Ascending)
                {
                    lvwColumnSorter.Order = SortOrder.Descending;
                    lvComputers.Columns[e.Column].ImageIndex = 10;
                }
                else
                {
                    lvwColumnSorter.Order = SortOrder.Ascending;
                    lvComputers.Columns[e.Column].ImageIndex = 9;
                }
            }
            else
            {
                lvwColumnSorter.SortColumn = e.Column;
                lvwColumnSorter.Order = SortOrder.Ascending;
                lvComputers.Columns[e.Column].ImageIndex = 9;
            }
            lvComputers.Sort();
        }

        /// <summary>
        /// Tag "0" enables (writes 0) and Tag "1" disables (writes 1). Convert.ToString turns a
        /// boxed int into its digits and null into an empty string, so Tag -1 or null does nothing.
        /// Each branch asks for confirmation, finds credentials by the row's IP, and on success
        /// updates the status column, the link, the menu text and the Tag.
        /// </summary>
        private void RemoteStatusAction()
        {
            String strUserName = "";
            String strPassword = "";
            //
            // enable
            //
            if (Convert.ToString(actionLinkLabelRemoteStatus.Tag) == "0")
            {
                if (MessageBox.Show(string.Format(OpenRemoteDesktop.Properties.Resources.IDS_AskEnableRemoteConnection, lvComputers.FocusedItem.SubItems[1].Text),
                        "LANguard", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    String strProfileName = lvComputers.FocusedItem.SubItems[0].Text;                
                    //
                    // try to get the credentials from profiles
                    //
                    GetCredentialsProfiles(strProfileName, ref strUserName, ref strPassword);
                    //
                    // if the default credentials is empty , try to get default credentials
                    //
                    if (strUserName == "")
                        GetDefaultCredetials(ref strUserName, ref strPassword);                            
                    String strErrorMessage = "";
                    int errno = SetRemoteStatus(lvComputers.FocusedItem.Text, strUserName, strPassword, 0, ref strErrorMessage);
                    if (errno >= 0)
                    {
                        lvComputers.FocusedItem.SubItems[3].Text = OpenRemoteDesktop.Properties.Resources.IDS_RemoteEnabled;
                        actionLinkLabelRemoteStatus.Text = OpenRemoteDesktop.Properties.Resources.IDS_DisableRemoteConnection;
                        remoteStatusToolStripMenuItem.Text = actionLinkLabelRemoteStatus.Text;
                        actionLinkLabelRemoteStatus.Tag = 1;
                        MessageBox.Show(string.Format(OpenRemoteDesktop.Properties.Resources.IDS_EnableSuccessfully, lvComputers.FocusedItem.SubItems[1].Text),
                            "LANguard", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                        MessageBox.Show(strErrorMessage, "LANguard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
            else if (Convert.ToString(actionLinkLabelRemoteStatus.Tag) == "1")
            {
                if (MessageBox.Show(string.Format(OpenRemoteDesktop.Properties.Resources.IDS_AskDisableRemoteConnection, lvComputers.FocusedItem.SubItems[1].Text),
                        "LANguard", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    String strProfileName = lvComputers.FocusedItem.SubItems[0].Text;                    

                    //
                    // try to get the credentials from profiles
                    //
                    GetCredentialsProfiles(strProfileName, ref strUserName, ref strPassword);
                    //
                    // if the default credentials is empty , try to get default credentials
                    //
                    if (strUserName == "")
                        GetDefaultCredetials(ref strUserName, ref strPassword);

                    String strErrorMessage = "";
                    int errno = SetRemoteStatus(lvComputers.FocusedItem.Text, strUserName, strPassword, 1, ref strErrorMessage);
                    if (errno >= 0)
                    {
                        lvComputers.FocusedItem.SubItems[3].Text = OpenRemoteDesktop.Properties.Resources.IDS_RemoteDisabled;
                        actionLinkLabelRemoteStatus.Text = OpenRemoteDesktop.Properties.Resources.IDS_EnableRemoteConnection;
                        remoteStatusToolStripMenuItem.Text = actionLinkLabelRemoteStatus.Text;
                        actionLinkLabelRemoteStatus.Tag = 0;
                        MessageBox.Show(string.Format(OpenRemoteDesktop.Properties.Resources.IDS_DisableSuccessfully, lvComputers.FocusedItem.SubItems[1].Text),
                            "LANguard", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                        MessageBox.Show(strErrorMessage, "LANguard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
        }
        /// <summary>
        /// The link and the menu item both run RemoteStatusAction.
        /// </summary>
        private void actionLinkLabelRemoteStatus_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            RemoteStatusAction();
        }

        private void newConnectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NewConnectionAction();
        }

        private void disconnectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DisconnectAllAction();
        }

        /// <summary>
        /// Casts the selected tab; with the list tab selected the cast throws InvalidCastException,
        /// which the catch logs.
        /// </summary>
        private void DisconnectSelectedTabAction()
        {
            try
            {
                int nResult = ((RemoteDesktopControllerTabPage)tcOpenRemoteDesktop.SelectedTab).Disconnect();
                // The tab itself goes when its client reports the disconnection; while other
                // session tabs remain, the tabs stay shown and the actions enabled.
                if (tcOpenRemoteDesktop.TabCount > 2)
                    return;
                // Acts on the value returned by the tab's Disconnect: 0 disables every disconnect
                // action, hides the tabs and shows the scan panel; 1 only disables the actions;
                // any other value changes nothing.
                if (nResult == 0)
                {
                    actionDisconnect.Enabled = false;
                    disconnectToolStripMenuItem.Enabled = false;
                    commonTaskDisconnectAll.Enabled = false;
                    disconnectAllToolStripMenuItem.Enabled = false;
                    tcOpenRemoteDesktop.Visible = false;
                    pnlPerformScan.Visible = true;
                }
                else if (nResult == 1)
                {
                    actionDisconnect.Enabled = false;
                    disconnectToolStripMenuItem.Enabled = false;
                    commonTaskDisconnectAll.Enabled = false;
                    disconnectAllToolStripMenuItem.Enabled = false;
                }
                // An empty computer list forces the hidden-tabs state whatever Disconnect
                // returned.
                if (lvComputers.Items.Count == 0)
                {
                    actionDisconnect.Enabled = false;
                    disconnectToolStripMenuItem.Enabled = false;
                    commonTaskDisconnectAll.Enabled = false;
                    disconnectAllToolStripMenuItem.Enabled = false;
                    tcOpenRemoteDesktop.Visible = false;
                    pnlPerformScan.Visible = true;
                }
            }
            catch (Exception ex)
            {
                NorveRio.GFILog.LogError("actionDisconnect_LinkClicked<<" + ex.Message);
            }
        }

        private void disconnectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DisconnectSelectedTabAction();
        }

        private void remoteStatusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RemoteStatusAction();
        }

        /// <summary>
        /// TabCount of 1 or less means no session tabs remain, so the disconnect actions go off.
        /// The remote status link and menu item are shown only while the list tab is selected and
        /// the tab control is visible.
        /// </summary>
        private void tcOpenRemoteDesktop_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tcOpenRemoteDesktop.TabCount <= 1)
            {
                commonTaskDisconnectAll.Enabled = false;
                disconnectAllToolStripMenuItem.Enabled = false;
                actionDisconnect.Enabled = false;
                disconnectToolStripMenuItem.Enabled = false;
            }
            if (tcOpenRemoteDesktop.Visible && tcOpenRemoteDesktop.SelectedIndex == 0)
            {
                actionLinkLabelRemoteStatus.Visible = true;
                remoteStatusToolStripMenuItem.Visible = true;
            }
            else
            {
                actionLinkLabelRemoteStatus.Visible = false;
                remoteStatusToolStripMenuItem.Visible = false;
            }
        }

        /// <summary>
        /// Resolves the local host name to its address list; CreateNewConnection compares the
        /// target against each address.
        /// </summary>
        private IPAddress[] GetLocalIP()
        {
            IPAddress[] arrLocalHostAddress ;
            IPHostEntry lc = Dns.GetHostByName(Dns.GetHostName());
            IPAddress[] ips = lc.AddressList;
            arrLocalHostAddress = ips;
            return arrLocalHostAddress;
        }

        /// <summary>
        /// Looks up registry rows for one session and IP; the two positional "?" parameters are
        /// bound in order, session then IP. The first row whose text contains "terminalserver"
        /// decides: containing "0" gives 0, otherwise "1" gives 1. No deciding row, or an
        /// exception, gives -1.
        /// </summary>
        private int GetRemoteStatusDB(String strSessionID, String strHostName)
        {
            try
            {
                //
                // build connection
                //
                CRMIMODULELib.DbConfig oConfig = new CRMIMODULELib.DbConfigClass();
                string connectionString = oConfig.GetConnectionString(GUID_KEY);
                Mono.Data.Sqlite.SqliteConnection m_cDb_Conn = new Mono.Data.Sqlite.SqliteConnection(connectionString);
                Mono.Data.Sqlite.SqliteDataAdapter m_cDb_Command = new Mono.Data.Sqlite.SqliteDataAdapter();
                System.Data.DataSet dsTable = new System.Data.DataSet();
                m_cDb_Conn.Open();
                m_cDb_Command.SelectCommand = new Mono.Data.Sqlite.SqliteCommand("select [r].[regentry] from [scans] as [ss], [scan] as [s], [registry] as [r] where [ss].[scansid]=[s].[scansid] and [s].[scanid]=[r].[scanid] and [ss].[session]=? and [s].[ip]=?", m_cDb_Conn);
                m_cDb_Command.SelectCommand.Parameters.AddWithValue("@session", strSessionID ?? "");
                m_cDb_Command.SelectCommand.Parameters.AddWithValue("@ip", strHostName ?? "");
                m_cDb_Command.Fill(dsTable);
                //
                //Get remote desktop status
                //
                int nRemoteStatus;
                foreach (System.Data.DataRow row in dsTable.Tables[0].Rows)
                {
                    if (row["regentry"].ToString().ToLower().Contains("terminalserver"))
                    {
                        if (row["regentry"].ToString().ToLower().Contains("0"))
                        {
                            nRemoteStatus = 0;
                            return nRemoteStatus;
                        }
                        else if (row["regentry"].ToString().ToLower().Contains("1"))
                        {
                            nRemoteStatus = 1;
                            return nRemoteStatus;
                        }
                    }
                }
                return -1;
            }
            catch (Exception ex)
            {
                NorveRio.GFILog.LogError("GetRemoteStatusDB<<" + ex.Message);
            }
            return -1;
        }

        /// <summary>
        /// The Enter key runs the same enable-then-connect flow as lvComputers_DoubleClick; other
        /// keys are ignored.
        /// </summary>
        private void lvComputers_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                String strUserName = "";
                String strPassword = "";
                try
                {
                    DialogResult res = DialogResult.No;
                    if (lvComputers.FocusedItem.SubItems[3].Text == OpenRemoteDesktop.Properties.Resources.IDS_RemoteDisabled ||
                        lvComputers.FocusedItem.SubItems[3].Text == OpenRemoteDesktop.Properties.Resources.IDS_RemoteDisabled)
                    {

                        res = MessageBox.Show(string.Format(OpenRemoteDesktop.Properties.Resources.IDS_DisabledSelected ,lvComputers.FocusedItem.SubItems[1].Text),
                            "LANguard", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (res == DialogResult.Yes)
                        {
                            String strProfileName = lvComputers.FocusedItem.SubItems[0].Text;
                            //
                            // try to get the credentials from profiles
                            //
                            GetCredentialsProfiles(strProfileName, ref strUserName, ref strPassword);
                            //
                            // if the default credentials is empty , try to get default credentials
                            //
                            if (strUserName == "")
                                GetDefaultCredetials(ref strUserName, ref strPassword);
                            String strErrorMessage = "";
                            int errno = SetRemoteStatus(lvComputers.FocusedItem.Text, strUserName, strPassword, 0, ref strErrorMessage);
                            if (errno >= 0)
                            {
                                lvComputers.FocusedItem.SubItems[3].Text = OpenRemoteDesktop.Properties.Resources.IDS_RemoteEnabled;
                                actionLinkLabelRemoteStatus.Text = OpenRemoteDesktop.Properties.Resources.IDS_DisableRemoteConnection;
                                remoteStatusToolStripMenuItem.Text = actionLinkLabelRemoteStatus.Text;
                                actionLinkLabelRemoteStatus.Tag = 1;
                                MessageBox.Show(string.Format(OpenRemoteDesktop.Properties.Resources.IDS_EnableSuccessfully ,lvComputers.FocusedItem.SubItems[1].Text),
                                   "LANguard", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                MessageBox.Show(strErrorMessage, "LANguard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                res = DialogResult.No;
                            }
                        }
                    }
                    else if (lvComputers.FocusedItem.SubItems[3].Text == OpenRemoteDesktop.Properties.Resources.IDS_RemoteEnabled)
                    {
                        res = DialogResult.Yes;
                    }
                    //
                    // create new connection
                    //
                    if (res == DialogResult.Yes)
                    {
                        // The connection is attempted only for a focused row; an earlier null
                        // FocusedItem would already have thrown and been logged.
                        if (lvComputers.FocusedItem != null)
                        {
                            String strHostName = lvComputers.FocusedItem.Text;
                            //
                            // try to get the credentials from profiles
                            //
                            if (strUserName == "")
                            {
                                GetCredentialsProfiles(strHostName, ref strUserName, ref strPassword);
                                //
                                // if the default credentials is empty , try to get default credentials
                                //
                                if (strUserName == "")
                                    GetDefaultCredetials(ref strUserName, ref strPassword);
                            }
                            CreateNewConnection(strHostName, "", strUserName, strPassword, Machine.Colors.TrueColor, true, true);
                        }
                        
                    }
                }
                catch (Exception ex)
                {
                    NorveRio.GFILog.LogError("lvComputers_KeyUp<<" + ex.Message);
                }
                
                
                
            }
        }

        /// <summary>
        /// Disposes the designer container only when disposing and it exists, then lets the base
        /// class release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the page. Both disconnect-all links share one handler, and both scan
        /// labels and both new-connection labels share theirs. The image list keys put the arrows
        /// at 9 and 10, and the page ID, caption and context menu are set last. Layout is suspended
        /// during setup and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdatesHistory));
            this.panelPlaceHolder2 = new System.Windows.Forms.Panel();
            this.navActions = new GfiAppFramework.UI.ActionsNavigationPanel();
            this.actionDisconnect = new GfiAppFramework.UI.ActionLinkLabel();
            this.actionDisconnectAll = new GfiAppFramework.UI.ActionLinkLabel();
            this.actionLinkLabelRemoteStatus = new GfiAppFramework.UI.ActionLinkLabel();
            this.navCommonTasks = new GfiAppFramework.UI.ActionsNavigationPanel();
            this.commonTaskNewConnection = new GfiAppFramework.UI.ActionLinkLabel();
            this.commonTaskDisconnectAll = new GfiAppFramework.UI.ActionLinkLabel();
            this.panelContentMain = new System.Windows.Forms.Panel();
            this.tcOpenRemoteDesktop = new System.Windows.Forms.TabControl();
            this.tabComputerList = new System.Windows.Forms.TabPage();
            this.pnlComputers = new GfiAppFramework.UI.BorderedPanel();
            this.lvComputers = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.imglstOperatingSystems = new System.Windows.Forms.ImageList(this.components);
            this.lblComputerListTitle = new System.Windows.Forms.Label();
            this.pnlPerformScan = new System.Windows.Forms.Panel();
            this.lblNewConnection = new System.Windows.Forms.Label();
            this.lblPerformScanNow = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.webBrowserRDCP = new System.Windows.Forms.WebBrowser();
            this.commonTaskNewScheduledScan = new GfiAppFramework.UI.ActionLinkLabel();
            this.pageHeaderOperations = new bralavio.PageHeaderEx();
            this.contextMenuStripRemoteDC = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newConnectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disconnectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disconnectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.remoteStatusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlPerformScanLV = new System.Windows.Forms.Panel();
            this.lblNewConnectionLV = new System.Windows.Forms.Label();
            this.lblPerformScanLV = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.navigationControl.SuspendLayout();
            this.panelPageContent.SuspendLayout();
            this.panelContentMain.SuspendLayout();
            this.tcOpenRemoteDesktop.SuspendLayout();
            this.tabComputerList.SuspendLayout();
            this.pnlComputers.SuspendLayout();
            this.pnlPerformScan.SuspendLayout();
            this.contextMenuStripRemoteDC.SuspendLayout();
            this.pnlPerformScanLV.SuspendLayout();
            this.SuspendLayout();
            // 
            // navigationControl
            // 
            resources.ApplyResources(this.navigationControl, "navigationControl");
            this.navigationControl.Controls.Add(this.navCommonTasks);
            this.navigationControl.Controls.Add(this.panelPlaceHolder2);
            this.navigationControl.Controls.Add(this.navActions);
            this.navigationControl.Controls.SetChildIndex(this.panelPlaceHolder, 0);
            this.navigationControl.Controls.SetChildIndex(this.navActions, 0);
            this.navigationControl.Controls.SetChildIndex(this.panelPlaceHolder2, 0);
            this.navigationControl.Controls.SetChildIndex(this.navCommonTasks, 0);
            // 
            // panelPageContent
            // 
            resources.ApplyResources(this.panelPageContent, "panelPageContent");
            this.panelPageContent.Controls.Add(this.pageHeaderOperations);
            this.panelPageContent.Controls.Add(this.panelContentMain);
            // 
            // splitter
            // 
            resources.ApplyResources(this.splitter, "splitter");
            // 
            // panelPlaceHolder2
            // 
            resources.ApplyResources(this.panelPlaceHolder2, "panelPlaceHolder2");
            this.panelPlaceHolder2.Name = "panelPlaceHolder2";
            // 
            // navActions
            // 
            this.navActions.ActionsList.Add(this.actionDisconnect);
            this.navActions.ActionsList.Add(this.actionDisconnectAll);
            this.navActions.ActionsList.Add(this.actionLinkLabelRemoteStatus);
            this.navActions.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.navActions, "navActions");
            this.navActions.Name = "navActions";
            // 
            // actionDisconnect
            // 
            resources.ApplyResources(this.actionDisconnect, "actionDisconnect");
            this.actionDisconnect.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionDisconnect.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionDisconnect.Name = "actionDisconnect";
            this.actionDisconnect.StartsGroup = false;
            this.actionDisconnect.TabStop = true;
            this.actionDisconnect.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionDisconnect.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionDisconnect_LinkClicked);
            // 
            // actionDisconnectAll
            // 
            resources.ApplyResources(this.actionDisconnectAll, "actionDisconnectAll");
            this.actionDisconnectAll.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionDisconnectAll.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionDisconnectAll.Name = "actionDisconnectAll";
            this.actionDisconnectAll.StartsGroup = false;
            this.actionDisconnectAll.TabStop = true;
            this.actionDisconnectAll.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionDisconnectAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.commonTaskDisconnectAll_LinkClicked);
            // 
            // actionLinkLabelRemoteStatus
            // 
            resources.ApplyResources(this.actionLinkLabelRemoteStatus, "actionLinkLabelRemoteStatus");
            this.actionLinkLabelRemoteStatus.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionLinkLabelRemoteStatus.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionLinkLabelRemoteStatus.Name = "actionLinkLabelRemoteStatus";
            this.actionLinkLabelRemoteStatus.StartsGroup = false;
            this.actionLinkLabelRemoteStatus.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionLinkLabelRemoteStatus.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionLinkLabelRemoteStatus_LinkClicked);
            // 
            // navCommonTasks
            // 
            this.navCommonTasks.ActionsList.Add(this.commonTaskNewConnection);
            this.navCommonTasks.ActionsList.Add(this.commonTaskDisconnectAll);
            this.navCommonTasks.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.navCommonTasks, "navCommonTasks");
            this.navCommonTasks.Name = "navCommonTasks";
            // 
            // commonTaskNewConnection
            // 
            resources.ApplyResources(this.commonTaskNewConnection, "commonTaskNewConnection");
            this.commonTaskNewConnection.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.commonTaskNewConnection.LinkColor = System.Drawing.Color.RoyalBlue;
            this.commonTaskNewConnection.Name = "commonTaskNewConnection";
            this.commonTaskNewConnection.StartsGroup = false;
            this.commonTaskNewConnection.TabStop = true;
            this.commonTaskNewConnection.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.commonTaskNewConnection.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.commonTaskNewConnection_LinkClicked);
            // 
            // commonTaskDisconnectAll
            // 
            resources.ApplyResources(this.commonTaskDisconnectAll, "commonTaskDisconnectAll");
            this.commonTaskDisconnectAll.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.commonTaskDisconnectAll.LinkColor = System.Drawing.Color.RoyalBlue;
            this.commonTaskDisconnectAll.Name = "commonTaskDisconnectAll";
            this.commonTaskDisconnectAll.StartsGroup = false;
            this.commonTaskDisconnectAll.TabStop = true;
            this.commonTaskDisconnectAll.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.commonTaskDisconnectAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.commonTaskDisconnectAll_LinkClicked);
            // 
            // panelContentMain
            // 
            resources.ApplyResources(this.panelContentMain, "panelContentMain");
            this.panelContentMain.Controls.Add(this.tcOpenRemoteDesktop);
            this.panelContentMain.Controls.Add(this.pnlPerformScan);
            this.panelContentMain.Controls.Add(this.webBrowserRDCP);
            this.panelContentMain.Name = "panelContentMain";
            // 
            // tcOpenRemoteDesktop
            // 
            resources.ApplyResources(this.tcOpenRemoteDesktop, "tcOpenRemoteDesktop");
            this.tcOpenRemoteDesktop.Controls.Add(this.tabComputerList);
            this.tcOpenRemoteDesktop.Name = "tcOpenRemoteDesktop";
            this.tcOpenRemoteDesktop.SelectedIndex = 0;
            this.tcOpenRemoteDesktop.SelectedIndexChanged += new System.EventHandler(this.tcOpenRemoteDesktop_SelectedIndexChanged);
            // 
            // tabComputerList
            // 
            this.tabComputerList.Controls.Add(this.pnlComputers);
            resources.ApplyResources(this.tabComputerList, "tabComputerList");
            this.tabComputerList.Name = "tabComputerList";
            this.tabComputerList.UseVisualStyleBackColor = true;
            // 
            // pnlComputers
            // 
            resources.ApplyResources(this.pnlComputers, "pnlComputers");
            this.pnlComputers.BackColor = System.Drawing.SystemColors.Window;
            this.pnlComputers.Border = GfiAppFramework.UI.BorderType.None;
            this.pnlComputers.Controls.Add(this.pnlPerformScanLV);
            this.pnlComputers.Controls.Add(this.lvComputers);
            this.pnlComputers.Controls.Add(this.lblComputerListTitle);
            this.pnlComputers.Name = "pnlComputers";
            // 
            // lvComputers
            // 
            resources.ApplyResources(this.lvComputers, "lvComputers");
            this.lvComputers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.lvComputers.FullRowSelect = true;
            this.lvComputers.MultiSelect = false;
            this.lvComputers.Name = "lvComputers";
            this.lvComputers.SmallImageList = this.imglstOperatingSystems;
            this.lvComputers.UseCompatibleStateImageBehavior = false;
            this.lvComputers.View = System.Windows.Forms.View.Details;
            this.lvComputers.ItemActivate += new System.EventHandler(this.lvComputers_ItemActivate);
            this.lvComputers.SelectedIndexChanged += new System.EventHandler(this.lvComputers_SelectedIndexChanged);
            this.lvComputers.DoubleClick += new System.EventHandler(this.lvComputers_DoubleClick);
            this.lvComputers.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvComputers_ColumnClick);
            this.lvComputers.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lvComputers_KeyUp);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // imglstOperatingSystems
            // 
            this.imglstOperatingSystems.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstOperatingSystems.ImageStream")));
            this.imglstOperatingSystems.TransparentColor = System.Drawing.Color.Transparent;
            this.imglstOperatingSystems.Images.SetKeyName(0, "1.gif");
            this.imglstOperatingSystems.Images.SetKeyName(1, "2.gif");
            this.imglstOperatingSystems.Images.SetKeyName(2, "3.gif");
            this.imglstOperatingSystems.Images.SetKeyName(3, "4.gif");
            this.imglstOperatingSystems.Images.SetKeyName(4, "5.gif");
            this.imglstOperatingSystems.Images.SetKeyName(5, "6.gif");
            this.imglstOperatingSystems.Images.SetKeyName(6, "7.gif");
            this.imglstOperatingSystems.Images.SetKeyName(7, "8.gif");
            this.imglstOperatingSystems.Images.SetKeyName(8, "9.gif");
            this.imglstOperatingSystems.Images.SetKeyName(9, "upArrow.gif");
            this.imglstOperatingSystems.Images.SetKeyName(10, "downArrow.gif");
            // 
            // lblComputerListTitle
            // 
            resources.ApplyResources(this.lblComputerListTitle, "lblComputerListTitle");
            this.lblComputerListTitle.Name = "lblComputerListTitle";
            // 
            // pnlPerformScan
            // 
            resources.ApplyResources(this.pnlPerformScan, "pnlPerformScan");
            this.pnlPerformScan.Controls.Add(this.lblNewConnection);
            this.pnlPerformScan.Controls.Add(this.lblPerformScanNow);
            this.pnlPerformScan.Controls.Add(this.label2);
            this.pnlPerformScan.Controls.Add(this.label1);
            this.pnlPerformScan.Name = "pnlPerformScan";
            // 
            // lblNewConnection
            // 
            resources.ApplyResources(this.lblNewConnection, "lblNewConnection");
            this.lblNewConnection.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblNewConnection.ForeColor = System.Drawing.Color.Blue;
            this.lblNewConnection.Name = "lblNewConnection";
            this.lblNewConnection.Click += new System.EventHandler(this.lblNewConnection_Click);
            // 
            // lblPerformScanNow
            // 
            resources.ApplyResources(this.lblPerformScanNow, "lblPerformScanNow");
            this.lblPerformScanNow.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblPerformScanNow.ForeColor = System.Drawing.Color.Blue;
            this.lblPerformScanNow.Name = "lblPerformScanNow";
            this.lblPerformScanNow.Click += new System.EventHandler(this.lblPerformScanNow_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label1.Name = "label1";
            // 
            // webBrowserRDCP
            // 
            this.webBrowserRDCP.AllowNavigation = false;
            this.webBrowserRDCP.AllowWebBrowserDrop = false;
            resources.ApplyResources(this.webBrowserRDCP, "webBrowserRDCP");
            this.webBrowserRDCP.IsWebBrowserContextMenuEnabled = false;
            this.webBrowserRDCP.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserRDCP.Name = "webBrowserRDCP";
            this.webBrowserRDCP.ScrollBarsEnabled = false;
            this.webBrowserRDCP.WebBrowserShortcutsEnabled = false;
            // 
            // commonTaskNewScheduledScan
            // 
            resources.ApplyResources(this.commonTaskNewScheduledScan, "commonTaskNewScheduledScan");
            this.commonTaskNewScheduledScan.Name = "commonTaskNewScheduledScan";
            this.commonTaskNewScheduledScan.StartsGroup = false;
            // 
            // pageHeaderOperations
            // 
            this.pageHeaderOperations.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.pageHeaderOperations, "pageHeaderOperations");
            this.pageHeaderOperations.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.pageHeaderOperations.ImageMain = ((System.Drawing.Bitmap)(resources.GetObject("pageHeaderOperations.ImageMain")));
            this.pageHeaderOperations.MinimumSize = new System.Drawing.Size(100, 50);
            this.pageHeaderOperations.Name = "pageHeaderOperations";
            this.pageHeaderOperations.TitleColor = System.Drawing.SystemColors.ControlText;
            this.pageHeaderOperations.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            // 
            // contextMenuStripRemoteDC
            // 
            this.contextMenuStripRemoteDC.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newConnectionToolStripMenuItem,
            this.disconnectAllToolStripMenuItem,
            this.disconnectToolStripMenuItem,
            this.remoteStatusToolStripMenuItem});
            this.contextMenuStripRemoteDC.Name = "contextMenuStripRemoteDC";
            resources.ApplyResources(this.contextMenuStripRemoteDC, "contextMenuStripRemoteDC");
            // 
            // newConnectionToolStripMenuItem
            // 
            this.newConnectionToolStripMenuItem.Name = "newConnectionToolStripMenuItem";
            resources.ApplyResources(this.newConnectionToolStripMenuItem, "newConnectionToolStripMenuItem");
            this.newConnectionToolStripMenuItem.Click += new System.EventHandler(this.newConnectionToolStripMenuItem_Click);
            // 
            // disconnectAllToolStripMenuItem
            // 
            resources.ApplyResources(this.disconnectAllToolStripMenuItem, "disconnectAllToolStripMenuItem");
            this.disconnectAllToolStripMenuItem.Name = "disconnectAllToolStripMenuItem";
            this.disconnectAllToolStripMenuItem.Click += new System.EventHandler(this.disconnectAllToolStripMenuItem_Click);
            // 
            // disconnectToolStripMenuItem
            // 
            resources.ApplyResources(this.disconnectToolStripMenuItem, "disconnectToolStripMenuItem");
            this.disconnectToolStripMenuItem.Name = "disconnectToolStripMenuItem";
            this.disconnectToolStripMenuItem.Click += new System.EventHandler(this.disconnectToolStripMenuItem_Click);
            // 
            // remoteStatusToolStripMenuItem
            // 
            this.remoteStatusToolStripMenuItem.Name = "remoteStatusToolStripMenuItem";
            resources.ApplyResources(this.remoteStatusToolStripMenuItem, "remoteStatusToolStripMenuItem");
            this.remoteStatusToolStripMenuItem.Click += new System.EventHandler(this.remoteStatusToolStripMenuItem_Click);
            // 
            // pnlPerformScanLV
            // 
            resources.ApplyResources(this.pnlPerformScanLV, "pnlPerformScanLV");
            this.pnlPerformScanLV.Controls.Add(this.lblNewConnectionLV);
            this.pnlPerformScanLV.Controls.Add(this.lblPerformScanLV);
            this.pnlPerformScanLV.Controls.Add(this.label5);
            this.pnlPerformScanLV.Controls.Add(this.label6);
            this.pnlPerformScanLV.Name = "pnlPerformScanLV";
            // 
            // lblNewConnectionLV
            // 
            resources.ApplyResources(this.lblNewConnectionLV, "lblNewConnectionLV");
            this.lblNewConnectionLV.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblNewConnectionLV.ForeColor = System.Drawing.Color.Blue;
            this.lblNewConnectionLV.Name = "lblNewConnectionLV";
            this.lblNewConnectionLV.Click += new System.EventHandler(this.lblNewConnection_Click);
            // 
            // lblPerformScanLV
            // 
            resources.ApplyResources(this.lblPerformScanLV, "lblPerformScanLV");
            this.lblPerformScanLV.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblPerformScanLV.ForeColor = System.Drawing.Color.Blue;
            this.lblPerformScanLV.Name = "lblPerformScanLV";
            this.lblPerformScanLV.Click += new System.EventHandler(this.lblPerformScanNow_Click);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label6.Name = "label6";
            // 
            // UpdatesHistory
            // 
            this.Caption = "Scheduled Scans Operations";
            this.ContextMenuStrip = this.contextMenuStripRemoteDC;
            this.ID = "idOperationsDeploy";
            this.Name = "UpdatesHistory";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.navigationControl, 0);
            this.Controls.SetChildIndex(this.splitter, 0);
            this.Controls.SetChildIndex(this.panelPageContent, 0);
            this.navigationControl.ResumeLayout(false);
            this.panelPageContent.ResumeLayout(false);
            this.panelContentMain.ResumeLayout(false);
            this.tcOpenRemoteDesktop.ResumeLayout(false);
            this.tabComputerList.ResumeLayout(false);
            this.pnlComputers.ResumeLayout(false);
            this.pnlComputers.PerformLayout();
            this.pnlPerformScan.ResumeLayout(false);
            this.pnlPerformScan.PerformLayout();
            this.contextMenuStripRemoteDC.ResumeLayout(false);
            this.pnlPerformScanLV.ResumeLayout(false);
            this.pnlPerformScanLV.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }


}
