/*
 * Shows a language's patch catalog as a sortable, searchable virtual list and lets the user mark
 * each patch approved or not, saving every change to an auto-remediation config object. The
 * constructor picks a database file from an XML language list and the OS install language.
 * InitialDBCheck then reads the auto-approve options, chooses the query, fills listPatches, sorts
 * it with ComparerForPatces and sets the view's virtual size. The view pulls each cell's text,
 * image, color and font style from listPatches through callbacks. Selection handlers keep the
 * approve, remove and show actions, their button and the context menu in step. Approval edits go
 * through SetApproval, which also recomputes atLeastOneUnapproved for the framework's
 * CheckUnapproved query.
 */
namespace RemediationDeployment
{
    using CommonUtils;
    using CRMIMODULELib;
    using bralavio;
    using NorveRio;
    using GfiAppFramework;
    using GfiAppFramework.UI;
    using GfiAppFramework.UI_Controls;
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using Mono.Data.Sqlite;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    [PagePart]
    public class CPatchApproval : PageControl
    {
        /// <summary>
        /// Defaults to false, so the first load sorts descending; the constructor sets the
        /// descending arrow on the column header to match.
        /// </summary>
        private bool sortCriteriaIsAscending;
        /// <summary>
        /// Read by OnRequest to decide whether to notify ScheduleScanUI. InitialDBCheck and
        /// SetApproval recompute it.
        /// </summary>
        private bool atLeastOneUnapproved;
        private IContainer components;
        private Panel panelPlaceHolder2;
        private ActionsNavigationPanel navActions;
        private ActionLinkLabel actionApprove;
        private ActionsNavigationPanel navCommonTasks;
        private ActionLinkLabel commonTaskConfigureAdvacedOptions;
        private Panel panelContentMain;
        private ActionLinkLabel commonTaskNewScheduledScan;
        private ActionLinkLabel actionRemoveApproval;
        private Timer timerListViewShiftSelect;
        private ComboBox cmbLanguages;
        private Label lblChooseLanguage;
        private ImageList imageListMain;
        private ActionLinkLabel actionShowBid;
        private PageHeaderEx pageHeaderPatches;
        private ActionsNavigationPanelEx navHelp;
        private ActionLinkLabel helpAutoDeployMsPatches;
        private ContextMenuStrip contextMenuNode;
        private ToolStripMenuItem mniAdvancedOptions;
        private Panel panelStep1;
        private Label labelStep1;
        private PictureBox pictureBox1;
        private Panel panel1;
        private Label label2;
        private PictureBox pictureBox2;
        private Label label3;
        private Button btnShowBid;
        private Button btnFind;
        private TextBox textBoxFind;
        private Label lblFind;
        private Button btnManageSS;
        private Label label5;
        private ContextMenuStrip contextMenuPatchDeployment;
        private ToolStripMenuItem mniApproveSelected;
        private ToolStripMenuItem mniRemoveApproval;
        private ToolStripMenuItem mniShowBID;
        private ToolStripMenuItem mniAdvanced;
        private ToolStripSeparator toolStripMenuItem1;
        private Panel panelAutoApproveInfo;
        private Label lblAutoApproveInfo;
        private LinkLabel lblLinkAutoApprove;
        private Panel panel2;
        private VirtualListView listViewPatches;
        private ColumnHeader columnApproval;
        private ColumnHeader columnBID;
        private ColumnHeader columnSeverity;
        private ColumnHeader columnQNumber;
        private ColumnHeader columnDatePosted;
        private ColumnHeader columnTitle;
        private LinkLabel linkManualApprove;
        /// <summary>
        /// Backing store for the virtual list view: row i of the view is always listPatches[i].
        /// Sorting this list reorders the view, and every per-cell callback indexes into it.
        /// </summary>
        private List<TPatchItem> listPatches = new List<TPatchItem>();
        /// <summary>
        /// Column index used by ComparerForPatces; 4 is the date-posted column in the order the
        /// columns are added to the view.
        /// </summary>
        private int sortColumn = 4;
        /// <summary>
        /// Stays true while the constructor runs, so setting cmbLanguages.SelectedIndex during
        /// construction does not trigger RefreshList.
        /// </summary>
        private bool initializing = true;
        /// <summary>
        /// Row where the last search hit or selection was; -1 makes the next search start from the
        /// top in a single pass.
        /// </summary>
        private int lastFindIndex = -1;
        /// <summary>
        /// Holds the auto-approve options and the approved-patch set. InitialDBCheck replaces it
        /// with a new instance on every load.
        /// </summary>
        private AutoremediationConfig autoRMD = new AutoremediationConfigClass();
        /// <summary>
        /// Kept parallel to cmbLanguages.Items: both are appended together, so a combo index is
        /// also an index into this list for the database file name.
        /// </summary>
        private List<TLanguagesSupported> listLanguges = new List<TLanguagesSupported>();

        /// <summary>
        /// The order matters: languages must be loaded first so there is a database file to open,
        /// and initializing is cleared last so combo changes made during setup don't reload the
        /// list.
        /// </summary>
        public CPatchApproval()
        {
            this.InitializeComponent();
            NorveRio.GFILog.InitializeLogging("PatchApproval", "configtools");
            this.ContextMenuStrip = this.contextMenuNode;
            ListViewUtils.Initialize(this.listViewPatches, this.imageListMain);
            string dbFileName = this.GetLanguagesSupported();
            this.InitialDBCheck(dbFileName);
            // Column 4 with a descending arrow matches the default sortColumn and
            // sortCriteriaIsAscending = false used by the first sort.
            ListViewUtils.SetHeaderImage(this.listViewPatches.Columns[this.sortColumn], Commons.IIND_DESCENDING);
            this.initializing = false;
        }

