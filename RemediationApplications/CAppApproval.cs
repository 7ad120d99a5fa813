/*
 * Lists applications that the scan database flags as unauthorized and lets the user mark each one
 * approved or not approved. The constructor loads rows from APP_DB_QUERY into listApps. It then
 * merges in the "name_version" keys held by the autoremediation configuration, marking matching
 * rows approved or appending new approved rows. The list is sorted, and its length becomes the
 * virtual list size. The virtual list view reads each cell by row index straight from listApps, so
 * list order is display order, and every re-sort needs a repaint. Approval changes from links, the
 * Space key or clicks are each written to the configuration and saved at once. Selection changes
 * recompute which of the two actions is enabled, and a timer defers that work while Shift is held.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Runtime.InteropServices;
using GfiAppFramework;
using GfiAppFramework.UI;
using CommonUtils;
using bralavio;
using CRMIMODULELib;
using GarreNo;

using RemediationApplications.Properties;
using StatisticsUI;

namespace RemediationApplications
{
    #region Public declarations

    public class Commons
    {
        /// <summary>
        /// Native entry point in commondlg.dll; CharSet.Unicode makes the four string arguments
        /// marshal as UTF-16.
        /// </summary>
        [DllImport("commondlg.dll", CharSet = CharSet.Unicode)]
        public static extern  void DisplayPatchInfoCompleteEx(String strQNumber, String strTitle, String strDigest, String strLanguage);

        /// <summary>
        /// Indices into imageListMain, matching the SetKeyName order in InitializeComponent: 0
        /// application icon, 1 up arrow, 2 down arrow, 3 unchecked, 4 checked, 5 intermediate
        /// state.
        /// </summary>
        public static readonly int IIND_APP = 0;
        public static readonly int IIND_ASCENDING = 1;
        public static readonly int IIND_DESCENDING = 2;
        public static readonly int IIND_UNCHECKED = 3;
        public static readonly int IIND_CHECKED = 4;
        public static readonly int IIND_PARTIALLY = 5;

        public static readonly string SCAN_RESULTS = "scanresults.mdb";

        /// <summary>
        /// Composite format used by ModuleComm: {0} is the calling module name, placed in both the
        /// module and caller attributes, and {1} is the target module.
        /// </summary>
        public static readonly string MOD_COMM_XML = "<module name=\"{0}\" ID=\"1\"><call caller=\"{0}\" module=\"{1}\" run_in_background=\"0\" method=\"Select\" broadcast=\"0\"></call></module>";

        /// <summary>
        /// The inner query groups installs by name and version and keeps the newest Scans.CreatedOn
        /// for each pair, with a null version shown as 'Empty Version'. The outer join keeps only
        /// install rows from scans made at that newest time, and only those marked Unauthorized =
        /// 1. If two scans share that newest time, the same pair comes back twice.
        /// </summary>
        public static readonly string APP_DB_QUERY = "SELECT [A].[AppName], [A].[AppVersion] " +
                                                     "FROM ([AppsInstalled] AS [A] INNER JOIN [Scans] AS [C] " +
                                                     "ON [A].[ScanID] = [C].[ScansID]) INNER JOIN (SELECT [AppsInstalled].[AppName], " +
                                                     "IIF(ISNULL([AppsInstalled].[AppVersion]), 'Empty Version', [AppsInstalled].[AppVersion]) " +
                                                     "AS [AppVersion], MAX([Scans].[CreatedOn]) AS [CO] " +
                                                     "FROM [AppsInstalled] INNER JOIN [Scans] ON [AppsInstalled].[ScanID] = [Scans].[ScansID] " +
                                                     "GROUP BY  [AppsInstalled].[AppName], [AppsInstalled].[AppVersion]) AS B ON [A].[AppName] = [B].[AppName] " +
                                                     "AND IIF(ISNULL([A].[AppVersion]), 'Empty Version', [A].[AppVersion]) = [B].[AppVersion] " +
                                                     " AND [C].[CreatedOn] = [B].[CO] " +
                                                     "WHERE [A].[Unauthorized] = 1 ";

        // module name
        public static readonly string MODULE_NAME = "RemediationApplications";
        /// <summary>
        /// Sender id passed to Framework.SendRequest in ModuleComm.
        /// </summary>
        public static readonly string MODULE_ID = "idRemediationApplications";

        /// <summary>
        /// Maps the approval flag to the localized text shown in column 0.
        /// </summary>
        public static string GetApprovalString(bool bApproval)
        {
            string strApproval;
            if(bApproval)
                strApproval = Resources.IDS_Approved;
            else
                strApproval = Resources.IDS_NotApproved;

            return strApproval;
        }
    }
    #endregion

    [PagePart]
    public class CAppApproval : PageControl
    {
        private System.ComponentModel.IContainer components;

        private ActionsNavigationPanel navActions;
        private ActionLinkLabel actionApprove;
        private Panel panelContentMain;
        private ActionLinkLabel commonTaskNewScheduledScan;
        private ActionLinkLabel actionRemoveApproval;
        private ColumnHeader columnName;
        private ColumnHeader columnApproval;
        private Timer timerListViewShiftSelect;
        private ColumnHeader columnVersion;
        private ImageList imageListMain;
        private VirtualListView listViewApps;
        private bralavio.PageHeaderEx pageHeaderApplications;

        /// <summary>
        /// Starts false, so the first sort is descending by name; this matches the descending
        /// header image set in the constructor.
        /// </summary>
        private bool sortCriteriaIsAscending;
        /// <summary>
        /// Column index in the order the columns are added: 0 approval, 1 name, 2 version.
        /// </summary>
        private int sortColumn = 1; //columnName

        /// <summary>
        /// Backing store of the virtual list view; index i here is row i on screen.
        /// </summary>
        private List<TAppItem> listApps = new List<TAppItem>();
        /// <summary>
        /// FindIndex predicates receive only the item, so the key being searched for is passed
        /// through this field and must be set before each FindIndex call.
        /// </summary>
        private string appStringToBeFound;

        /// <summary>
        /// Holds the approved keys in "name_version" form and saves them through SaveConfig.
        /// </summary>
        private AutoremediationConfig autoRMD = new AutoremediationConfig();

        /// <summary>
        /// Order matters: InitializeComponent must create the list view and image list before
        /// ListViewUtils.Initialize uses them, and InitialDBCheck then fills listApps and sets
        /// VirtualListSize.
        /// </summary>
        public CAppApproval()
        {
            InitializeComponent();

            ListViewUtils.Initialize(this.listViewApps, imageListMain);

            InitialDBCheck();

            ListViewUtils.SetHeaderImage(this.listViewApps.Columns[this.sortColumn], Commons.IIND_DESCENDING);
        }

        /// <summary>
        /// Builds the same key that SetApproval writes; for example, name "Foo" and version "1.2"
        /// give "Foo_1.2".
        /// </summary>
        private bool MatcherForApps(TAppItem app) 
        {
            if(app.name + "_" + app.version == this.appStringToBeFound)
                return true;
            
            return false;
        }

        /// <summary>
        /// Sorts by the selected column, breaks ties with a second field, then flips the sign for
        /// descending order. For bool, false sorts before true. An exception, such as a null name,
        /// is logged and the result computed so far is returned.
        /// </summary>
        private int ComparerForApps(TAppItem app1, TAppItem app2)
        {
            int compareResult = 0;

            try
            {
                switch (this.sortColumn)
                {
                    case 0:
                        compareResult = app1.approved.CompareTo(app2.approved);
                        break;

                    case 1:
                        compareResult = app1.name.CompareTo(app2.name);
                        break;

                    case 2:
                        compareResult = app1.version.CompareTo(app2.version);
                        break;
                }
                // sort by alternate coulmn as well, to make remaining items consistent
                if (compareResult == 0)
                {
                    // Ties in a name sort are broken by version; ties in an approval or version
                    // sort are broken by name.
                    if (this.sortColumn == 1)
                        compareResult = app1.version.CompareTo(app2.version);
                    else
                        compareResult = app1.name.CompareTo(app2.name);
                }
            }
            catch(Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }

            // Example: names equal, versions "1.0" and "2.0" give -1, which becomes 1 when
            // descending, so "2.0" comes first.
            return this.sortCriteriaIsAscending ? compareResult : compareResult * -1;
        }
 
        #region Overload methods

        /// <summary>
        /// Only a "select" request whose first argument is a string is inspected, and its
        /// "properties" case takes no action; the result is null in every case.
        /// </summary>
        public override object OnRequest(string senderId, string method, params object[] list)
        {
            if (method == "select" && list.Length > 0 && list[0] is string)
            {
                string strdata = list[0] as string;
                if (strdata == "properties")
                {
                }
            }
            return null;    // requests coming from other modules are not handled
        }

        public override void OnSelect()
        {
            // Clears the status bar text before the base class handles the selection.
            this.Framework.SetStatusBar("", -1, false);
            base.OnSelect();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Runs once from the constructor while listApps is still empty. Any exception, from the
        /// database or from parsing a key, is logged, and the page stays with whatever was loaded
        /// before it.
        /// </summary>
        private void InitialDBCheck()
        {
            try
            {
                StatisticsUI.GenericDbConnection dbConn =
                    new StatisticsUI.GenericDbConnection();
                dbConn.Connect();

                // The connection is closed as soon as the DataSet is filled, so all later work
                // uses the disconnected copy.
                DataSet appsDS = dbConn.GetDataSet(Commons.APP_DB_QUERY);
                dbConn.Close();

                DataTable appsTable = appsDS.Tables[0]; // the first DT in the DS
                // Starts at the query row count and grows by one for each configuration entry
                // appended below, so it ends equal to listApps.Count.
                int nr_rows = appsTable.Rows.Count;

                foreach (DataRow row in appsTable.Rows)
                {
                    // Process the info in the datarow
                    TAppItem item;
                    item = new TAppItem();
                    item.name = row["AppName"].ToString();
                    // A DBNull version becomes "" through ToString, so that row's key becomes
                    // "Name_".
                    item.version = row["AppVersion"].ToString();
                    item.approved = false;
                    listApps.Add(item);
                }

                
                // Get the AutoremediationConfig data
                string appInfo;
                // The configuration is walked with a first/next pair of out parameters; a null
                // value ends the walk.
                autoRMD.GetFirstApplication(out appInfo);
                while(appInfo != null)
                {
                    this.appStringToBeFound = appInfo;

                    // A key already in the list only sets that row's flag. A key not in the list
                    // means an approved application that the query did not return, so it is
                    // appended as a new row.
                    int foundIdx = this.listApps.FindIndex(this.MatcherForApps);
                    if(foundIdx == -1)
                    {
                        TAppItem item= new TAppItem();
                        // Splits at the last underscore so names that contain underscores stay
                        // whole: "My_App_2.0" gives name "My_App" and version "2.0". A key with no
                        // underscore gives -1, Substring throws, and the catch below logs it
                        // before sorting or sizing happens.
                        int lastUnderscore = appInfo.LastIndexOf('_');
                        item.name = appInfo.Substring(0, lastUnderscore);
                        item.version = appInfo.Substring(lastUnderscore + 1);
                        item.approved = true;
                        listApps.Add(item);
                        nr_rows++;
                    }
                    else
                        listApps[foundIdx].approved = true;

                    autoRMD.GetNextApplication(out appInfo);
                }

                //sort 
                listApps.Sort(this.ComparerForApps);

                //set VirtualListSize
                this.listViewApps.VirtualListSize = nr_rows;
            }

            catch(Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Clicking the current sort column reverses the direction; clicking another column sorts
        /// it ascending. The header arrow moves to the clicked column.
        /// </summary>
        private void listViewApps_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            if(e.Column == this.sortColumn)
                this.sortCriteriaIsAscending = !this.sortCriteriaIsAscending;
            else
            {
                this.sortColumn = e.Column;
                this.sortCriteriaIsAscending = true;
            }

            ListViewUtils.ClearHeaderImages(this.listViewApps);

            if(this.sortCriteriaIsAscending)
                ListViewUtils.SetHeaderImage(this.listViewApps.Columns[e.Column] , Commons.IIND_ASCENDING);
            else
                ListViewUtils.SetHeaderImage(this.listViewApps.Columns[e.Column], Commons.IIND_DESCENDING);

            // listApps is sorted in place, so the rows must be repainted for the view to show the
            // new order.
            listApps.Sort(this.ComparerForApps);

            this.listViewApps.Refresh();
        }

        /// <summary>
        /// The subItem value follows the column order. The out parameter is assigned on every path,
        /// including the catch for an index past the end of listApps.
        /// </summary>
        private void listViewApps_QueryItemText(int item, int subItem, out string text)
        {
            try
            {
                switch (subItem)
                {
                    case 0:
                        text = Commons.GetApprovalString(listApps[item].approved);
                        break;

                    case 1:
                        text = listApps[item].name;
                        break;

                    case 2:
                        text = listApps[item].version;
                        break;

                    default:
                        text = "";
                        GFILog.LogError("Text was requested for an inexistent cell: [{0};{1}",
                                        item, subItem);
                        break;
                }
            }
            catch (Exception ex)
            {
                text = "";
                GFILog.LogError("Exception caught for (Item: {1}; Subitem{2}; List count: {3}) : {0}",
                                ex.Message, item, subItem, this.listApps.Count);
            }
        }

        /// <summary>
        /// The approval column shows the checked or unchecked image, the name column shows the
        /// application icon, and -1 leaves the version column without an image.
        /// </summary>
        private void listViewApps_QueryItemImage(int item, int subItem, out int imageIndex)
        {
            if(subItem == 0)
                imageIndex = listApps[item].approved ? Commons.IIND_CHECKED : Commons.IIND_UNCHECKED;

            else if(subItem == 1)
                imageIndex = Commons.IIND_APP;

            else
                imageIndex = -1;
        }

        /// <summary>
        /// Walks the selection starting from -1 until -1 is returned. Each row is stored and saved
        /// on its own, then repainted.
        /// </summary>
        private void SetApprovalForSelected(bool bApprove)
        {
            try
            {
                int item = listViewApps.GetNextSelectedItem(-1);
                while (item != -1)
                {
                    listApps[item].approved = bApprove;
                    SetApproval(listApps[item]);

                    this.listViewApps.RepaintItem(item, true);

                    item = listViewApps.GetNextSelectedItem(item);
                }

                // Flushes the pending repaints of the changed rows.
                this.listViewApps.Update();

                // re-focus the ListView (because Actions were clicked)
                this.listViewApps.Focus();

                // After the change, every selected row has the same state, so only the opposite
                // action is left enabled.
                if (bApprove)
                {
                    // if the current approval state is approved (checked) then reverse
                    // the actions available (i.e. ActionApprove & ActionRemove) to
                    // reverse the state

                    actionApprove.Enabled = false;
                    actionRemoveApproval.Enabled = true;
                }
                else // Remove Approval
                {
                    // if the current approval state is removed approval (unchecked) then
                    // reverse the actions available

                    actionRemoveApproval.Enabled = false;
                    actionApprove.Enabled = true;
                }
            }
            catch(Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }
        }

        /// <summary>
        /// While Shift is held, this only starts the timer. The timer then recomputes the action
        /// states every second until a selection change arrives without Shift and turns it off.
        /// </summary>
        private void listViewApps_SelectedIndexChanged(object sender,
            System.EventArgs e)
        {
            // always enable/disable the actions accordingly, unless the user is
            // selecting with the Shift key down

            if ((Control.ModifierKeys & Keys.Shift) != 0)
            {
                if (!timerListViewShiftSelect.Enabled)
                    timerListViewShiftSelect.Enabled = true;

                return;
            }
            else
            {
                if (timerListViewShiftSelect.Enabled)
                    timerListViewShiftSelect.Enabled = false;

                SelectionChanged();
            }
        }

        /// <summary>
        /// The first selected row sets the two action states exclusively. Each further row can only
        /// enable the action that fits it, and the loop stops early once both are enabled. Example:
        /// one approved and one unapproved row enable both actions.
        /// </summary>
        private void SelectionChanged()
        {
            try
            {
                // Enable or disable the various actions available, depending on
                // the items  currently selected.

                if(this.listViewApps.SelectedIndices.Count == 0)
                {
                    actionApprove.Enabled = false;
                    actionRemoveApproval.Enabled = false;
                }

                else if (this.listViewApps.SelectedIndices.Count >= 1)
                {
                    int item = listViewApps.GetNextSelectedItem(-1);
                    if(listApps[item].approved)
                    {
                        actionApprove.Enabled = false;
                        actionRemoveApproval.Enabled = true;
                    }
                    else
                    {
                        actionApprove.Enabled = true;
                        actionRemoveApproval.Enabled = false;
                    }

                    item = listViewApps.GetNextSelectedItem(item);
                    while (item != -1)
                    {
                        if(listApps[item].approved)
                            actionRemoveApproval.Enabled = true;
                        else
                            actionApprove.Enabled = true;

                        if (actionApprove.Enabled && actionRemoveApproval.Enabled)
                            break;

                        item = listViewApps.GetNextSelectedItem(item);
                    }
                }
            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Fills MOD_COMM_XML with this module as caller and modCommID as the target, then sends it
        /// through the framework.
        /// </summary>
        private void ModuleComm(string modCommID)
        {
            // begin the module communication

            string request = String.Format(Commons.MOD_COMM_XML,
                Commons.MODULE_NAME, modCommID);
            Framework.SendRequest(Commons.MODULE_ID, modCommID, "NOT_USED",
                true, request);
        }

        #endregion

        #region Events
        /// <summary>
        /// Runs every 1000 ms while a Shift selection is pending and refreshes the action states
        /// from the current selection.
        /// </summary>
        private void timerListViewShiftSelect_Tick(object sender, System.EventArgs e)
        {
            // check that the user is not selecting with the Shift key
            // (i.e. a SelectedIndexChanged event will be triggerd shortly)

            SelectionChanged();
        }

        private void actionApprove_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            SetApprovalForSelected(true);
        }

        private void actionRemoveApproval_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            SetApprovalForSelected(false);
        }

        /// <summary>
        /// Only the approval cell of an unapproved row is gray; every other cell is black, and the
        /// background is always white.
        /// </summary>
        private void listViewApps_QueryItemColor(int idx, int subItem, out System.Drawing.Color textColor, out System.Drawing.Color textBackground)
        {
            if (subItem == 0)
            {
                // set item color to gray if it is not "approved"
                if (listApps[idx].approved)
                    textColor = Color.Black;
                else
                    textColor = Color.DarkGray;
            }
            else
                // set other items to black
                textColor = Color.Black;
        
            textBackground = Color.White;
        }

        /// <summary>
        /// Space approves the whole selection if any selected row is unapproved, and otherwise
        /// removes approval. With nothing selected, no row changes, but the Approve action is
        /// enabled and the Remove action disabled.
        /// </summary>
        private void listViewApps_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                // of all the selected items, determine the one
                // that is not approved/removed
                bool bApprove = false;

                int item = listViewApps.GetNextSelectedItem(-1);
                while (item != -1)
                {
                    if (!listApps[item].approved)
                    {
                        bApprove = true;
                        break;
                    }
                    item = listViewApps.GetNextSelectedItem(item);
                }

                SetApprovalForSelected(bApprove);
            }
        }

        /// <summary>
        /// HitTest fills bAboveState by reference; only when it is set does the click toggle that
        /// row's approval, save it, and repaint the row. Any exception here, such as an invalid row
        /// index, ends the handler silently.
        /// </summary>
        private void listViewApps_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            bool bAboveState = false;
            int item = listViewApps.HitTest(e.X, e.Y, ref bAboveState);

            if (bAboveState)
            {
                try
                {
                    listApps[item].approved = !listApps[item].approved;
                    SetApproval(listApps[item]);

                    this.listViewApps.RepaintItem(item, false);
                }
                catch
                {
                    return;
                }
            }
            return;
        }

        /// <summary>
        /// Italic marks only the approval cell of an unapproved row; every other cell is regular.
        /// </summary>
        private void listViewApps_QueryItemFontStyle(int idx, int subItem, out System.Drawing.FontStyle fontStyle)
        {
            if (subItem == 0)
            {
                // italic font style for "not approved" rows
                if (listApps[idx].approved)
                    fontStyle = FontStyle.Regular;
                else
                    fontStyle = FontStyle.Italic;
            }
            else
                // other cells: regular font style
                fontStyle = FontStyle.Regular;
        }

        /// <summary>
        /// Writes the row's "name_version" key to the configuration and saves it after every single
        /// change, so the stored file keeps pace with each toggle.
        /// </summary>
        private void SetApproval(TAppItem app)
        {
            if (autoRMD != null)
            {
                if(app.approved)
                    autoRMD.AddApplication(app.name + "_" + app.version);
                else
                    autoRMD.RemoveApplication(app.name + "_" + app.version);

                autoRMD.SaveConfig();
            }
        }

        /// <summary>
        /// Returns true only when ApplicationApproved returns 1; a null configuration object counts
        /// as not approved.
        /// </summary>
        private bool IsApproved(TAppItem app)
        {
            if (autoRMD != null)
                // if we can't get the data, we'll assume the app is not approved
                if (autoRMD.ApplicationApproved(app.name + "_" + app.version) == 1)
                    return true;
                else
                    return false;

            return false;
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components owns the image list and the timer, which were both created with this
            // container.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CAppApproval));
            this.navActions = new GfiAppFramework.UI.ActionsNavigationPanel();
            this.actionApprove = new GfiAppFramework.UI.ActionLinkLabel();
            this.actionRemoveApproval = new GfiAppFramework.UI.ActionLinkLabel();
            this.panelContentMain = new System.Windows.Forms.Panel();
            this.listViewApps = new CommonUtils.VirtualListView();
            this.columnApproval = new System.Windows.Forms.ColumnHeader();
            this.columnName = new System.Windows.Forms.ColumnHeader();
            this.columnVersion = new System.Windows.Forms.ColumnHeader();
            this.imageListMain = new System.Windows.Forms.ImageList(this.components);
            this.commonTaskNewScheduledScan = new GfiAppFramework.UI.ActionLinkLabel();
            this.timerListViewShiftSelect = new System.Windows.Forms.Timer(this.components);
            this.pageHeaderApplications = new bralavio.PageHeaderEx();
            this.navigationControl.SuspendLayout();
            this.panelPageContent.SuspendLayout();
            this.panelContentMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // navigationControl
            // 
            this.navigationControl.Controls.Add(this.navActions);
            resources.ApplyResources(this.navigationControl, "navigationControl");
            this.navigationControl.Controls.SetChildIndex(this.panelPlaceHolder, 0);
            this.navigationControl.Controls.SetChildIndex(this.navActions, 0);
            // 
            // panelPageContent
            // 
            this.panelPageContent.Controls.Add(this.panelContentMain);
            this.panelPageContent.Controls.Add(this.pageHeaderApplications);
            resources.ApplyResources(this.panelPageContent, "panelPageContent");
            resources.ApplyResources(this.splitter, "splitter");
            // 
            // navActions
            // 
            this.navActions.ActionsList.Add(this.actionApprove);
            this.navActions.ActionsList.Add(this.actionRemoveApproval);
            this.navActions.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.navActions, "navActions");
            this.navActions.Name = "navActions";
            // 
            // actionApprove
            // 
            resources.ApplyResources(this.actionApprove, "actionApprove");
            this.actionApprove.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionApprove.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionApprove.Name = "actionApprove";
            this.actionApprove.StartsGroup = false;
            this.actionApprove.TabStop = true;
            this.actionApprove.Tag = 0;
            this.actionApprove.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionApprove.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionApprove_LinkClicked);
            // 
            // actionRemoveApproval
            // 
            resources.ApplyResources(this.actionRemoveApproval, "actionRemoveApproval");
            this.actionRemoveApproval.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actionRemoveApproval.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionRemoveApproval.Name = "actionRemoveApproval";
            this.actionRemoveApproval.StartsGroup = false;
            this.actionRemoveApproval.TabStop = true;
            this.actionRemoveApproval.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionRemoveApproval.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actionRemoveApproval_LinkClicked);
            // 
            // panelContentMain
            // 
            this.panelContentMain.Controls.Add(this.listViewApps);
            resources.ApplyResources(this.panelContentMain, "panelContentMain");
            this.panelContentMain.Name = "panelContentMain";
            // 
            // listViewApps
            // 
            this.listViewApps.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnApproval,
            this.columnName,
            this.columnVersion});
            resources.ApplyResources(this.listViewApps, "listViewApps");
            this.listViewApps.FullRowSelect = true;
            this.listViewApps.Name = "listViewApps";
            this.listViewApps.SmallImageList = this.imageListMain;
            this.listViewApps.UseCompatibleStateImageBehavior = false;
            this.listViewApps.View = System.Windows.Forms.View.Details;
            this.listViewApps.VirtualMode = true;
            this.listViewApps.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewApps_KeyDown);
            this.listViewApps.QueryItemImage += new CommonUtils.QueryItemImageHandler(this.listViewApps_QueryItemImage);
            this.listViewApps.QueryItemText += new CommonUtils.QueryItemTextHandler(this.listViewApps_QueryItemText);
            this.listViewApps.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewApps_MouseDown);
            this.listViewApps.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewApps_ColumnClick);
            this.listViewApps.SelectedIndexChanged += new System.EventHandler(this.listViewApps_SelectedIndexChanged);
            this.listViewApps.QueryItemFontStyle += new CommonUtils.QueryItemFontStyleHandler(this.listViewApps_QueryItemFontStyle);
            this.listViewApps.QueryItemColor += new CommonUtils.QueryItemColorHandler(this.listViewApps_QueryItemColor);
            // 
            // columnApproval
            // 
            resources.ApplyResources(this.columnApproval, "columnApproval");
            // 
            // columnName
            // 
            resources.ApplyResources(this.columnName, "columnName");
            // 
            // columnVersion
            // 
            resources.ApplyResources(this.columnVersion, "columnVersion");
            // 
            // imageListMain
            // 
            this.imageListMain.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListMain.ImageStream")));
            this.imageListMain.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListMain.Images.SetKeyName(0, "10_16x16_16m.ico");
            this.imageListMain.Images.SetKeyName(1, "upArrow.ico");
            this.imageListMain.Images.SetKeyName(2, "downArrow.ico");
            this.imageListMain.Images.SetKeyName(3, "stateUnchecked.ico");
            this.imageListMain.Images.SetKeyName(4, "stateChecked.ico");
            this.imageListMain.Images.SetKeyName(5, "stateIntermediar.ico");
            // 
            // commonTaskNewScheduledScan
            // 
            resources.ApplyResources(this.commonTaskNewScheduledScan, "commonTaskNewScheduledScan");
            this.commonTaskNewScheduledScan.Name = "commonTaskNewScheduledScan";
            this.commonTaskNewScheduledScan.StartsGroup = false;
            // 
            // timerListViewShiftSelect
            // 
            this.timerListViewShiftSelect.Interval = 1000;
            this.timerListViewShiftSelect.Tick += new System.EventHandler(this.timerListViewShiftSelect_Tick);
            // 
            // pageHeaderApplications
            // 
            this.pageHeaderApplications.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.pageHeaderApplications, "pageHeaderApplications");
            this.pageHeaderApplications.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.pageHeaderApplications.ImageMain = global::RemediationApplications.Properties.Resources.App_Uninstall_2_48x48;
            this.pageHeaderApplications.MinimumSize = new System.Drawing.Size(100, 50);
            this.pageHeaderApplications.Name = "pageHeaderApplications";
            this.pageHeaderApplications.TitleColor = System.Drawing.SystemColors.ControlText;
            this.pageHeaderApplications.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            // 
            // CAppApproval
            // 
            this.Caption = "Scheduled Scans Operations";
            this.ID = "idOperationsDeploy";
            this.Name = "CAppApproval";
            resources.ApplyResources(this, "$this");
            this.navigationControl.ResumeLayout(false);
            this.panelPageContent.ResumeLayout(false);
            this.panelContentMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }

    /// <summary>
    /// TAppItem is a reference type, so assigning a field through listApps[i] changes the stored
    /// item itself.
    /// </summary>
    public class TAppItem
    {
        public bool approved;
        public string name;
        public string version;
    }
}
