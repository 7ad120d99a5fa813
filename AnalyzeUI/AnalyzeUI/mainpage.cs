/*
 * Hosts three navigation trees and shows native plugin windows, loaded through dproxy.dll, inside
 * panelPageContent. Load builds the analyze, filter and report pack trees. Selecting an analyze
 * node either switches to a framework page part or shows the filter tree. Selecting a filter node
 * loads its plugin window once, caches the handle in the node's ModuleDetailsForTree tag and swaps
 * it into view. m_hForm holds the plugin window currently on screen and is shared by the
 * selection, resize and toolbar code. Window messages from plugins become framework requests or
 * XML sent back with SendMessage, and OnRequest refreshes the filter tree or adds new filter
 * nodes.
 */
using System;
using System.Xml;
using System.Runtime.InteropServices;
using GfiAppFramework;
using GfiAppFramework.UI;
using System.Windows.Forms;
using System.ComponentModel;
using CRMIMODULELib;
using Utils;
using bralavio;
using GfiAppFramework.UI_Controls;

namespace AnalyzeUI
{
	/// <summary>
	/// Summary description for MainPage.
	/// </summary>
	[PageAttribute()]
	public partial class MainPage : GfiAppFramework.UI.CompositePageControl
	{
		#region Constants
		/// <summary>
		/// Well-known insert-after values for SetWindowPos: 0 puts the window at the top of the Z
		/// order and 1 at the bottom.
		/// </summary>
		private static readonly IntPtr HWND_TOP = new IntPtr(0);
		private static readonly IntPtr HWND_BOTTOM = new IntPtr(1);
		/// <summary>
		/// WndProc switches on these message identifiers and SendMessage sends them to plugin
		/// windows, so each value must stay distinct from the others.
		/// </summary>
		public const int WM_SETSTATUSBARTEXT = 0x040D;
		public const int WM_MODULECOMM = 0x040E;
		public const int WM_UPDATETOOLBAR = 0x040F;
		private const int WM_ModuleNameChanged = 0x0410;
		private const int WM_FrameworkParentHandle = 0x041C;
		private const int WM_ModuleComm = 0x041B;
		private const int WM_NOTIFY_PLUGIN = 0x0411;
		private const int WM_OnHide = 0x041F;
		private const int WM_OnShow = 0x0420;
		/// <summary>
		/// These are passed as the flags argument of SetWindowPos: the first when a plugin window
		/// is hidden, the second when one is shown or resized.
		/// </summary>
		private const uint SWP_HIDEWINDOW = 0x0080;
		private const uint SWP_SHOWTOOLWINDOW = 0x0164;
		public const int WM_BROADCAST_SCANSTATE_TO_EXECUTIVE_REPORTS = 0x0412;
		public const int WM_PROFILESUPDATE = 0x0413;
		public const int WM_SCAN_STATUS = 0x0414;
		public const int WM_UPDATETOOLBAR_ITEM = 0x0415;
		public const int WM_REFRESH_MESSAGE = 0x0416;
		/// <summary>
		/// Filter types run from 0 to 2 and are used both as range bounds and as indexes into the
		/// filterTypes array in AddAndExpandResultsFilters, so they must stay contiguous from 0.
		/// </summary>
		private const int IDN_FilterType_CompleteScans = 0;
		private const int IDN_FilterType_VulnerabilityAssessment = 1;
		private const int IDN_FilterType_NetworkAndSoftwareAudit = 2;
		/// <summary>
		/// Compared, after trimming, with the caller attribute of a module call in On_WM_MODULECOMM
		/// to recognise Delete and Rename requests.
		/// </summary>
		private const string IDS_ModuleComm_SubNodesUI_SenderID = "ScanSubNodesUI";
		private const string IDS_ModuleComm_DeleteMethod = "Delete";
		private const string IDS_ModuleComm_RenameMethod = "Rename";
		private const string IDS_ModuleComm_FilterNameMethod = "FilterName";
		private const string IDS_ModuleComm_Method_AddNewFilter = "AddNewFilter";
		private const string IDS_ModuleComm_Method_ScanStatus = "ScanStatus";
		private const string IDS_ModuleComm_MaintenanceUIModuleName = "MaintenanceUI";
		/// <summary>
		/// The same method name is used to forward XML to other modules and is matched in OnRequest
		/// to accept XML coming back.
		/// </summary>
		private const string IDS_OnRequest_Method_FromFramework = "from framework";
		private const string IDS_Request_Method_Refresh = "Refresh";
		/// <summary>
		/// CheckIfExist returns the deepest level reached, and each level is checked only after the
		/// one before it was found, so 3 implies 1 and 2.
		/// </summary>
		private const int IDN_InstalledPrerequisite_None = 0;
		private const int IDN_InstalledPrerequisite_DotNetFramework = 1;
		private const int IDN_InstalledPrerequisite_ReportCenter = 2;

		private const int IDN_InstalledPrerequisite_ReportPack = 3;
		
		/// <summary>
		/// Help topic id passed to HelpLauncher when the results filtering help link is clicked.
		/// </summary>
		private const string IDS_ResultsFiltering_TopicID = "ResultsFiltering_TopicID";
		private const string IDS_Request_Method_OnShow = "OnShow";

		#endregion