        /// <summary>
        /// Comparison for List.Sort. It compares on the current sortColumn, then breaks ties (by
        /// BID when sorting by approval, otherwise by approval and then severity), and negates the
        /// result for descending order. If a comparison throws, the error is logged and whatever
        /// result was reached so far is used, possibly 0.
        /// </summary>
        private int ComparerForPatces(TPatchItem patch1, TPatchItem patch2)
        {
            int result = 0;
            try
            {
                switch (this.sortColumn)
                {
                    case 0:
                        // bool.CompareTo puts false before true, so ascending lists unapproved
                        // patches first.
                        result = patch1.approved.CompareTo(patch2.approved);
                        break;

                    case 1:
                        result = patch1.bid.CompareTo(patch2.bid);
                        break;

                    case 2:
                        // The operands are swapped, so for severity ascending order runs from the
                        // larger severity value to the smaller one, unlike every other column.
                        result = patch2.severity.CompareTo(patch1.severity);
                        break;

                    case 3:
                        result = patch1.qNumber.CompareTo(patch2.qNumber);
                        break;

                    case 4:
                        // datePosted is a string, so dates are ordered by text, not by calendar
                        // value.
                        result = patch1.datePosted.CompareTo(patch2.datePosted);
                        break;

                    case 5:
                        result = patch1.title.CompareTo(patch2.title);
                        break;
                }
                // Ties are broken so rows with equal keys keep a stable grouping. Example: sorting
                // by title, two patches with the same title fall back to approval and then to
                // severity.
                if (result == 0)
                {
                    if (this.sortColumn == 0)
                    {
                        result = patch1.bid.CompareTo(patch2.bid);
                    }
                    else
                    {
                        result = patch1.approved.CompareTo(patch2.approved);
                        // When sorting by severity, a second severity comparison would only give 0
                        // again, so it is skipped.
                        if ((result == 0) && (this.sortColumn != 2))
                        {
                            result = patch2.severity.CompareTo(patch1.severity);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                NorveRio.GFILog.LogError("Exception caught: {0}", new object[] { exception.Message });
            }
            // The negation also flips the tie-breakers, so under descending order they run in
            // reverse too.
            if (this.sortCriteriaIsAscending)
            {
                return result;
            }
            return (-1 * result);
        }

        /// <summary>
        /// Entry point for framework messages. A "from framework" call whose first argument is a
        /// string is checked for CheckUnapproved. "Refresh" and "Refresh2" reload the list. The
        /// method returns null in every case, and all exceptions are logged.
        /// </summary>
        public override object OnRequest(string senderId, string method, params object[] list)
        {
            NorveRio.GFILog.LogInfo("Received request \"{0}\" from module \"{1}\"", new object[] { method, senderId });
            try
            {
                if (((method == "from framework") && (list.Length > 0)) && (list[0] is string))
                {
                    string str = list[0] as string;
                    NorveRio.GFILog.LogInfo("Received request \"{0}\" contains an XML: \"{1}\"", new object[] { method, str });
                    // The payload is matched by substring, not parsed as XML, so any text
                    // containing CheckUnapproved triggers the check.
                    if (str.Contains("CheckUnapproved"))
                    {
                        if (this.atLeastOneUnapproved)
                        {
                            // {0} becomes this page's ID and {1} the target module name. The call
                            // names AtLeastOneUnapproved as the method to run in ScheduleScanUI.
                            string fmt = "<module name=\"{0}\" ID=\"1\"><call caller=\"{0}\" module=\"{1}\" run_in_background=\"0\" method=\"AtLeastOneUnapproved\" broadcast=\"0\"></call></module>";
                            fmt = string.Format(fmt, base.ID, "ScheduleScanUI");
                            NorveRio.GFILog.LogInfo("There is at least one unapproved patch. Sending request \"{0}\" to module \"{1}\"", new object[] { fmt, "ScheduleScanUI" });
                            base.Framework.SendRequest(base.ID, "ScheduleScanUI", "NOT_USED", false, new object[] { fmt });
                        }
                        else
                        {
                            NorveRio.GFILog.LogInfo("All patches are approved", new object[0]);
                        }
                    }
                    // Framework messages return here, so they never reach the refresh check below.
                    return null;
                }
                if ((method == "Refresh") || (method == "Refresh2"))
                {
                    this.RefreshList();
                }
            }
            catch (Exception exception)
            {
                NorveRio.GFILog.LogError("Exception caught: {0}", new object[] { exception.Message });
            }
            return null;
        }

        public override void OnSelect()
        {
            // Clears the framework status bar whenever this page is selected.
            base.Framework.SetStatusBar("", -1, false);
            base.OnSelect();
        }

        /// <summary>
        /// Loads or reloads listPatches from the SQLite file for the chosen language and sets up
        /// the auto-approve banner and control states. It appends to listPatches without clearing
        /// it, so callers other than the constructor must clear the list and zero the virtual size
        /// first, as RefreshList does.
        /// </summary>
        private void InitialDBCheck(string dbFileName)
        {
            try
            {
                NorveRio.GFILog.LogInfo("Initial db check", new object[0]);
                int num = 0;
                this.atLeastOneUnapproved = false;
                this.autoRMD = null;
                this.autoRMD = new AutoremediationConfigClass();
                string str4;
                this.autoRMD.GetProperty("AutoApprovePatches", out str4);
                // An option counts as set only when its value is exactly "1"; any other value,
                // including an empty one, means off.
                bool flag = str4 == "1";
                this.autoRMD.GetProperty("AutoApproveServicePacks", out str4);
                bool flag2 = str4 == "1";
                this.lblAutoApproveInfo.Text = "";
                this.lblChooseLanguage.Enabled = true;
                this.linkManualApprove.Visible = false;
                this.lblAutoApproveInfo.Visible = true;
                this.lblLinkAutoApprove.Visible = true;
                this.cmbLanguages.Enabled = true;
                // When both options are on, no query runs: num stays 0, the list is left empty and
                // disabled, and the language choice is disabled because it no longer matters.
                if (flag && (flag2 != false))
                {
                    this.lblAutoApproveInfo.Text = RemediationDeployment.Properties.Resources.IDS_AutoApprovePatchesAndSPs;
                    this.lblLinkAutoApprove.Text = RemediationDeployment.Properties.Resources.IDS_LinkDesc_AutoApproveAll;
                    this.lblChooseLanguage.Enabled = false;
                    this.cmbLanguages.Enabled = false;
                }
                else
                {
                    // The query loads the kinds that are not auto-approved: with patches
                    // auto-approved it loads service packs, with service packs auto-approved it
                    // loads patches, and with neither it loads both and shows the manual-approve
                    // link instead of the banner.
                    string str5 = Commons.PATCH_AND_SP_QUERY;
                    if (flag)
                    {
                        this.lblAutoApproveInfo.Text = RemediationDeployment.Properties.Resources.IDS_AutoApprovePatches;
                        this.lblLinkAutoApprove.Text = RemediationDeployment.Properties.Resources.IDS_LinkDesc_AutoApprovePatches;
                        str5 = Commons.SP_QUERY;
                    }
                    else if (flag2)
                    {
                        this.lblAutoApproveInfo.Text = RemediationDeployment.Properties.Resources.IDS_AutoApproveSPs;
                        this.lblLinkAutoApprove.Text = RemediationDeployment.Properties.Resources.IDS_LinkDesc_AutoApproveSPs;
                        str5 = Commons.PATCH_QUERY;
                    }
                    else
                    {
                        this.lblAutoApproveInfo.Visible = false;
                        this.lblLinkAutoApprove.Visible = false;
                        this.linkManualApprove.Visible = true;
                    }
                    // The catalog is an SQLite database file. A missing or locked file throws on
                    // Open and is logged by the catch below, leaving the list empty.
                    string connectionString = string.Format("Data Source={0};FailIfMissing=True", dbFileName);
                    SqliteConnection connection = new SqliteConnection(connectionString);
                    connection.Open();
                    DataSet dataSet = new DataSet();
                    new SqliteDataAdapter(str5, connection).Fill(dataSet);
                    connection.Close();
                    // Fill puts the query result into Tables[0]. Its row count (num) later decides
                    // whether the list is enabled and sets the view's virtual size.
                    DataTable table1 = dataSet.Tables[0];
                    num = table1.Rows.Count;
                    foreach (DataRow row in table1.Rows)
                    {
                        TPatchItem item = new TPatchItem {
                            bid = row["BID"].ToString()
                        };
                        string severityString = row["Severity"].ToString();
                        // High severity is folded into critical, so both the displayed text and
                        // the sort value are the critical ones.
                        if (severityString == Commons.OSVRT_HIGH)
                        {
                            severityString = Commons.OSVRT_CRITICAL;
                        }
                        item.severityString = severityString;
                        // Critical, important and missing all share the critical icon but keep
                        // separate sort values. Any severity text not matched here is treated as
                        // low.
                        if (severityString == Commons.OSVRT_CRITICAL)
                        {
                            item.severity = Commons.QSEVERITY_CRITICAL;
                            item.iind = Commons.IIND_CRITICAL;
                        }
                        else if (severityString == Commons.OSVRT_IMPORTANT)
                        {
                            item.severity = Commons.QSEVERITY_IMPORTANT;
                            item.iind = Commons.IIND_CRITICAL;
                        }
                        else if (severityString == Commons.OSVRT_MISSING)
                        {
                            item.severity = Commons.QSEVERITY_MISSING;
                            item.iind = Commons.IIND_CRITICAL;
                        }
                        else if (severityString == Commons.OSVRT_MODERATE)
                        {
                            item.severity = Commons.QSEVERITY_MODERATE;
                            item.iind = Commons.IIND_MODERATE;
                        }
                        else
                        {
                            item.severity = Commons.QSEVERITY_LOW;
                            item.iind = Commons.IIND_LOW;
                        }
                        item.qNumber = row["QNumber"].ToString();
                        item.datePosted = row["DatePosted"].ToString();
                        item.title = row["Title"].ToString();
                        item.superSedIndex = row["supersedindex"].ToString();
                        // Approval is looked up in the config by the key title + "_" +
                        // superSedIndex, the same key SetApproval writes.
                        item.approved = this.IsApproved(item);
                        // Latches: after the first unapproved patch the flag stays true for the
                        // rest of the loop.
                        if (!this.atLeastOneUnapproved)
                        {
                            this.atLeastOneUnapproved = !item.approved;
                        }
                        this.listPatches.Add(item);
                    }
                    // Rereads the auto-approve options. The flag ends false only when both
                    // AutoApprovePatches and AutoApproveServicePacks read as "1"; otherwise it
                    // stays true.
                    if (this.atLeastOneUnapproved)
                    {
                        NorveRio.GFILog.LogInfo("There were unapproved patches found, but with must check auto approval options...", new object[0]);
                        this.autoRMD.GetProperty("AutoApprovePatches", out str4);
                        this.atLeastOneUnapproved = str4 != "1";
                        NorveRio.GFILog.LogInfo("After checking AutoApprovePatches option, atLeastOneUnapproved is: {0}", new object[] { this.atLeastOneUnapproved });
                        if (!this.atLeastOneUnapproved)
                        {
                            this.autoRMD.GetProperty("AutoApproveServicePacks", out str4);
                            this.atLeastOneUnapproved = str4 != "1";
                            NorveRio.GFILog.LogInfo("After checking AutoApproveSPs option, atLeastOneUnapproved is: {0}", new object[] { this.atLeastOneUnapproved });
                        }
                    }
                }
                // An empty result, including the both-auto-approved case, disables the list, the
                // search controls and every patch action.
                if (num == 0)
                {
                    this.listViewPatches.Enabled = false;
                    this.textBoxFind.Enabled = false;
                    this.lblFind.Enabled = false;
                    this.btnShowBid.Enabled = false;
                    this.actionApprove.Enabled = false;
                    this.actionRemoveApproval.Enabled = false;
                    this.actionShowBid.Enabled = false;
                }
                else
                {
                    this.listViewPatches.SelectItem(0, true);
                    this.listViewPatches.Enabled = true;
                    this.textBoxFind.Enabled = true;
                    this.lblFind.Enabled = true;
                }
                // Makes only part of the label text clickable: 4 characters starting 5 from the
                // end. Example: a 40-character text gets a link over characters 35 through 38. The
                // text must be at least 5 characters long.
                this.lblLinkAutoApprove.LinkArea = new LinkArea(this.lblLinkAutoApprove.Text.Length - 5, 4);
                // The sort uses the current sortColumn and direction, so a refresh keeps the
                // user's chosen order.
                this.listPatches.Sort(new Comparison<TPatchItem>(this.ComparerForPatces));
                // Setting the virtual size last tells the view how many rows it may request
                // through RetrieveVirtualItem.
                this.listViewPatches.VirtualListSize = num;
            }
            catch (Exception exception)
            {
                NorveRio.GFILog.LogError("Exception caught: {0}", new object[] { exception.Message });
            }
        }

        /// <summary>
        /// Fills cmbLanguages and listLanguges from the language list in the application's
        /// Data/PatchManagement folder and returns the database path to open first. Only entries
        /// whose first file exists are added. The first such entry is the default, and one whose
        /// LangID equals the OS install language replaces it; if several match, the last one wins.
        /// Returns an empty string when nothing qualifies or an error is logged.
        /// </summary>
        private string GetLanguagesSupported()
        {
            string str = "";
            try
            {
                string path = Application.StartupPath + "/Data/PatchManagement/";
                SPLanguagesSupported supported = SPLanguagesSupported.Load(path + "splanguagessupported.xml");
                int oSLanguage = this.GetOSLanguage();
                string str3 = "";
                int num2 = -1;
                int num3 = 0;
                foreach (SPLanguagesSupportedOSLanguage slanguage in supported.Items)
                {
                    // Only the first file of each language entry is checked and used.
                    if (File.Exists(path + slanguage.Files[0].file))
                    {
                        if (slanguage.LangID == oSLanguage.ToString())
                        {
                            NorveRio.GFILog.LogInfo("Os language found as {0}, and the mbd exists: {1}", new object[] { slanguage.DispName, slanguage.Files[0].file });
                            str3 = path + slanguage.Files[0].file;
                            // num3 counts only the entries that were added, so num2 is a valid
                            // index into both the combo and listLanguges.
                            num2 = num3;
                        }
                        TLanguagesSupported supported2 = new TLanguagesSupported {
                            language = slanguage.DispName,
                            fileName = path + slanguage.Files[0].file
                        };
                        this.listLanguges.Add(supported2);
                        this.cmbLanguages.Items.Add(supported2.language);
                        if (str == "")
                        {
                            str = supported2.fileName;
                            this.cmbLanguages.SelectedIndex = 0;
                        }
                        num3++;
                    }
                }
                if (str3 != "")
                {
                    str = str3;
                    this.cmbLanguages.SelectedIndex = num2;
                }
            }
            catch (Exception exception)
            {
                NorveRio.GFILog.LogError("Exception caught: {0}", new object[] { exception.Message });
            }
            return str;
        }

        /// <summary>
        /// Builds a row for the virtual view from listPatches. The subitems are added in column
        /// order: BID, severity, Q number, date, title. For an index past the list end, the error
        /// is logged and e.Item is left unset.
        /// </summary>
        private void listViewDownloads_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            try
            {
                if (e.ItemIndex >= this.listPatches.Count)
                {
                    NorveRio.GFILog.LogError("List requested an exceeding index {0}. List count {1}", new object[] { e.ItemIndex, this.listPatches.Count });
                }
                else
                {
                    ListViewItem item = new ListViewItem {
                        Text = Commons.GetApprovalString(this.listPatches[e.ItemIndex].approved),
                        ImageIndex = this.listPatches[e.ItemIndex].iind
                    };
                    item.SubItems.Add(this.listPatches[e.ItemIndex].bid);
                    item.SubItems.Add(this.listPatches[e.ItemIndex].severityString);
                    item.SubItems.Add(this.listPatches[e.ItemIndex].qNumber);
                    item.SubItems.Add(this.listPatches[e.ItemIndex].datePosted);
                    item.SubItems.Add(this.listPatches[e.ItemIndex].title);
                    e.Item = item;
                }
            }
            catch (Exception exception)
            {
                NorveRio.GFILog.LogError("Exception caught: {0}", new object[] { exception.Message });
            }
        }

        /// <summary>
        /// Clicking the current sort column reverses the direction; clicking another column
        /// switches to it and starts ascending. The header arrow is then moved, the list resorted,
        /// and the view repainted.
        /// </summary>
        private void listViewDownloads_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == this.sortColumn)
            {
                this.sortCriteriaIsAscending = !this.sortCriteriaIsAscending;
            }
            else
            {
                this.sortColumn = e.Column;
                this.sortCriteriaIsAscending = true;
            }
            ListViewUtils.ClearHeaderImages(this.listViewPatches);
            if (this.sortCriteriaIsAscending)
            {
                ListViewUtils.SetHeaderImage(this.listViewPatches.Columns[e.Column], Commons.IIND_ASCENDING);
            }
            else
            {
                ListViewUtils.SetHeaderImage(this.listViewPatches.Columns[e.Column], Commons.IIND_DESCENDING);
            }
            this.listPatches.Sort(new Comparison<TPatchItem>(this.ComparerForPatces));
            this.listViewPatches.Refresh();
        }

