/*
 * Lists the scheduled scans that auto-deploy patches or service packs and use a profile that
 * checks for missing security packs, and reports the user's choice through ssIdToOpen when the
 * form closes. On Load, InitialDbCheck calls LoadProfiles to collect qualifying profile names,
 * then walks every scheduled scan entry, keeps the matching ones, sorts them and sets the virtual
 * list size. The virtual list view pulls each cell's text and icon on demand from listSchedScans,
 * so that list's order and count must stay in step with the view. Column clicks change the sort
 * state, resort the list and refresh the view. The buttons and menu items set ssIdToOpen to a scan
 * id, -2 or -3 and then close the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using CommonUtils;
using GfiAppFramework.UI.ToolStrips;
using Microsoft.Win32;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace AutoUninstallValidation
{
    public partial class ApplicabaleScheduleScans : Form
    {
        /// <summary>
        /// Start color of the header's horizontal gradient. It is read from the toolstrip color
        /// table in the constructor and again on each user preference change.
        /// </summary>
        public Color themeGradientColor;

        /// <summary>
        /// Names of profiles whose PMCheckSecurityPacks option is "1". LoadProfiles fills it, and
        /// InitialDbCheck uses it to filter the scans.
        /// </summary>
        public List<string> listProfiles = new List<string>();

        /// <summary>
        /// Backing store for the virtual list view: row i of the view is element i of this list. It
        /// must be resorted before the view refreshes, and its Count must match VirtualListSize.
        /// </summary>
        public List<TSchedScans> listSchedScans = new List<TSchedScans>();

        /// <summary>
        /// Result left for whoever shows the form: -1 when closed without a choice, -2 to create a
        /// scan, -3 to view all scans, otherwise the id of the scan to edit.
        /// </summary>
        public int ssIdToOpen = -1;

        /// <summary>
        /// Sort state: clicking the sorted column toggles the direction, and clicking another
        /// column switches to it in ascending order. The default is Target ascending.
        /// </summary>
        private bool sortCriteriaIsAscending = true;
        private RemediationDeployment.SSColumnsIndices sortColumn = RemediationDeployment.SSColumnsIndices.Target;

        public ApplicabaleScheduleScans()
        {
            // Set before InitializeComponent wires the header's Paint handler, so the first paint
            // already has a gradient color.
            themeGradientColor = DisplayInformation.ColorTable.MenuStripBackground;
            // Dispose in the designer part removes this handler, so the form does not stay
            // referenced by the static SystemEvents.
            SystemEvents.UserPreferenceChanged += new UserPreferenceChangedEventHandler(OnUserPreferenceChanged);
            InitializeComponent();

            // Runs after InitializeComponent because the columns only exist then. It shows the up
            // arrow that matches the default Target ascending sort.
            ListViewUtils.SetHeaderImage(this.listViewSchedScans.Columns[(int)this.sortColumn], (int)RemediationDeployment.ImageIndices.upArrow);

        }

        /// <summary>
        /// Re-reads the theme color and repaints the header. Errors are only logged because this
        /// runs from a system event rather than from user code.
        /// </summary>
        private void OnUserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
        {
            try
            {
                themeGradientColor = GfiAppFramework.UI.ToolStrips.DisplayInformation.ColorTable.MenuStripBackground;
                this.headerPage2.Refresh();
            }
            catch (Exception exc)
            {
                NorveRio.LANDETROLog.LogError("Exception caught: {0}", exc.Message);
            }
        }

        /// <summary>
        /// Always returns 0. Failures are logged, and any scans collected before the failure stay
        /// in the list. Results are appended to listSchedScans without clearing it first.
        /// </summary>
        public int InitialDbCheck()
        {
            int ret = 0;
            CRMIMODULELib.ScheduleScanConfig scNode = null;
            string id = null;
            uint idVal;
            string deployPatches = null;
            string deployServicePacks = null;
            string profile = null;
            string enabled = null;
            string description = null;
            int index;

            try
            {
                // Must run first, because the profile filter below depends on listProfiles.
                LoadProfiles();

                scNode = new CRMIMODULELib.ScheduleScanConfigClass();

                int count = 0;
                // GetFirst/GetNext enumeration; the loop ends when the returned id is null.
                scNode.GetFirst(out id, out idVal);
                while (id != null)
                {
                    scNode.GetComputerValue(idVal, "autodeploy_patches", ref deployPatches);
                    scNode.GetComputerValue(idVal, "autodeploy_SP", ref deployServicePacks);
                    scNode.GetComputerValue(idVal, "profile", ref profile);
                    scNode.GetComputerValue(idVal, "enabled", ref enabled);
                    scNode.GetDataValue(idVal, "Description", "text", out description);

                    // Gives -1 when the profile is null or is not one that checks for security
                    // packs.
                    index = listProfiles.IndexOf(profile);

                    // Example: patches "1", SP "0" and a profile in listProfiles gives a row whose
                    // Deploys text is the patches-only string. With patches "0" and SP "0", the
                    // scan is skipped whatever its profile.
                    if (deployPatches == "1" || deployServicePacks == "1")
                    {
                        if (index != -1)
                        {
                            TSchedScans ss = new TSchedScans();
                            ss.scanTarget = id;
                            ss.profile = profile;
                            ss.deploys = GetDeploysString(deployPatches, deployServicePacks); ;
                            ss.description = description;
                            ss.id = idVal;

                            if (enabled == "1")
                            {
                                ss.state = true;
                            }
                            else
                            {
                                ss.state = false;
                            }

                            this.listSchedScans.Add(ss);

                            count++;
                        }
                    }

                    scNode.GetNext(out id, out idVal);
                }

                NorveRio.LANDETROLog.LogInfo("There are a total of {0} scheduled scans which may unauthorized and validated applications", count);


                // The no-scans label is placed over the empty list to point the user at the create
                // button.
                if (count == 0)
                {
                    labelNoSS.Visible = true;
                }
                else
                {
                    labelNoSS.Visible = false;
                }


                // Sorted by the current column before VirtualListSize is set, so the first rows
                // the view asks for are already in order.
                this.listSchedScans.Sort(this.ComparerForSScans);
                this.listViewSchedScans.VirtualListSize = this.listSchedScans.Count;
            }
            catch (Exception exc)
            {
                NorveRio.LANDETROLog.LogError("Exception caught: {0}", exc.Message);
            }

            return ret;
        }

        private void LoadProfiles()
        {
            CRMIMODULELib.ProfileConfig pcNode;
            CRMIMODULELib.OptionConfig ocNode;
            string profile = null;
            string option;

            try
            {
                pcNode = new CRMIMODULELib.ProfileConfigClass();
                ocNode = new CRMIMODULELib.OptionConfigClass();
                ocNode.ConnectToSnapshot("");
                pcNode.ConnectToSnapshot("");

                pcNode.GetFirst(ref profile);
                while (profile != null)
                {
                    // The profile is selected on the option node before its option is read, so
                    // GetString returns that profile's value.
                    ocNode.SetProfile(profile, 0);

                    ocNode.GetString("PMCheckSecurityPacks", out option);
                    if (option == "1")
                    {
                        listProfiles.Add(profile);
                    }

                    pcNode.GetNext(ref profile);
                }

                NorveRio.LANDETROLog.LogInfo("A total of {0} profile were found that perform checks for missin pathces.", listProfiles.Count);
            }
            catch (Exception exc)
            {
                NorveRio.LANDETROLog.LogError("Exception caught: {0}", exc.Message);
            }
        }


        /// <summary>
        /// Maps the two "1"/"0" flags to a display string. "1","1" gives the combined text, and a
        /// single "1" gives that item's text. With neither flag set it returns the empty initial
        /// value, which the filter in InitialDbCheck never lets through.
        /// </summary>
        private string GetDeploysString(string deployPatches, string deployServicePacks)
        {
            string ret = "";

            try
            {
                if (deployPatches == "1" && deployServicePacks == "1")
                {
                    ret = RemediationDeployment.Properties.Resources.IDS_ApprovedPatchesAndSPs;
                }
                else if (deployPatches == "1")
                {
                    ret = RemediationDeployment.Properties.Resources.IDS_ApprovedPatches;
                }
                else if (deployServicePacks == "1")
                {
                    ret = RemediationDeployment.Properties.Resources.IDS_ApprovedSPs;
                }
            }
            catch (Exception exc)
            {
                NorveRio.LANDETROLog.LogError("Exception caught: {0}", exc.Message);
            }

            return ret;
        }

        /// <summary>
        /// Compares by the sort column, breaking ties by profile when sorting by target and by
        /// target otherwise. An exception, such as a null field on the left side, leaves ret at 0,
        /// so the two rows count as equal.
        /// </summary>
        private int ComparerForSScans(TSchedScans ss1, TSchedScans ss2)
        {
            int ret = 0;

            try
            {
                switch (sortColumn)
                {
                    case RemediationDeployment.SSColumnsIndices.Target:
                        ret = ss1.scanTarget.CompareTo(ss2.scanTarget);
                        break;
                    case RemediationDeployment.SSColumnsIndices.Profile:
                        ret = ss1.profile.CompareTo(ss2.profile);
                        break;
                    case RemediationDeployment.SSColumnsIndices.Deploys:
                        ret = ss1.deploys.CompareTo(ss2.deploys);
                        break;
                    case RemediationDeployment.SSColumnsIndices.Description:
                        ret = ss1.description.CompareTo(ss2.description);
                        break;
                }

                if (ret == 0)
                {
                    if (sortColumn == RemediationDeployment.SSColumnsIndices.Target)
                    {
                        ret = ss1.profile.CompareTo(ss2.profile);
                    }
                    else
                    {
                        ret = ss1.scanTarget.CompareTo(ss2.scanTarget);
                    }
                }
            }
            catch (Exception exc)
            {
                NorveRio.LANDETROLog.LogError("Exception caught: {0}", exc.Message);
            }

            // Example: if ret is -1 in ascending order, -1 is returned; in descending order the
            // result is negated to 1.
            if (sortCriteriaIsAscending)
            {
                return ret;
            }
            else
            {
                return ret * -1;
            }
        }

        private void listViewSchedScans_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == (int)this.sortColumn)
            {
                this.sortCriteriaIsAscending = !this.sortCriteriaIsAscending;
            }
            else
            {
                // The column index is cast straight to the enum, so the column order in the
                // designer must match SSColumnsIndices.
                this.sortColumn = (RemediationDeployment.SSColumnsIndices)e.Column;
                this.sortCriteriaIsAscending = true;
            }

            // Clears every header arrow so that only the active sort column shows one.
            ListViewUtils.ClearHeaderImages(this.listViewSchedScans);

            if (this.sortCriteriaIsAscending)
            {
                ListViewUtils.SetHeaderImage(this.listViewSchedScans.Columns[e.Column], (int)RemediationDeployment.ImageIndices.upArrow);
            }
            else
            {
                ListViewUtils.SetHeaderImage(this.listViewSchedScans.Columns[e.Column], (int)RemediationDeployment.ImageIndices.downArrow);
            }

            this.listSchedScans.Sort(this.ComparerForSScans);
            // A virtual view caches no rows; Refresh makes it query text and images again in the
            // new order.
            this.listViewSchedScans.Refresh();
        }

        /// <summary>
        /// The designer wires this to both QueryItemText and QueryItemToolTip, so a cell's tooltip
        /// equals its text. Every path assigns the out parameter, using "" for unknown columns or
        /// errors.
        /// </summary>
        private void listViewSchedScans_QueryItemText(int item, int subItem, out string text)
        {
            try
            {
                RemediationDeployment.SSColumnsIndices index = (RemediationDeployment.SSColumnsIndices)subItem;

                switch (index)
                {
                    case RemediationDeployment.SSColumnsIndices.Target:
                        text = listSchedScans[item].scanTarget;
                        break;
                    case RemediationDeployment.SSColumnsIndices.Profile:
                        text = listSchedScans[item].profile;
                        break;
                    case RemediationDeployment.SSColumnsIndices.Deploys:
                        text = listSchedScans[item].deploys;
                        break;
                    case RemediationDeployment.SSColumnsIndices.Description:
                        text = listSchedScans[item].description;
                        break;
                    default:
                        text = "";
                        NorveRio.LANDETROLog.LogError("Text was requested for an inexistent cell: [{0};{1}", item, subItem);
                        break;
                }
            }
            catch (Exception exc)
            {
                text = "";
                NorveRio.LANDETROLog.LogError("Exception caught for (Item: {1}; Subitem{2}; List count: {3}) : {0}", exc.Message, item, subItem, listSchedScans.Count);
            }
        }

        private void btnNewSS_Click(object sender, EventArgs e)
        {
            CreateNewSS();
        }

        private void CreateNewSS()
        {
            // -2 tells the caller to create a scan; closing the form hands control back.
            this.ssIdToOpen = -2;
            this.Close();
        }

        private void ApplicabaleScheduleScans_Load(object sender, EventArgs e)
        {
            InitialDbCheck();
        }

        private void headerPage2_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rr1 = new Rectangle(headerPage2.Left, headerPage2.Top, headerPage2.Width, headerPage2.Height);
            // Horizontal gradient from the theme color on the left to white on the right. The
            // panel is docked at 0,0, so its Left and Top are 0 here.
            Brush b1 = new LinearGradientBrush(rr1, themeGradientColor, Color.White, LinearGradientMode.Horizontal);
            e.Graphics.FillRectangle(b1, rr1);
        }

        private void headerPage2_Resize(object sender, EventArgs e)
        {
            // Repaints on resize so the gradient stretches across the new width.
            headerPage2.Refresh();
        }

        private void btnOpenSS_Click(object sender, EventArgs e)
        {
            OpenSS();
        }

        private void OpenSS()
        {
            try
            {
                // Gives the first selected row or -1. MultiSelect is off, so at most one row is
                // selected. The index refers to listSchedScans because the view is virtual.
                int index = listViewSchedScans.GetNextSelectedItem(-1);

                if (index != -1)
                {
                    // The id is stored as uint and cast to int for the result field.
                    this.ssIdToOpen = (int)listSchedScans[index].id;                    
                    this.Close();
                }                
            }
            catch (Exception exc)
            {
                NorveRio.LANDETROLog.LogError("Exception caught: {0}", exc.Message);
            }
        }

        private void listViewSchedScans_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Edit is only possible with a row selected. The context menu copies this state when
            // it opens.
            if (this.listViewSchedScans.SelectedIndices.Count > 0)
            {
                btnOpenSS.Enabled = true;
            }
            else
            {
                btnOpenSS.Enabled = false;
            }
        }

        private void listViewSchedScans_QueryItemImage(int item, int subItem, out int imageIndex)
        {
            // -1 means no image. It covers every column except Target and any row where an error
            // occurs.
            imageIndex = -1;

            try
            {
                RemediationDeployment.SSColumnsIndices index = (RemediationDeployment.SSColumnsIndices)subItem;


                // Only the Target column gets an icon, chosen by whether the scan is enabled.
                if (index == RemediationDeployment.SSColumnsIndices.Target)
                {
                    if (listSchedScans[item].state)
                    {
                        imageIndex = (int)RemediationDeployment.ImageIndices.ssenabled;
                    }
                    else
                    {
                        imageIndex = (int)RemediationDeployment.ImageIndices.ssdisabled;
                    }
                }
            }
            catch (Exception exc)
            {
                NorveRio.LANDETROLog.LogError("Exception caught for (Item: {1}; Subitem{2}; List count: {3}) : {0}", exc.Message, item, subItem, listSchedScans.Count);
            }
        }

        private void mniEditSS_Click(object sender, EventArgs e)
        {
            OpenSS();
        }

        private void mniCreateSS_Click(object sender, EventArgs e)
        {
            CreateNewSS();
        }

        private void mniClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void mniViewAllSS_Click(object sender, EventArgs e)
        {
            ViewAllScans();
        }

        private void ViewAllScans()
        {
            // -3 tells the caller to show all scheduled scans.
            this.ssIdToOpen = -3;
            this.Close();
        }

        private void contextMenuStripSS_Opening(object sender, CancelEventArgs e)
        {
            // Keeps the menu's Edit item in sync with the Edit button, which follows the
            // selection.
            mniEditSS.Enabled = btnOpenSS.Enabled;
        }

        private void btnViewAll_Click(object sender, EventArgs e)
        {
            ViewAllScans();
        }

        private void linkLabelHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the help topic that explains how a scan qualifies for this list.
            Utils.HelpLauncher.Launch(this, RemediationDeployment.Properties.Resources.IDS_HelpTopicID_3);            
        }
    }
}
