/*
 * Implements a page that lists scan profiles by category and lets the user create, rename, delete
 * and activate them, while a native options editor for the selected profile runs inside the
 * content panel. The fixed category tree drives everything: selecting a category reads the profile
 * store through CRMIMODULELib.ProfileConfig, filtered by the node index plus one, and refills the
 * profile tree. Selecting a profile loads the editor through dproxy.dll and sends it the profile
 * name. After each store change the code re-selects the category node to rebuild the list, then
 * sends an integer signal over a named pipe. Each store access is bracketed by
 * ConnectToSnapshot("") and DisconnectSnapshot.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Windows.Forms;
using GfiAppFramework;
using GfiAppFramework.UI;
using GfiAppFramework.UI_Controls;

namespace scanprofproxy
{
	[Page]
	public class ScanProfilesProxy : PageControl
	{
		/// <summary>
		/// Message ids are offsets from WM_USER. WM_OPENPROFILE is sent to the hosted editor
		/// window, and WM_ACTIVECHANGED is handled in WndProc.
		/// </summary>
		public const int WM_USER = 0x0400;
		public const int WM_SETSTATUSBARTEXT = WM_USER + 13;
		public const int WM_MODULECOMM = WM_USER + 14;
		public const int WM_UPDATETOOLBAR = WM_USER + 15;
		public const int WM_OPENPROFILE = WM_USER + 16;
		public const int WM_ACTIVECHANGED = WM_USER + 17;

		private const int WM_SIZE = 0x0005;
		/// <summary>
		/// Has the same value as WM_OPENPROFILE (WM_USER + 16). When this control receives it,
		/// LParam points to a profile name that is passed to SelectProfile.
		/// </summary>
		private const int WM_ChangeProfile = WM_USER + 16;

		/// <summary>
		/// Signal values written into the pipe buffer by NotifyThroughNamedPipe: 6 after the active
		/// profile changes, 7 after a profile is added, renamed or deleted.
		/// </summary>
		private const int DATA_TYPE_ACTIVEPROFILECHANGED = 6;
		private const int DATA_TYPE_PROFILESUPDATE = 7;

		/// <summary>
		/// Maps each category id (the node Tag) to its node in the category tree.
		/// BuildPagePartsTree clears it together with the tree, because Dictionary.Add throws on a
		/// key that is already present.
		/// </summary>
		private Dictionary<string, TreeNode> nodes;

		/// <summary>
		/// Handle of the hosted editor window returned by LoadTool. It is zero until a profile is
		/// first selected, and RepositionPlugin does nothing while it is zero.
		/// </summary>
		private IntPtr m_hForm;

		/// <summary>
		/// Category tree. A node's Index plus one is the category id the profile store expects, so
		/// node 0 is category 1, node 1 is category 2 and node 2 is category 3.
		/// </summary>
		private bralavio.TreeNavigationPanelEx treeNavigationPanelEx1;

		[DllImport("dproxy.dll", CharSet = CharSet.Unicode)]
		private static extern void SelectNext();

		/// <summary>
		/// The returned handle is stored in m_hForm; that window then receives WM_OPENPROFILE and
		/// is sized with SetWindowPos.
		/// </summary>
		[DllImport("dproxy.dll", CharSet = CharSet.Unicode)]
		private static extern IntPtr LoadTool(IntPtr hParent, IntPtr hMessageTarget, string p_strLibrary, string p_strPluginID);

		[DllImport("dproxy.dll", CharSet = CharSet.Unicode)]
		private static extern IntPtr SetToolParent(IntPtr hParent, IntPtr hMessageTarget, string p_strLibrary);

		[DllImport("dproxy.dll", CharSet = CharSet.Unicode)]
		private static extern void ModuleCommToPlugin(string p_strXML);

		[DllImport("user32.dll")]
		private static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

		private static readonly IntPtr HWND_TOP = new IntPtr(0);

		/// <summary>
		/// Images 0 to 2 are the category icons and 3 to 5 the profile icons, in the same category
		/// order. A profile node therefore uses category index + 3, so category index 1 gives icon
		/// 4.
		/// </summary>
		private System.Windows.Forms.ImageList imageList1;

		[DllImport("user32")]
		public static extern int InvalidateRgn(IntPtr hwnd, IntPtr hRgn, bool bErase);
		[DllImport("user32.dll")]
		public static extern bool UpdateWindow(IntPtr wnd);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int SendMessage(IntPtr hWnd, int wMsg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Refreshed from the store each time a category is selected. It is compared by exact
		/// string equality to add the "(Active)" label and to lock the action links.
		/// </summary>
		private string m_strActiveProfileName = "";
		/// <summary>
		/// Win32 call that connects to a named pipe, writes one request, reads one reply and closes
		/// the pipe. nTimeOut is in milliseconds.
		/// </summary>
		[DllImport("kernel32.dll", SetLastError=true)]
		public static extern bool CallNamedPipe(
			string lpNamedPipeName,
			IntPtr /*LPVOID*/ lpInBuffer,
			int nInBufferSize,
			IntPtr /*LPVOID*/ lpOutBuffer,
			int nOutBufferSize,
			ref uint lpBytesRead,
			uint nTimeOut
			);

        /// <summary>
        /// The Enabled state of the context menu items mirrors these action links; both are set in
        /// treeNavProfiles_AfterSelect.
        /// </summary>
        private ActionsNavigationPanel actNavCommonTasks;
        private ActionLinkLabel actLinkNewScanningProfile;
        private bralavio.TreeNavigationPanelEx treeNavProfiles;
        private ActionsNavigationPanelEx actnavHelp;
        private ActionLinkLabel hlpScanningProfiles;
        private ActionLinkLabel hlpScripting;
        private ContextMenuStrip contextMenuStripCategories;
        private ToolStripMenuItem newScanningProfileToolStripMenuItem;
        private ContextMenuStrip contextMenuStripProfiles;
        private ToolStripMenuItem setActiveToolStripMenuItem;
        private ToolStripMenuItem renameToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ActionLinkLabel actLinkSetActive;
        private ActionLinkLabel actLinkRename;
        private ActionLinkLabel actLinkDelete;
        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The designer sets Images to null on both trees, so the shared image list must be
		/// assigned after InitializeComponent.
		/// </summary>
		public ScanProfilesProxy()
		{
			InitializeComponent();

			treeNavigationPanelEx1.Images = imageList1;
			treeNavProfiles.Images = imageList1;

			nodes = new Dictionary<string, TreeNode>();
		}

		protected override void WndProc(ref Message m) 
		{
			switch(m.Msg) 
			{
				// PtrToStringAuto reads the sender's null-terminated string from LParam. The
				// pointer must stay valid until this handler returns.
				case WM_ChangeProfile:
					string str = Marshal.PtrToStringAuto(m.LParam);
					SelectProfile(str);
					break;
				// Blocks the UI thread for 2000 ms before re-reading the store. Rebuilding selects
				// the first category, so the profile tree then holds that category's list.
				// SelectProfile then moves to the category of whatever profile ended up selected.
				case ScanProfilesProxy.WM_ACTIVECHANGED: // active profile changed by the scanner
					System.Threading.Thread.Sleep(2000);
					BuildPagePartsTree();
					if(null != treeNavProfiles.SelectedNode)
						SelectProfile((string)treeNavProfiles.SelectedNode.Tag);
					break;
			}

			// Runs for every message, including the two handled above.
			base.WndProc(ref m);
		}

		/// <summary>
		/// Space left in the navigation column after the category tree, the task panel and a 50 px
		/// margin, capped at 600. With the designer sizes, 594 - 83 - 115 - 50 = 346. On a short
		/// column the result can be smaller than the 200 returned by GetTreeMinSize.
		/// </summary>
		private int GetTreeMaxSize()
		{
			return Math.Min(navigationControl.Height - treeNavigationPanelEx1.Height - actNavCommonTasks.Height - 50, 600);
		}

		private int GetTreeMinSize()
		{
			return 200;
		}

		public override void OnSelect()
		{
			BuildPagePartsTree();
		}

		/// <summary>
		/// The order of the AddNode calls fixes each node's Index, and with it the category id and
		/// icon. Selecting node 0 raises AfterSelect, which fills the profile tree.
		/// </summary>
		private void BuildPagePartsTree()
		{
			treeNavigationPanelEx1.Nodes.Clear();
			nodes.Clear();
			
			AddNode(null, "Complete/Combination Scans", 0, "Complete/Combination Scans");
			AddNode(null, "Vulnerability Assessment", 1, "Vulnerability Assessment");
			AddNode(null, "Network & Software Audit", 2, "Network & Software Audit");

			treeNavigationPanelEx1.SelectedNode = treeNavigationPanelEx1.Nodes[0];
		}

		/// <summary>
		/// Stretches the editor window to the panel's full client size at its origin.
		/// </summary>
		private void RepositionPlugin()
		{
			if(0 != m_hForm.ToInt32())
			{
				SetWindowPos(m_hForm, HWND_TOP, 0, 0, panelPageContent.Width, panelPageContent.Height, 0x0164); 
			}
		}

		/// <summary>
		/// Adds only to the category tree and registers the node in nodes. A repeated id throws, so
		/// callers must clear nodes first.
		/// </summary>
		private TreeNode AddNode(TreeNode parent, string text, int imageIdx, string id)
		{
			TreeNode node;
			if(parent == null)
				node = treeNavigationPanelEx1.Nodes.Add(text);
			else
				node = parent.Nodes.Add(text);
			node.ImageIndex = imageIdx;
			node.SelectedImageIndex = node.ImageIndex;
			node.Tag = id;

			nodes.Add(id, node);

			return node;
		}

		/// <summary>
		/// Tag keeps the bare profile name without the "(Active)" suffix, so every lookup by Tag
		/// compares against store names.
		/// </summary>
		private TreeNode AddProfileNode(TreeNode parent, string text, int imageIdx, string id)
		{
			TreeNode node;
			if(parent == null)
				node = treeNavProfiles.Nodes.Add(text);
			else
				node = parent.Nodes.Add(text);
			node.ImageIndex = imageIdx;
			node.SelectedImageIndex = node.ImageIndex;
			node.Tag = id;

			return node;
		}

		private void ScanProfilesProxy_Load(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Walks every profile, unfiltered, until GetFirst or GetNext yields null, and matches
		/// ignoring case. For the match, GetProfileCategoryID gives a 1-based category. For
		/// example, n = 2 selects category node 1, whose AfterSelect rebuilds the profile list
		/// before the loop looks for the name in it. If n is out of range or no name matches,
		/// nothing is selected, but the snapshot is still closed.
		/// </summary>
		private void SelectProfile(string strProfileToSelect)
		{
			string strName = "";

			CRMIMODULELib.ProfileConfig profileConfig = new CRMIMODULELib.ProfileConfig();

			profileConfig.ConnectToSnapshot("");

			profileConfig.GetFirst(ref strName);

			while(null != strName)
			{
				if(string.Compare(strName, strProfileToSelect, true) == 0)
				{
					int n = 1;
					profileConfig.GetProfileCategoryID(out n);
					
					if(n-1>=0 && n-1<treeNavigationPanelEx1.Nodes.Count)
					{
						treeNavigationPanelEx1.SelectedNode = treeNavigationPanelEx1.Nodes[n-1];

						foreach(TreeNode node in treeNavProfiles.Nodes)
						{
							if(string.Compare((string)node.Tag, strName, true) == 0)
							{
								treeNavProfiles.SelectedNode = node;
								break;
							}
						}
					}

					break;
				}

				profileConfig.GetNext(ref strName);
			}

			profileConfig.DisconnectSnapshot();
		}

		/// <summary>
		/// Handles only "LoadProfile", whose first argument is cast to string. Every path returns
		/// null.
		/// </summary>
		public override object OnRequest(string senderId, string method, params object[] list)
		{
			if(method == "LoadProfile")
			{
				if(list.Length > 0)
					SelectProfile((string)list[0]);

				return null;
			}

			return null;
		}

		private void panelPageContent_Resize(object sender, EventArgs e)
		{
			RepositionPlugin();
		}

		/// <summary>
		/// Runs when a category is selected, including the programmatic re-selection after each
		/// change. It rereads the active profile name before listing, so the "(Active)" label
		/// matches the store. Selecting the first profile triggers treeNavProfiles_AfterSelect,
		/// which loads the editor. An empty category leaves the previous editor in place.
		/// </summary>
		private void treeNavigationPanelEx1_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if(null != e.Node)
			{
				treeNavProfiles.Nodes.Clear();

				string strName = "";

				CRMIMODULELib.ProfileConfig profileConfig = new CRMIMODULELib.ProfileConfig();

				profileConfig.ConnectToSnapshot("");
				profileConfig.GetActiveProfile(ref m_strActiveProfileName);

				// The filter uses the 1-based category id, so node index 0 lists category 1.
				profileConfig.FilterByCategory(e.Node.Index+1);

				profileConfig.GetFirst(ref strName);
				while(null != strName)
				{
					if(m_strActiveProfileName == strName)
					{
						AddProfileNode(null, strName + " (Active)", e.Node.Index+3, strName);
					}
					else
					{
						AddProfileNode(null, strName, e.Node.Index+3, strName);
					}

					profileConfig.GetNext(ref strName);
				}

				profileConfig.DisconnectSnapshot();

				if(treeNavProfiles.Nodes.Count > 0)
				{
					treeNavProfiles.SelectedNode = treeNavProfiles.Nodes[0];
				}

				// Fits the profile tree between the 200 px minimum and the space computed by
				// GetTreeMaxSize.
				treeNavProfiles.AutoResize(GetTreeMinSize(), GetTreeMaxSize());
			}
		}

		private void panelPageContent_Paint(object sender, PaintEventArgs e)
		{

		}

		/// <summary>
		/// Writes "0" to the listed options of the named profile. An empty name does nothing.
		/// AddNewScanProfile calls it for new profiles in category 3 that are not made from a
		/// template.
		/// </summary>
		private void ClearVulnerabilityAssessmentOptions(string strProfileName)
		{
			if(strProfileName.Length > 0)
			{
				CRMIMODULELib.OptionConfig optionConfig = new CRMIMODULELib.OptionConfig();

				optionConfig.ConnectToSnapshot("");
				optionConfig.SetProfile(strProfileName, 0);
				optionConfig.SetString("AlertsScanningEnabled", "0");
				optionConfig.SetString("EnableNewAlerts", "0");
				optionConfig.SetString("ShowErrorVulnerabilities", "0");
				optionConfig.SetString("SendCGIRequest", "0");
				optionConfig.SetString("AlertWeakPasswords", "0");
				optionConfig.SetString("AlertFTPAnonymousAllowed", "0");
				optionConfig.SetString("AlertAdminExists", "0");
				optionConfig.SetString("AlertUserNeverLoggedOn", "0");

				optionConfig.SetString("PMCheckSecurityPacks", "0");

				optionConfig.DisconnectSnapshot();
			}
		}

		/// <summary>
		/// Opens two snapshots one after the other: first options, then operations. All listed
		/// entries are set to "0" for the named profile. An empty name does nothing.
		/// AddNewScanProfile calls it for new profiles in category 2 that are not made from a
		/// template.
		/// </summary>
		private void ClearNSAOptions(string strProfileName)
		{
			if(strProfileName.Length > 0)
			{
				CRMIMODULELib.OptionConfig optionConfig = new CRMIMODULELib.OptionConfig();

				optionConfig.ConnectToSnapshot("");
				optionConfig.SetProfile(strProfileName, 0);

				optionConfig.SetString("TCPPortScanning", "0");
				optionConfig.SetString("UDPPortScanning", "0");

				optionConfig.SetString("ProductOutOfDateVulnerability", "0");
				optionConfig.SetString("AntivirusRTPDisabledVulnerability", "0");
				optionConfig.SetString("AntispywareRTPDisabledVulnerability", "0");
				optionConfig.SetString("NoAntivirusInstalledVulnerability", "0");
				optionConfig.SetString("NoAntispywareInstalledVulnerability", "0");

				optionConfig.DisconnectSnapshot();

				CRMIMODULELib.OperationConfig operationConfig = new CRMIMODULELib.OperationConfig();

				operationConfig.ConnectToSnapshot("");
				operationConfig.SetProfile(strProfileName, 0);

				operationConfig.SetEnabled("GetDCName", "0");
				operationConfig.SetEnabled("GetAnyDCName", "0");
				operationConfig.SetEnabled("EnumerateTrustedDomains", "0");
				operationConfig.SetEnabled("ShareEnum", "0");
				operationConfig.SetEnabled("EnumAdminShares", "0");
				operationConfig.SetEnabled("EnumHiddenShares", "0");
				operationConfig.SetEnabled("UserEnum", "0");
				operationConfig.SetEnabled("LocalGroupEnum", "0");
				operationConfig.SetEnabled("LoggedOnUsersEnum", "0");
				operationConfig.SetEnabled("LocallyLoggedOnUsersEnum", "0");
				operationConfig.SetEnabled("RemoteLoggedOnUsersEnum", "0");
				operationConfig.SetEnabled("ServerDiskEnum", "0");
				operationConfig.SetEnabled("RemoteTOD", "0");
				operationConfig.SetEnabled("ServicesEnum", "0");
				operationConfig.SetEnabled("SessionEnum", "0");
				operationConfig.SetEnabled("ReadPolicy", "0");
				operationConfig.SetEnabled("RemoteProcesses", "0");
				operationConfig.SetEnabled("AuditSecPolicy", "0");
				operationConfig.SetEnabled("NxEnumLocalUsers", "0");
				operationConfig.SetEnabled("NxEnumLocalGroups", "0");
				operationConfig.SetEnabled("NxEnumLoggedUsers", "0");
				operationConfig.SetEnabled("NxEnumLocalLoggedUsers", "0");
				operationConfig.SetEnabled("NxEnumRemoteLoggedUsers", "0");
				operationConfig.SetEnabled("NxTOD", "0");
				operationConfig.SetEnabled("NxEnumServices", "0");
				operationConfig.SetEnabled("NxEnumProcesses", "0");
				operationConfig.SetEnabled("NxEnumDisks", "0");
				operationConfig.SetEnabled("VirtualizationTechnology", "0");
				operationConfig.SetEnabled("NxVirtualizationTechnology", "0");
				operationConfig.SetEnabled("HardwareDevices", "0");
				operationConfig.SetEnabled("NxHardwareDevices", "0");
				operationConfig.SetEnabled("ServerTransportEnum", "0");
				operationConfig.SetEnabled("NxEnumNetDevices", "0");
				operationConfig.SetEnabled("USBCheck", "0");
				operationConfig.SetEnabled("NxEnumUSBDevices", "0");
				operationConfig.SetEnabled("EnumNetPhysical", "0");
				operationConfig.SetEnabled("NxEnumWiredNetDevices", "0");
				operationConfig.SetEnabled("EnumNetWireless", "0");
				operationConfig.SetEnabled("NxEnumWirelessNetDevices", "0");
				operationConfig.SetEnabled("EnumNetSoftEnum", "0");
				operationConfig.SetEnabled("EnumNetVirtual", "0");
				operationConfig.SetEnabled("EnumerateInstalledApps", "0");

				operationConfig.DisconnectSnapshot();
			}
		}

		/// <summary>
		/// Fills the template combo with the profiles of the selected category. Selecting the first
		/// entry avoids an empty template choice. The dialog's name is trimmed before use.
		/// </summary>
		private void AddNewScanProfile()
		{
			DlgAddNewProfile dlg = new DlgAddNewProfile();
			CRMIMODULELib.ProfileConfig profileConfig = new CRMIMODULELib.ProfileConfig();

			profileConfig.ConnectToSnapshot("");
			profileConfig.FilterByCategory(treeNavigationPanelEx1.SelectedNode.Index+1);
			string strName = "";
			profileConfig.GetFirst(ref strName);
			while(null != strName)
			{
				dlg.cbTemplateProfile.Items.Add(strName);
				profileConfig.GetNext(ref strName);
			}
			profileConfig.DisconnectSnapshot();
			
			if(dlg.cbTemplateProfile.Items.Count > 0)
			{
				dlg.cbTemplateProfile.SelectedIndex = 0;
			}

			if(dlg.ShowDialog() == DialogResult.OK)
			{
				CRMIMODULELib.ProfileConfig profileConfig2 = new CRMIMODULELib.ProfileConfig();

				profileConfig2.ConnectToSnapshot("");

				if(dlg.ckFromTemplate.Checked)
				{
					// The template is read from the combo text untrimmed, while the new name is
					// trimmed.
					profileConfig2.AddProfileCopy(dlg.edProfileName.Text.Trim(), dlg.cbTemplateProfile.Text);
				}
				else
				{
					profileConfig2.Add(dlg.edProfileName.Text.Trim());
				}
				// These setters take no profile name; they are called on the same connection
				// directly after the add.
				profileConfig2.SetProfileDescription(dlg.edProfileDescription.Text.Trim());
				profileConfig2.SetProfileCategoryID(treeNavigationPanelEx1.SelectedNode.Index+1);

				// Only profiles created from scratch get category-specific options cleared. Copies
				// keep their template's settings.
				if(!dlg.ckFromTemplate.Checked)
				{
					switch(treeNavigationPanelEx1.SelectedNode.Index+1) // profile category
					{
						case 2: // vulnerability assessment
							ClearNSAOptions(dlg.edProfileName.Text.Trim());
							break;

						case 3: // network & sw audit
							ClearVulnerabilityAssessmentOptions(dlg.edProfileName.Text.Trim());
							break;
					}
				}

				profileConfig2.DisconnectSnapshot();

				// Clearing and restoring the selection makes AfterSelect run again, which rebuilds
				// the profile list from the store so the new profile appears.
				TreeNode node = treeNavigationPanelEx1.SelectedNode;
				treeNavigationPanelEx1.SelectedNode = null;
				treeNavigationPanelEx1.SelectedNode = node;

				// Looks up the new profile by its trimmed name, ignoring case. Selecting it opens
				// it in the editor.
				foreach(TreeNode node2 in treeNavProfiles.Nodes)
				{
					if(string.Compare((string)node2.Tag, dlg.edProfileName.Text.Trim(), true) == 0)
					{
						treeNavProfiles.SelectedNode = node2;
						break;
					}
				}

				treeNavProfiles.AutoResize(GetTreeMinSize(), GetTreeMaxSize());

				NotifyScannerOnProfilesUpdate();
			}
		}

		private void actLinkNewScanningProfile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			AddNewScanProfile();
		}

		private void actLinkDelete_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			DeleteProfile();
		}

		/// <summary>
		/// Removes the profile named by the selected node's Tag after a Yes answer. It then
		/// rebuilds the list and selects the first remaining profile. The delete link is disabled
		/// for the active profile and for a sole profile.
		/// </summary>
		private void DeleteProfile()
		{
			if(null != treeNavProfiles.SelectedNode)
			{
				{
					if(MessageBox.Show(this, "Are you sure you want to delete this scanning profile?", "LANguard", MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						// Delete profile
						CRMIMODULELib.ProfileConfig profileConfig = new CRMIMODULELib.ProfileConfig();

						profileConfig.ConnectToSnapshot("");
						profileConfig.Remove((string)treeNavProfiles.SelectedNode.Tag);
						profileConfig.DisconnectSnapshot();

						TreeNode node = treeNavigationPanelEx1.SelectedNode;
						treeNavigationPanelEx1.SelectedNode = null;
						treeNavigationPanelEx1.SelectedNode = node;

						if(treeNavProfiles.Nodes.Count > 0)
						{
							treeNavProfiles.SelectedNode = treeNavProfiles.Nodes[0];
						}

						treeNavProfiles.AutoResize(GetTreeMinSize(), GetTreeMaxSize());

						NotifyScannerOnProfilesUpdate();
					}
				}
			}
		}

		private void actLinkRename_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			RenameProfile();
		}

		/// <summary>
		/// Steps through the store with a case-sensitive compare until the cursor rests on the
		/// selected profile, so GetProfileDescription reads that profile's description. If no name
		/// matches, no dialog is shown, but the snapshot is still closed.
		/// </summary>
		private void RenameProfile()
		{
			if(null != treeNavProfiles.SelectedNode)
			{
				DlgRenameProfile dlg = new DlgRenameProfile();
				string strName = "", strDescription = "";
				CRMIMODULELib.ProfileConfig profileConfig = new CRMIMODULELib.ProfileConfig();

				profileConfig.ConnectToSnapshot("");

				profileConfig.GetFirst(ref strName);
				while(null != strName && string.Compare(strName, (string)treeNavProfiles.SelectedNode.Tag) != 0)
				{
					profileConfig.GetNext(ref strName);
				}

				if(null != strName)
				{
					dlg.edProfileName.Text = strName;
					profileConfig.GetProfileDescription(out strDescription);
					dlg.edProfileDescription.Text = strDescription;

					dlg.m_strInitialName = strName;
					dlg.m_strInitialDescription = strDescription;

					if(dlg.ShowDialog() == DialogResult.OK)
					{
						// Compares the untrimmed dialog text with the stored name. On a rename the
						// description is also written, and it is written again below if it differs
						// from the original.
						if(string.Compare(strName, dlg.edProfileName.Text, false) != 0)
						{
							profileConfig.Rename(strName, dlg.edProfileName.Text.Trim());
							profileConfig.SetProfileDescription(dlg.edProfileDescription.Text.Trim());
						}
						if(string.Compare(strDescription, dlg.edProfileDescription.Text, false) != 0)
						{
							profileConfig.SetProfileDescription(dlg.edProfileDescription.Text.Trim());
						}


						TreeNode node = treeNavigationPanelEx1.SelectedNode;
						treeNavigationPanelEx1.SelectedNode = null;
						treeNavigationPanelEx1.SelectedNode = node;

						// Re-finds the node by the trimmed new name, because the list was rebuilt
						// from the store.
						foreach(TreeNode tnode in treeNavProfiles.Nodes)
						{
							if(string.Compare((string)tnode.Tag, dlg.edProfileName.Text.Trim(), true) == 0)
							{
								treeNavProfiles.SelectedNode = tnode;
								break;
							}
						}

						NotifyScannerOnProfilesUpdate();
					}
				}

				profileConfig.DisconnectSnapshot();
			}
		}

		/// <summary>
		/// Stores the new active profile, then rebuilds the list so the "(Active)" label and
		/// m_strActiveProfileName follow the change. It then re-selects the same profile and sends
		/// signal 6 over the pipe.
		/// </summary>
		private void SetActiveProfile()
		{
			if(null != treeNavProfiles.SelectedNode)
			{
				string strName = (string)treeNavProfiles.SelectedNode.Tag;

				CRMIMODULELib.ProfileConfig profileConfig = new CRMIMODULELib.ProfileConfig();
				profileConfig.ConnectToSnapshot("");
				profileConfig.SetActiveProfile(strName);
				profileConfig.DisconnectSnapshot();

				TreeNode node = treeNavigationPanelEx1.SelectedNode;
				treeNavigationPanelEx1.SelectedNode = null;
				treeNavigationPanelEx1.SelectedNode = node;

				foreach(TreeNode node2 in treeNavProfiles.Nodes)
				{
					if(string.Compare((string)node2.Tag, strName, true) == 0)
					{
						treeNavProfiles.SelectedNode = node2;
						break;
					}
				}

				// Notify the scanner of the new active profile
				NotifyScannerOnNewActiveProfile();
			}

		}

		private void actLinkSetActive_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			SetActiveProfile();
		}

		private void NotifyScannerOnNewActiveProfile()
		{
			NotifyThroughNamedPipe(DATA_TYPE_ACTIVEPROFILECHANGED);
		}

		private void NotifyScannerOnProfilesUpdate()
		{
			NotifyThroughNamedPipe(DATA_TYPE_PROFILESUPDATE);
		}

		/// <summary>
		/// Sends the signal in a TNamedPipeBuffer and reserves a zeroed buffer of the same size for
		/// the reply. Both buffers are copied into unmanaged memory because CallNamedPipe takes raw
		/// pointers. The pipe name is assembled from branding strings.
		/// </summary>
		private void NotifyThroughNamedPipe(int Signal)
		{
			TNamedPipeBuffer br;
			TNamedPipeBuffer ba;
			IntPtr rawBr, rawBa;
			uint Unused = 0;

			br.nSignal = Signal;
			ba.nSignal = 0;

			rawBr = Marshal.AllocHGlobal(Marshal.SizeOf(br));
			rawBa = Marshal.AllocHGlobal(Marshal.SizeOf(ba));
			Marshal.StructureToPtr(br, rawBr, false);
			Marshal.StructureToPtr(ba, rawBa, false);

			string str;
			str = "\\\\.\\pipe\\" + LsapiDotnet.BrandingLsapi.LoadBrandingString(6) + 
				"_" + LsapiDotnet.BrandingLsapi.LoadBrandingString(8) + 
				"." + LsapiDotnet.BrandingLsapi.LoadBrandingString(9) + "_main";


			// Waits at most 100 ms for the pipe. Both unmanaged buffers are freed afterwards
			// whether or not the call succeeds.
			if(!CallNamedPipe(str, rawBr, Marshal.SizeOf(br), rawBa, Marshal.SizeOf(ba), ref Unused, 100))
			{
				int nLastError = Marshal.GetLastWin32Error();
				str = "";
			}
			else
			{
				str = "";
			}

			Marshal.FreeHGlobal(rawBr);
			Marshal.FreeHGlobal(rawBa);

		}

		/// <summary>
		/// Both size events recompute the profile tree height from the current column height.
		/// </summary>
		private void ScanProfilesProxy_Resize(object sender, EventArgs e)
		{
			treeNavProfiles.AutoResize(GetTreeMinSize(), GetTreeMaxSize());
		}

		private void ScanProfilesProxy_SizeChanged(object sender, EventArgs e)
		{
			treeNavProfiles.AutoResize(GetTreeMinSize(), GetTreeMaxSize());
		}

		/// <summary>
		/// Marks every key as an input key, so the panel's child controls receive keys that would
		/// otherwise be taken for dialog navigation.
		/// </summary>
		private void panelPageContent_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			e.IsInputKey = true;
		}

		/// <summary>
		/// Loads the editor again on each selection, with this control as message target. It then
		/// sends the profile name as a CoTaskMem Unicode string. The string is freed right after
		/// SendMessage, which returns only when the editor has handled the message.
		/// </summary>
		private void treeNavProfiles_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if(null != e.Node)
			{
				m_hForm = LoadTool(panelPageContent.Handle, Handle, "optionsui.dll", ID);

				IntPtr pName = Marshal.StringToCoTaskMemUni((string)e.Node.Tag);
				SendMessage(m_hForm, ScanProfilesProxy.WM_OPENPROFILE, (IntPtr)0, pName);
				Marshal.FreeCoTaskMem(pName);
				Caption = ID;
				SetToolParent(panelPageContent.Handle, Handle, "optionsui.dll");

				RepositionPlugin();

				// The active profile cannot be re-activated, renamed or deleted, and a category's
				// only profile cannot be deleted.
				if(m_strActiveProfileName == (string)e.Node.Tag)
				{
					actLinkNewScanningProfile.Enabled = true;
					actLinkSetActive.Enabled = false;
					actLinkRename.Enabled = false;
					actLinkDelete.Enabled = false;
				}
				else
				{
					actLinkNewScanningProfile.Enabled = true;
					actLinkSetActive.Enabled = true;
					actLinkRename.Enabled = true;
					actLinkDelete.Enabled = true;
				}

                if (treeNavProfiles.Nodes.Count == 1)
                    actLinkDelete.Enabled = false;

                // Copies the link states to the context menu so both entry points allow the same
                // actions.
                setActiveToolStripMenuItem.Enabled = actLinkSetActive.Enabled;
                renameToolStripMenuItem.Enabled = actLinkRename.Enabled;
                deleteToolStripMenuItem.Enabled = actLinkDelete.Enabled;
            }
        }

		/// <summary>
		/// Opens the help topic identified by the given topic key.
		/// </summary>
		private void hlpScanningProfiles_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Utils.HelpLauncher.Launch(this, "ScanningProfiles_TopicID");
		}

		private void hlpScripting_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Utils.HelpLauncher.Launch(this, "LANguardScripting_TopicID");
		}

        /// <summary>
        /// Context menu items call the same methods as the action links, so both share the same
        /// checks and refresh steps.
        /// </summary>
        private void newScanningProfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddNewScanProfile();
        }

        private void setActiveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetActiveProfile();
        }

        private void renameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RenameProfile();
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteProfile();
        }

        private void actLinkSetActive_LinkClicked_1(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SetActiveProfile();
        }

        private void actLinkRename_LinkClicked_1(object sender, LinkLabelLinkClickedEventArgs e)
        {
            RenameProfile();
        }

        private void actLinkDelete_LinkClicked_1(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DeleteProfile();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the image list and both context menus, so disposing it releases
            // them.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScanProfilesProxy));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.actNavCommonTasks = new GfiAppFramework.UI.ActionsNavigationPanel();
            this.actLinkNewScanningProfile = new GfiAppFramework.UI.ActionLinkLabel();
            this.actLinkSetActive = new GfiAppFramework.UI.ActionLinkLabel();
            this.actLinkRename = new GfiAppFramework.UI.ActionLinkLabel();
            this.actLinkDelete = new GfiAppFramework.UI.ActionLinkLabel();
            this.treeNavProfiles = new bralavio.TreeNavigationPanelEx();
            this.contextMenuStripProfiles = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.setActiveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.treeNavigationPanelEx1 = new bralavio.TreeNavigationPanelEx();
            this.contextMenuStripCategories = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newScanningProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.actnavHelp = new GfiAppFramework.UI_Controls.ActionsNavigationPanelEx();
            this.hlpScanningProfiles = new GfiAppFramework.UI.ActionLinkLabel();
            this.hlpScripting = new GfiAppFramework.UI.ActionLinkLabel();
            this.navigationControl.SuspendLayout();
            this.contextMenuStripProfiles.SuspendLayout();
            this.contextMenuStripCategories.SuspendLayout();
            this.SuspendLayout();
            // 
            // navigationControl
            // 
            this.navigationControl.Controls.Add(this.actnavHelp);
            this.navigationControl.Controls.Add(this.actNavCommonTasks);
            this.navigationControl.Controls.Add(this.treeNavProfiles);
            this.navigationControl.Controls.Add(this.treeNavigationPanelEx1);
            this.navigationControl.Size = new System.Drawing.Size(275, 594);
            this.navigationControl.Controls.SetChildIndex(this.panelPlaceHolder, 0);
            this.navigationControl.Controls.SetChildIndex(this.treeNavigationPanelEx1, 0);
            this.navigationControl.Controls.SetChildIndex(this.treeNavProfiles, 0);
            this.navigationControl.Controls.SetChildIndex(this.actNavCommonTasks, 0);
            this.navigationControl.Controls.SetChildIndex(this.actnavHelp, 0);
            // 
            // panelPageContent
            // 
            this.panelPageContent.Location = new System.Drawing.Point(278, 0);
            this.panelPageContent.Size = new System.Drawing.Size(461, 594);
            this.panelPageContent.Paint += new System.Windows.Forms.PaintEventHandler(this.panelPageContent_Paint);
            this.panelPageContent.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.panelPageContent_PreviewKeyDown);
            this.panelPageContent.Resize += new System.EventHandler(this.panelPageContent_Resize);
            // 
            // panelPlaceHolder
            // 
            this.panelPlaceHolder.Size = new System.Drawing.Size(275, 8);
            // 
            // splitter
            // 
            this.splitter.Location = new System.Drawing.Point(275, 0);
            this.splitter.Size = new System.Drawing.Size(3, 594);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "ScanProfile-CombinedScans16x16.ico");
            this.imageList1.Images.SetKeyName(1, "ScanProfile-VulnerabilityScan16x16.ico");
            this.imageList1.Images.SetKeyName(2, "ScanProfile-NwAuditScan16x16.ico");
            this.imageList1.Images.SetKeyName(3, "CombinationAudit-ScanProfile16x16.ico");
            this.imageList1.Images.SetKeyName(4, "VulnerabilityAssmt-ScanProfile16x16.ico");
            this.imageList1.Images.SetKeyName(5, "Network&SWAudit-ScanProfile16x16.ico");
            // 
            // actNavCommonTasks
            // 
            this.actNavCommonTasks.ActionsList.Add(this.actLinkNewScanningProfile);
            this.actNavCommonTasks.ActionsList.Add(this.actLinkSetActive);
            this.actNavCommonTasks.ActionsList.Add(this.actLinkRename);
            this.actNavCommonTasks.ActionsList.Add(this.actLinkDelete);
            this.actNavCommonTasks.BackColor = System.Drawing.SystemColors.Window;
            this.actNavCommonTasks.Dock = System.Windows.Forms.DockStyle.Top;
            this.actNavCommonTasks.Location = new System.Drawing.Point(0, 314);
            this.actNavCommonTasks.Name = "actNavCommonTasks";
            this.actNavCommonTasks.Size = new System.Drawing.Size(275, 115);
            this.actNavCommonTasks.TabIndex = 3;
            this.actNavCommonTasks.Title = "Common Tasks:";
            // 
            // actLinkNewScanningProfile
            // 
            this.actLinkNewScanningProfile.AutoSize = true;
            this.actLinkNewScanningProfile.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actLinkNewScanningProfile.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actLinkNewScanningProfile.Location = new System.Drawing.Point(10, 5);
            this.actLinkNewScanningProfile.Name = "actLinkNewScanningProfile";
            this.actLinkNewScanningProfile.Size = new System.Drawing.Size(115, 13);
            this.actLinkNewScanningProfile.StartsGroup = false;
            this.actLinkNewScanningProfile.TabIndex = 0;
            this.actLinkNewScanningProfile.TabStop = true;
            this.actLinkNewScanningProfile.Text = "New scanning profile...";
            this.actLinkNewScanningProfile.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actLinkNewScanningProfile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actLinkNewScanningProfile_LinkClicked);
            // 
            // actLinkSetActive
            // 
            this.actLinkSetActive.AutoSize = true;
            this.actLinkSetActive.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actLinkSetActive.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actLinkSetActive.Location = new System.Drawing.Point(10, 25);
            this.actLinkSetActive.Name = "actLinkSetActive";
            this.actLinkSetActive.Size = new System.Drawing.Size(56, 13);
            this.actLinkSetActive.StartsGroup = true;
            this.actLinkSetActive.TabIndex = 2;
            this.actLinkSetActive.TabStop = true;
            this.actLinkSetActive.Text = "Set Active";
            this.actLinkSetActive.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actLinkSetActive.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actLinkSetActive_LinkClicked_1);
            // 
            // actLinkRename
            // 
            this.actLinkRename.AutoSize = true;
            this.actLinkRename.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actLinkRename.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actLinkRename.Location = new System.Drawing.Point(10, 40);
            this.actLinkRename.Name = "actLinkRename";
            this.actLinkRename.Size = new System.Drawing.Size(56, 13);
            this.actLinkRename.StartsGroup = false;
            this.actLinkRename.TabIndex = 3;
            this.actLinkRename.TabStop = true;
            this.actLinkRename.Text = "Rename...";
            this.actLinkRename.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actLinkRename.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actLinkRename_LinkClicked_1);
            // 
            // actLinkDelete
            // 
            this.actLinkDelete.AutoSize = true;
            this.actLinkDelete.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.actLinkDelete.LinkColor = System.Drawing.Color.RoyalBlue;
            this.actLinkDelete.Location = new System.Drawing.Point(10, 55);
            this.actLinkDelete.Name = "actLinkDelete";
            this.actLinkDelete.Size = new System.Drawing.Size(47, 13);
            this.actLinkDelete.StartsGroup = false;
            this.actLinkDelete.TabIndex = 4;
            this.actLinkDelete.TabStop = true;
            this.actLinkDelete.Text = "Delete...";
            this.actLinkDelete.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.actLinkDelete.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.actLinkDelete_LinkClicked_1);
            // 
            // treeNavProfiles
            // 
            this.treeNavProfiles.BackColor = System.Drawing.SystemColors.Window;
            this.treeNavProfiles.ContextMenuStrip = this.contextMenuStripProfiles;
            this.treeNavProfiles.Dock = System.Windows.Forms.DockStyle.Top;
            this.treeNavProfiles.HotTracking = true;
            this.treeNavProfiles.Images = null;
            this.treeNavProfiles.LabelEdit = false;
            this.treeNavProfiles.Location = new System.Drawing.Point(0, 91);
            this.treeNavProfiles.Name = "treeNavProfiles";
            this.treeNavProfiles.NodeSorter = null;
            this.treeNavProfiles.SelectedNode = null;
            this.treeNavProfiles.ShowLines = true;
            this.treeNavProfiles.ShowRootLines = false;
            this.treeNavProfiles.Size = new System.Drawing.Size(275, 223);
            this.treeNavProfiles.TabIndex = 2;
            this.treeNavProfiles.Title = "Profiles:";
            this.treeNavProfiles.TreeContextMenu = null;
            this.treeNavProfiles.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeNavProfiles_AfterSelect);
            // 
            // contextMenuStripProfiles
            // 
            this.contextMenuStripProfiles.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setActiveToolStripMenuItem,
            this.renameToolStripMenuItem,
            this.deleteToolStripMenuItem});
            this.contextMenuStripProfiles.Name = "contextMenuStripProfiles";
            this.contextMenuStripProfiles.Size = new System.Drawing.Size(126, 70);
            // 
            // setActiveToolStripMenuItem
            // 
            this.setActiveToolStripMenuItem.Name = "setActiveToolStripMenuItem";
            this.setActiveToolStripMenuItem.Size = new System.Drawing.Size(125, 22);
            this.setActiveToolStripMenuItem.Text = "Set Active";
            this.setActiveToolStripMenuItem.Click += new System.EventHandler(this.setActiveToolStripMenuItem_Click);
            // 
            // renameToolStripMenuItem
            // 
            this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
            this.renameToolStripMenuItem.Size = new System.Drawing.Size(125, 22);
            this.renameToolStripMenuItem.Text = "Rename...";
            this.renameToolStripMenuItem.Click += new System.EventHandler(this.renameToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(125, 22);
            this.deleteToolStripMenuItem.Text = "Delete...";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // treeNavigationPanelEx1
            // 
            this.treeNavigationPanelEx1.BackColor = System.Drawing.SystemColors.Window;
            this.treeNavigationPanelEx1.ContextMenuStrip = this.contextMenuStripCategories;
            this.treeNavigationPanelEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.treeNavigationPanelEx1.HotTracking = true;
            this.treeNavigationPanelEx1.Images = null;
            this.treeNavigationPanelEx1.LabelEdit = false;
            this.treeNavigationPanelEx1.Location = new System.Drawing.Point(0, 8);
            this.treeNavigationPanelEx1.Name = "treeNavigationPanelEx1";
            this.treeNavigationPanelEx1.NodeSorter = null;
            this.treeNavigationPanelEx1.SelectedNode = null;
            this.treeNavigationPanelEx1.ShowLines = true;
            this.treeNavigationPanelEx1.ShowRootLines = false;
            this.treeNavigationPanelEx1.Size = new System.Drawing.Size(275, 83);
            this.treeNavigationPanelEx1.TabIndex = 1;
            this.treeNavigationPanelEx1.Title = "Profile categories:";
            this.treeNavigationPanelEx1.TreeContextMenu = null;
            this.treeNavigationPanelEx1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeNavigationPanelEx1_AfterSelect);
            // 
            // contextMenuStripCategories
            // 
            this.contextMenuStripCategories.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newScanningProfileToolStripMenuItem});
            this.contextMenuStripCategories.Name = "contextMenuStripCategories";
            this.contextMenuStripCategories.Size = new System.Drawing.Size(186, 26);
            // 
            // newScanningProfileToolStripMenuItem
            // 
            this.newScanningProfileToolStripMenuItem.Name = "newScanningProfileToolStripMenuItem";
            this.newScanningProfileToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.newScanningProfileToolStripMenuItem.Text = "New scanning profile...";
            this.newScanningProfileToolStripMenuItem.Click += new System.EventHandler(this.newScanningProfileToolStripMenuItem_Click);
            // 
            // actnavHelp
            // 
            this.actnavHelp.ActionsList.Add(this.hlpScanningProfiles);
            this.actnavHelp.ActionsList.Add(this.hlpScripting);
            this.actnavHelp.BackColor = System.Drawing.SystemColors.Window;
            this.actnavHelp.Dock = System.Windows.Forms.DockStyle.Top;
            this.actnavHelp.Image = ((System.Drawing.Image)(resources.GetObject("actnavHelp.Image")));
            this.actnavHelp.Location = new System.Drawing.Point(0, 429);
            this.actnavHelp.Name = "actnavHelp";
            this.actnavHelp.Size = new System.Drawing.Size(275, 82);
            this.actnavHelp.TabIndex = 5;
            this.actnavHelp.Title = "Help:";
            // 
            // hlpScanningProfiles
            // 
            this.hlpScanningProfiles.AutoSize = true;
            this.hlpScanningProfiles.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.hlpScanningProfiles.LinkColor = System.Drawing.Color.RoyalBlue;
            this.hlpScanningProfiles.Location = new System.Drawing.Point(10, 5);
            this.hlpScanningProfiles.Name = "hlpScanningProfiles";
            this.hlpScanningProfiles.Size = new System.Drawing.Size(98, 13);
            this.hlpScanningProfiles.StartsGroup = false;
            this.hlpScanningProfiles.TabIndex = 0;
            this.hlpScanningProfiles.TabStop = true;
            this.hlpScanningProfiles.Text = "Scanning Profiles...";
            this.hlpScanningProfiles.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.hlpScanningProfiles.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.hlpScanningProfiles_LinkClicked);
            // 
            // hlpScripting
            // 
            this.hlpScripting.AutoSize = true;
            this.hlpScripting.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.hlpScripting.LinkColor = System.Drawing.Color.RoyalBlue;
            this.hlpScripting.Location = new System.Drawing.Point(10, 20);
            this.hlpScripting.Name = "hlpScripting";
            this.hlpScripting.Size = new System.Drawing.Size(108, 13);
            this.hlpScripting.StartsGroup = false;
            this.hlpScripting.TabIndex = 1;
            this.hlpScripting.TabStop = true;
            this.hlpScripting.Text = "LANguard Scripting...";
            this.hlpScripting.VisitedLinkColor = System.Drawing.Color.RoyalBlue;
            this.hlpScripting.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.hlpScripting_LinkClicked);
            // 
            // ScanProfilesProxy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ScanProfilesProxy";
            this.Size = new System.Drawing.Size(739, 594);
            this.SplitterPosition = 275;
            this.Load += new System.EventHandler(this.ScanProfilesProxy_Load);
            this.Resize += new System.EventHandler(this.ScanProfilesProxy_Resize);
            this.SizeChanged += new System.EventHandler(this.ScanProfilesProxy_SizeChanged);
            this.Controls.SetChildIndex(this.navigationControl, 0);
            this.Controls.SetChildIndex(this.splitter, 0);
            this.Controls.SetChildIndex(this.panelPageContent, 0);
            this.navigationControl.ResumeLayout(false);
            this.contextMenuStripProfiles.ResumeLayout(false);
            this.contextMenuStripCategories.ResumeLayout(false);
            this.ResumeLayout(false);

		}
	}
}