        /// <summary>
        /// Text callback for the virtual view. Subitem indices 0 to 5 follow the column order.
        /// Unknown subitems and exceptions both produce an empty string and a log entry.
        /// </summary>
        private void listViewDownloads_QueryItemText(int item, int subItem, out string text)
        {
            try
            {
                switch (subItem)
                {
                    case 0:
                        text = Commons.GetApprovalString(this.listPatches[item].approved);
                        return;

                    case 1:
                        text = this.listPatches[item].bid;
                        return;

                    case 2:
                        text = this.listPatches[item].severityString;
                        return;

                    case 3:
                        text = this.listPatches[item].qNumber;
                        return;

                    case 4:
                        text = this.listPatches[item].datePosted;
                        return;

                    case 5:
                        text = this.listPatches[item].title;
                        return;
                }
                text = "";
                NorveRio.GFILog.LogError("Text was requested for an inexistent cell: [{0};{1}", new object[] { item, subItem });
            }
            catch (Exception exception)
            {
                text = "";
                NorveRio.GFILog.LogError("Exception caught for (Item: {1}; Subitem{2}; List count: {3}) : {0}", new object[] { exception.Message, item, subItem, this.listPatches.Count });
            }
        }

        /// <summary>
        /// Column 0 shows a checked or unchecked state image, column 1 shows the severity icon, and
        /// -1 means no image in the other columns.
        /// </summary>
        private void listViewDownloads_QueryItemImage(int item, int subItem, out int imageIndex)
        {
            if (subItem == 0)
            {
                imageIndex = this.listPatches[item].approved ? Commons.IIND_CHECKED : Commons.IIND_UNCHECKED;
            }
            else if (subItem == 1)
            {
                imageIndex = this.listPatches[item].iind;
            }
            else
            {
                imageIndex = -1;
            }
        }

