/*
 * Runs a wizard that moves configuration sets between engine stores: it exports this
 * installation's sets into a zip file, or imports sets from such a file or from another
 * installation's folder. Choosing a location starts a background worker that lists the source's
 * sets as a checkable tree. The Status page then starts a second worker that copies the checked
 * sets and items. The static configSets table drives both steps, and its order must match the
 * indexes that GetMainNodes and the Import helpers use. Both workers use one temporary folder for
 * unpacked or staged files, including credentials, which is deleted on close when no copy is
 * running.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Text;
using System.Windows.Forms;
using CommonUtils;
using CommonUtils.Wizard;
using CRMIMODULELib;
using NorveRio;

namespace configieui
{
    /// <summary>
    /// Chosen by the confirmation callback for an item the live configuration already holds:
    /// KeepExisting skips it, Overwrite copies it over.
    /// </summary>
    public enum ActionType { KeepExisting, Overwrite }

    /// <summary>
    /// Called by CopySet with the item's name, only when copying into EngineStore.Main and the item
    /// already exists there.
    /// </summary>
    public delegate ActionType ConfirmationCallback(string strName);
    /// <summary>
    /// Used by the tree-building worker to store a scheduled scan's item name on its child node,
    /// where WriteConfigurations reads it back.
    /// </summary>
    public delegate void SetTreeNodeTag(TreeNode node, object tag);

    /// <summary>A status line for the Status page (the user state of a progress report).</summary>
    public class StatusNotification
    {
        public string Message;

        public StatusNotification(string message)
        {
            Message = message;
        }
    }

    /// <summary>
    /// Sequential layout keeps the fields in declaration order so the struct marshals as the Win32
    /// COPYDATASTRUCT used with WM_COPYDATA.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct COPYDATASTRUCT
    {
        public IntPtr dwData;
        /// <summary>
        /// Size in bytes of the block that lpData points to.
        /// </summary>
        public int cbData;
        public IntPtr lpData;
    }

    /// <summary>
    /// The designer fields, the page handlers, the tree of configuration sets and the export; the
    /// import steps are in DImportExportWizard.ScheduledScans.cs.
    /// </summary>
    public partial class DImportExportWizard
    {
        private IContainer components;
        private SaveFileDialog saveFileDialog;
        private OpenFileDialog openFileDialog;
        private ImageList imageList;
        private FolderBrowserDialog folderBrowserDialog;
        private ImageList imageListStates;
        private BackgroundWorker backgroundWorker;
        private BackgroundWorker backgroundWorkerBuildTree;
        private Wizard wizard;
        private WizardPage wizardPageConfigurations;
        private WizardPage wizardPageStatus;
        private WizardPage wizardPageSelectLocation;
        private WizardPage wizardPageWelcome;
        private TreeView treeViewBuildingTree;
        private Button btnClearAll;
        private Button btnSelectAll;
        private Button btnBrowseLocation;
        private Label lblConfigurations;
        private Label lblStatus;
        private Label lblSelectLocation;
        private Label label1;
        private Label lblImportFactorySettingsDescription;
        private Label lblImportFromAnotherInstanceDescription;
        private Label lblExportFromFileDescription;
        private Label lblExportDescription;
        private Label lblQuestion;
        private Header headerConfigurations;
        private Header headerStatus;
        private Header headerSelectLocation;
        private Header headerWelcome;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private PictureBox pictureBox3;
        private PictureBox pictureBox4;
        private ProgressBar progressBarStatus;
        private TextBox edSelectLocation;
        private RadioButton rbImportFactorySettings;
        private RadioButton rbImportFromAnotherInstance;
        private RadioButton rbImportFromFile;
        private RadioButton rbExport;
        private CheckTreeView treeView;

        /// <summary>
        /// The Win32 message number for passing a COPYDATASTRUCT to another window.
        /// </summary>
        private const int WM_COPYDATA = 0x004A;
        // The import reports it as the progress after the scanning profiles (DoImportFromFile).
        private const int c_nPortsTrojanImageIndex = 20;

        private string g_strBrandingLongName;
        private string strEngineServiceName;
        private ServiceController serviceEngine;
        private ConfirmationCallback confirmationCallback;
        private SetTreeNodeTag setTreeNodeTag;
        private IntPtr AppHandle;
        private IntPtr labelHandle;
        private IntPtr hImportButton;
        private IntPtr hImportLabel;
        private int nCurrentProgress;
        private int nTask;
        /// <summary>
        /// The chosen path, set when the location page closes and again when the Status page opens;
        /// both workers read it instead of touching the text box from their threads.
        /// </summary>
        private string strLocation;

        /// <summary>
        /// Filled by GetMainNodes from the tree; a field stays null when its set was not listed for
        /// this source.
        /// </summary>
        private TreeNode parentNodeScanningProfiles, parentNodeVulnerabilitiesProfiles, parentNodePortsProfiles,
            parentNodeFilteringReports, parentNodeComputerProfiles, parentNodeScheduledScans;
        private TreeNode nodeApplicationAutoUninstallSetings, nodePatchAutoUninstallSetings, nodeDatabaseBackend,
            nodeAlertingOptions, nodeScheduleScanOptions, nodePatchAutoDownloadSettings, nodePatchRepository, nodeInternalSettings;

        /// <summary>
        /// Declared with a string lParam and Unicode so the text is marshalled as a UTF-16 pointer.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint msg, int wParam, string lParam);

        /// <summary>A configuration set: its tree node, the file an export writes it to and the import
        /// reads it from, its image, and the engine keys that hold it. Sets with items list them as
        /// child nodes; an item is a name under the first key.</summary>
        private class ConfigSet
        {
            public string Name, File;
            public int Image;
            public bool Items;
            public string[] Keys;

            public ConfigSet(string name, string file, int image, bool items, params string[] keys)
            {
                Name = name; File = file; Image = image; Items = items; Keys = keys;
            }
        }

        /// <summary>
        /// Index order is fixed: GetMainNodes and the Import helpers pick sets by position, for
        /// example ImportSet(4, ...) for ComputerProfiles and configSets[12] for PatchRepository.
        /// Each node's text comes from the resource named "Node" plus the set name.
        /// </summary>
        private static readonly ConfigSet[] configSets = {
            new ConfigSet("ScanningProfiles", "exported.xml", 0, true, "Profile", "Option", "Operation"),
            new ConfigSet("Vulnerabilities", "exported.xml", 2, true, "Vulnerability"),
            new ConfigSet("Ports", "exported.xml", 6, true, "Port"),
            new ConfigSet("FilteringReports", "toolcfg_filters.xml", 11, true, "Filter"),
            new ConfigSet("ComputerProfiles", "toolcfg_computer_profiles.xml", 14, true, "ComputerProfile"),
            new ConfigSet("ScheduledScans", "toolcfg_schedulescan.xml", 13, true, "Schedule"),
            new ConfigSet("ApplicationsAutoUninstall", "toolcfg_autoremediation.xml", 17, false, "ApprovedApplication"),
            new ConfigSet("PatchesAutoUninstall", "toolcfg_autoremediation.xml", 16, false, "Autoremediation", "ApprovedPatch"),
            new ConfigSet("DatabaseBackend", "toolcfg_database.xml", 21, false, "Database"),
            new ConfigSet("AlertingOptions", "toolcfg_schedulescan.xml", 22, false, "Alerting"),
            new ConfigSet("ScheduleScanOptions", "toolcfg_schedulescan.xml", 23, false, "ScheduleScan"),
            new ConfigSet("PatchAutodownloadSettings", "PatchAutoDownloadSettings.xml", 18, false, "Updates", "Package", "MSPatchDeployment"),
            new ConfigSet("PatchRepository", "toolcfg_patchrepository.xml", 19, false, "PatchRepository"),
            new ConfigSet("InternalSettings", "toolcfg_internal.xml", 24, false, "Internal"),
        };

        /// <summary>
        /// Every password store in this wizard is opened and saved with this one value, so the
        /// credential file an export writes is read back by the import with the same value.
        /// </summary>
        private const string c_strCredentialsKey = "7C5B7940-3BC4-4888-A8E4-F948A163BD20";

        protected override void Dispose(bool disposing)
        {
            // Only managed disposal releases the designer components; the base form still runs in
            // both cases.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Appends a fresh GUID string to the caller's builder and reports success as 0 in every
        /// case.
        /// </summary>
        private static int GenerateNewID(StringBuilder guid)
        {
            guid.Append(Guid.NewGuid().ToString());
            return 0;
        }

        /// <summary>0 import from an exported file, 1 from another installation's folder, 2 export.</summary>
        private int SelectedTask()
        {
            // Export wins over the other buttons; otherwise another installation gives 1, and any
            // other choice, including import from a file, gives 0.
            if (rbExport.Checked)
                return 2;
            return rbImportFromAnotherInstance.Checked ? 1 : 0;
        }

        /// <summary>The folder an exported file is unpacked to; DoImportConfigurations reads it.</summary>
        private string ImportFolder()
        {
            // The same folder serves for unpacking an exported file, for staging an export before
            // it is zipped, and for staging another installation's sets before import.
            return GetTempFolderPath() +  "Languard_Temp";
        }

        /// <summary>The engine state of another installation: its file of the same name in that folder.</summary>
        private static string OtherInstanceState(string strFolder)
        {
            // Keeps only the file name of this installation's state path and joins it to the
            // chosen folder, so the other installation's state is expected under the same name.
            return Path.Combine(strFolder, Path.GetFileName(EngineStore.StatePath));
        }

        private void wizardPageWelcome_CloseFromNext(object sender, PageEventArgs e)
        {
            // Factory settings: nothing in the program says what they are, so the choice leads nowhere.
            if (rbImportFactorySettings.Checked)
            {
                // Setting e.Page to the current page keeps the wizard where it is.
                e.Page = wizardPageWelcome;
                return;
            }
            // The location, configurations and status pages all take the export or import picture
            // chosen here.
            headerSelectLocation.Image = rbExport.Checked ? Properties.Resources.Export1 : Properties.Resources.Import1;
            headerConfigurations.Image = headerSelectLocation.Image;
            headerStatus.Image = headerSelectLocation.Image;
        }

        private void wizardPageSelectLocation_ShowFromNext(object sender, EventArgs e)
        {
            // A preset export path is built only when the box is empty: the user's Personal folder
            // joined with the save dialog's file name.
            if (rbExport.Checked && edSelectLocation.Text == "")
                edSelectLocation.Text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), saveFileDialog.FileName);
            edSelectLocation.Focus();
        }

        private void btnBrowseLocation_Click(object sender, EventArgs e)
        {
            // The browse dialog follows the task: save for export, open for an exported file,
            // folder picker for another installation.
            if (rbExport.Checked)
            {
                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                    edSelectLocation.Text = saveFileDialog.FileName;
            }
            else if (rbImportFromFile.Checked)
            {
                if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                    edSelectLocation.Text = openFileDialog.FileName;
            }
            else if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
                edSelectLocation.Text = folderBrowserDialog.SelectedPath;
        }

        private void wizardPageSelectLocation_CloseFromNext(object sender, PageEventArgs e)
        {
            // An invalid location keeps the wizard on this page and starts no tree build.
            if (!ValidateSelectLocationPage())
            {
                e.Page = wizardPageSelectLocation;
                return;
            }
            strLocation = edSelectLocation.Text;
            // The tree, the select buttons and Next stay disabled until
            // backgroundWorkerBuildTree_RunWorkerCompleted re-enables them.
            DisableForBuildingTree(true);
            backgroundWorkerBuildTree.RunWorkerAsync(SelectedTask());
        }

        private void wizardPageSelectLocation_CloseFromBack(object sender, PageEventArgs e)
        {
            // Going back clears the path so that ShowFromNext can suggest a new export default.
            edSelectLocation.Text = "";
        }

        private void wizardPageConfigurations_CloseFromNext(object sender, PageEventArgs e)
        {
            // Next is refused while the tree is still being built, because the checked nodes are
            // what the copy reads.
            if (backgroundWorkerBuildTree.IsBusy || !ValidateConfigurationsPage())
                e.Page = wizardPageConfigurations;
        }

        private void wizardPageConfigurations_CloseFromBack(object sender, PageEventArgs e)
        {
            // Going back during a build is refused; otherwise the tree is cleared so the next
            // build starts empty.
            if (backgroundWorkerBuildTree.IsBusy)
                e.Page = wizardPageConfigurations;
            else
                treeView.Nodes.Clear();
        }

        private void wizardPageStatus_ShowFromNext(object sender, EventArgs e)
        {
            // When m_strDefaultPath is set the task is always 1 (another installation), whatever
            // radio button is selected.
            nTask = m_strDefaultPath != "" ? 1 : SelectedTask();
            strLocation = edSelectLocation.Text;
            progressBarStatus.Value = 0;
            lblStatus.Text = "";
            // Next and Back stay disabled while the copy runs; the completion handler re-enables
            // Next only.
            wizard.btnNext.Enabled = false;
            wizard.BackEnabled = false;
            backgroundWorker.RunWorkerAsync(nTask);
        }

        private void wizardPageStatus_CloseFromBack(object sender, PageEventArgs e)
        {
            if (backgroundWorker.IsBusy)
                e.Page = wizardPageStatus;
        }

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            int task = (int)e.Argument;
            // Task 2 exports into strLocation; tasks 0 and 1 import from it with bSilent false.
            e.Result = task == 2 ? DoExport(strLocation) : DoImport(strLocation, task, false);
        }

        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The reported percentage is clamped into the bar's range, so with a range of 0 to 100
            // a report of 120 shows 100 and -5 shows 0.
            progressBarStatus.Value = Math.Max(progressBarStatus.Minimum, Math.Min(progressBarStatus.Maximum, e.ProgressPercentage));
            StatusNotification status = e.UserState as StatusNotification;
            // Reports without a StatusNotification, or with a null message, only move the bar.
            if (status != null && status.Message != null)
                lblStatus.Text = status.Message;
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            wizard.btnNext.Enabled = true;
            // A failed copy shows its message in the status line and logs it; Back stays disabled.
            if (e.Error != null)
            {
                lblStatus.Text = e.Error.Message;
                LANDETROLog.LogError("backgroundWorker>>" + e.Error.Message);
            }
        }

        private void DImportExportWizard_FormClosed(object sender, FormClosedEventArgs e)
        {
            // CancelAsync only asks the workers to stop; it does not wait for them.
            backgroundWorker.CancelAsync();
            backgroundWorkerBuildTree.CancelAsync();
            // The unpacked configurations hold the exported credentials.
            if (!backgroundWorker.IsBusy && Directory.Exists(ImportFolder()))
                Directory.Delete(ImportFolder(), true);
        }

        private void headerWelcome_Paint(object sender, PaintEventArgs e)
        {
        }

        private void treeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
        }

        /// <summary>
        /// Selection goes through CheckParticularNode for each top-level node, while Clear All
        /// unchecks only the top-level nodes directly.
        /// </summary>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            foreach (TreeNode node in treeView.Nodes)
                CheckParticularNode(node);
        }

        private void btnClearAll_Click(object sender, EventArgs e)
        {
            foreach (TreeNode node in treeView.Nodes)
                node.Checked = false;
        }

        /// <summary>
        /// Swaps a placeholder tree in for the real one while nodes are being built, and blocks
        /// every control that could read a half-built tree.
        /// </summary>
        private void DisableForBuildingTree(bool bBuilding)
        {
            treeViewBuildingTree.Visible = bBuilding;
            treeView.Visible = !bBuilding;
            btnSelectAll.Enabled = !bBuilding;
            btnClearAll.Enabled = !bBuilding;
            wizard.btnNext.Enabled = !bBuilding;
        }

        /// <summary>
        /// Lists the configuration sets of the source (an exported file, unpacked first; another
        /// installation's engine state; or this one's for an export) as tree nodes.
        /// </summary>
        private void backgroundWorkerBuildTree_DoWork(object sender, DoWorkEventArgs e)
        {
            int task = (int)e.Argument;
            // m_strDefaultPath, when set, replaces the path typed on the location page.
            string location = m_strDefaultPath != "" ? m_strDefaultPath : strLocation;
            if (task == 0)
            {
                // The folder is emptied first because ZipFile.ExtractToDirectory throws when a
                // file it extracts already exists.
                string folder = ImportFolder();
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
                ZipFile.ExtractToDirectory(location, folder);
            }
            List<TreeNode> nodes = new List<TreeNode>();
            foreach (ConfigSet set in configSets)
            {
                // The patch repository is imported only from another installation (DoImportFromFile).
                if (set.Name == "PatchRepository" && task != 1)
                    continue;
                // Task 0 reads each set from its own file in the unpacked folder; task 1 reads the
                // other installation's state; task 2 reads this installation's state.
                EngineStore store = task == 0 ? EngineStore.At(Path.Combine(ImportFolder(), set.File))
                    : EngineStore.At(task == 1 ? OtherInstanceState(location) : EngineStore.StatePath);
                // Nodes are built on the worker thread and added to the visible tree only in the
                // completion handler on the UI thread.
                TreeNode node = new TreeNode(Properties.Resources.ResourceManager.GetString("Node" + set.Name), set.Image, set.Image);
                node.Name = set.Name;
                if (set.Items)
                {
                    foreach (string item in store.Names(set.Keys[0]))
                    {
                        // The child's Name is the item name, which CopySet uses as the key suffix
                        // and for the duplicate check.
                        TreeNode child = node.Nodes.Add(item, item, set.Image, set.Image);
                        if (set.Name == "ScheduledScans")
                        {
                            // Scheduled scans show their Target value as text, while the item name
                            // is kept in Name and in Tag.
                            child.Text = store.Get(EngineStore.Key("Schedule", item, "Target"));
                            setTreeNodeTag(child, item);
                        }
                    }
                    // An item set with no items is left out of the tree entirely.
                    if (node.Nodes.Count > 0)
                        nodes.Add(node);
                }
                else if (Array.Exists(set.Keys, key => store.Get(key) != null || store.Names(key).Count > 0))
                    nodes.Add(node);
            }
            e.Result = nodes.ToArray();
        }

        private void backgroundWorkerBuildTree_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The old tree is cleared even on error, so a failed build leaves the page empty.
            treeView.Nodes.Clear();
            DisableForBuildingTree(false);
            if (e.Error != null)
            {
                LANDETROLog.LogError("backgroundWorkerBuildTree>>" + e.Error.Message);
                return;
            }
            treeView.Nodes.AddRange((TreeNode[])e.Result);
            // Each set starts checked through CheckParticularNode once the tree is filled.
            foreach (TreeNode node in treeView.Nodes)
                CheckParticularNode(node);
            treeView.ExpandAll();
        }

        private void OnSetTreeNodeTag(TreeNode node, object tag)
        {
            node.Tag = tag;
        }

        /// <summary>What happens to an item that the live configuration already holds.</summary>
        private ActionType OnConfirmationCallback(string strName)
        {
            return action;
        }

        private bool TreeNodeChecked()
        {
            foreach (TreeNode node in treeView.Nodes)
                if (TreeNodeChecked(node))
                    return true;
            return false;
        }

        /// <summary>
        /// A node counts as checked when it or any descendant is checked, so a set with one checked
        /// item is processed even if its own box is clear.
        /// </summary>
        private bool TreeNodeChecked(TreeNode node)
        {
            if (node.Checked)
                return true;
            foreach (TreeNode child in node.Nodes)
                if (TreeNodeChecked(child))
                    return true;
            return false;
        }

        /// <summary>Finds the nodes of the configuration sets in the tree.</summary>
        private bool GetMainNodes()
        {
            // A set absent from the tree leaves null at its index; the method reports true in
            // every case.
            TreeNode[] nodes = new TreeNode[configSets.Length];
            for (int i = 0; i < configSets.Length; i++)
            {
                TreeNode[] found = treeView.Nodes.Find(configSets[i].Name, false);
                nodes[i] = found.Length > 0 ? found[0] : null;
            }
            parentNodeScanningProfiles = nodes[0];
            parentNodeVulnerabilitiesProfiles = nodes[1];
            parentNodePortsProfiles = nodes[2];
            parentNodeFilteringReports = nodes[3];
            parentNodeComputerProfiles = nodes[4];
            parentNodeScheduledScans = nodes[5];
            nodeApplicationAutoUninstallSetings = nodes[6];
            nodePatchAutoUninstallSetings = nodes[7];
            nodeDatabaseBackend = nodes[8];
            nodeAlertingOptions = nodes[9];
            nodeScheduleScanOptions = nodes[10];
            nodePatchAutoDownloadSettings = nodes[11];
            nodePatchRepository = nodes[12];
            nodeInternalSettings = nodes[13];
            return true;
        }

        private TreeNode SetNode(ConfigSet set)
        {
            // Searches only the top level, where set nodes live, by the Name given when the tree
            // was built.
            TreeNode[] found = treeView.Nodes.Find(set.Name, false);
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// Copies a configuration set's checked parts from one engine store to another and returns the
        /// items copied. An item that the target already holds goes through the confirmation callback.
        /// </summary>
        private List<string> CopySet(ConfigSet set, EngineStore from, EngineStore to)
        {
            List<string> copied = new List<string>();
            TreeNode node = SetNode(set);
            // An absent or wholly unchecked set copies nothing and returns an empty list.
            if (node == null || !TreeNodeChecked(node))
                return copied;
            // Sets without items are copied key by key as whole sections and add no names to the
            // result, so callers that act on the result see only item sets.
            if (!set.Items)
            {
                foreach (string key in set.Keys)
                    from.CopyTo(to, key);
                return copied;
            }
            foreach (TreeNode child in node.Nodes)
            {
                if (!child.Checked)
                    continue;
                // The confirmation runs only when writing into the live store, never for scheduled
                // scans, and only for a name that already exists under the set's first key.
                if (to == EngineStore.Main && set.Name != "ScheduledScans" && to.Names(set.Keys[0]).Contains(child.Name)
                    && confirmationCallback(child.Name) == ActionType.KeepExisting)
                    continue;
                // Every key of the set is copied for the item; a scanning profile named P copies
                // Key("Profile","P"), Key("Option","P") and Key("Operation","P").
                foreach (string key in set.Keys)
                    from.CopyTo(to, EngineStore.Key(key, child.Name));
                copied.Add(child.Name);
            }
            return copied;
        }

        private bool ImportSet(int nSet, string strFile)
        {
            // Each Import helper reads its set from the given file into the live store; the result
            // is true whatever CopySet copied.
            CopySet(configSets[nSet], EngineStore.At(strFile), EngineStore.Main);
            return true;
        }

        private string ConvertScanningProfileName(string strProfileName)
        {
            // Returns the name unchanged.
            return strProfileName;
        }

        private bool ImportScanningProfiles(string strFile, int task, bool bSilent) { return ImportSet(0, strFile); }
        private bool ImportVulnerabilities(string strFile, int task, bool bSilent) { return ImportSet(1, strFile); }
        private bool ImportPorts(string strFile, int task, bool bSilent) { return ImportSet(2, strFile); }
        private bool ImportFilteringReports(string strFile, int task, bool bSilent) { return ImportSet(3, strFile); }

        /// <summary>The computer profiles copied take their stored passwords along from the credential file.</summary>
        private bool ImportComputerProfiles(string strFile, string strDtaFile, int task, bool bSilent)
        {
            // The exported credential file is opened as the source; the target store uses its
            // default storage.
            PasswordStorageConfig exported = new PasswordStorageConfigClass();
            exported.UseAlternateStorage(strDtaFile, c_strCredentialsKey);
            PasswordStorageConfig passwords = new PasswordStorageConfigClass();
            // The password id is read from the live store after the copy, so it is the id the
            // copied profile carries.
            foreach (string strName in CopySet(configSets[4], EngineStore.At(strFile), EngineStore.Main))
                CopyPassword(exported, passwords, ProfilePasswordId(EngineStore.Main, strName));
            return true;
        }

        private bool ImportDBbackend(string strFile, string strDtaFile, int task, bool bSilent) { return ImportSet(8, strFile); }
        private bool ImportAlertingOptions(string strFile, string strDtaFile, int task) { return ImportSet(9, strFile); }
        private bool ImportScheduleScanOptions(string strFile) { return ImportSet(10, strFile); }
        private bool ImportPatchAutoDownloadSettings(string strFile, int task, bool bSilent) { return ImportSet(11, strFile); }
        /// <summary>
        /// The repository is read from its own file in the given folder.
        /// </summary>
        private bool ImportPatchRepository(string strFolder) { return ImportSet(12, Path.Combine(strFolder, configSets[12].File)); }

        private bool CopyInternalSettingsFiles(string strFrom, string strTo, int nCount)
        {
            // Only strFrom is read: its internal settings file is imported into the live store.
            return ImportSet(13, Path.Combine(strFrom, configSets[13].File));
        }

        /// <summary>
        /// Writes each checked configuration set of a store to its file in the folder; computer profiles
        /// and scheduled scans take their stored credentials along into the credential file the import reads.
        /// </summary>
        private void WriteConfigurations(string strStateFile, string strFolder, int task)
        {
            // Starting from an empty folder keeps files from an earlier run out of the zip or the
            // import.
            if (Directory.Exists(strFolder))
                Directory.Delete(strFolder, true);
            Directory.CreateDirectory(strFolder);
            PasswordStorageConfig passwords = new PasswordStorageConfigClass();
            passwords.UseAlternateStorage(strStateFile, c_strCredentialsKey);
            PasswordStorageConfig exported = new PasswordStorageConfigClass();
            exported.UseAlternateStorage(Path.Combine(strFolder, "lnss.dta"), c_strCredentialsKey);
            foreach (ConfigSet set in configSets)
            {
                // When staging another installation, patch auto-download settings are written to a
                // separate .mdb file instead of PatchAutoDownloadSettings.xml.
                string file = set.Name == "PatchAutodownloadSettings" && task == 1 ? "toolcfg_patchautodownload.mdb" : set.File;
                foreach (string strName in CopySet(set, EngineStore.At(strStateFile), EngineStore.At(Path.Combine(strFolder, file))))
                    if (set.Name == "ComputerProfiles")
                        CopyPassword(passwords, exported, ProfilePasswordId(EngineStore.At(strStateFile), strName));
            }
            // Credential copying for schedules needs the schedules node; without it the method
            // ends here.
            TreeNode schedules = SetNode(configSets[5]);
            if (schedules == null)
                return;
            ScheduleScanConfig confDB = new ScheduleScanConfigClass();
            confDB.UseAlternateStorage(strStateFile);
            foreach (TreeNode child in schedules.Nodes)
            {
                if (!child.Checked)
                    continue;
                // The tag holds the schedule's item name, which is read here as a numeric schedule
                // id.
                uint id = Convert.ToUInt32(child.Tag.ToString());
                // Four credential ids per checked schedule: the two data ids and the guid3 and
                // guid4 deployment options.
                string[] ids = new string[4];
                confDB.GetData1Id(id, out ids[0]);
                confDB.GetData2Id(id, out ids[1]);
                confDB.GetDeploymentOption(id, "guid3", out ids[2]);
                confDB.GetDeploymentOption(id, "guid4", out ids[3]);
                foreach (string strId in ids)
                    CopyPassword(passwords, exported, strId);
            }
        }

        /// <summary>The id under which the password store keeps a computer profile's logon password.</summary>
        private static string ProfilePasswordId(EngineStore store, string strProfile)
        {
            return store.Get(EngineStore.Key("ComputerProfile", strProfile, "Logon", "Password"));
        }

        /// <summary>Copies the secret stored under the id from one password store to another.</summary>
        private static void CopyPassword(PasswordStorageConfig from, PasswordStorageConfig to, string strId)
        {
            string strSecret;
            from.Connect(c_strCredentialsKey);
            from.Get(strId, out strSecret);
            // An empty secret is not written, so the target store is opened and saved only for ids
            // that have one.
            if (strSecret != "")
            {
                to.Connect(c_strCredentialsKey);
                to.Modify(strId, strSecret);
                // Each secret is saved at once, so ids copied before a later failure stay in the
                // target.
                to.SaveUpdates(c_strCredentialsKey);
            }
        }

        /// <summary>Export: the checked configuration sets are written to a folder that is packed into the chosen file.</summary>
        private bool DoExport(string strFile)
        {
            LANDETROLog.LogInfo("DoExport>>");
            string folder = ImportFolder();
            // Progress goes from 10 to 100 with no steps between, since the export reports nothing
            // while it writes.
            SetImportProgress(false, 10, Properties.Resources.Exporting);
            GetMainNodes();
            WriteConfigurations(EngineStore.StatePath, folder, 2);
            // The old file is removed because ZipFile.CreateFromDirectory throws when the
            // destination exists.
            if (File.Exists(strFile))
                File.Delete(strFile);
            ZipFile.CreateFromDirectory(folder, strFile);
            // The staged folder, which holds the credential file, is removed once it is zipped.
            Directory.Delete(folder, true);
            SetImportProgress(false, 100, Properties.Resources.ConfigurationsExported);
            LANDETROLog.LogInfo("DoExport<<");
            return true;
        }

        /// <summary>Another installation's configuration sets are written to the import folder and imported from there.</summary>
        private bool DoImportOtherInstance(string strFolder, int task, bool bSilent)
        {
            bool bRet = false;
            try
            {
                if (GetMainNodes())
                {
                    // The other installation's sets are staged with the same writer as an export,
                    // so the import path afterwards is the one used for an exported file.
                    WriteConfigurations(OtherInstanceState(strFolder), ImportFolder(), task);
                    bRet = DoImportFromFile(ImportFolder(), task, bSilent);
                    SetImportProgress(bSilent, 100, Properties.Resources.ConfigurationsImported);
                }
            }
            catch (Exception ex)
            {
                // Any failure is only logged, leaving the result false.
                LANDETROLog.LogError("DoImportOtherInstance>>" + ex.Message);
            }
            // The engine service is started whether or not the import succeeded.
            StartService();
            return bRet;
        }

        /// <summary>Starts the engine service again after an import, if it is installed and stopped.</summary>
        private void StartService()
        {
            // With no service name configured nothing is started.
            if (strEngineServiceName == "")
            {
                LANDETROLog.LogInfo("StartService: no engine service name");
                return;
            }
            try
            {
                serviceEngine = new ServiceController(strEngineServiceName);
                if (serviceEngine.Status == ServiceControllerStatus.Stopped)
                {
                    serviceEngine.Start();
                    // Waits up to 30 seconds for the service to run; a timeout throws and is
                    // logged by the catch below.
                    serviceEngine.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("StartService>>" + ex.Message);
            }
        }
    }
}
