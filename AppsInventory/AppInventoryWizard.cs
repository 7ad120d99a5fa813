/*
 * Runs the wizard that collects an application's name, optional version and publisher, and the
 * scanning profiles under which it becomes unauthorized. Load fills the profile list, page 4
 * previews which inventory applications would change, page 5 renders an RTF summary, and closing
 * the finish page copies the inputs into the public fields and sets DialogResult to OK. The caller
 * must set parent before page 4 is shown and reads appName, appVersion, appPublisher and
 * listUnauthroizedOnProfiles after the dialog returns OK. All five header panels share
 * themeGradientColor, which is re-read whenever Windows user preferences change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Resources;

using CommonUtils.Wizard;
using NorveRio;
using DotNetLib.Windows.Forms;
using Microsoft.Win32;

namespace AppsInventory
{
    public partial class AppInventoryWizard : Form
    {
        /// <summary>
        /// Left-hand colour of every header gradient; set before InitializeComponent so the first
        /// paint already has it, and refreshed by OnUserPreferenceChanged.
        /// </summary>
        public Color themeGradientColor;

        /// <summary>
        /// Filled only in wizardPage5_CloseFromNext, by appending the checked profile names;
        /// nothing here clears it.
        /// </summary>
        public List<string> listUnauthroizedOnProfiles = new List<string>();
        /// <summary>
        /// Read by wizardPage4_ShowFromNext for GetMatchingFor and listApps; if it is null there,
        /// the exception is caught and logged and the affected list keeps its previous contents.
        /// </summary>
        public CAppApproval parent;

        /// <summary>
        /// These three stay empty strings unless the finish page is closed with Next, which copies
        /// the raw, untrimmed text box values.
        /// </summary>
        public string appName = "";
        public string appVersion = "";
        public string appPublisher = "";

        public AppInventoryWizard()
        {
            themeGradientColor = GfiAppFramework.UI.ToolStrips.DisplayInformation.ColorTable.MenuStripBackground;

            // The handler is removed again in Dispose; the static event would otherwise keep
            // calling into this form after it is closed.
            SystemEvents.UserPreferenceChanged += new UserPreferenceChangedEventHandler(OnUserPreferenceChanged);
            InitializeComponent();
        }

        /// <summary>
        /// Re-reads the theme colour and repaints all five header panels so their gradients follow
        /// a theme change; any failure is only logged.
        /// </summary>
        private void OnUserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
        {
            try
            {
                themeGradientColor = GfiAppFramework.UI.ToolStrips.DisplayInformation.ColorTable.MenuStripBackground;
                headerPage1.Refresh();
                headerPage2.Refresh();
                headerPage3.Refresh();
                headerPage4.Refresh();
                headerPage5.Refresh();
            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Enumerates profiles with GetFirst/GetNext and lists only those whose
        /// "EnumerateInstalledApps" setting reads "1". Any exception stops the loop, leaving the
        /// list partly filled, and also skips hiding the summary caret.
        /// </summary>
        private void AppInvetoryWizard_Load(object sender, EventArgs e)
        {
            string name = null;
            try
            {
                GFILog.LogInfo("Add wizz loading...");
                CRMIMODULELib.ProfileConfigClass profile = new CRMIMODULELib.ProfileConfigClass();
                CRMIMODULELib.OperationConfigClass operation = new CRMIMODULELib.OperationConfigClass();
                operation.ConnectToSnapshot("");
                profile.ConnectToSnapshot("");
                // name starts as null and is set by reference; the loop ends when GetNext leaves
                // it null.
                profile.GetFirst(ref name);
                while (name != null)
                {
                    // The operation object must be pointed at this profile before GetEnabled,
                    // otherwise the value read would belong to the previously set profile.
                    operation.SetProfile(name, 0);
                    string enabled;
                    operation.GetEnabled("EnumerateInstalledApps", out enabled);
                    // Only the exact string "1" counts as enabled; "0", any other text or null
                    // leaves the profile out of the list.
                    if (enabled == "1")
                    {
                        ckListUnauthorized.Items.Add(name);
                    }

                    // move to next ...
                    profile.GetNext(ref name);
                }


                // Hiding the caret, together with richTextBoxPage5_SelectionChanged moving focus
                // away, makes the read-only summary behave like static text.
                Win32Utils.HideCaret(richTextBoxPage5.Handle);
                GFILog.LogInfo("Add wizz loading ended");

            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Builds the page 5 summary from the resource template. When no profile is checked it
        /// first disables Next and warns the user.
        /// </summary>
        private void wizardPage5_ShowFromNext(object sender, EventArgs e)
        {
            try
            {
                List<string> listProfiles = new List<string>();
                foreach (string checkedProfile in ckListUnauthorized.CheckedItems)
                {
                    listProfiles.Add(checkedProfile);
                }

                if (listProfiles.Count == 0)
                {
                    // Disabling Next here keeps the finish page from being completed with no
                    // profile selected.
                    wizardAddApp.btnNext.Enabled = false;
                    MessageBox.Show(Properties.Resources.IDS_MessageNoProfile, Commons.DialogCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                string finalizeText = Properties.Resources.IDS_ApplicationSettings;

                // For each missing optional value, the whole placeholder (IDS_ForReplace followed
                // by the token) is replaced with IDS_EmptyRTF. This has to happen before the token
                // replacements below, because once the bare token is replaced the longer
                // placeholder can no longer be matched. Example: with an empty version only the
                // version entry is removed, while the publisher token is then filled with its
                // text.
                if (textBoxVersion.Text == "")
                {
                    finalizeText = finalizeText.Replace(Properties.Resources.IDS_ForReplace + Properties.Resources.IDS_ToRepVersion, Properties.Resources.IDS_EmptyRTF);
                }

                if (textBoxPublisher.Text == "")
                {
                    finalizeText = finalizeText.Replace(Properties.Resources.IDS_ForReplace + Properties.Resources.IDS_ToRepPublisher, Properties.Resources.IDS_EmptyRTF);
                }

                if (listProfiles.Count == 0)
                {
                    finalizeText = finalizeText.Replace(Properties.Resources.IDS_ForReplace + Properties.Resources.IDS_ToRepUnauth, Properties.Resources.IDS_EmptyRTF);
                }

                finalizeText = finalizeText.Replace(Properties.Resources.IDS_ToRepAppName, textBoxAppName.Text);
                finalizeText = finalizeText.Replace(Properties.Resources.IDS_ToRepVersion, textBoxVersion.Text);
                finalizeText = finalizeText.Replace(Properties.Resources.IDS_ToRepPublisher, textBoxPublisher.Text);
                // The checked profile names are joined by Commons.GetStringFromSL; with no
                // profiles that entry was already removed above.
                finalizeText = finalizeText.Replace(Properties.Resources.IDS_ToRepUnauth, Commons.GetStringFromSL(listProfiles));
                // Counts only the top-level rows built on page 4, which are the applications whose
                // unauthorized list would change; their child detail rows are not included.
                finalizeText = finalizeText.Replace(Properties.Resources.IDS_ToRepAffected, tlvAffected.Items.Count.ToString());
                richTextBoxPage5.Rtf =  finalizeText;
                
            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }
        }


        /// <summary>
        /// Rejects a name that is empty or only whitespace: setting e.Page back to wizardPage2
        /// keeps the wizard on this page.
        /// </summary>
        private void wizardPage2_CloseFromNext(object sender, PageEventArgs e)
        {
            if (textBoxAppName.Text.Trim() == "")
            {
                MessageBox.Show(Properties.Resources.IDS_MessageNoApp, Commons.DialogCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                textBoxAppName.Focus();
                e.Page = wizardPage2;
            }
        }

        private void richTextBoxPage5_Enter(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Moves focus to the label every time the selection changes, so the read-only summary
        /// never keeps focus or a visible selection.
        /// </summary>
        private void richTextBoxPage5_SelectionChanged(object sender, EventArgs e)
        {
            this.ActiveControl = labelPage5Body;
            labelPage5Body.Focus();
        }

        /// <summary>
        /// Copies the inputs into the public fields for the caller; setting DialogResult to OK
        /// closes the modal form with a success result.
        /// </summary>
        private void wizardPage5_CloseFromNext(object sender, PageEventArgs e)
        {
            appName = textBoxAppName.Text;
            appVersion = textBoxVersion.Text;
            appPublisher = textBoxPublisher.Text;
            foreach (string checkedProfile in ckListUnauthorized.CheckedItems)
            {
                listUnauthroizedOnProfiles.Add(checkedProfile);
            }


            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Fills the header with a horizontal gradient that runs from the theme colour on the left
        /// to white on the right. The rectangle uses the panel's Left/Top; these are 0,0 because
        /// the panel is docked to the top of its page.
        /// </summary>
        private void headerPage1_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rect = new Rectangle(headerPage1.Left, headerPage1.Top,
              headerPage1.Width, headerPage1.Height);
            Brush brush = new LinearGradientBrush(rect, themeGradientColor, Color.White, LinearGradientMode.Horizontal);
            e.Graphics.FillRectangle(brush, rect);
        }

        /// <summary>
        /// A full Refresh is needed so the gradient is recomputed across the new width, not just
        /// painted into the newly exposed strip.
        /// </summary>
        private void headerPage1_Resize(object sender, EventArgs e)
        {
            headerPage1.Refresh();

        }

        /// <summary>
        /// Same gradient as headerPage1_Paint, applied to the page 2 header.
        /// </summary>
        private void headerPage2_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rect = new Rectangle(headerPage2.Left, headerPage2.Top,
              headerPage2.Width, headerPage2.Height);
            Brush brush = new LinearGradientBrush(rect, themeGradientColor, Color.White, LinearGradientMode.Horizontal);
            e.Graphics.FillRectangle(brush, rect);
        }

        private void headerPage2_Resize(object sender, EventArgs e)
        {
            headerPage2.Refresh();

        }

        /// <summary>
        /// Same gradient as headerPage1_Paint, applied to the page 3 header.
        /// </summary>
        private void headerPage3_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rect = new Rectangle(headerPage3.Left, headerPage3.Top,
              headerPage3.Width, headerPage3.Height);
            Brush brush = new LinearGradientBrush(rect, themeGradientColor, Color.White, LinearGradientMode.Horizontal);
            e.Graphics.FillRectangle(brush, rect);
        }

        private void headerPage3_Resize(object sender, EventArgs e)
        {
            headerPage3.Refresh();

        }



        /// <summary>
        /// Same gradient as headerPage1_Paint, applied to the page 4 header.
        /// </summary>
        private void headerPage4_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rect = new Rectangle(headerPage4.Left, headerPage4.Top,
              headerPage4.Width, headerPage4.Height);
            Brush brush = new LinearGradientBrush(rect, themeGradientColor, Color.White, LinearGradientMode.Horizontal);
            e.Graphics.FillRectangle(brush, rect);
        }

        private void headerPage4_Resize(object sender, EventArgs e)
        {
            headerPage4.Refresh();

        }

        /// <summary>
        /// Same gradient as headerPage1_Paint, applied to the page 5 header.
        /// </summary>
        private void headerPage5_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rect = new Rectangle(headerPage5.Left, headerPage5.Top,
              headerPage5.Width, headerPage5.Height);
            Brush brush = new LinearGradientBrush(rect, themeGradientColor, Color.White, LinearGradientMode.Horizontal);
            e.Graphics.FillRectangle(brush, rect);
        }

        private void headerPage5_Resize(object sender, EventArgs e)
        {
            headerPage5.Refresh();

        }

        /// <summary>
        /// Puts the cursor in the name box on arrival, since the name is the only required field.
        /// </summary>
        private void wizardPage2_ShowFromNext(object sender, EventArgs e)
        {
            textBoxAppName.Select();
        }

        /// <summary>
        /// Focuses the profile list and highlights its first entry if there is one. Setting
        /// SelectedIndex does not change which items are checked.
        /// </summary>
        private void wizardPage3_CloseFromNext(object sender, PageEventArgs e)
        {
            try
            {
                ckListUnauthorized.Select();
                if (ckListUnauthorized.Items.Count > 0)
                {
                    ckListUnauthorized.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Previews the effect of the new rule. GetMatchingFor returns indices into
        /// parent.listApps. An application is listed only if at least one chosen profile is not
        /// already in its unauthorized list. Example: existing ["A"] with chosen ["A","B"] gives
        /// before ["A"] and after ["B","A"]; chosen ["A"] alone changes nothing, so that
        /// application is skipped.
        /// </summary>
        private void wizardPage4_ShowFromNext(object sender, EventArgs e)
        {
            try
            {
                TAppItem ti = new TAppItem();
                ti.name = textBoxAppName.Text;
                ti.version = textBoxVersion.Text;
                ti.publisher = textBoxPublisher.Text;
                foreach (string checkedProfile in ckListUnauthorized.CheckedItems)
                {
                    ti.unauthorizedList.Add(checkedProfile);
                }
                List<int> matchingApp = parent.GetMatchingFor(ti);


                List<TCompareAppItem> listAfffectedApplications = new List<TCompareAppItem>();
                foreach (int affectedAppId in matchingApp)
                {
                    bool Changed = false;
                    TCompareAppItem compresul = new TCompareAppItem();
                    foreach (string unathorizedApp in ti.unauthorizedList)
                    {
                        // Collects only the profiles that are new for this application; these come
                        // first in the After list, followed by the existing ones added below.
                        if (!parent.listApps[affectedAppId].unauthorizedList.Contains(unathorizedApp))
                        {
                            compresul.afterUnauthorizedList.Add(unathorizedApp);
                            Changed = true;
                        }
                    }
                    if (Changed)
                    {
                        compresul.name = parent.listApps[affectedAppId].name;
                        compresul.version = parent.listApps[affectedAppId].version;
                        compresul.publisher = parent.listApps[affectedAppId].publisher;
                        compresul.beforeUnauthorizedList = parent.listApps[affectedAppId].unauthorizedList;
                        compresul.afterUnauthorizedList.AddRange(compresul.beforeUnauthorizedList);
                        listAfffectedApplications.Add(compresul);
                    }

                }

                // EndUpdate sits in the finally block so the list resumes drawing even if building
                // a row throws.
                tlvAffected.BeginUpdate();
                tlvAffected.Items.Clear();
                tlvAffected.ShowTreeLines = true;
                tlvAffected.ShowPlusMinus = true;
                tlvAffected.ShowRootTreeLines = true;
                try
                {

                    int j = 0;
                    foreach (TCompareAppItem tx in listAfffectedApplications)
                    {
                        DotNetLib.Windows.Forms.ContainerListViewItem t;
                        t = tlvAffected.Items.Add(tx.name, 0, 0);
                        // A top-level row's Tag is its position in listAfffectedApplications;
                        // version and publisher child rows are tagged -1 to mark them as detail
                        // rows.
                        t.Tag = j;
                        // Child rows are added only for a non-empty version or publisher, so a row
                        // can have zero, one or two children.
                        if (tx.version != "")
                        {
                            DotNetLib.Windows.Forms.ContainerListViewItem NodeUnsecure;
                            NodeUnsecure = new DotNetLib.Windows.Forms.ContainerListViewItem();
                            NodeUnsecure.Text = string.Format(Properties.Resources.IDS_Version, tx.version);
                            NodeUnsecure.Tag = -1;
                            t.Items.Add(NodeUnsecure);
                        }
                        if (tx.publisher != "")
                        {
                            DotNetLib.Windows.Forms.ContainerListViewItem NodeUnsecure;
                            NodeUnsecure = new DotNetLib.Windows.Forms.ContainerListViewItem();
                            NodeUnsecure.Text = string.Format(Properties.Resources.IDS_Publisher, tx.publisher);
                            NodeUnsecure.Tag = -1;
                            t.Items.Add(NodeUnsecure);
                        }

                        // unathorized on
                        string list_init = Commons.GetStringFromSL(tx.beforeUnauthorizedList);
                        // An application with no profiles yet shows "none" rather than a blank
                        // cell.
                        if (list_init == "")
                        {
                            list_init = "none";
                        }
                        // SubItems[1] and [2] are the Before and After columns, in the order they
                        // are set up in the designer.
                        t.SubItems[1].Text = list_init;

                        // Will be unathorized on
                        string txt = "" + Commons.GetStringFromSL(tx.afterUnauthorizedList);

                        t.SubItems[2].Text = txt;

                        j++;
                    }



                    // j equals the number of rows added; when it is zero the "no affected
                    // applications" label is shown over the empty list.
                    if (j == 0)
                    {
                        lblNoAffectedApplications.Visible = true;
                    }
                    else
                    {
                        lblNoAffectedApplications.Visible = false;
                    }


                }

                finally
                {
                    tlvAffected.EndUpdate();
                }

            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }
        }

        private RichTextBox GetRichTextFromBeforeAndAfter(string before, string after)
        {

            RichTextBox rtb = new RichTextBox();
            rtb.Text = after;
            try
            {
                rtb.ReadOnly = true;
                rtb.HideSelection = true;
                rtb.Cursor = Cursors.Default;
                rtb.BorderStyle = BorderStyle.None;
                rtb.BackColor = System.Drawing.SystemColors.Window;
                int pos = after.Length;
                string subcomp = "";
                if (before != "")
                {
                    pos = after.IndexOf(before);
                    subcomp = after.Substring(pos);
                }
                string diff = after.Substring(0, pos);

                string rtf = Properties.Resources.IDS_RTF_Dif;
                rtf = rtf.Replace("NEWSTR", diff);
                rtf = rtf.Replace("OLDSTR", subcomp);

                rtb.Rtf = rtf;

            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }
            return rtb;
        }



        /// <summary>
        /// Opens the help topic whose ID is stored in the resources, with this form as the owner.
        /// </summary>
        private void linkTellMeMore_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Utils.HelpLauncher.Launch(this, Properties.Resources.IDS_HelpTopicID_2);
        }



        private void tlvAffected_MouseMove(object sender, MouseEventArgs e)
        {

        }

    }
}