        /// <summary>
        /// Sets every selected row to bApprove, saving each one through SetApproval and repainting
        /// its row. Afterwards only the opposite action is enabled, since all selected rows now
        /// share the same state.
        /// </summary>
        private void SetApprovalForSelected(bool bApprove)
        {
            try
            {
                // GetNextSelectedItem(-1) returns the first selected row and -1 once there are no
                // more, which ends the loop.
                for (int nextSelectedItem = this.listViewPatches.GetNextSelectedItem(-1); nextSelectedItem != -1; nextSelectedItem = this.listViewPatches.GetNextSelectedItem(nextSelectedItem))
                {
                    this.listPatches[nextSelectedItem].approved = bApprove;
                    this.SetApproval(this.listPatches[nextSelectedItem]);
                    this.listViewPatches.RepaintItem(nextSelectedItem, true);
                }
                this.listViewPatches.Update();
                this.listViewPatches.Focus();
                if (bApprove)
                {
                    this.actionApprove.Enabled = false;
                    this.actionRemoveApproval.Enabled = true;
                }
                else
                {
                    this.actionRemoveApproval.Enabled = false;
                    this.actionApprove.Enabled = true;
                }
            }
            catch (Exception exception)
            {
                NorveRio.GFILog.LogError("Exception caught: {0}", new object[] { exception.Message });
            }
        }

        private void listViewDownloads_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With Shift held, range selection fires this event for many rows, so the action
            // update is deferred to the timer. A change made without Shift turns the timer off and
            // updates at once.
            if ((Control.ModifierKeys & Keys.Shift) != Keys.None)
            {
                if (!this.timerListViewShiftSelect.Enabled)
                {
                    this.timerListViewShiftSelect.Enabled = true;
                }
            }
            else
            {
                if (this.timerListViewShiftSelect.Enabled)
                {
                    this.timerListViewShiftSelect.Enabled = false;
                }
                this.SelectionChanged();
            }
        }

        /// <summary>
        /// Enables show-info only for exactly one selected row. Approve is enabled if any selected
        /// row is unapproved, and remove if any is approved. Also records the first selected row as
        /// the place the next search starts after.
        /// </summary>
        private void SelectionChanged()
        {
            try
            {
                if (this.listViewPatches.SelectedIndices.Count == 1)
                {
                    this.actionShowBid.Enabled = true;
                }
                else
                {
                    this.actionShowBid.Enabled = false;
                }
                if (this.listViewPatches.SelectedIndices.Count == 0)
                {
                    this.actionApprove.Enabled = false;
                    this.actionRemoveApproval.Enabled = false;
                    this.lastFindIndex = -1;
                }
                else if (this.listViewPatches.SelectedIndices.Count >= 1)
                {
                    int nextSelectedItem = this.listViewPatches.GetNextSelectedItem(-1);
                    this.lastFindIndex = nextSelectedItem;
                    if (this.listPatches[nextSelectedItem].approved)
                    {
                        this.actionApprove.Enabled = false;
                        this.actionRemoveApproval.Enabled = true;
                    }
                    else
                    {
                        this.actionApprove.Enabled = true;
                        this.actionRemoveApproval.Enabled = false;
                    }
                    // Scans the rest of the selection and stops as soon as both actions are
                    // enabled, since no further row can change the outcome. Example: selected rows
                    // approved, approved, unapproved stop after the third.
                    for (nextSelectedItem = this.listViewPatches.GetNextSelectedItem(nextSelectedItem); nextSelectedItem != -1; nextSelectedItem = this.listViewPatches.GetNextSelectedItem(nextSelectedItem))
                    {
                        if (this.listPatches[nextSelectedItem].approved)
                        {
                            this.actionRemoveApproval.Enabled = true;
                        }
                        else
                        {
                            this.actionApprove.Enabled = true;
                        }
                        if (this.actionApprove.Enabled && this.actionRemoveApproval.Enabled)
                        {
                            break;
                        }
                    }
                }
                // The button mirrors the show-info action so both are enabled under the same rule.
                this.btnShowBid.Enabled = this.actionShowBid.Enabled;
            }
            catch (Exception exception)
            {
                NorveRio.GFILog.LogError("Exception caught: {0}", new object[] { exception.Message });
            }
        }

        private void ModuleComm(string modCommID)
        {
            string arg = string.Format(Commons.MOD_COMM_XML, Commons.MODULE_NAME, modCommID);
            base.Framework.SendRequest(Commons.MODULE_ID, modCommID, "NOT_USED", true, new object[] { arg });
        }