		#region delphi plugin helpers
		/// <summary>
		/// Creates a plugin window and returns its handle. This page passes panelPageContent's
		/// handle as the parent and its own handle as the message target, whose messages WndProc
		/// handles.
		/// </summary>
		[DllImport("dproxy.dll", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		private static extern IntPtr LoadTool(IntPtr hParent, IntPtr hMessageTarget, String p_strLibrary, String p_strPluginID);
		[DllImport("dproxy.dll", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		private static extern IntPtr SetToolParent(IntPtr hParent, IntPtr hMessageTarget,String p_strLibrary);
		[DllImport("dproxy.dll", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		private static extern void ModuleCommToPlugin(String p_strXML);
		/// <summary>
		/// Returns a pointer to a string that GenerateActionsList reads with PtrToStringAuto; this
		/// page always asks for actions type 1.
		/// </summary>
		[DllImport("dproxy.dll", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		private static extern IntPtr GetActions(int p_actionsType,String p_strLibrary); 
		[DllImport("user32.dll")]
		private static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);
		[DllImport("user32")]
		public static extern int InvalidateRgn(IntPtr hwnd, IntPtr hRgn, bool bErase);
		[DllImport("user32.dll")]
		public static extern bool UpdateWindow(IntPtr wnd);		
		/// <summary>
		/// SendMessage waits until the target window has processed the message, which lets callers
		/// free a string buffer as soon as it returns.
		/// </summary>
		[DllImport("user32.dll", CharSet=CharSet.Auto)]
		private static extern int SendMessage(IntPtr hWnd, int wMsg, IntPtr wParam, IntPtr lParam);
		#endregion

		#region Private Vars
		/// <summary>
		/// The last non-empty actions XML read by GenerateActionsList;
		/// UpdateContextMenuStripForScanFilter rebuilds the filter context menu from it, and it
		/// stays empty until the first actions arrive.
		/// </summary>
		private string lastCommonTasksXmlReceived = "";
		/// <summary>
		/// Handle of the plugin window currently shown in panelPageContent, zero when none is
		/// shown. The resize handler and the toolbar updates act only while it is nonzero.
		/// </summary>
		private IntPtr m_hForm = new IntPtr(0);
		/// <summary>
		/// Height of the filter tree as laid out by the designer; used as the lower bound of every
		/// AutoResize call.
		/// </summary>
		private int m_nTreeNavPanelReportsMinimumHeight = 0;
		#endregion

		#region Designer Variables
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// All three trees share imageList, whose indexes come from the designer: 0 results
		/// filtering, 1 folder, 2 filter, 4 scan results, 5 reporting, 6 report pack, 7 result
		/// comparison.
		/// </summary>
		private TreeNavigationPanelEx treeNavPanelReports;
		private System.Windows.Forms.ImageList imageList;
		private GfiAppFramework.UI.ActionsNavigationPanel actnavCommonTasks;
		private TreeNavigationPanelEx treeNavPanelAnalyze;
		
		private TreeNavigationPanelEx treeNavPanelReportPack;
		private GfiAppFramework.UI_Controls.ActionsNavigationPanelEx actionsNavigationPanelExHelp;
		private GfiAppFramework.UI.ActionLinkLabel actionLinkLabelFilteringResults;
		private ContextMenuStrip contextMenuStripResultsFilteringTreeView;

		#endregion

		#region Constructor
		/// <summary>
		/// Sets up the designer controls first, because the height captured below comes from the
		/// designer layout.
		/// </summary>
		public MainPage()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			// Logging is set up here so that Load, the message handlers and the tree code can log.
			NorveRio.GFILog.InitializeLogging("AnalyzeUI", "reporting");
			// Read only after InitializeComponent has applied the resources, so it holds the
			// designer height and not zero.
			m_nTreeNavPanelReportsMinimumHeight = treeNavPanelReports.Height;
		}
		#endregion

		/// <summary>
		/// Builds all three trees before selecting anything, because the analyze selection handler
		/// shows, hides and reselects nodes in the other two trees.
		/// </summary>
		private void MainPage_Load(object sender, System.EventArgs e)
		{
			try
			{
				BuildAnalyzeTree();
				BuildReportsTree();
				BuildReportPackTree();
				// Nodes[0] is the scan results node with id idSecurityScanner, the first node
				// added by BuildAnalyzeTree.
				this.treeNavPanelAnalyze.SelectedNode = this.treeNavPanelAnalyze.Nodes[0];

				// Each executive report page part gets an initial request with an empty method,
				// but only when the registry shows the report pack level; the same five ids are
				// used for the tree tags in BuildReportPackTree.
				if (IsReportPackInstalled())
				{
					Framework.SendRequest(this.ID, "ExecutiveReport_NetworkVulnerabilitySummary", "", false, true, (object[])null);
					Framework.SendRequest(this.ID, "ExecutiveReport_VulnerableHostsBasedOnVulnerabilityLevel", "", false, true, (object[])null);
					Framework.SendRequest(this.ID, "ExecutiveReport_NetworkPatchingStatus", "", false, true, (object[])null);
					Framework.SendRequest(this.ID, "ExecutiveReport_SoftwareAudit", "", false, true, (object[])null);
					Framework.SendRequest(this.ID, "ExecutiveReport_OperatingSystemAndServicePackDistribution", "", false, true, (object[])null);
				}
			}
			catch (Exception ex)
			{
				// A failure while building is logged at info level and the page keeps whatever was
				// built up to that point.
				NorveRio.GFILog.LogInfo("Error {0}.", new object[] { ex.Message });
			}
		}

		#region Window message handling
		/// <summary>
		/// Handles the main paging and inter-page event handling
		/// This is where the message pump is
		/// </summary>
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			// Every message, handled or not and even when a handler throws, still reaches
			// base.WndProc in the finally block.
			try
			{
				switch (m.Msg)
				{
					case WM_SETSTATUSBARTEXT:
						String strStatusText;
						// LParam points to the status text. In the default unchecked context the
						// byte cast keeps the low 8 bits of WParam, so a WParam of 258 becomes 2.
						strStatusText = Marshal.PtrToStringAuto(m.LParam);
						Framework.SetStatusBarEx(strStatusText, (byte) ((int) m.WParam));
						break;
					case WM_MODULECOMM:
						string strSendXML;
						// The XML is copied from the LParam pointer into a managed string before
						// it is parsed and routed by On_WM_MODULECOMM.
						strSendXML = Marshal.PtrToStringAuto(m.LParam);

						// Forward the COMM to the overseeing plugin
						On_WM_MODULECOMM(strSendXML);
						break;
					
					case WM_ModuleComm:
						String strXML;
						strXML = Marshal.PtrToStringAuto(m.LParam);
						
						// Module Comm from a plugin
						break;
					
					// Actions are rebuilt only while a plugin window is shown and the page ID
					// differs from "reporting".
					case WM_UPDATETOOLBAR:
						// Is the active child form for this module, if so then create the buttons
						if (0 != this.ID.CompareTo("reporting") && m_hForm.ToInt32() != 0)
						{
							GenerateActionsList();
						}
						break;
					// The scan state string is fanned out to the five executive report page parts
					// with method BroadcastFromDelphiPlugin.
					case WM_BROADCAST_SCANSTATE_TO_EXECUTIVE_REPORTS:
						NorveRio.GFILog.LogInfo("WM_BROADCAST_SCANSTATE_TO_EXECUTIVE_REPORTS", new object[] { });

						string strScanState;
						strScanState = Marshal.PtrToStringAuto(m.LParam);

						Framework.SendRequest(this.ID, "ExecutiveReport_NetworkVulnerabilitySummary", "BroadcastFromDelphiPlugin", false, false, new object[] { strScanState });
						Framework.SendRequest(this.ID, "ExecutiveReport_VulnerableHostsBasedOnVulnerabilityLevel", "BroadcastFromDelphiPlugin", false, false, new object[] { strScanState });
						Framework.SendRequest(this.ID, "ExecutiveReport_NetworkPatchingStatus", "BroadcastFromDelphiPlugin", false, false, new object[] { strScanState });
						Framework.SendRequest(this.ID, "ExecutiveReport_SoftwareAudit", "BroadcastFromDelphiPlugin", false, false, new object[] { strScanState });
						Framework.SendRequest(this.ID, "ExecutiveReport_OperatingSystemAndServicePackDistribution", "BroadcastFromDelphiPlugin", false, false, new object[] { strScanState });
						break;
					// The three scan profile page parts are told to update their lists, and then
					// the security scanner receives a ProfileChanged call as module XML.
					case WM_PROFILESUPDATE:
						Framework.SendRequest(this.ID, "idScanProfiles_Complete", "UpdateProfilesList", false, false, new object[]{});
						Framework.SendRequest(this.ID, "idScanProfiles_Vulnerability", "UpdateProfilesList", false, false, new object[]{});
						Framework.SendRequest(this.ID, "idScanProfiles_NSAudit", "UpdateProfilesList", false, false, new object[]{});

						// Produces <module><call caller="OptionsUI" module="SecurityScannerUI"
						// run_in_background="1" method="ProfileChanged" broadcast="0"/></module>,
						// sent with the same method name that On_WM_MODULECOMM uses for
						// forwarding.
						string scanUIxml = "<module>" +
							"<call caller=\"OptionsUI\" module=\"SecurityScannerUI\" run_in_background=\"1\" method=\"" +
							"ProfileChanged" +
							"\" broadcast=\"0\"/>" +
							"</module>";

						Framework.SendRequest(this.ID, "idSecurityScanner", IDS_OnRequest_Method_FromFramework, false, false, new object[]{scanUIxml});
						break;
					// Sends Refresh to eight page parts in this order; idRemediationDeployment is
					// listed twice and so receives two requests.
					case WM_REFRESH_MESSAGE:
						NorveRio.GFILog.LogInfo("WM_REFRESH_MESSAGE received", new object[] { });
						Framework.SendRequest(this.ID, "idOperationsUpdates", IDS_Request_Method_Refresh, false, false, new object[]{});
						Framework.SendRequest(this.ID, "idRemediationDeployment", IDS_Request_Method_Refresh, false, false, new object[]{});
						Framework.SendRequest(this.ID, "idScanProfiles_Complete", IDS_Request_Method_Refresh, false, false, new object[]{});
						Framework.SendRequest(this.ID, "idScanProfiles_Vulnerability", IDS_Request_Method_Refresh, false, false, new object[]{});
						Framework.SendRequest(this.ID, "idScanProfiles_NSAudit", IDS_Request_Method_Refresh, false, false, new object[]{});
						Framework.SendRequest(this.ID, "idRemediationDeployment", IDS_Request_Method_Refresh, false, false, new object[]{});
						Framework.SendRequest(this.ID, "idAnalyzeUI", IDS_Request_Method_Refresh, false, false, new object[]{});
						Framework.SendRequest(this.ID, "idAppsInventory", IDS_Request_Method_Refresh, false, false, new object[]{});
						break;
					default:
						break;
				}
			}
			catch (Exception e)
			{
				// Failures are logged and the message is still passed on to the base handler.
				NorveRio.GFILog.LogError("Error {0}", new object[] { e });
			}
			finally
			{
				base.WndProc(ref m);
			}
		}
		
		/// <summary>
		/// Parses a module call and acts on it. Only the first call element in document order is
		/// read, and missing method, module and caller attributes default to empty. The checks
		/// below are independent ifs, so one message can trigger several actions. Example:
		/// &lt;module&gt;&lt;call caller="ScanSubNodesUI" method="Delete"/&gt;&lt;/module&gt;
		/// deletes the selected filter node, and because module is empty nothing is forwarded.
		/// </summary>
		private void On_WM_MODULECOMM(string strXML)
		{
			try
			{
				XmlDocument xmldoc = new XmlDocument();
				xmldoc.LoadXml(strXML);
 		
				XmlNode nodeCall = xmldoc.SelectSingleNode("//call");
				if (null != nodeCall)
				{
					string lcMethodName = "";
					if (null != nodeCall.Attributes.GetNamedItem("method"))
						lcMethodName = nodeCall.Attributes.GetNamedItem("method").Value;

					// let's take the target module
					String strTargetModule = "";
					if (null != nodeCall.Attributes.GetNamedItem("module"))
						strTargetModule = nodeCall.Attributes.GetNamedItem("module").Value;

					// sender id
					String strSenderID = "";
					if (null != nodeCall.Attributes.GetNamedItem("caller"))
						strSenderID = nodeCall.Attributes.GetNamedItem("caller").Value;

					// update other modules
					if ("UpdateToolbar" == lcMethodName.Trim() && m_hForm.ToInt32() != 0)
					{
						GenerateActionsList();
					}
					// delete message
					if (IDS_ModuleComm_SubNodesUI_SenderID == strSenderID.Trim() && 
						IDS_ModuleComm_DeleteMethod == lcMethodName.Trim())
					{
						DeleteCurrentFilter();
					}
					// rename message
					if (IDS_ModuleComm_SubNodesUI_SenderID == strSenderID.Trim() && 
						IDS_ModuleComm_RenameMethod == lcMethodName.Trim())
					{
						// The new name is read from the value attribute of
						// params/param[@name='NewToolName'] under the call element; a missing
						// param or an empty value leaves the tree unchanged.
						XmlNode nodeFilterNewName = nodeCall.SelectSingleNode("params/param[@name='NewToolName']");
						if (null != nodeFilterNewName)
						{
							string newFilterName = "";
							if (null != nodeFilterNewName.Attributes.GetNamedItem("value"))
							{
								newFilterName = nodeFilterNewName.Attributes.GetNamedItem("value").Value;
							}

							if (!string.IsNullOrEmpty(newFilterName))
							{
								RenameCurrentFilter(newFilterName);
							}
						}
					}

					// A ScanStatus call aimed at MainApp goes to every loaded filter plugin
					// instead of to a framework module.
					if ("MainApp" == strTargetModule.Trim() && 
						IDS_ModuleComm_Method_ScanStatus == lcMethodName.Trim())
					{
						// send broadcast for scan start events
						ModuleComm_BroadcastXmlToAllFilters(strXML);
					}
					else
					{
						// others with no special handling
						bool blnShouldWait = true;
						// Only a run_in_background value of exactly "1" makes the request
						// asynchronous; an absent attribute or any other value makes the caller
						// wait.
						if (null != nodeCall.Attributes.GetNamedItem("run_in_background") && 
							nodeCall.Attributes.GetNamedItem("run_in_background").Value == "1")
						{
							blnShouldWait = false;
						}

						// Calls without a module attribute are not forwarded. Only
						// SecurityScannerUI is renamed to a page id; other module names are used
						// as page ids as they stand, and the whole XML is passed unchanged.
						if (strTargetModule != "")
						{
							// translate the module names
							if (strTargetModule == "SecurityScannerUI")
							{
								strTargetModule = "idSecurityScanner";
							}

							// call the target module
							Framework.SendRequest(this.ID, 
								strTargetModule, 
								IDS_OnRequest_Method_FromFramework, 
								blnShouldWait, 
								true, 
								new Object[] { strXML } );
						}
					}
				}
			}
			catch (Exception ex)
			{
				// An XML parse error is logged and the message is dropped.
				NorveRio.GFILog.LogError("Error {0}", new object[] { ex });
			}
		}

		/// <summary>
		/// Walks only two levels, the category nodes and their direct children. A child receives
		/// the XML only when its tag is a ModuleDetailsForTree with a nonzero handle, so filters
		/// whose plugin has never been loaded miss the broadcast.
		/// </summary>
		private void ModuleComm_BroadcastXmlToAllFilters(string strXML)
		{
			try
			{
				foreach (TreeNode endNode in treeNavPanelReports.Nodes)
				{
					// internal on-node data for further identification
					foreach (TreeNode node in endNode.Nodes)
					{
                        if (node != null)
                        {
                            ModuleDetailsForTree nodeData = node.Tag as ModuleDetailsForTree;
                            if (null != nodeData)
                            {
                                if (nodeData.WindowHandle.ToInt32() != 0)
                                {
                                    SendModuleCommViaWindowsMessaging(nodeData.WindowHandle, strXML);
                                }
                            }
                        }
					} // for each node
				} // for each eventual
			}
			catch (Exception ex)
			{
				NorveRio.GFILog.LogError("Error {0}", new object[] { ex });
			}
		}

		/// <summary>
		/// Tells the selected filter's plugin its node ID. Example: for a filter named Weekly the
		/// XML carries value='Scan_SubNodesUIWeekly'. Nothing is sent while that node's window
		/// handle is still zero.
		/// </summary>
		private void SendNameOfCurrentFilter()
		{
			try
			{
				ModuleDetailsForTree selectedNodeData = treeNavPanelReports.SelectedNode.Tag as ModuleDetailsForTree;
				if (selectedNodeData.WindowHandle.ToInt32() != 0)
				{
					String strModule = this.ID;
					strModule = "Scan_SubNodesUI";
					String strXMLCall = "<module>"
						+ "  <call module='" + strModule + "' method='" + IDS_ModuleComm_FilterNameMethod + "'>"
						+ "    <params>"
						+ "      <param name='ToolName' value='" + selectedNodeData.ID + "'/>"
						+ "    </params>"
						+ "  </call>"
						+ "</module>";

					SendModuleCommViaWindowsMessaging(selectedNodeData.WindowHandle, strXMLCall);
				}
			}
			catch (Exception ex)
			{
				NorveRio.GFILog.LogError("Error {0}", new object[] { ex });
			}
		}

		/// <summary>
		/// Space left in the navigation control after the analyze tree, the common tasks panel and
		/// a 50-pixel margin, capped at 600. Example: 900-120-100-50 gives 630, which is capped to
		/// 600; 700-120-100-50 gives 430. Small layouts can produce a small or negative value,
		/// which is passed to AutoResize as is.
		/// </summary>
		private int GetTreeNavPanelReportsMaximumHeight()
		{
			int nMaximumForAuto =
				this.navigationControl.Height - this.treeNavPanelAnalyze.Height - this.actnavCommonTasks.Height - 50;
			return Math.Min(nMaximumForAuto, 600);
		}

		/// <summary>
		/// Removes the selected node and shrinks or grows the tree to fit; with no selection the
		/// exception is caught and logged.
		/// </summary>
		private void DeleteCurrentFilter()
		{
			try
			{
				// remove current filter from the tree view
				treeNavPanelReports.SelectedNode.Remove();
				this.treeNavPanelReports.AutoResize(m_nTreeNavPanelReportsMinimumHeight, GetTreeNavPanelReportsMaximumHeight());
			}
			catch (Exception ex)
			{
				NorveRio.GFILog.LogError("Error {0}", new object[] { ex });
			}
		}

		/// <summary>
		/// Updates both the text and the tag ID so the ID keeps the Scan_SubNodesUI plus name form
		/// that ScanFiltersTreeViewIsUpToDate compares with the configuration. Example: renaming to
		/// Nightly gives the ID Scan_SubNodesUINightly.
		/// </summary>
		private void RenameCurrentFilter(string newFilterName)
		{
			try
			{
				// rename the tree view item
				treeNavPanelReports.SelectedNode.Text = newFilterName;
				ModuleDetailsForTree nodeData = treeNavPanelReports.SelectedNode.Tag as ModuleDetailsForTree;
				if (nodeData != null)
				{
					nodeData.ID = "Scan_SubNodesUI" + newFilterName;
					treeNavPanelReports.SelectedNode.Tag = nodeData;
				}
			}
			catch (Exception ex)
			{
				NorveRio.GFILog.LogError("Error {0}", new object[] { ex });
			}
		}

		/// <summary>
		/// Maps a filter type from 0 to 2 to its category resource text and returns the first root
		/// node whose text matches after trimming and ignoring case. An out-of-range type or no
		/// match returns null, and the miss is logged.
		/// </summary>
		private TreeNode LocateFilterTypeTreeNode(int p_nFilterType)
		{
			TreeNode p_TreeNodeParent = null;
			try
			{
				if (p_nFilterType >= IDN_FilterType_CompleteScans && p_nFilterType <= IDN_FilterType_NetworkAndSoftwareAudit)
				{
					for (int i = 0; i < treeNavPanelReports.Nodes.Count; ++i)
					{
						string strNodeName = treeNavPanelReports.Nodes[i].Text; 
						string strFilterName = Properties.Resources.Reports_CompleteScans;

						// get the name of the filter
						switch (p_nFilterType)
						{
							case (IDN_FilterType_CompleteScans): strFilterName = Properties.Resources.Reports_CompleteScans; break;
							case (IDN_FilterType_VulnerabilityAssessment): strFilterName = Properties.Resources.Reports_VulnerabilityAssessment; break;
							case (IDN_FilterType_NetworkAndSoftwareAudit): strFilterName = Properties.Resources.Reports_NetworkAndSoftwareAudit; break;
						}

						if (strNodeName.ToUpper().Trim() == strFilterName.ToUpper().Trim())
						{
							p_TreeNodeParent = treeNavPanelReports.Nodes[i];
							break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				NorveRio.GFILog.LogError("Error {0}", new object[] { ex });
			}

			if (null == p_TreeNodeParent)
			{
				NorveRio.GFILog.LogInfo("Could not find the parent filter tree view node for filter type {0}.", new object[] { p_nFilterType });
			}

			return p_TreeNodeParent;
		}


		#endregion
		
		#region tree filling functions
		/// <summary>
		/// Clears the tree and adds four root nodes whose tags are plain string page ids, read back
		/// by treeNavPanelAnalyze_AfterSelect and SelectPagePart. Load selects Nodes[0], so the
		/// order of these calls decides the first page shown.
		/// </summary>
		private void BuildAnalyzeTree()
		{
			treeNavPanelAnalyze.Nodes.Clear();
			
			AddNodeToTreeNavigationPanel(this.treeNavPanelAnalyze, null, Properties.Resources.ScanResults, 4, "idSecurityScanner");

			AddNodeToTreeNavigationPanel(this.treeNavPanelAnalyze, null, Properties.Resources.ResultsFiltering, 0, "AnalyzeUI_ResultsFiltering");

			AddNodeToTreeNavigationPanel(this.treeNavPanelAnalyze, null, Properties.Resources.ResultsComparison, 7, "compareui");

			AddNodeToTreeNavigationPanel(this.treeNavPanelAnalyze, null, Properties.Resources.Reporting, 5, "AnalyzeUI_Reporting");
		}
		
		/// <summary>
		/// Clearing drops every filter node together with its cached plugin handle, so nodes
		/// rebuilt here start with zero handles and load their plugin again when next selected.
		/// </summary>
		private void BuildReportsTree()
		{
			treeNavPanelReports.Nodes.Clear();
			AddAndExpandResultsFilters();
		}
		#endregion



		#region
		/// <summary>
		/// Three nested registry checks under LocalMachine, each tried only if the previous key
		/// exists; the result is the deepest level found. Example: the framework and report center
		/// keys exist but the report pack subkey does not, which returns 2. An exception returns
		/// the level reached before it.
		/// </summary>
		private int CheckIfExist()
		{
			int nInstalledPrerequisite = IDN_InstalledPrerequisite_None;
			// Check if we have ReportPack + prerequisite components
			try
			{
				// .Net Framework
				Microsoft.Win32.RegistryKey subKey_dotnet = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v1.1.4322");
				if (null == subKey_dotnet)
				{
					NorveRio.GFILog.LogInfo("NET Framework v1.1.4322 not installed.", new object[]{});
				}
				else
				{
					nInstalledPrerequisite = IDN_InstalledPrerequisite_DotNetFramework;
					Microsoft.Win32.RegistryKey subKeyReportCenter = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Properties.Resources.ReportCenterRegistryKey);
					if (null == subKeyReportCenter)
					{
						NorveRio.GFILog.LogInfo("GFI ReportCenter v3.5 not installed.", new object[]{});
					}
					else
					{
						nInstalledPrerequisite = IDN_InstalledPrerequisite_ReportCenter;
						Microsoft.Win32.RegistryKey subKeyReportPack = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Properties.Resources.ReportCenterRegistryKey + "\\" + Properties.Resources.ReportPackRegistryKeyRelativeToReportPack);
						if (null == subKeyReportPack)
						{
							NorveRio.GFILog.LogInfo("ReportPack is not installed.", new object[]{});
						}
						else
						{
							nInstalledPrerequisite = IDN_InstalledPrerequisite_ReportPack;
							NorveRio.GFILog.LogInfo("ReportPack is installed.", new object[]{});
						}
					}
				}
			}
			catch (Exception ex)
			{
				NorveRio.GFILog.LogError("CheckIfExist Error {0}.", new object[] { ex.Message });
			}
			return nInstalledPrerequisite;
		}

		#region plugin (sub)modules
		/// <summary>
		/// True only for level 3. Each call reads the registry again, so Load and
		/// BuildReportPackTree both repeat the check.
		/// </summary>
		private bool IsReportPackInstalled()
		{
			// Check if we have ReportPack + prerequisite components
			bool blnReportPackAvailable = false;

			int nInstalledPrerequisite = CheckIfExist();
			if (IDN_InstalledPrerequisite_ReportPack == nInstalledPrerequisite)
			{
				blnReportPackAvailable = true;
			}				

			return blnReportPackAvailable;
		}
		
		/// <summary>
		/// With the report pack found, adds five nodes tagged with the executive report page ids,
		/// all using image 6. Otherwise it adds a download node tagged idReportPackUI and a report
		/// center node tagged idReportCenterWebUI. The tags are resolved through
		/// Framework.GetPagePart when a node is selected.
		/// </summary>
		private void BuildReportPackTree()
		{
			if (IsReportPackInstalled())
			{
				// This is for the case when ReportPack is installed.
				this.treeNavPanelReportPack.Title = Properties.Resources.NavigationTreeTitle_ExecutiveReports;
				treeNavPanelReportPack.Nodes.Clear();
				TreeNode node;
				node = new TreeNode(Properties.Resources.ExecutiveReport_NetworkVulnerabilitySummary,6,6);
				node.Tag = "ExecutiveReport_NetworkVulnerabilitySummary";
				treeNavPanelReportPack.Nodes.Add(node);
				node = new TreeNode(Properties.Resources.ExecutiveReport_VulnerableHostsBasedOnVulnerabilityLevel,6,6);
				node.Tag = "ExecutiveReport_VulnerableHostsBasedOnVulnerabilityLevel";
				treeNavPanelReportPack.Nodes.Add(node);
				node = new TreeNode(Properties.Resources.ExecutiveReport_NetworkPatchingStatus,6,6);
				node.Tag = "ExecutiveReport_NetworkPatchingStatus";
				treeNavPanelReportPack.Nodes.Add(node);
				node = new TreeNode(Properties.Resources.ExecutiveReport_SoftwareAudit,6,6);
				node.Tag = "ExecutiveReport_SoftwareAudit";
				treeNavPanelReportPack.Nodes.Add(node);
				node = new TreeNode(Properties.Resources.ExecutiveReport_OperatingSystemAndServicePackDistribution,6,6);
				node.Tag = "ExecutiveReport_OperatingSystemAndServicePackDistribution";
				treeNavPanelReportPack.Nodes.Add(node);
			}
			else
			{
				// This is for the case when ReportPack is NOT installed.
				this.treeNavPanelReportPack.Title = Properties.Resources.NavigationTreeTitle_LandetroReportCenter;
				treeNavPanelReportPack.Nodes.Clear();
				TreeNode node = new TreeNode(Properties.Resources.Reporting_DownloadAndInstallReportPack, 6, 6);
				node.Tag = "idReportPackUI";
				treeNavPanelReportPack.Nodes.Add(node);
				node = new TreeNode(Properties.Resources.Reporting_ReportCenter, 3, 3);
				node.Tag = "idReportCenterWebUI";
				treeNavPanelReportPack.Nodes.Add(node);
			}
		}
		#endregion

		/// <summary>
		/// Adds the three category nodes with string tags and the folder image, then one child per
		/// configured filter. filterTypes[n] holds the category for filter type n, so
		/// CurFilterCategory indexes it directly, and filters in any other category are skipped.
		/// Example: a filter Weekly in category 1 becomes a child of the vulnerability assessment
		/// node with ID Scan_SubNodesUIWeekly. If an exception stops the loop, the categories keep
		/// the filters added so far.
		/// </summary>
		private void AddAndExpandResultsFilters()
		{
			NorveRio.GFILog.LogInfo(">>", new object[]{});
			try
			{
				// create filter types (the "filters")
				TreeNode [] filterTypes = new TreeNode[3];
				TreeNode node;

				// create scan node for Scan Results
				node = new TreeNode(Properties.Resources.Reports_CompleteScans,1,1);
				node.Tag = "Reports_CompleteScans";
				filterTypes[0] = node;
				treeNavPanelReports.Nodes.Add(node);

				// create scan node for Vulnerability Assessment
				node = new TreeNode(Properties.Resources.Reports_VulnerabilityAssessment,1,1);
				node.Tag = "Reports_VulnerabilityAssessment";
				filterTypes[1] = node;
				treeNavPanelReports.Nodes.Add(node);

				node = new TreeNode(Properties.Resources.Reports_NetworkAndSoftwareAudit,1,1);
				node.Tag = "Reports_NetworkAndSoftwareAudit";
				filterTypes[2] = node;
				treeNavPanelReports.Nodes.Add(node);
				
				FiltersConfigClass reportFilter = new FiltersConfigClass();
				string strInitialFilterName = "";
				reportFilter.MoveToFirstFilter(ref strInitialFilterName);
				// The configuration is walked with MoveToFirstFilter and MoveNextFilter until the
				// returned name is null or empty.
				while (strInitialFilterName != "" && strInitialFilterName != null)
				{
					int nFilterType = reportFilter.CurFilterCategory;
					if (nFilterType >= IDN_FilterType_CompleteScans && nFilterType <= IDN_FilterType_NetworkAndSoftwareAudit)
					{
						AddNodeWithDll(filterTypes[nFilterType], strInitialFilterName, 2, "Scan_SubNodesUI" + strInitialFilterName, "subnodesui.dll");
					}
					reportFilter.MoveNextFilter(ref strInitialFilterName);
				}

				// expand the categories
				filterTypes[0].ExpandAll();
				filterTypes[1].ExpandAll();
				filterTypes[2].ExpandAll();

				// Resizing comes after ExpandAll so the new height accounts for the expanded
				// children.
				this.treeNavPanelReports.AutoResize(m_nTreeNavPanelReportsMinimumHeight, GetTreeNavPanelReportsMaximumHeight());
			}
			catch (Exception ex)
			{			
				NorveRio.GFILog.LogError("Error {0}.", new object[] { ex.Message });				
			}
			NorveRio.GFILog.LogInfo("<<", new object[]{});
		}

		/// <summary>
		/// Creates a filter node; a null parent makes it a root node of the filter tree. The zero
		/// handle in its ModuleDetailsForTree tag means its plugin is not loaded yet, and the
		/// selected image is kept the same as the normal one.
		/// </summary>
		private TreeNode AddNodeWithDll(TreeNode parent, string text, int imageIdx, string id, string dll)
		{
			TreeNode node;
			
			// chech if parent is not set
			if (parent == null)
				node = treeNavPanelReports.Nodes.Add(text); // create root node
			else 
				node = parent.Nodes.Add(text); // create node with parent
			// set node image
			node.ImageIndex = imageIdx;
			node.SelectedImageIndex = node.ImageIndex;
			// internal on-node data for further identification
			ModuleDetailsForTree nodeData = new ModuleDetailsForTree();
			nodeData.ID = id;
			nodeData.WindowHandle = new IntPtr(0);
			nodeData.Dll = dll;
			node.Tag = nodeData;

			return node;		
		}

		/// <summary>
		/// Same as AddNodeWithDll, except that the tag is a plain string id, which the selection
		/// handlers read through GetStringFromNodeTag or a direct cast.
		/// </summary>
		private TreeNode AddNodeToTreeNavigationPanel(GfiAppFramework.UI.TreeNavigationPanel navPanel, 
			TreeNode parent, string text, int imageIdx, string id)
		{
			TreeNode node;
			
			// chech if parent is not set
			if (parent == null)
				node = navPanel.Nodes.Add(text); // create root node
			else 
				node = parent.Nodes.Add(text); // create node with parent
			// set node image
			node.ImageIndex = imageIdx;
			node.SelectedImageIndex = node.ImageIndex;
			node.Tag = id;

			return node;		
		}

		/// <summary>
		/// Keeps the visible plugin window sized to the content panel. A null region passed to
		/// InvalidateRgn invalidates the whole client area, and UpdateWindow then paints it at
		/// once.
		/// </summary>
		private void panelPageContent_Resize(object sender, System.EventArgs e)
		{
			// check window/tool visialization
			if (m_hForm.ToInt32() != 0)
			{
				// update window/tool size and position relative to it's parent...
				SetWindowPos(m_hForm, AnalyzeUI.MainPage.HWND_TOP, 0, 0,panelPageContent.Width, panelPageContent.Height, AnalyzeUI.MainPage.SWP_SHOWTOOLWINDOW);
				// ...and repaint controls
				InvalidateRgn(m_hForm, new IntPtr(0), false);
				UpdateWindow(m_hForm);
			}

		}

		/// <summary>
		/// Rebuilds the common task links from the actions that subnodesui.dll reports, whichever
		/// filter is selected. Each Menu element must carry startsGroup, caption and id attributes;
		/// a missing one throws, the catch logs it, and the remaining menus are not added.
		/// </summary>
		private void GenerateActionsList()
		{
			try
			{
				string strPluginName;
				//if you have more then one actions then they should be passed with a next separator "&&"
				strPluginName = "subnodesui.dll";
					
				// clear actions
				actnavCommonTasks.ActionsList.Clear();
				// hide the control
				this.actnavCommonTasks.Visible = false;

				// clear actions
				actnavCommonTasks.ActionsList.Clear();

				//This is for the case when an active filter is sent
				string strXML = Marshal.PtrToStringAuto(GetActions(1,strPluginName));
				// An empty reply leaves lastCommonTasksXmlReceived unchanged, so the context menu
				// keeps the previous actions.
				if (strXML.Length > 0)
				{
					lastCommonTasksXmlReceived = strXML;
					
					XmlDocument xmlDoc = new XmlDocument();
 					xmlDoc.LoadXml(strXML);

					XmlNodeList menuNodes = xmlDoc.SelectNodes("//Menu");

					int nShowingLinksCount = 0;

					foreach (XmlNode menuNode in menuNodes)
					{
						// starts group - make a space to separate this menu item a little 
						if (menuNode.Attributes.GetNamedItem("startsGroup").Value == "1")
						{
							// Separator							
							ActionLinkLabel action1 = new ActionLinkLabel();
							action1.Text = "";
							actnavCommonTasks.ActionsList.Add(action1);
							++nShowingLinksCount;
						}


						ActionLinkLabel action = new ActionLinkLabel();
						action.Text = menuNode.Attributes.GetNamedItem("caption").Value;
						action.Tag = menuNode.Attributes.GetNamedItem("id").Value;
						action.LinkClicked += new LinkLabelLinkClickedEventHandler(action_LinkClicked);
						// A link is enabled when its enabled attribute is absent or exactly "1".
						action.Enabled = 
							((null == menuNode.Attributes.GetNamedItem("enabled")) || ("1" == menuNode.Attributes.GetNamedItem("enabled").Value));

						actnavCommonTasks.ActionsList.Add(action);
						++nShowingLinksCount;
					}

					// Each link takes 21 pixels on top of a 30-pixel base. Example: three menus,
					// one of which starts a group, give four links and 30+84 = 114 pixels.
					actnavCommonTasks.Height = 30 + nShowingLinksCount*21;
				}

				// With no actions the panel is taken out of navigationControl rather than only
				// hidden.
				if (actnavCommonTasks.ActionsList.Count > 0)
				{
					this.actnavCommonTasks.Visible = true;
				}
				else
				{
					// remove nav
					this.navigationControl.Controls.Remove(actnavCommonTasks);
				}

			}
			catch (Exception ex)
			{
				NorveRio.GFILog.LogError("Error {0}.", new object[]{ex.Message});
			}

		}

		/// <summary>
		/// Sends &lt;module&gt;&lt;call module="Scan_SubNodesUI"/&gt;&lt;action
		/// id="…"/&gt;&lt;/module&gt; with the clicked link's id to the selected filter's plugin.
		/// Without a selected filter node the exception is logged.
		/// </summary>
		private void action_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				String strModule = this.ID;
				strModule = "Scan_SubNodesUI";
				string strXMLCall = "<module><call module=\"" + strModule + "\"" + "" + "/><action id=\"" + ((ActionLinkLabel)sender).Tag + "\"/></module>";
				ModuleDetailsForTree selectedNodeData = treeNavPanelReports.SelectedNode.Tag as ModuleDetailsForTree;
				if (selectedNodeData.WindowHandle.ToInt32() != 0)
				{
					SendModuleCommViaWindowsMessaging(selectedNodeData.WindowHandle, strXMLCall);
				}
			}
			catch (Exception ex)
			{			
				NorveRio.GFILog.LogError("action_LinkClicked Error {0}.", new object[] { ex.Message });			
			}
		}

		#endregion

		/// <summary>
		/// Copies the XML into unmanaged UTF-16 memory and passes the pointer as LParam of the
		/// module comm message. The buffer is freed right after SendMessage returns, so the
		/// receiver has to copy the string while it handles the message. A zero handle sends
		/// nothing.
		/// </summary>
		private void SendModuleCommViaWindowsMessaging(IntPtr windowhandle, string xml)
		{
			try
			{
				if (0 != windowhandle.ToInt32())
				{
					IntPtr strive = Marshal.StringToCoTaskMemUni(xml);
					SendMessage(windowhandle, WM_ModuleComm, new IntPtr(0), strive);
					Marshal.FreeCoTaskMem(strive);
				}
			}
			catch (Exception ex)
			{
				NorveRio.GFILog.LogError("SendModuleCommViaWindowsMessaging Error {0}.", new object[] { ex.Message });
			}
		}

		/// <summary>
		/// Handles two kinds of nodes: categories, with string tags, and filters, with
		/// ModuleDetailsForTree tags. A category activates its framework page part and hides any
		/// plugin window; a filter loads or reuses its plugin window and brings it into view. The
		/// tree is disabled during the work and enabled again afterwards, even after an exception,
		/// and the tree's context menu is chosen last.
		/// </summary>
		private void treeNavPanelReports_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			NorveRio.GFILog.LogInfo("{0}>>", new object[] { e.Node.Text });

			if (this.treeNavPanelReports.SelectedNode == null)
			{
				NorveRio.GFILog.LogInfo("SelectedNode is null.", new object[] { });
				return;
			}

			bool bShowActionsAndHelp = false;
			try
			{
				try
				{
					this.treeNavPanelReports.Enabled = false;
				}
				catch
				{
				}

				
				// internal on-node data for further identification
				ModuleDetailsForTree nodeData = e.Node.Tag as ModuleDetailsForTree;
				// Category branch: the node is not a filter, so actions and help are hidden.
				if (nodeData == null)
				{
					// the node is not a scan node

					// hide actions
					this.actnavCommonTasks.Hide();

					// hide help
					this.actionsNavigationPanelExHelp.Hide();

					// The category tag, for example Reports_CompleteScans, is used as the page
					// part id.
					string strModule = GetStringFromNodeTag(e.Node);
					if (strModule != "")
					{
						PageControl control = Framework.GetPagePart(strModule);
						ActivePagePart = control;

						// destroy active child form
						if (null != ActivePagePart && m_hForm.ToInt32() != 0)
						{
							SetWindowPos(m_hForm, AnalyzeUI.MainPage.HWND_BOTTOM, 0, 0, 0, 0, AnalyzeUI.MainPage.SWP_HIDEWINDOW);
							SendMessage(m_hForm, WM_OnHide, new IntPtr(0), new IntPtr(0));
							m_hForm = new IntPtr(0);
						}

						if (e.Node.Text != "")
						{	
							// The text must equal a category resource exactly and
							// case-sensitively, unlike LocateFilterTypeTreeNode, which trims and
							// ignores case.
							int nFilterType = -1;
							if (Properties.Resources.Reports_CompleteScans == e.Node.Text)
							{
								nFilterType = IDN_FilterType_CompleteScans;
							}
							else if (Properties.Resources.Reports_VulnerabilityAssessment == e.Node.Text)
							{
								nFilterType = IDN_FilterType_VulnerabilityAssessment;
							}
							else if (Properties.Resources.Reports_NetworkAndSoftwareAudit == e.Node.Text)
							{
								nFilterType = IDN_FilterType_NetworkAndSoftwareAudit;
							}
							
							if (nFilterType > -1)
							{
								IntPtr hTarget = new IntPtr(0);
								object winHandle = null;
								winHandle = this.Framework.SendRequest(this.ID, strModule, "GetDelphiModuleHandle", false, new object[] {});
								if (winHandle != null)
								{
									hTarget = (IntPtr) winHandle;
									if (hTarget.ToInt32() != 0)
									{
										// The filter type travels as a number in LParam, for
										// example 1 for vulnerability assessment, not as a
										// pointer.
										SendMessage(hTarget, WM_ModuleNameChanged, new IntPtr(0), new IntPtr(nFilterType));
									}
								}

							}
						}						
					}
				}
				else
				{
					// the node is a scan node
					ActivePagePart = null;

					// show actions
					this.actnavCommonTasks.Show();

					// show help
					this.actionsNavigationPanelExHelp.Show();

					// have to load ?
					if ("subnodesui.dll" == nodeData.Dll)
					{
						// this is for "filter" in the results filtering
						bShowActionsAndHelp = true;

						// if not loaded then load it
						IntPtr hLoadedWinHandle = nodeData.WindowHandle;
						IntPtr hTarget = new IntPtr(0);
						// First selection of this node: LoadTool creates the window inside
						// panelPageContent, and the handle is stored in the tag so later
						// selections reuse it.
						if (hLoadedWinHandle.ToInt32() == 0)
						{
							// load plugin
							hTarget = LoadTool(this.panelPageContent.Handle, this.Handle, nodeData.Dll, this.ID);

							// update nodeData and tag
							nodeData.WindowHandle = hTarget;
							e.Node.Tag = nodeData;

							// send filter name to the plugin
							SendNameOfCurrentFilter();
						}
						else
						{
							// else show it
							hTarget = hLoadedWinHandle;
						}

						// tell form about the plugin opening
						SendMessage(nodeData.WindowHandle, WM_NOTIFY_PLUGIN, new IntPtr(0), new IntPtr(0));

						// update actions
						GenerateActionsList();
						

						// When the target is already on screen nothing is swapped. Otherwise the
						// old window is hidden and notified, m_hForm is switched, the new window
						// is reparented, sized to the panel and notified that it is visible.
						if (m_hForm != hTarget) // no reason to do anything if every thing is already set
						{
							// hide opened tool first
							if (m_hForm.ToInt32() != 0)
							{
								SetWindowPos(m_hForm, AnalyzeUI.MainPage.HWND_BOTTOM, 0, 0, 0, 0, AnalyzeUI.MainPage.SWP_HIDEWINDOW);
								SendMessage(m_hForm, WM_OnHide, new IntPtr(0), new IntPtr(0));
							}

							// set new tool window
							m_hForm = hTarget;

							// apply hechic to it
							SetToolParent(this.panelPageContent.Handle, this.Handle, nodeData.Dll);

							// set new tool window visible
							SetWindowPos(m_hForm, HWND_TOP, 0, 0, panelPageContent.Width, panelPageContent.Height, AnalyzeUI.MainPage.SWP_SHOWTOOLWINDOW);

							// tell the new opened tool that it's visible
							SendMessage(m_hForm, WM_OnShow, new IntPtr(0), new IntPtr(0));
							
							ActivePagePart = null;
						}
					}
					
					// we are using this to handle the broadcast request from com extension if scanui will open use similar logic to keep it's title updated
					// if not loaded and subNodeUI - then load it first send request with handle
					if (!nodeData.Loaded && 
						"subnodesui.dll" == nodeData.Dll)
					{
						if (nodeData.WindowHandle.ToInt32() == 0)
						{
							// lets find it
							IntPtr hTarget = new IntPtr(0);
							Object winHandle = null;
							winHandle = this.Framework.SendRequest(this.ID, nodeData.ID, "GetDelphiModuleHandle", false, new object[]{ });
							if (winHandle != null)
							{
								hTarget = (IntPtr) winHandle;
								if (hTarget.ToInt32() != 0)
								{
									nodeData.WindowHandle = hTarget;
								}
							}
						}

						if (nodeData.WindowHandle.ToInt32() != 0)
						{
							// send module name then handle
							IntPtr nameStrive = Marshal.StringToCoTaskMemUni(nodeData.ID);
							SendMessage(nodeData.WindowHandle, WM_ModuleNameChanged, new IntPtr(0), nameStrive);
							Marshal.FreeCoTaskMem(nameStrive);

							nameStrive = Marshal.StringToCoTaskMemUni(this.Handle.ToString());
							SendMessage(nodeData.WindowHandle, WM_FrameworkParentHandle, new IntPtr(0), nameStrive);
							Marshal.FreeCoTaskMem(nameStrive);
						}
					}
					// Nodes rebuilt by BuildReportsTree are new objects, so this one-time step
					// runs again for them.
					nodeData.Loaded = true;
				}
			}
			catch (Exception ex)
			{
				NorveRio.GFILog.LogError("Error {0}.", new object[] { ex });			
			}

			// activate the tree
			try
			{
				this.treeNavPanelReports.Enabled = true;
			}
			catch
			{
			}

			// update for ctx menu
			if (bShowActionsAndHelp)
			{
				this.treeNavPanelReports.ContextMenuStrip = this.contextMenuStripResultsFilteringTreeView;
			}
			else 
			{
				if (null == this.ActivePagePart)
				{
					this.treeNavPanelReports.ContextMenuStrip = null;
				}
				else
				{
					this.treeNavPanelReports.ContextMenuStrip = this.ActivePagePart.ContextMenuStrip;
				}
			}


			NorveRio.GFILog.LogInfo("{0}<<", new object[] { e.Node.Text });

		}

		/// <summary>
		/// Mirrors GenerateActionsList from the cached actions XML: the same attribute rules, an
		/// empty-text item in place of each group spacer, and each item's id stored in its Tag for
		/// the click handler.
		/// </summary>
		private void UpdateContextMenuStripForScanFilter()
		{
			try
			{
				// remove the existing
				this.contextMenuStripResultsFilteringTreeView.Items.Clear();
				//This is for the case when an active filter is sent
				if (lastCommonTasksXmlReceived.Length > 0)
				{
					XmlDocument xmlDoc = new XmlDocument();
					xmlDoc.LoadXml(lastCommonTasksXmlReceived);

					XmlNodeList menuNodes = xmlDoc.SelectNodes("//Menu");
					foreach (XmlNode menuNode in menuNodes)
					{
						// starts group - make a space to separate this menu item a little 
						if (menuNode.Attributes.GetNamedItem("startsGroup").Value == "1")
						{
							this.contextMenuStripResultsFilteringTreeView.Items.Add("");
						}

						ToolStripItem item = this.contextMenuStripResultsFilteringTreeView.Items.Add(menuNode.Attributes.GetNamedItem("caption").Value);
						item.Tag = menuNode.Attributes.GetNamedItem("id").Value;
						item.Click += new EventHandler(contextMenuStripResultsFilteringTreeView_Item_Click);
						item.Enabled = 
							((null == menuNode.Attributes.GetNamedItem("enabled")) || ("1" == menuNode.Attributes.GetNamedItem("enabled").Value));

						
					}
				}
			}
			catch (Exception ex)
			{
				NorveRio.GFILog.LogError("Error {0}.", new object[] { ex.Message });
			}

		}


		/// <summary>
		/// Every analyze node tag is a string page id. The report pack tree is shown only for
		/// Reporting. Every section other than results filtering hides the plugin window, the
		/// filter tree, actions and help, and activates its own page part; results filtering shows
		/// the filter tree instead.
		/// </summary>
		private void treeNavPanelAnalyze_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			string lcPageID = (string) e.Node.Tag;

			// panels
            if (lcPageID != "AnalyzeUI_Reporting")
                this.treeNavPanelReportPack.Hide();
            else
                this.treeNavPanelReportPack.Show();
			
			if (lcPageID != "AnalyzeUI_ResultsFiltering")
			{
				// destroy active child form
				if (m_hForm.ToInt32() != 0)
				{
					SetWindowPos(m_hForm, AnalyzeUI.MainPage.HWND_BOTTOM, 0, 0, 0, 0, AnalyzeUI.MainPage.SWP_HIDEWINDOW);
					SendMessage(m_hForm, WM_OnHide, new IntPtr(0), new IntPtr(0));
					m_hForm = new IntPtr(0);
				}

				// hide the tree
				this.treeNavPanelReports.Hide();

				// hide actions
				this.actnavCommonTasks.Hide();

				// hide help
				this.actionsNavigationPanelExHelp.Hide();

				PageControl control = Framework.GetPagePart(lcPageID);
				ActivePagePart = control;
			}
			else
				this.treeNavPanelReports.Show();


			if (lcPageID == "AnalyzeUI_ResultsFiltering")
			{
				TreeNode node = this.treeNavPanelReports.SelectedNode;
				if (null == node)
				{
					// With nothing selected the first category is chosen; BuildReportsTree always
					// adds three categories unless it failed before adding them.
					this.treeNavPanelReports.SelectedNode = this.treeNavPanelReports.Nodes[0];
				}
				else
				{
					// The handler is called directly with the node that is already selected, so
					// its plugin window is brought back into view.
					TreeViewEventArgs navargs = new TreeViewEventArgs(node);
					treeNavPanelReports_AfterSelect(this, navargs);
				}
			}
            else if (lcPageID == "AnalyzeUI_Reporting")
			{
				TreeNode node = this.treeNavPanelReportPack.SelectedNode;
				if (null == node)
				{
					this.treeNavPanelReportPack.SelectedNode = this.treeNavPanelReportPack.Nodes[0];
				}
				else
				{
					// Same pattern for the report pack tree: the already selected entry is run
					// through its handler again.
					TreeViewEventArgs navargs = new TreeViewEventArgs(node);
					treeNavPanelReportPack_AfterSelect(this, navargs);
				}
			}

			// For results filtering with a plugin shown, ActivePagePart is null and the analyze
			// tree gets no context menu.
			if (null == ActivePagePart)
			{
				this.treeNavPanelAnalyze.ContextMenuStrip = null;
			}
			else
			{
				this.treeNavPanelAnalyze.ContextMenuStrip = this.ActivePagePart.ContextMenuStrip;
			}
		}


		/// <summary>
		/// Returns the trimmed string tag, or "" for a null node, a null tag or a blank tag. The
		/// direct cast throws on a non-string tag, so callers use it only on nodes whose tags are
		/// page ids.
		/// </summary>
		private string GetStringFromNodeTag(TreeNode node)
		{
			string lcModule = "";
			if (null != node)
			{
				Object tagAsObj = node.Tag;
				if (tagAsObj != null)
				{
					string lcNodeTag = (string)tagAsObj;
					lcNodeTag = lcNodeTag.Trim();
					if (lcNodeTag != "")
					{
						lcModule = lcNodeTag;
					}
				}
			}
			return lcModule;
		}

		/// <summary>
		/// Activates the page part named by the tag and takes over its context menu. OnShow is sent
		/// only when that page part exists; otherwise the menu is cleared.
		/// </summary>
		private void treeNavPanelReportPack_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			try
			{
				//ReportPack
				string lcModule = GetStringFromNodeTag(e.Node);
				if (lcModule != "")
				{
					PageControl control = Framework.GetPagePart(lcModule);					
					ActivePagePart = control;
					if (null == ActivePagePart)
					{
						this.treeNavPanelReportPack.ContextMenuStrip = null;
					}
					else
					{
						this.treeNavPanelReportPack.ContextMenuStrip = this.ActivePagePart.ContextMenuStrip;
						Framework.SendRequest(this.ID, lcModule, IDS_Request_Method_OnShow, false, false, (object[])null);
					}
				}
			}
			catch (Exception ex)
			{
				NorveRio.GFILog.LogError("Error {0}", new object[] { ex.Message });
			}
		}

		#region CompositePageControl implementation
		/// <summary>
		/// The part is saved, cleared and set again so the ActivePagePart setter runs with a change
		/// of value even though the same part ends up active.
		/// </summary>
		public override void OnSelect()
		{
			// clear status bar
			Framework.SetStatusBar("", -1, false);

			// send request to active page part to show it's status bar items
			GfiAppFramework.UI.PageControl pageControl = ActivePagePart;
			ActivePagePart = null;
			ActivePagePart = pageControl;
		}

		/// <summary>
		/// Passes the leave on to the active page part before marking the page inactive.
		/// </summary>
		public override void OnLeave()
		{
			if (ActivePagePart != null)
				ActivePagePart.OnLeave();
			isActive = false;
		}
		
		/// <summary>
		/// Reached through OnRequest with XML forwarded by the framework, and acts only when caller
		/// is ScanFiltersUI and method is AddNewFilter. Example: params p_strNewFilterType=2 and
		/// p_strNewFilterName=Audit1 add Audit1 under the network and software audit category. A
		/// param without a value attribute throws, and OnRequest logs it.
		/// </summary>
		private void ModuleComm_AddNewFilter(string p_strXml)
		{
			if (p_strXml != "")
			{
				XmlDocument xmldoc = new XmlDocument();
				xmldoc.LoadXml(p_strXml);

				XmlNode p_InterconnectionModule_ModuleCommXmlNodeLevel2 = xmldoc.SelectSingleNode("//call");
				if (p_InterconnectionModule_ModuleCommXmlNodeLevel2 != null)
				{
					// if the call is for the overseeing module
					if (p_InterconnectionModule_ModuleCommXmlNodeLevel2.Attributes.GetNamedItem("caller") != null && 
						p_InterconnectionModule_ModuleCommXmlNodeLevel2.Attributes.GetNamedItem("method") != null && 
						"ScanFiltersUI" == p_InterconnectionModule_ModuleCommXmlNodeLevel2.Attributes.GetNamedItem("caller").Value && 
						IDS_ModuleComm_Method_AddNewFilter == p_InterconnectionModule_ModuleCommXmlNodeLevel2.Attributes.GetNamedItem("method").Value)
					{
						// its the overseeing module "Filters"
						int p_nNewFilterType = 0;
						XmlNode p_XmlNode_NewFilterType_ModuleComm = p_InterconnectionModule_ModuleCommXmlNodeLevel2.SelectSingleNode("params/param[@name='p_strNewFilterType']");
						if (p_XmlNode_NewFilterType_ModuleComm != null && p_XmlNode_NewFilterType_ModuleComm.Attributes.GetNamedItem("value").Value != null)
						{
							try
							{
								// A value that fails to parse is logged and the type stays 0, so
								// the filter goes under the complete scans category.
								p_nNewFilterType = int.Parse(p_XmlNode_NewFilterType_ModuleComm.Attributes.GetNamedItem("value").Value);
							}
							catch (Exception e)
							{
								NorveRio.GFILog.LogInfo("Wrong parameter passed as new filter type {0}. Error {1}",
									new object[] { p_XmlNode_NewFilterType_ModuleComm.Attributes.GetNamedItem("value").Value, e });  
							}
						}

						string p_strNewFilterName = "";
						XmlNode p_XmlNode_NewFilterName_ModuleComm = p_InterconnectionModule_ModuleCommXmlNodeLevel2.SelectSingleNode("params/param[@name='p_strNewFilterName']");
						if (p_XmlNode_NewFilterName_ModuleComm != null && p_XmlNode_NewFilterName_ModuleComm.Attributes.GetNamedItem("value").Value != null)
						{
							p_strNewFilterName = p_XmlNode_NewFilterName_ModuleComm.Attributes.GetNamedItem("value").Value;
						}

						// An empty name or a type outside 0 to 2 leaves the tree unchanged; the
						// new node is added but not selected.
						if (!string.IsNullOrEmpty(p_strNewFilterName) && 
							p_nNewFilterType >= IDN_FilterType_CompleteScans && p_nNewFilterType <= IDN_FilterType_NetworkAndSoftwareAudit)
						{
							TreeNode nodeFilterTypeTreeNode = null;
							// If no category node matches, the null parent makes AddNodeWithDll
							// add the filter as a root node.
							nodeFilterTypeTreeNode = LocateFilterTypeTreeNode(p_nNewFilterType);
							AddNodeWithDll(nodeFilterTypeTreeNode, p_strNewFilterName, 2, "Scan_SubNodesUI" + p_strNewFilterName, "subnodesui.dll");

							// resize component
							this.treeNavPanelReports.AutoResize(m_nTreeNavPanelReportsMinimumHeight, GetTreeNavPanelReportsMaximumHeight());
						}
					}
				}
			}
		}

		/// <summary>
		/// The two checks are independent: Refresh rebuilds the filter tree when it no longer
		/// matches the configuration, and the from-framework method with a non-empty string first
		/// argument is tried as a new-filter call. The result is always null, and errors are logged
		/// at info level.
		/// </summary>
		public override object OnRequest(string senderId, string method, params object[] list)
		{
			try
			{
				// method refresh
				if (!string.IsNullOrEmpty(method) && IDS_Request_Method_Refresh == method)
				{
					// refresh tree
					RefreshScanFiltersTreeView();
				}

				// method from framework
				if (list != null && 
					list.Length > 0 && list[0] is string && 
					method == IDS_OnRequest_Method_FromFramework)
				{
					string p_moduleRequest = list[0] as string;
					if (p_moduleRequest != "")
					{
						// tell the result filtration that new filter was added
						ModuleComm_AddNewFilter(p_moduleRequest);
					}
				}
			}
			catch (Exception ex)
			{
				NorveRio.GFILog.LogInfo("Error {0}.", new object[] { ex.Message });
			}
			return null;
		}

		/// <summary>
		/// Returns true when every configured filter has a node in the tree and the tree holds no
		/// other filter nodes. The filters are then not reloaded.
		/// </summary>
		private bool ScanFiltersTreeViewIsUpToDate()
		{
			bool t_bResultCacheIsOutdated = false; // 'false' means this proc will reload the filters only if any change occured, 
			// 'true' means to reload the filters in every case, no matter what happened with DB
			int nConfiguredFilters = 0;

			try
			{
				FiltersConfigClass reportFilter = new FiltersConfigClass();
				string szFilterName = "";

				// Iterate through all categories
				reportFilter.MoveToFirstFilter(ref szFilterName);
				while (!string.IsNullOrEmpty(szFilterName))
				{
					int nFilterType = reportFilter.CurFilterCategory;
					if (nFilterType >= IDN_FilterType_CompleteScans && nFilterType <= IDN_FilterType_NetworkAndSoftwareAudit)
					{
						bool bFound = false;
						nConfiguredFilters++;
						try
						{
							foreach (TreeNode eventualNode in treeNavPanelReports.Nodes)
							{
								// The inner break leaves only the child loop, so the found flag is
								// checked here to stop the category loop as well.
								if (bFound)
								{
									break;
								}

								foreach (TreeNode node in eventualNode.Nodes)
								{
									if (node != null)
									{
										// internal on-node data for further identification
										ModuleDetailsForTree nodeData = node.Tag as ModuleDetailsForTree;
										if (nodeData != null)
										{
											if (string.IsNullOrEmpty(nodeData.ID))
											{
												// Filter nodes with an empty ID never match.
												continue;
											}
											if ("Scan_SubNodesUI" + szFilterName == nodeData.ID)
											{
												bFound = true;
												break;
											}
										}
									}
								}
							}
						}
						catch
						{
						}
						if (!bFound)
						{
							t_bResultCacheIsOutdated = true;
						}
					}

					reportFilter.MoveNextFilter(ref szFilterName);
				}

				// a filter node whose filter is no longer configured also makes the tree outdated
				foreach (TreeNode eventualNode in treeNavPanelReports.Nodes)
				{
					foreach (TreeNode node in eventualNode.Nodes)
					{
						if (node.Tag is ModuleDetailsForTree)
						{
							nConfiguredFilters--;
						}
					}
				}
				if (nConfiguredFilters != 0)
				{
					t_bResultCacheIsOutdated = true;
				}
			}
			catch (Exception ex)
			{			
				NorveRio.GFILog.LogError("Error {0}.", new object[] { ex.Message });				
			}
			return !t_bResultCacheIsOutdated;
		}

		/// <summary>
		/// Rebuilds only when the tree no longer matches the configuration. The selected node's
		/// text and the active page part are remembered before rebuilding; afterwards the same text
		/// is looked for among the categories, then among their children, falling back to the first
		/// category. Matching by visible text means a deleted or renamed filter falls back.
		/// </summary>
		private void RefreshScanFiltersTreeView()
		{
			try
			{
				// The tree is rebuilt only when the configured filters differ from the current
				// filter nodes.
				if (!ScanFiltersTreeViewIsUpToDate())
				{
					// update the tree
					string strSelectedEventualTreeNodeName = "";
					TreeNode treenodeSelectedBeforeReloadingFilters = this.treeNavPanelReports.SelectedNode;
					if (null != treenodeSelectedBeforeReloadingFilters)
					{
						// save the Reports_XYZ (Complete Scans, NSAudit, or Vulnerabilities Scan) node if it was selected
						strSelectedEventualTreeNodeName = treenodeSelectedBeforeReloadingFilters.Text;
					}

					

					PageControl pagecontrolVisibleBeforeReloadingFilters = ActivePagePart;

					// Reload Filters collection
					BuildReportsTree();
					bool blnAvailableEventualNodeWasFound = false;
					// Each category's own text is checked before its children, and the first match
					// wins.
					foreach (TreeNode eventualNodeInRefreshedTree in treeNavPanelReports.Nodes)
					{
						if (blnAvailableEventualNodeWasFound)
						{
							break;
						}
						if (eventualNodeInRefreshedTree != null && 
							eventualNodeInRefreshedTree.Text != null && 
							eventualNodeInRefreshedTree.Text.Length > 0 && 
							eventualNodeInRefreshedTree.Text == strSelectedEventualTreeNodeName)
						{
							// if we are here it means that we found a node for a scan filter of the same type as the one that we had selected before reloading
							this.treeNavPanelReports.SelectedNode = eventualNodeInRefreshedTree;
							blnAvailableEventualNodeWasFound = true;						
							break;					
						}

						// search for expired scan filter name
						foreach (TreeNode node in eventualNodeInRefreshedTree.Nodes)
						{
							if (node != null && 
								node.Text != null && 
								node.Text.Length > 0 && 
								node.Text == strSelectedEventualTreeNodeName)
							{
								this.treeNavPanelReports.SelectedNode = node;
								blnAvailableEventualNodeWasFound = true;						
								break;					
							}
						}

					}

					// Nodes[0] is the complete scans category, the first node added by
					// AddAndExpandResultsFilters.
					if (!blnAvailableEventualNodeWasFound && 
						this.treeNavPanelReports.Nodes.Count > 0)
					{
						// In the situation when 
						// 1. we lost DB performance and/or lost connectivity to the DB
						// 2. the strSelectedEventualTreeNodeName equals to Reports_XYZ (Complete Scans, NSAudit, or Vulnerabilities Scan) eventual tree nodes and we erased all results because of known reason
						// 3. reloading Filters (scanfilters rows ) takes place as well ==> strSelectedEventualTreeNodeName does NOT correspond to a YYYYMMDD_NNNNNNNNNN child node of one of the 3 Reports_XYZ nodes because the reload is taking place
						// ==> in all the situations listed above we should select the first node
						this.treeNavPanelReports.SelectedNode = this.treeNavPanelReports.Nodes[0];
					}

					// The page part is restored only if one was active, since the reselection
					// above may have changed it.
					if (null != pagecontrolVisibleBeforeReloadingFilters)
					{
						ActivePagePart = pagecontrolVisibleBeforeReloadingFilters;
					}
				}	
			}
			catch (Exception ex)
			{			
				NorveRio.GFILog.LogError("Error {0}.", new object[] { ex.Message });				
			}
			
		}

		/// <summary>
		/// Maps outside ids to analyze node tags: both results filtering ids go to the same node,
		/// and AnalyzeUI_ReportPack maps to Reporting. Selecting the analyze node leaves the rest
		/// to its handler. Unknown ids only log. The map is rebuilt on every call.
		/// </summary>
		public override void SelectPagePart(string id)
		{
			NorveRio.GFILog.LogInfo(">> {0}", new object[] { id });
			try
			{
				System.Collections.Generic.Dictionary<string, string> dictArgToPageAndEventualTreeNode =
					new System.Collections.Generic.Dictionary<string, string>();
				dictArgToPageAndEventualTreeNode.Add("Reports_ResultsFiltering", "AnalyzeUI_ResultsFiltering");
				dictArgToPageAndEventualTreeNode.Add("AnalyzeUI_ResultsFiltering", "AnalyzeUI_ResultsFiltering");
				dictArgToPageAndEventualTreeNode.Add("compareui", "compareui");
				dictArgToPageAndEventualTreeNode.Add("idSecurityScanner", "idSecurityScanner");
				dictArgToPageAndEventualTreeNode.Add("AnalyzeUI_Reporting", "AnalyzeUI_Reporting");
				dictArgToPageAndEventualTreeNode.Add("AnalyzeUI_ReportPack", "AnalyzeUI_Reporting");
				if (dictArgToPageAndEventualTreeNode.ContainsKey(id))
				{
					string strEventualTreeNode = "";
					if (dictArgToPageAndEventualTreeNode.TryGetValue(id, out strEventualTreeNode))
					{
						foreach (TreeNode node in this.treeNavPanelAnalyze.Nodes)
						{
							if ((string) node.Tag == strEventualTreeNode)
							{
								this.treeNavPanelAnalyze.SelectedNode = node;
								break;
							}
						}
					}
				}
				else if ("ScanFilter_AutoRemediation" == id)
				{
					foreach (TreeNode eventualNode in this.treeNavPanelReports.Nodes)
					{
						foreach (TreeNode node in eventualNode.Nodes)
						{
							if (null != node.Tag)
							{
								ModuleDetailsForTree nodeData = node.Tag as ModuleDetailsForTree;
								if (null != nodeData && ("Scan_SubNodesUIAuto-Remediation" == nodeData.ID) )
								{
									foreach (TreeNode navigationPanelNode in this.treeNavPanelAnalyze.Nodes)
									{
										if ((string) navigationPanelNode.Tag == "AnalyzeUI_ResultsFiltering")
										{
											this.treeNavPanelAnalyze.SelectedNode = navigationPanelNode;
											this.treeNavPanelReports.SelectedNode = node;
											break;
										}
									}
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				NorveRio.GFILog.LogInfo("Error {0}.", new object[] { ex.Message });
			}
			NorveRio.GFILog.LogInfo("<< {0}", new object[] { id });
        }
        #endregion

		/// <summary>
		/// Opens the results filtering help topic.
		/// </summary>
		private void actionLinkLabelFilteringResults_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Utils.HelpLauncher.Launch(this, IDS_ResultsFiltering_TopicID);
		}


		/// <summary>
		/// Sends the same XML as action_LinkClicked, using the clicked menu item's Tag as the
		/// action id.
		/// </summary>
		private void contextMenuStripResultsFilteringTreeView_Item_Click(object sender, System.EventArgs e)
		{		
			try
			{
				String strModule = this.ID;
				strModule = "Scan_SubNodesUI";
				string strXMLCall = "<module><call module=\"" + strModule + "\"" + "" + "/><action id=\"" + ((ToolStripItem)sender).Tag + "\"/></module>";
				ModuleDetailsForTree selectedNodeData = treeNavPanelReports.SelectedNode.Tag as ModuleDetailsForTree;
				if (selectedNodeData.WindowHandle.ToInt32() != 0)
				{
					SendModuleCommViaWindowsMessaging(selectedNodeData.WindowHandle, strXMLCall);
				}
			}
			catch (Exception ex)
			{			
				NorveRio.GFILog.LogError("action_LinkClicked Error {0}.", new object[] { ex.Message });			
			}
			
		}

		/// <summary>
		/// The items are rebuilt each time the menu opens, so they follow the last actions that
		/// GenerateActionsList fetched.
		/// </summary>
		private void contextMenuStripResultsFilteringTreeView_Opening(object sender, CancelEventArgs e)
		{
			UpdateContextMenuStripForScanFilter();
		}
	}
}