        private void commonTaskConfigurePatchAutodownload_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.OpenAdvancedOptionsDialog();
        }

        /// <summary>
        /// Shows the options dialog modally. Only an OK result reloads the list, which picks up
        /// changed auto-approve settings.
        /// </summary>
        private void OpenAdvancedOptionsDialog()
        {
            try
            {
                if (new DPatchApprovalOptions { parent = this }.ShowDialog(this) == DialogResult.OK)
                {
                    this.RefreshList();
                }
            }
            catch (Exception exception)
            {
                NorveRio.GFILog.LogError("Exception caught: {0}", new object[] { exception.Message });
            }
        }

        /// <summary>
        /// Zeroes the virtual size before clearing listPatches so the view asks for no rows while
        /// the list is empty, then reloads from the database of the language selected in the combo.
        /// </summary>
        public void RefreshList()
        {
            this.listViewPatches.VirtualListSize = 0;
            this.listPatches.Clear();
            this.InitialDBCheck(this.listLanguges[this.cmbLanguages.SelectedIndex].fileName);
        }

        /// <summary>
        /// Fires every second while enabled. The timer is turned off only by a later selection
        /// change made without Shift, so until then it keeps refreshing the action states.
        /// </summary>
        private void timerListViewShiftSelect_Tick(object sender, EventArgs e)
        {
            this.SelectionChanged();
        }

        private void actionApprove_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.SetApprovalForSelected(true);
        }

        private void actionRemoveApproval_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.SetApprovalForSelected(false);
        }

        /// <summary>
        /// Only the approval cell changes color: dark gray text for unapproved rows, black
        /// otherwise, on a white background in every cell.
        /// </summary>
        private void listViewPatches_QueryItemColor(int idx, int subItem, out System.Drawing.Color textColor, out System.Drawing.Color textBackground)
        {
            if (subItem == 0)
            {
                if (this.listPatches[idx].approved)
                {
                    textColor = System.Drawing.Color.Black;
                }
                else
                {
                    textColor = System.Drawing.Color.DarkGray;
                }
            }
            else
            {
                textColor = System.Drawing.Color.Black;
            }
            textBackground = System.Drawing.Color.White;
        }

        /// <summary>
        /// Space toggles the approval of the selection as a group: if any selected row is
        /// unapproved, all are approved, otherwise all lose approval. Example: one approved and one
        /// unapproved row both become approved. Return opens info for the selected patch.
        /// </summary>
        private void listViewPatches_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                bool bApprove = false;
                int nextSelectedItem = this.listViewPatches.GetNextSelectedItem(-1);
                while (nextSelectedItem != -1)
                {
                    if (!this.listPatches[nextSelectedItem].approved)
                    {
                        bApprove = true;
                        break;
                    }
                    nextSelectedItem = this.listViewPatches.GetNextSelectedItem(nextSelectedItem);
                }
                this.SetApprovalForSelected(bApprove);
            }
            else if (e.KeyCode == Keys.Return)
            {
                this.ShowInfoForSelected();
            }
        }

        /// <summary>
        /// When HitTest reports true through its boolean out value, the approval of the row under
        /// the mouse is flipped and saved. Any exception, such as an index outside listPatches, is
        /// ignored.
        /// </summary>
        private void listViewPatches_MouseDown(object sender, MouseEventArgs e)
        {
            int num;
            bool flag;
            int index = this.listViewPatches.HitTest(e.X, e.Y, out flag, out num);
            if (flag)
            {
                try
                {
                    this.listPatches[index].approved = !this.listPatches[index].approved;
                    this.SetApproval(this.listPatches[index]);
                    this.listViewPatches.RepaintItem(index, false);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Shows unapproved approval cells in italics, in addition to the dark gray color set by
        /// listViewPatches_QueryItemColor.
        /// </summary>
        private void listViewPatches_QueryItemFontStyle(int idx, int subItem, out System.Drawing.FontStyle fontStyle)
        {
            if (subItem == 0)
            {
                if (this.listPatches[idx].approved)
                {
                    fontStyle = FontStyle.Regular;
                }
                else
                {
                    fontStyle = FontStyle.Italic;
                }
            }
            else
            {
                fontStyle = FontStyle.Regular;
            }
        }

        /// <summary>
        /// Writes a patch's approval to the config under the key title + "_" + superSedIndex and
        /// saves the config straight away, once per patch. Then it rescans all of listPatches to
        /// recompute atLeastOneUnapproved. Does nothing if autoRMD is null.
        /// </summary>
        private void SetApproval(TPatchItem patch)
        {
            if (this.autoRMD != null)
            {
                if (patch.approved)
                {
                    this.autoRMD.AddPatch(patch.title + "_" + patch.superSedIndex);
                }
                else
                {
                    this.autoRMD.RemovePatch(patch.title + "_" + patch.superSedIndex);
                }
                this.autoRMD.SaveConfig();
                this.atLeastOneUnapproved = false;
                foreach (TPatchItem item in this.listPatches)
                {
                    if (!item.approved)
                    {
                        this.atLeastOneUnapproved = true;
                    }
                }
            }
        }

        /// <summary>
        /// A patch counts as approved only when the config returns exactly 1 for its key; a null
        /// autoRMD means not approved.
        /// </summary>
        private bool IsApproved(TPatchItem patch)
        {
            if (this.autoRMD == null)
            {
                return false;
            }
            return ((this.autoRMD.PatchApproved(patch.title + "_" + patch.superSedIndex) != 1) ? false : true);
        }

        /// <summary>
        /// Acts only when exactly one row is selected. It passes that patch's Q number and title,
        /// plus the file name (without folder) of the current language's database.
        /// </summary>
        public void ShowInfoForSelected()
        {
            try
            {
                if (this.listViewPatches.SelectedIndices.Count == 1)
                {
                    TPatchItem item = this.listPatches[this.listViewPatches.GetNextSelectedItem(-1)];
                    Commons.DisplayPatchInfoExNoOwner(item.qNumber, item.title, Path.GetFileName(this.listLanguges[this.cmbLanguages.SelectedIndex].fileName));
                }
            }
            catch (Exception exception)
            {
                NorveRio.GFILog.LogError("Exception caught: {0}", new object[] { exception.Message });
            }
        }

        /// <summary>
        /// Hooked to SelectionChangeCommitted, so only a user choice in the combo reloads the list;
        /// the initializing flag adds a further guard during construction.
        /// </summary>
        private void cmbLanguages_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.initializing)
            {
                this.RefreshList();
            }
        }

        private void listViewPatches_DoubleClick(object sender, EventArgs e)
        {
            this.ShowInfoForSelected();
        }

        private void actionShowBid_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.ShowInfoForSelected();
        }

        private void helpAutoDeployMsPatches_TopicID_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the help topic whose ID comes from the resource strings.
            global::Utils.HelpLauncher.Launch(this, RemediationDeployment.Properties.Resources.IDS_HelpTopicID_1);
        }

        private void mniAdvancedOptions_Click(object sender, EventArgs e)
        {
            this.OpenAdvancedOptionsDialog();
        }

        private void btnShowBID_Click(object sender, EventArgs e)
        {
            this.ShowInfoForSelected();
        }

        private void btnManageSS_Click(object sender, EventArgs e)
        {
            this.ManageScheduledScans();
        }

        /// <summary>
        /// Shows the scheduled-scan picker modally and acts on its ssIdToOpen result. -3 and -2
        /// send different method requests to ScheduleScanUI, and 0 or above sends an OpenSS request
        /// with that ID as the SSId parameter. Any other value, such as -1, sends nothing.
        /// </summary>
        private void ManageScheduledScans()
        {
            try
            {
                AutoUninstallValidation.ApplicabaleScheduleScans scans = new AutoUninstallValidation.ApplicabaleScheduleScans();
                scans.ShowDialog();
                if (scans.ssIdToOpen == -3)
                {
                    this.ModuleComm("ScheduleScanUI", "NOT_USED", "");
                }
                else if (scans.ssIdToOpen == -2)
                {
                    this.ModuleComm("ScheduleScanUI", "ShowNewSSForUninstApps", "");
                }
                else if (scans.ssIdToOpen > -1)
                {
                    // {0} is this page's ID, {1} the target module, {2} the method, and {3} the
                    // scan ID, passed as the SSId parameter.
                    string fmt = "<module name=\"{0}\" ID=\"1\"><call caller=\"{0}\" module=\"{1}\" run_in_background=\"0\" method=\"{2}\" broadcast=\"0\"><params><param name=\"SSId\" ID=\"1\" value=\"{3}\" type=\"2\"/></params></call></module>";
                    fmt = string.Format(fmt, new object[] { base.ID, "ScheduleScanUI", "OpenSS", scans.ssIdToOpen });
                    NorveRio.GFILog.LogInfo("Sending request to module {0}, param: {1}", new object[] { "ScheduleScanUI", fmt });
                    base.Framework.SendRequest(base.ID, "ScheduleScanUI", "NOT_USED", true, new object[] { fmt });
                }
            }
            catch (Exception exception)
            {
                NorveRio.GFILog.LogError("Exception caught: {0}", new object[] { exception.Message });
            }
        }

        /// <summary>
        /// Formats the shared module-call XML with this module's name, the target, the method and
        /// any extra parameters, then sends it from this page's ID to the target module.
        /// </summary>
        private void ModuleComm(string modCommID, string method, string otherParams)
        {
            string arg = string.Format(Commons.MOD_COMM_XML_MC, new object[] { Commons.MODULE_NAME, modCommID, method, otherParams });
            base.Framework.SendRequest(base.ID, modCommID, method, true, new object[] { arg });
        }

        /// <summary>
        /// Editing the search text resets the button caption to Find, since FindText switches it to
        /// Find Next after a search. An empty box disables the button.
        /// </summary>
        private void textBoxFind_TextChanged(object sender, EventArgs e)
        {
            if (this.textBoxFind.Text.Length > 0)
            {
                this.btnFind.Text = RemediationDeployment.Properties.Resources.IDS_BtnFind_Find;
                this.btnFind.Enabled = true;
            }
            else
            {
                this.btnFind.Enabled = false;
            }
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            this.FindText();
        }

        /// <summary>
        /// Case-insensitive search over BID, title and Q number that wraps around. It starts just
        /// after lastFindIndex and runs to the end; if nothing is found, it makes one more pass
        /// from row 0. Example: with 10 rows, lastFindIndex 7 and a match only at row 2, the first
        /// pass checks rows 8 and 9 and the second finds row 2. A search starting at row 0 makes a
        /// single pass.
        /// </summary>
        private void FindText()
        {
            try
            {
                this.btnFind.Text = RemediationDeployment.Properties.Resources.IDS_BtnFind_FindNext;
                int index = this.lastFindIndex + 1;
                bool flag = false;
                // Starting at row 0 means one pass already covers the whole list, so no
                // wrap-around pass is needed.
                if (index == 0)
                {
                    flag = true;
                }
                bool flag2 = true;
                do
                {
                    // On the second loop run nothing was found in the first pass, so the search
                    // restarts from row 0 and marks this as the final pass.
                    if (!flag2)
                    {
                        flag = true;
                        index = 0;
                    }
                    flag2 = false;
                    for (int i = index; i < this.listPatches.Count; i++)
                    {
                        string str = this.textBoxFind.Text.ToUpper();
                        if ((this.listPatches[i].bid.ToUpper().Contains(str) || this.listPatches[i].title.ToUpper().Contains(str)) || this.listPatches[i].qNumber.ToUpper().Contains(str))
                        {
                            flag2 = true;
                            // Clears the selection of the previous hit before moving on, so only
                            // the new match ends up selected.
                            this.listViewPatches.SelectItem(this.lastFindIndex, false);
                            this.lastFindIndex = i;
                            break;
                        }
                    }
                }
                while (!flag2 && !flag);
                if (flag2)
                {
                    this.listViewPatches.Select();
                    this.listViewPatches.SelectItem(this.lastFindIndex, true);
                    this.listViewPatches.EnsureVisible(this.lastFindIndex);
                }
                else
                {
                    // When nothing matches, the next search restarts from the top and the button
                    // goes back to Find.
                    this.lastFindIndex = -1;
                    this.btnFind.Text = RemediationDeployment.Properties.Resources.IDS_BtnFind_Find;
                    MessageBox.Show(RemediationDeployment.Properties.Resources.IDS_Message_NotFound, Utils.DialogCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception exception)
            {
                NorveRio.GFILog.LogError("Exception caught: {0}", new object[] { exception.Message });
            }
        }

        private void textBoxFind_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // The key is marked handled before searching, so Enter in the box only runs the
                // search.
                e.Handled = true;
                this.FindText();
            }
        }

        /// <summary>
        /// Copies the enabled state of the action links into the menu items just before the menu
        /// opens, so the menu follows the same rules as SelectionChanged.
        /// </summary>
        private void contextMenuPatchDeployment_Opening(object sender, CancelEventArgs e)
        {
            this.mniApproveSelected.Enabled = this.actionApprove.Enabled;
            this.mniRemoveApproval.Enabled = this.actionRemoveApproval.Enabled;
            this.mniShowBID.Enabled = this.actionShowBid.Enabled;
        }

        private void mniApproveSelected_Click(object sender, EventArgs e)
        {
            this.SetApprovalForSelected(true);
        }

        private void mniRemoveApproval_Click(object sender, EventArgs e)
        {
            this.SetApprovalForSelected(false);
        }

        private void mniShowBID_Click(object sender, EventArgs e)
        {
            this.ShowInfoForSelected();
        }

        private void mniAdvanced_Click(object sender, EventArgs e)
        {
            this.OpenAdvancedOptionsDialog();
        }

        /// <summary>
        /// Reads InstallLanguage from the registry and parses it as a decimal integer, so leading
        /// zeros are dropped: "0123" becomes 123, which GetLanguagesSupported compares as "123"
        /// with each LangID. Returns 0 if the key or value is missing or does not parse.
        /// </summary>
        private int GetOSLanguage()
        {
            int num = 0;
            try
            {
                RegistryKey localMachine = Registry.LocalMachine;
                RegistryKey key = localMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Nls\Language", false);
                object obj2 = key.GetValue("InstallLanguage");
                string str = obj2.ToString();
                int.TryParse(str, out num);
                localMachine.Close();
                key.Close();
                NorveRio.GFILog.LogInfo("OS language code detected as: {0}", new object[] { num });
            }
            catch (Exception exception)
            {
                NorveRio.GFILog.LogError("Exception caught: {0}", new object[] { exception.Message });
            }
            return num;
        }

        private void linkManualApprove_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.OpenAdvancedOptionsDialog();
        }

        private void lblLinkAutoApprove_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.OpenAdvancedOptionsDialog();
        }

        /// <summary>
        /// Disposes the components container, which owns the context menus, image list and timer
        /// created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the page's controls and wires their events. The listViewPatches
        /// columns are added in the order approval, BID, severity, Q number, date, title, which
        /// fixes the 0 to 5 indices used by the sort, text and image callbacks. The shift-select
        /// timer runs at 1000 ms, and cmbLanguages reacts only to SelectionChangeCommitted.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CPatchApproval));
            this.panelPlaceHolder2 = new Panel();
            this.navActions = new ActionsNavigationPanel();
            this.actionApprove = new ActionLinkLabel();
            this.actionRemoveApproval = new ActionLinkLabel();
            this.actionShowBid = new ActionLinkLabel();
            this.navCommonTasks = new ActionsNavigationPanel();
            this.commonTaskConfigureAdvacedOptions = new ActionLinkLabel();
            this.panelContentMain = new Panel();
            this.panel2 = new Panel();
            this.listViewPatches = new VirtualListView();
            this.columnApproval = new ColumnHeader();
            this.columnBID = new ColumnHeader();
            this.columnSeverity = new ColumnHeader();
            this.columnQNumber = new ColumnHeader();
            this.columnDatePosted = new ColumnHeader((int)resources.GetObject("listViewPatches.Columns"));
            this.columnTitle = new ColumnHeader();
            this.contextMenuPatchDeployment = new ContextMenuStrip(this.components);
            this.mniApproveSelected = new ToolStripMenuItem();
            this.mniRemoveApproval = new ToolStripMenuItem();
            this.mniShowBID = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripSeparator();
            this.mniAdvanced = new ToolStripMenuItem();
            this.imageListMain = new ImageList(this.components);
            this.panelAutoApproveInfo = new Panel();
            this.linkManualApprove = new LinkLabel();
            this.lblLinkAutoApprove = new LinkLabel();
            this.lblAutoApproveInfo = new Label();
            this.btnShowBid = new Button();
            this.btnFind = new Button();
            this.textBoxFind = new TextBox();
            this.lblFind = new Label();
            this.btnManageSS = new Button();
            this.panel1 = new Panel();
            this.label5 = new Label();
            this.label2 = new Label();
            this.pictureBox2 = new PictureBox();
            this.panelStep1 = new Panel();
            this.label3 = new Label();
            this.labelStep1 = new Label();
            this.pictureBox1 = new PictureBox();
            this.lblChooseLanguage = new Label();
            this.cmbLanguages = new ComboBox();
            this.commonTaskNewScheduledScan = new ActionLinkLabel();
            this.timerListViewShiftSelect = new Timer(this.components);
            this.pageHeaderPatches = new PageHeaderEx();
            this.navHelp = new ActionsNavigationPanelEx();
            this.helpAutoDeployMsPatches = new ActionLinkLabel();
            this.contextMenuNode = new ContextMenuStrip(this.components);
            this.mniAdvancedOptions = new ToolStripMenuItem();
            this.navigationControl.SuspendLayout();
            this.panelPageContent.SuspendLayout();
            this.panelContentMain.SuspendLayout();
            this.panel2.SuspendLayout();
            this.contextMenuPatchDeployment.SuspendLayout();
            this.panelAutoApproveInfo.SuspendLayout();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)this.pictureBox2).BeginInit();
            this.panelStep1.SuspendLayout();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            this.contextMenuNode.SuspendLayout();
            base.SuspendLayout();
            // navigationControl
            this.navigationControl.Controls.Add(this.navCommonTasks);
            this.navigationControl.Controls.Add(this.panelPlaceHolder2);
            this.navigationControl.Controls.Add(this.navActions);
            this.navigationControl.Controls.Add(this.navHelp);
            resources.ApplyResources(this.navigationControl, "navigationControl");
            this.navigationControl.Controls.SetChildIndex(this.navHelp, 0);
            this.navigationControl.Controls.SetChildIndex(this.panelPlaceHolder, 0);
            this.navigationControl.Controls.SetChildIndex(this.navActions, 0);
            this.navigationControl.Controls.SetChildIndex(this.panelPlaceHolder2, 0);
            this.navigationControl.Controls.SetChildIndex(this.navCommonTasks, 0);
            // panelPageContent
            this.panelPageContent.Controls.Add(this.panelContentMain);
            this.panelPageContent.Controls.Add(this.pageHeaderPatches);
            resources.ApplyResources(this.panelPageContent, "panelPageContent");
            // panelPlaceHolder
            resources.ApplyResources(this.panelPlaceHolder, "panelPlaceHolder");
            // splitter
            resources.ApplyResources(this.splitter, "splitter");
            // panelPlaceHolder2
            resources.ApplyResources(this.panelPlaceHolder2, "panelPlaceHolder2");
            this.panelPlaceHolder2.Name = "panelPlaceHolder2";
            // navActions
            this.navActions.ActionsList.Add(this.actionApprove);
            this.navActions.ActionsList.Add(this.actionRemoveApproval);
            this.navActions.ActionsList.Add(this.actionShowBid);
            this.navActions.BackColor = SystemColors.Window;
            resources.ApplyResources(this.navActions, "navActions");
            this.navActions.Name = "navActions";
            // actionApprove
            resources.ApplyResources(this.actionApprove, "actionApprove");
            this.actionApprove.LinkBehavior = LinkBehavior.AlwaysUnderline;
            this.actionApprove.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionApprove.Name = "actionApprove";
            this.actionApprove.StartsGroup = false;
            this.actionApprove.TabStop = true;
            this.actionApprove.Tag = 0;
            this.actionApprove.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionApprove.LinkClicked += new LinkLabelLinkClickedEventHandler(this.actionApprove_LinkClicked);
            // actionRemoveApproval
            resources.ApplyResources(this.actionRemoveApproval, "actionRemoveApproval");
            this.actionRemoveApproval.LinkBehavior = LinkBehavior.AlwaysUnderline;
            this.actionRemoveApproval.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionRemoveApproval.Name = "actionRemoveApproval";
            this.actionRemoveApproval.StartsGroup = false;
            this.actionRemoveApproval.TabStop = true;
            this.actionRemoveApproval.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionRemoveApproval.LinkClicked += new LinkLabelLinkClickedEventHandler(this.actionRemoveApproval_LinkClicked);
            // actionShowBid
            resources.ApplyResources(this.actionShowBid, "actionShowBid");
            this.actionShowBid.LinkBehavior = LinkBehavior.AlwaysUnderline;
            this.actionShowBid.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actionShowBid.Name = "actionShowBid";
            this.actionShowBid.StartsGroup = true;
            this.actionShowBid.TabStop = true;
            this.actionShowBid.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actionShowBid.LinkClicked += new LinkLabelLinkClickedEventHandler(this.actionShowBid_LinkClicked);
            // navCommonTasks
            this.navCommonTasks.ActionsList.Add(this.commonTaskConfigureAdvacedOptions);
            this.navCommonTasks.BackColor = SystemColors.Window;
            resources.ApplyResources(this.navCommonTasks, "navCommonTasks");
            this.navCommonTasks.Name = "navCommonTasks";
            // commonTaskConfigureAdvacedOptions
            resources.ApplyResources(this.commonTaskConfigureAdvacedOptions, "commonTaskConfigureAdvacedOptions");
            this.commonTaskConfigureAdvacedOptions.LinkBehavior = LinkBehavior.AlwaysUnderline;
            this.commonTaskConfigureAdvacedOptions.LinkColor = System.Drawing.Color.RoyalBlue;
            this.commonTaskConfigureAdvacedOptions.Name = "commonTaskConfigureAdvacedOptions";
            this.commonTaskConfigureAdvacedOptions.StartsGroup = false;
            this.commonTaskConfigureAdvacedOptions.TabStop = true;
            this.commonTaskConfigureAdvacedOptions.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.commonTaskConfigureAdvacedOptions.LinkClicked += new LinkLabelLinkClickedEventHandler(this.commonTaskConfigurePatchAutodownload_LinkClicked);
            // panelContentMain
            this.panelContentMain.Controls.Add(this.panel2);
            this.panelContentMain.Controls.Add(this.panelAutoApproveInfo);
            this.panelContentMain.Controls.Add(this.btnShowBid);
            this.panelContentMain.Controls.Add(this.btnFind);
            this.panelContentMain.Controls.Add(this.textBoxFind);
            this.panelContentMain.Controls.Add(this.lblFind);
            this.panelContentMain.Controls.Add(this.btnManageSS);
            this.panelContentMain.Controls.Add(this.panel1);
            this.panelContentMain.Controls.Add(this.panelStep1);
            this.panelContentMain.Controls.Add(this.lblChooseLanguage);
            this.panelContentMain.Controls.Add(this.cmbLanguages);
            resources.ApplyResources(this.panelContentMain, "panelContentMain");
            this.panelContentMain.Name = "panelContentMain";
            // panel2
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.listViewPatches);
            this.panel2.Name = "panel2";
            // listViewPatches
            this.listViewPatches.BorderStyle = BorderStyle.None;
            this.listViewPatches.Columns.AddRange(new ColumnHeader[] {
                this.columnApproval,
                this.columnBID,
                this.columnSeverity,
                this.columnQNumber,
                this.columnDatePosted,
                this.columnTitle });
            this.listViewPatches.ContextMenuStrip = this.contextMenuPatchDeployment;
            resources.ApplyResources(this.listViewPatches, "listViewPatches");
            this.listViewPatches.FullRowSelect = true;
            this.listViewPatches.Name = "listViewPatches";
            this.listViewPatches.SmallImageList = this.imageListMain;
            this.listViewPatches.UseCompatibleStateImageBehavior = false;
            this.listViewPatches.View = View.Details;
            this.listViewPatches.VirtualMode = true;
            this.listViewPatches.KeyDown += new KeyEventHandler(this.listViewPatches_KeyDown);
            this.listViewPatches.QueryItemImage += new QueryItemImageHandler(this.listViewDownloads_QueryItemImage);
            this.listViewPatches.QueryItemText += new QueryItemTextHandler(this.listViewDownloads_QueryItemText);
            this.listViewPatches.MouseDown += new MouseEventHandler(this.listViewPatches_MouseDown);
            this.listViewPatches.ColumnClick += new ColumnClickEventHandler(this.listViewDownloads_ColumnClick);
            this.listViewPatches.RetrieveVirtualItem += new RetrieveVirtualItemEventHandler(this.listViewDownloads_RetrieveVirtualItem);
            this.listViewPatches.SelectedIndexChanged += new EventHandler(this.listViewDownloads_SelectedIndexChanged);
            this.listViewPatches.QueryItemFontStyle += new QueryItemFontStyleHandler(this.listViewPatches_QueryItemFontStyle);
            this.listViewPatches.DoubleClick += new EventHandler(this.listViewPatches_DoubleClick);
            this.listViewPatches.QueryItemColor += new QueryItemColorHandler(this.listViewPatches_QueryItemColor);
            // columns
            resources.ApplyResources(this.columnApproval, "columnApproval");
            resources.ApplyResources(this.columnBID, "columnBID");
            resources.ApplyResources(this.columnSeverity, "columnSeverity");
            resources.ApplyResources(this.columnQNumber, "columnQNumber");
            resources.ApplyResources(this.columnDatePosted, "columnDatePosted");
            resources.ApplyResources(this.columnTitle, "columnTitle");
            // contextMenuPatchDeployment
            this.contextMenuPatchDeployment.Items.AddRange(new ToolStripItem[] {
                this.mniApproveSelected,
                this.mniRemoveApproval,
                this.mniShowBID,
                this.toolStripMenuItem1,
                this.mniAdvanced });
            this.contextMenuPatchDeployment.Name = "contextMenuPatchDeployment";
            resources.ApplyResources(this.contextMenuPatchDeployment, "contextMenuPatchDeployment");
            this.contextMenuPatchDeployment.Opening += new CancelEventHandler(this.contextMenuPatchDeployment_Opening);
            // mniApproveSelected
            this.mniApproveSelected.Name = "mniApproveSelected";
            resources.ApplyResources(this.mniApproveSelected, "mniApproveSelected");
            this.mniApproveSelected.Click += new EventHandler(this.mniApproveSelected_Click);
            // mniRemoveApproval
            this.mniRemoveApproval.Name = "mniRemoveApproval";
            resources.ApplyResources(this.mniRemoveApproval, "mniRemoveApproval");
            this.mniRemoveApproval.Click += new EventHandler(this.mniRemoveApproval_Click);
            // mniShowBID
            this.mniShowBID.Name = "mniShowBID";
            resources.ApplyResources(this.mniShowBID, "mniShowBID");
            this.mniShowBID.Click += new EventHandler(this.mniShowBID_Click);
            // toolStripMenuItem1
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // mniAdvanced
            this.mniAdvanced.Name = "mniAdvanced";
            resources.ApplyResources(this.mniAdvanced, "mniAdvanced");
            this.mniAdvanced.Click += new EventHandler(this.mniAdvanced_Click);
            // imageListMain
            this.imageListMain.ImageStream = (ImageListStreamer)resources.GetObject("imageListMain.ImageStream");
            this.imageListMain.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListMain.Images.SetKeyName(0, "Patch - Low Severity 16x16.ico");
            this.imageListMain.Images.SetKeyName(1, "Patch - Medium Severity 16x16.ico");
            this.imageListMain.Images.SetKeyName(2, "Patch - High Severity 16x16.ico");
            this.imageListMain.Images.SetKeyName(3, "upArrow.ico");
            this.imageListMain.Images.SetKeyName(4, "downArrow.ico");
            this.imageListMain.Images.SetKeyName(5, "stateUnchecked.ico");
            this.imageListMain.Images.SetKeyName(6, "stateChecked.ico");
            this.imageListMain.Images.SetKeyName(7, "stateIntermediar.ico");
            // panelAutoApproveInfo
            resources.ApplyResources(this.panelAutoApproveInfo, "panelAutoApproveInfo");
            this.panelAutoApproveInfo.BackColor = System.Drawing.Color.FromArgb(217, 242, 255);
            this.panelAutoApproveInfo.BorderStyle = BorderStyle.FixedSingle;
            this.panelAutoApproveInfo.Controls.Add(this.linkManualApprove);
            this.panelAutoApproveInfo.Controls.Add(this.lblLinkAutoApprove);
            this.panelAutoApproveInfo.Controls.Add(this.lblAutoApproveInfo);
            this.panelAutoApproveInfo.Name = "panelAutoApproveInfo";
            this.panelAutoApproveInfo.Tag = "26";
            // linkManualApprove
            resources.ApplyResources(this.linkManualApprove, "linkManualApprove");
            this.linkManualApprove.Name = "linkManualApprove";
            this.linkManualApprove.TabStop = true;
            this.linkManualApprove.UseCompatibleTextRendering = true;
            this.linkManualApprove.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkManualApprove_LinkClicked);
            // lblLinkAutoApprove
            resources.ApplyResources(this.lblLinkAutoApprove, "lblLinkAutoApprove");
            this.lblLinkAutoApprove.Name = "lblLinkAutoApprove";
            this.lblLinkAutoApprove.TabStop = true;
            this.lblLinkAutoApprove.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lblLinkAutoApprove_LinkClicked);
            // lblAutoApproveInfo
            this.lblAutoApproveInfo.BackColor = System.Drawing.Color.FromArgb(217, 242, 255);
            resources.ApplyResources(this.lblAutoApproveInfo, "lblAutoApproveInfo");
            this.lblAutoApproveInfo.Name = "lblAutoApproveInfo";
            // btnShowBid
            resources.ApplyResources(this.btnShowBid, "btnShowBid");
            this.btnShowBid.BackColor = SystemColors.ButtonFace;
            this.btnShowBid.Name = "btnShowBid";
            this.btnShowBid.UseVisualStyleBackColor = true;
            this.btnShowBid.Click += new EventHandler(this.btnShowBID_Click);
            // btnFind
            resources.ApplyResources(this.btnFind, "btnFind");
            this.btnFind.BackColor = SystemColors.ButtonFace;
            this.btnFind.Name = "btnFind";
            this.btnFind.UseVisualStyleBackColor = true;
            this.btnFind.Click += new EventHandler(this.btnFind_Click);
            // textBoxFind
            resources.ApplyResources(this.textBoxFind, "textBoxFind");
            this.textBoxFind.Name = "textBoxFind";
            this.textBoxFind.TextChanged += new EventHandler(this.textBoxFind_TextChanged);
            this.textBoxFind.KeyDown += new KeyEventHandler(this.textBoxFind_KeyDown);
            // lblFind
            resources.ApplyResources(this.lblFind, "lblFind");
            this.lblFind.Name = "lblFind";
            // btnManageSS
            resources.ApplyResources(this.btnManageSS, "btnManageSS");
            this.btnManageSS.BackColor = SystemColors.ButtonFace;
            this.btnManageSS.Name = "btnManageSS";
            this.btnManageSS.UseVisualStyleBackColor = true;
            this.btnManageSS.Click += new EventHandler(this.btnManageSS_Click);
            // panel1
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.pictureBox2);
            this.panel1.Name = "panel1";
            // label5
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // label2
            resources.ApplyResources(this.label2, "label2");
            this.label2.AutoEllipsis = true;
            this.label2.Name = "label2";
            // pictureBox2
            this.pictureBox2.ErrorImage = null;
            this.pictureBox2.Image = RemediationDeployment.Properties.Resources.glass_numbers_2_green;
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.InitialImage = null;
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // panelStep1
            resources.ApplyResources(this.panelStep1, "panelStep1");
            this.panelStep1.BackColor = System.Drawing.Color.Transparent;
            this.panelStep1.Controls.Add(this.label3);
            this.panelStep1.Controls.Add(this.labelStep1);
            this.panelStep1.Controls.Add(this.pictureBox1);
            this.panelStep1.Name = "panelStep1";
            // label3
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // labelStep1
            this.labelStep1.AutoEllipsis = true;
            resources.ApplyResources(this.labelStep1, "labelStep1");
            this.labelStep1.Name = "labelStep1";
            // pictureBox1
            this.pictureBox1.ErrorImage = null;
            this.pictureBox1.Image = RemediationDeployment.Properties.Resources.glass_numbers_1_green;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.InitialImage = null;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // lblChooseLanguage
            resources.ApplyResources(this.lblChooseLanguage, "lblChooseLanguage");
            this.lblChooseLanguage.Name = "lblChooseLanguage";
            // cmbLanguages
            this.cmbLanguages.FormattingEnabled = true;
            resources.ApplyResources(this.cmbLanguages, "cmbLanguages");
            this.cmbLanguages.Name = "cmbLanguages";
            this.cmbLanguages.SelectionChangeCommitted += new EventHandler(this.cmbLanguages_SelectedIndexChanged);
            // commonTaskNewScheduledScan
            resources.ApplyResources(this.commonTaskNewScheduledScan, "commonTaskNewScheduledScan");
            this.commonTaskNewScheduledScan.Name = "commonTaskNewScheduledScan";
            this.commonTaskNewScheduledScan.StartsGroup = false;
            // timerListViewShiftSelect
            this.timerListViewShiftSelect.Interval = 1000;
            this.timerListViewShiftSelect.Tick += new EventHandler(this.timerListViewShiftSelect_Tick);
            // pageHeaderPatches
            this.pageHeaderPatches.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.pageHeaderPatches, "pageHeaderPatches");
            this.pageHeaderPatches.DescriptionFont = new Font("Microsoft Sans Serif", 8f);
            this.pageHeaderPatches.ImageMain = RemediationDeployment.Properties.Resources.Patch_auto_deployment48x48;
            this.pageHeaderPatches.MinimumSize = new Size(100, 50);
            this.pageHeaderPatches.Name = "pageHeaderPatches";
            this.pageHeaderPatches.TitleColor = SystemColors.ControlText;
            this.pageHeaderPatches.TitleFont = new Font("Microsoft Sans Serif", 14f);
            // navHelp
            this.navHelp.ActionsList.Add(this.helpAutoDeployMsPatches);
            this.navHelp.BackColor = SystemColors.Window;
            resources.ApplyResources(this.navHelp, "navHelp");
            this.navHelp.Image = (Image)resources.GetObject("navHelp.Image");
            this.navHelp.Name = "navHelp";
            // helpAutoDeployMsPatches
            resources.ApplyResources(this.helpAutoDeployMsPatches, "helpAutoDeployMsPatches");
            this.helpAutoDeployMsPatches.LinkBehavior = LinkBehavior.AlwaysUnderline;
            this.helpAutoDeployMsPatches.LinkColor = System.Drawing.Color.RoyalBlue;
            this.helpAutoDeployMsPatches.Name = "helpAutoDeployMsPatches";
            this.helpAutoDeployMsPatches.StartsGroup = false;
            this.helpAutoDeployMsPatches.TabStop = true;
            this.helpAutoDeployMsPatches.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.helpAutoDeployMsPatches.LinkClicked += new LinkLabelLinkClickedEventHandler(this.helpAutoDeployMsPatches_TopicID_LinkClicked);
            // contextMenuNode
            this.contextMenuNode.Items.AddRange(new ToolStripItem[] { this.mniAdvancedOptions });
            this.contextMenuNode.Name = "contextMenuNode";
            resources.ApplyResources(this.contextMenuNode, "contextMenuNode");
            // mniAdvancedOptions
            this.mniAdvancedOptions.Name = "mniAdvancedOptions";
            resources.ApplyResources(this.mniAdvancedOptions, "mniAdvancedOptions");
            this.mniAdvancedOptions.Click += new EventHandler(this.mniAdvancedOptions_Click);
            // CPatchApproval
            this.Caption = "Scheduled Scans Operations";
            this.ID = "idOperationsDeploy";
            base.Name = "CPatchApproval";
            resources.ApplyResources(this, "$this");
            base.Controls.SetChildIndex(this.navigationControl, 0);
            base.Controls.SetChildIndex(this.splitter, 0);
            base.Controls.SetChildIndex(this.panelPageContent, 0);
            this.navigationControl.ResumeLayout(false);
            this.panelPageContent.ResumeLayout(false);
            this.panelContentMain.ResumeLayout(false);
            this.panelContentMain.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.contextMenuPatchDeployment.ResumeLayout(false);
            this.panelAutoApproveInfo.ResumeLayout(false);
            this.panelAutoApproveInfo.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)this.pictureBox2).EndInit();
            this.panelStep1.ResumeLayout(false);
            this.panelStep1.PerformLayout();
            ((ISupportInitialize)this.pictureBox1).EndInit();
            this.contextMenuNode.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
