/*
 * Shows tasks as a tree of task, computer, patch and patch status, rebuilt from the database and
 * kept current from messages read over a named pipe. A background worker serves one pipe client at
 * a time, stores each message in one of four slots under its lock and reports progress with a
 * number naming the slot. The UI-thread handler copies the slot, marks it read and pulses the
 * worker, which waits before overwriting an unread slot. Cancel queries are answered by invoking
 * IsTaskCaceling on the UI thread. Task nodes carry a TDeployObject in Tag, computer nodes a
 * CompDeployStatus.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using GfiAppFramework;
using GfiAppFramework.UI;
using GfiAppFramework.Utils;
using Microsoft.Win32;
using StatisticsUI;
using LsapiDotnet;
using bralavio;
using NorveRio;
using CRMIMODULELib;

namespace OperationsDeploys
{
	[PagePart()]
    public partial class SchedDeploys : PageControl
	{
        /// <summary>
        /// CreateNamedPipe returns this value, as an IntPtr of -1, on failure; DoWork compares the
        /// new handle against it before using the pipe.
        /// </summary>
        const int INVALID_HANDLE_VALUE = -1; // definition values taken from pingnet
        /// <summary>
        /// ConnectNamedPipe returns false with this code when a client opened the pipe between
        /// CreateNamedPipe or DisconnectNamedPipe and the connect call. DoWork treats it as a
        /// successful connection and goes on to read; any other code ends the worker.
        /// </summary>
        const ulong ERROR_PIPE_CONNECTED = 535;

		#region Member declarations
        /// <summary>
        /// Lets the worker thread call IsTaskCaceling through Control.Invoke, which runs the call
        /// on the thread that owns the control's handle and blocks the worker until it returns. The
        /// tree is therefore only read and changed on the UI thread. The int is the task ID from
        /// the pipe message, and the bool becomes the reply.
        /// </summary>
        public delegate bool CheckCancel(int taskID);
        /// <summary>
        /// Bound in the constructor before the worker starts, so it is set by the time a
        /// cancellation query, message type 4, can arrive.
        /// </summary>
        public CheckCancel cancelCheck;

        /// <summary>
        /// One lock per shared slot below. The worker takes it to write a pipe message into the
        /// slot and the matching report method takes it to copy the slot out; each also serves as
        /// the Monitor on which the worker waits and the report method pulses.
        /// </summary>
        private static readonly object deployTaskDataLock = new object();
        private static readonly object deployStatusDataLock = new object();
        private static readonly object deployPatchStatusDataLock = new object();
        private static readonly object deployNoActionRequiredLock = new object();

        /// <summary>
        /// Shared slots, one per message kind, written by the worker and read on the UI thread.
        /// bRead is the handshake flag: true means the last value was taken, so the worker may
        /// write. The worker sets it false after writing, and the report method sets it true and
        /// pulses. DoWork sets all four true before its loop, so the first message of each kind
        /// never waits.
        /// </summary>
        private TDeployTask deployTaskData = new TDeployTask();
        private TDeployStatus deployStatusData = new TDeployStatus();
        private TDeployPatchStatus deployPatchStatusData = new TDeployPatchStatus();
        private TDeployNoActionRequired deployNoActionRequired = new TDeployNoActionRequired();

        /// <summary>
        /// Progress of notifying the scheduled scan module, moving only upward. 0 means nothing was
        /// sent yet; 1 means a WakeUp request already made the page send its autoremediation links;
        /// 2 means OnSelect has sent the wake-up call. For example, WakeUp at 0 sends the links and
        /// sets 1, a later OnSelect sends WAKEUP without resending the links and sets 2, and after
        /// that neither OnSelect nor WakeUp sends anything.
        /// </summary>
        private int ssNeedsToBeNotified = 0;
		#endregion

		#region Construction, Loading, Destruction
		/// <summary>
		/// InitializeComponent runs first so the tree exists for the load. The tree is then filled
		/// synchronously before the worker starts, so every pipe report handled later finds the
		/// database tasks in place and merges into an existing task node by ID instead of adding a
		/// duplicate.
		/// </summary>
		public SchedDeploys()
		{
			InitializeComponent();

            GFILog.InitializeLogging("OpsDeployments", "dashboard");

            try
            {
                GFILog.LogInfo("First log.");
                this.CreateControl(); // load the control so starting events are sent


                // Set context menu handler
                this.ContextMenuStrip = this.contextMenuNode;

                // Must be assigned before RunWorkerAsync, because the worker invokes this delegate
                // for every cancellation query.
                cancelCheck = new CheckCancel(IsTaskCaceling);

                // Catches its own exceptions, so a database failure leaves an empty or partial
                // tree but still lets the worker start below.
                LoadOldDeployTasksFromDB();

                GFILog.LogInfo("Calling worker!");
                // Starts the pipe loop on a pool thread; its reports come back to this thread
                // through ProgressChanged.
                backgroundSchedDeploy.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                // An exception here, such as one from RunWorkerAsync, is only logged, so the page
                // can stay up without live pipe updates.
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }
		}
		#endregion

		#region Events
        /// <summary>
        /// Dispatches framework requests by method name and always returns null. Any exception,
        /// such as a first argument that is not an int for a select request, is logged and
        /// swallowed. Both refresh forms rebuild the whole tree from the database, which clears
        /// selection and expansion and replaces any nodes added from the pipe with what the query
        /// returns.
        /// </summary>
        public override object OnRequest(string senderId, string method, params object[] list)
        {
            GFILog.LogInfo("Request received from: {0} with method: {1}", senderId, method);
            try
            {
                // A select request needs the task ID as its first argument; with an empty list the
                // select is not performed.
                if (method == ConstansID.IDS_REQM_SelectRemediation && list.Length > 0)
                {
                    // An explicit task selection request from SS module (as a reply to an earlier request from our side)
                    int taskID = (int)list[0];
                    SelectTask(taskID);
                }
                else if (method == ConstansID.IDS_REQM_WakeUp)
                {
                    // Acts only in state 0. It sends the links once and moves to 1, so repeated
                    // WakeUp requests, or one after OnSelect has run, send nothing.
                    if (ssNeedsToBeNotified == 0)
                    {
                        ParseForAutoremediationNotifications();
                        ssNeedsToBeNotified = 1;
                    }
                }
                else if (method == ConstansID.IDS_REQM_RequestLinks)
                {
                    // Unlike WakeUp, this resends every link on each request and leaves
                    // ssNeedsToBeNotified unchanged.
                    ParseForAutoremediationNotifications();
                }
                else if (method == "Refresh")
                {
                    LoadOldDeployTasksFromDB();
                }
                else if (method == "from framework" && list.Length > 0 && list[0] is string)
                {
                    string message = (list[0] as string);
                    // Matched by substring, so any string argument containing Refresh triggers a
                    // reload; a non-string first argument is ignored.
                    if (message.Contains("Refresh"))
                    {
                        LoadOldDeployTasksFromDB();
                    }
                }
            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Runs the wake-up only while the state is below 2, so at most once per page instance. It
        /// sends WAKEUP to the scheduled scan module, sends the autoremediation links unless a
        /// WakeUp request already did (state 1), and moves to 2. The status bar reset and
        /// base.OnSelect run on every selection, the latter even after an exception.
        /// </summary>
        public override void OnSelect()
        {
            try
            {
                if (ssNeedsToBeNotified < 2)
                {
                    // Force reloading the task list in case we reloaded the module
                    GFILog.LogInfo("Waking up ss module...");
                    base.Framework.SendRequest(ConstansID.MODULE_ID, ConstansID.IDS_OpSSID, "WAKEUP", false, null);
                    GFILog.LogInfo("Wake up call sent.");

                    if (ssNeedsToBeNotified < 1)
                    {
                        GFILog.LogInfo("Parsing for autoremediation links");
                        ParseForAutoremediationNotifications();
                        GFILog.LogInfo("Items parsed");
                    }
                    ssNeedsToBeNotified = 2;
                }

                // Clears the status bar text each time the page is selected.
                this.Framework.SetStatusBar("", -1, false);
            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }

            base.OnSelect();
        }
		#endregion
        
        #region Loading
        /// <summary>
        /// Rebuilds the tree from one query. Each row describes one task, computer and patch, using
        /// columns TaskID, Type, DateStarted, Session, Target, Completed, Error, PatchType,
        /// DisplayName and DeploymentDetailCompleted. Rows are grouped into nodes by matching the
        /// task by TaskID in Tag and the computer by node text, so rows of one task need not be
        /// adjacent. A task's status starts at Done and is folded with each new computer's
        /// Completed code through UpdateDeployTaskStatus. Every task node gets a TDeployObject Tag,
        /// which later casts depend on.
        /// </summary>
        private void LoadOldDeployTasksFromDB()
        {
            // totalCount counts task nodes created and funcCount counts those that got a computer
            // child. The log reports the difference as non-expandable tasks, and funcCount alone
            // decides whether Expand all is enabled after the load.
            int totalCount = 0;
            int funcCount = 0;

            try
            {
                // Cleared before connecting, so a failure anywhere below leaves the tree empty or
                // holding only the rows handled before the exception.
                treeViewDeploy.Nodes.Clear();

                // Open connection
                GenericDbConnection con = new GenericDbConnection();
                con.Connect();


                // Get number of tasks per database
                MSPatchDeploymentClass mspd = new MSPatchDeploymentClass();
                string numberStr;
                mspd.GetOption("NumberOfDeploymentsToLoad", out numberStr);
                // A null option converts to 0, which is then formatted into the query. A
                // non-numeric value throws a FormatException, which is caught at the end and
                // leaves an empty tree.
                int numberOfDeployments = System.Convert.ToInt32(numberStr);


                // Get number of rows
                string bigQueryString = string.Format(ConstansID.IDS_QRY_LoadOld, numberOfDeployments);
                // The option value fills the {0} placeholder of the IDS_QRY_LoadOld template.
                DataSet ds = con.GetDataSet(bigQueryString);
                // Closed as soon as the data set is filled; everything after works on the
                // in-memory tables, of which only the first is read.
                con.Close();


                // Create tree
                DataTable schedInfo = ds.Tables[0];
                foreach (DataRow rw in schedInfo.Rows)
                {
                    // Do we need a new parent?
                    int taskId = System.Convert.ToInt32(rw["TaskID"].ToString());
                    bool createNew = true;
                    TreeNode tndTaskNode = null;

                    // Scans existing task nodes from the end. A row of the task added last, the
                    // usual case when rows come in task order, matches on the first comparison,
                    // and rows of an earlier task are still found further back.
                    for (int tndIndex = treeViewDeploy.Nodes.Count - 1; tndIndex >= 0; tndIndex--)
                    {
                        TreeNode crtTask = treeViewDeploy.Nodes[tndIndex];
                        // This cast, like those in the report methods, relies on every root node
                        // carrying a TDeployObject in Tag.
                        if (((TDeployObject)crtTask.Tag).taskId == taskId)
                        {
                            tndTaskNode = crtTask;
                            createNew = false;
                            break;
                        }
                    }


                    // First row of a task. The new object assumes one active computer and a Done
                    // status; both are lowered below when the row has no target or a worse
                    // computer status.
                    if (createNew == true)
                    {
                        totalCount++;

                        // Create new task Node
                        TDeployObject tdoNewTask = new TDeployObject();
                        tdoNewTask.taskId = taskId;
                        tdoNewTask.activeComputersCount = 1;
                        tdoNewTask.deploymentStatus = DeploymentTaskStatus.Done;
                        tdoNewTask.deploymentStatusToBeSet = DeploymentTaskStatus.Done;

                        // The Type column is used twice: converted to DeploymentTaskType for the
                        // display string, and compared as an int to decide whether the task is an
                        // autoremediation with a linked scan session.
                        tdoNewTask.taskTypeString = GetDeploymentTaskString((DeploymentTaskType)System.Convert.ToInt32(rw["Type"].ToString()));
                        tdoNewTask.taskTimeString = rw["DateStarted"].ToString();
                        if (System.Convert.ToInt32(rw["Type"].ToString()) == (int)DeploymentTaskType.Autoremediation)
                        {
                            // An empty Session on an autoremediation row is logged and stored as
                            // 0, which every later step treats as having no linked scheduled scan.
                            if (rw["Session"].ToString() != "")
                            {
                                tdoNewTask.scanSessionId = System.Convert.ToInt32(rw["Session"].ToString());
                            }
                            else
                            {
                                GFILog.LogWarning("There is a missing scan session for autoremediation deployment {0}", taskId);
                                tdoNewTask.scanSessionId = 0;
                            }
                        }
                        else
                        {
                            tdoNewTask.scanSessionId = 0;
                        }

                        string compName = rw["Target"].ToString();
                        // Task text always comes from the IDS_TaskText template filled with type,
                        // start time and a status string; every later status change rebuilds it
                        // the same way from the values kept in Tag.
                        tndTaskNode = new TreeNode(string.Format(OperationsDeploys.Properties.Resources.IDS_TaskText,
                            tdoNewTask.taskTypeString, tdoNewTask.taskTimeString, Properties.Resources.IDS_DStatusDone));




                        // Is this an incomplete task?
                        if (compName == "")
                        {
                            // An empty Target marks a task without computer rows. It is shown as
                            // Failed with a zero computer count and no children, and is not
                            // counted in funcCount.
                            tndTaskNode.Text = string.Format(OperationsDeploys.Properties.Resources.IDS_TaskText,
                            tdoNewTask.taskTypeString, tdoNewTask.taskTimeString, Properties.Resources.IDS_DStatusFailed);
                    
                            tndTaskNode.ImageIndex = tndTaskNode.SelectedImageIndex = (int)IconIndices.Failed;
                            tdoNewTask.deploymentStatus = DeploymentTaskStatus.Failed;   

                            tdoNewTask.activeComputersCount = 0;
                            tndTaskNode.Tag = tdoNewTask;
                            treeViewDeploy.Nodes.Add(tndTaskNode);
                        }
                        else
                        {
                            // If we got here we are sure that we'll add something for sure. So ->
                            funcCount++;
                            tndTaskNode.Tag = tdoNewTask;
                            tndTaskNode.ImageIndex = tndTaskNode.SelectedImageIndex = (int)IconIndices.Done;
                            treeViewDeploy.Nodes.Add(tndTaskNode);


                            // Create computer node
                            CompDeployStatus compStatusCode = (CompDeployStatus)System.Convert.ToInt32(rw["Completed"].ToString());
                            string compStatus = GetCompStatusString(compStatusCode, rw["Error"].ToString());
                            // Computer text is the name followed by the status in parentheses,
                            // which is why later lookups accept either the bare name or the name
                            // followed by a space.
                            TreeNode pthCrtCompNode = new TreeNode(string.Format("{0} ({1})", compName, compStatus));


                            // The Completed code is kept in the computer node's Tag.
                            // GetRescheduledAndIncompleteForTask and IsTaskCaceling read it back
                            // to decide whether the task can be canceled and which computers to
                            // mark as canceled.
                            pthCrtCompNode.Tag = compStatusCode;
                            pthCrtCompNode.ImageIndex = pthCrtCompNode.SelectedImageIndex = (int)IconIndices.Computer;
                            tndTaskNode.Nodes.Add(pthCrtCompNode);


                            // Elaborate the task status
                            DeploymentTaskStatus tmpTaskStatus = tdoNewTask.deploymentStatus;
                            // Folds the computer code into the task status. For example, Completed
                            // leaves Done, CompletedErrors turns Done into DoneWithErrors,
                            // TimedOut gives Failed, and Incomplete or Rescheduled give
                            // Incomplete.
                            tmpTaskStatus = UpdateDeployTaskStatus(compStatusCode, tmpTaskStatus);

                            
                            // Text, Tag and icon are only touched when the status changed; a task
                            // that stays Done keeps the Done text and icon set above.
                            if (tmpTaskStatus != tdoNewTask.deploymentStatus)
                            {
                                tdoNewTask.deploymentStatus = tmpTaskStatus;
                                tndTaskNode.Tag = tdoNewTask;
                                tndTaskNode.Text = string.Format(OperationsDeploys.Properties.Resources.IDS_TaskText,
                                tdoNewTask.taskTypeString, tdoNewTask.taskTimeString, GetDeployTaskStatusString(tmpTaskStatus));

                                // Update node icon
                                if (tmpTaskStatus == DeploymentTaskStatus.DoneWithErrors)
                                {
                                    tndTaskNode.ImageIndex = tndTaskNode.SelectedImageIndex = (int)IconIndices.DoneWithErrors;
                                }
                                else if (tmpTaskStatus == DeploymentTaskStatus.Failed)
                                {
                                    tndTaskNode.ImageIndex = tndTaskNode.SelectedImageIndex = (int)IconIndices.Failed;
                                }
                                else if (tmpTaskStatus == DeploymentTaskStatus.Incomplete)
                                {
                                    // An Incomplete task from the database gets the Running icon
                                    // while its text still says Incomplete. The report methods
                                    // turn such a task back into Running when pipe data arrives
                                    // for it.
                                    tndTaskNode.ImageIndex = tndTaskNode.SelectedImageIndex = (int)IconIndices.Running;
                                }
                            }



                            // Create patch node
                            PatchDeployType patchType = (PatchDeployType)System.Convert.ToInt32(rw["PatchType"].ToString());
                            // Patch text is the localized type prefix followed by the display
                            // name. This is the same kind of prefix GetPatchIconFromTypeString
                            // looks for when it picks an icon for a caption received from the
                            // pipe.
                            string patchDescr = GetPatchTypeString(patchType);
                            patchDescr += rw["DisplayName"].ToString();

                            TreeNode pthCrtPatch = new TreeNode(patchDescr);
                            int patchIcon = GetPatchIconFromType(patchType);
                            pthCrtPatch.ImageIndex = pthCrtPatch.SelectedImageIndex = patchIcon;
                            pthCrtCompNode.Nodes.Add(pthCrtPatch);


                            // Create status node
                            PatchStatus patchStatus = (PatchStatus)System.Convert.ToInt32(rw["DeploymentDetailCompleted"].ToString());
                            // PatchCompleted is the default icon and is kept only when the stored
                            // patch status is Completed; otherwise UpdatePatchStatusFromCompStatus
                            // replaces both the status and the icon based on the computer's code.
                            patchIcon = (int)IconIndices.PatchCompleted;
                            UpdatePatchStatusFromCompStatus(compStatusCode, ref patchStatus, ref patchIcon);


                            string tmpPatchStatus = GetPatchStatusString(patchStatus);
                            TreeNode pthCrtStatus = new TreeNode(tmpPatchStatus);


                            pthCrtStatus.ImageIndex = pthCrtStatus.SelectedImageIndex = patchIcon;
                            pthCrtPatch.Nodes.Add(pthCrtStatus);
                        }
                    }
                    else
                    {
                        // Normal computer node. The patch section should go here!
                        string compName = rw["Target"].ToString();
                        CompDeployStatus compStatusCode = (CompDeployStatus)System.Convert.ToInt32(rw["Completed"].ToString());

                        //Does this computer node exist already
                        TreeNode tndCompNode = null;
                        bool compCreateNew = true;
                        foreach (TreeNode checkForComp in tndTaskNode.Nodes)
                        {
                            // Matches the exact text or the name followed by a space. With name
                            // PC1, the node PC1 (Done) matches but PC10 (Done) does not, since the
                            // character after PC1 is 0. The test is case-sensitive, and the loop
                            // does not stop at a match, so the last matching child wins. The index
                            // is always in range, because a text as long as the name is caught by
                            // the first test.
                            if (checkForComp.Text == compName || (checkForComp.Text.StartsWith(compName) && checkForComp.Text[compName.Length] == ' '))
                            {
                                compCreateNew = false;
                                tndCompNode = checkForComp;
                                
                            }
                        }


                        // A further computer raises activeComputersCount, so after loading the
                        // count equals the number of computer children. StatusReport later counts
                        // it down as final statuses arrive.
                        if (compCreateNew == true)
                        {
                            // New node
                            string compStatus = GetCompStatusString(compStatusCode, rw["Error"].ToString());
                            tndCompNode = new TreeNode(string.Format("{0} ({1})", compName, compStatus));


                            tndCompNode.ImageIndex = tndCompNode.SelectedImageIndex = (int)IconIndices.Computer;

                            tndCompNode.Tag = compStatusCode;
                            tndTaskNode.Nodes.Add(tndCompNode);

                            // Increase the number of active computers.
                            TDeployObject tdoParentTask = (TDeployObject)tndTaskNode.Tag;
                            tdoParentTask.activeComputersCount = tdoParentTask.activeComputersCount + 1;
                            tndTaskNode.Tag = tdoParentTask;


                            // Elaborate the task status
                            DeploymentTaskStatus tmpTaskStatus = tdoParentTask.deploymentStatus;
                            // Status folding depends on order. TimedOut then CompletedErrors stays
                            // Failed, because CompletedErrors only lowers Done, while TimedOut
                            // then Incomplete ends as Incomplete.
                            tmpTaskStatus = UpdateDeployTaskStatus(compStatusCode, tmpTaskStatus);

                            
                            if (tmpTaskStatus != tdoParentTask.deploymentStatus)
                            {
                                tdoParentTask.deploymentStatus = tmpTaskStatus;
                                tndTaskNode.Tag = tdoParentTask;

                                tndTaskNode.Text = string.Format(OperationsDeploys.Properties.Resources.IDS_TaskText,
                                        tdoParentTask.taskTypeString, tdoParentTask.taskTimeString, GetDeployTaskStatusString(tmpTaskStatus));


                                // Update Node icon
                                if (tmpTaskStatus == DeploymentTaskStatus.DoneWithErrors)
                                {
                                    tndTaskNode.ImageIndex = tndTaskNode.SelectedImageIndex = (int)IconIndices.DoneWithErrors;
                                }
                                else if (tmpTaskStatus == DeploymentTaskStatus.Failed)
                                {
                                    tndTaskNode.ImageIndex = tndTaskNode.SelectedImageIndex = (int)IconIndices.Failed;
                                }
                                else if (tmpTaskStatus == DeploymentTaskStatus.Incomplete)
                                {
                                    tndTaskNode.ImageIndex = tndTaskNode.SelectedImageIndex = (int)IconIndices.Running;
                                }
                            }





                            // Create patch node
                            PatchDeployType patchType = (PatchDeployType)System.Convert.ToInt32(rw["PatchType"].ToString());
                            string patchDescr = GetPatchTypeString(patchType);
                            patchDescr += rw["DisplayName"].ToString();

                            TreeNode pthCrtPatch = new TreeNode(patchDescr);
                            int patchIcon = GetPatchIconFromType(patchType);
                            pthCrtPatch.ImageIndex = pthCrtPatch.SelectedImageIndex = patchIcon;
                            tndCompNode.Nodes.Add(pthCrtPatch);



                            // Create status node
                            PatchStatus patchStatus = (PatchStatus)System.Convert.ToInt32(rw["DeploymentDetailCompleted"].ToString());
                            patchIcon = (int)IconIndices.PatchCompleted;
                            UpdatePatchStatusFromCompStatus(compStatusCode, ref patchStatus, ref patchIcon);

                            string tmpPatchStatus = GetPatchStatusString(patchStatus);
                            TreeNode pthCrtStatus = new TreeNode(tmpPatchStatus);


                            pthCrtStatus.ImageIndex = pthCrtStatus.SelectedImageIndex = patchIcon;
                            pthCrtPatch.Nodes.Add(pthCrtStatus);
                        }
                        else
                        {
                            // Add a patch and a status. This would happen if a computer have multiple patches left
                            // Create patch node
                            PatchDeployType patchType = (PatchDeployType)System.Convert.ToInt32(rw["PatchType"].ToString());
                            string patchDescr = GetPatchTypeString(patchType);
                            patchDescr += rw["DisplayName"].ToString();

                            TreeNode pthCrtPatch = new TreeNode(patchDescr);
                            int patchIcon = GetPatchIconFromType(patchType);
                            pthCrtPatch.ImageIndex = pthCrtPatch.SelectedImageIndex = patchIcon;
                            tndCompNode.Nodes.Add(pthCrtPatch);



                            // Create status node
                            PatchStatus patchStatus = (PatchStatus)System.Convert.ToInt32(rw["DeploymentDetailCompleted"].ToString());
                            patchIcon = (int)IconIndices.PatchCompleted;
                            UpdatePatchStatusFromCompStatus(compStatusCode, ref patchStatus, ref patchIcon);

                            string tmpPatchStatus = GetPatchStatusString(patchStatus);
                            TreeNode pthCrtStatus = new TreeNode(tmpPatchStatus);


                            pthCrtStatus.ImageIndex = pthCrtStatus.SelectedImageIndex = patchIcon;
                            pthCrtPatch.Nodes.Add(pthCrtStatus);
                        }
                    }
                }


                // Expand all is enabled only when some task has children, since a tree of tasks
                // without targets has nothing to expand.
                if (funcCount != 0)
                {
                    this.actionExpandAll.Enabled = true;
                }

                GFILog.LogInfo("Finished loading {0} deployments from database of which {1} are non-expandable.", totalCount, totalCount - funcCount);
            }
            catch (Exception e)
            {
                // The counts logged here show how many tasks were built before the exception; the
                // tree keeps those nodes.
                GFILog.LogInfo("Data before exception: Finished loading {0} deployments from database of which {1} are non-expandable.", totalCount, totalCount - funcCount);
                GFILog.LogError("Exception caught: {0}", e.Message);

            }
        }
        #endregion

        #region Background jobs
        /// <summary>
        /// Runs on the worker thread for the page's lifetime. It creates one pipe instance and
        /// loops: wait for a client, read one fixed-size message, store it in the matching slot or
        /// compute a reply, write the buffer back, then disconnect. Tree nodes are never touched
        /// here; data reaches the tree only through ReportProgress and through the Invoke for
        /// cancellation queries. A failure to create or connect, or any exception, ends the loop
        /// and with it all live updates.
        /// </summary>
        private void backgroundScheduleDeploy_DoWork(
            object sender,
            DoWorkEventArgs e)
        {
            try
            {
                GFILog.LogInfo(">> Starting Scheduled Deploy Pipe Thread");


                // Create the pipe
                string testPipeName = @"\\.\pipe\" + LsapiDotnet.BrandingLsapi.LoadBrandingString(
                    LsapiDotnet.BrandingLsapi.LANGUAGE_KEYS.IDS_PRODUCT_NAME_COMBINED_SHORT) +
                    "_" + LsapiDotnet.BrandingLsapi.LoadBrandingString(
                    LsapiDotnet.BrandingLsapi.LANGUAGE_KEYS.IDS_COMPANY_NAME_SHORT) +
                    "." + LsapiDotnet.BrandingLsapi.LoadBrandingString(
                    LsapiDotnet.BrandingLsapi.LANGUAGE_KEYS.IDS_PRODUCT_NAME_SHORT) + "_monitor_deployment";


                // The pipe name is built from three branding strings and a fixed suffix, so a
                // client must build the same name from the same branding to connect.
                GFILog.LogInfo("Creating {0} named pipe...", testPipeName);

                // Open mode 3 makes the pipe duplex, and pipe mode 6 makes it a message pipe read
                // in message mode with blocking waits. With a maximum of one instance, only one
                // client is served at a time, and others cannot connect until DisconnectNamedPipe
                // frees it. The buffer sizes of 1 are advisory, and the default timeout is 500
                // milliseconds.
                IntPtr pipeHandle = CreateNamedPipe(testPipeName, 3, 6, 1, 1, 1, 500, IntPtr.Zero);
                if (pipeHandle == new IntPtr(INVALID_HANDLE_VALUE))
                {
                    GFILog.LogError("Failed to create named pipe: {0}. Last Error: {1}", testPipeName, Marshal.GetLastWin32Error());
                    // Returning ends DoWork, so the page shows only what the database load gave
                    // it.
                    return;
                }

                GFILog.LogInfo("Pipe {0} created", testPipeName);


                // Begining of flow
                deployStatusData.bRead = true;
                deployTaskData.bRead = true;
                deployPatchStatusData.bRead = true;
                deployNoActionRequired.bRead = true;
                // Only the first type 6 query after the worker starts gets a reply value of 1;
                // every later one gets 0.
                bool firstLoadFromPipe = true;

                // Loop until done
                while (backgroundSchedDeploy.CancellationPending == false)
                {
                    // Wait for client
                    if (!ConnectNamedPipe(pipeHandle, IntPtr.Zero))
                    {
                        // ConnectNamedPipe blocks until a client connects, so CancellationPending
                        // is checked only between clients. A false result with error 535 still
                        // counts as connected.
                        if ((ulong)Marshal.GetLastWin32Error() != ERROR_PIPE_CONNECTED)
                        {
                            GFILog.LogError("Failed to connect. Error: {0}", Marshal.GetLastWin32Error());
                            return;
                        }
                    }

                    // Got potentialy new data. So read and send the event

                    // Read the data
                    {
                        TDeploymentPipeBuffer qPipeBuffer = new TDeploymentPipeBuffer();
                        // The read size is the marshalled size of TDeploymentPipeBuffer, so a
                        // client must send that layout. A shorter message leaves the rest of the
                        // buffer zero, since new byte arrays start zeroed.
                        uint toRead = (uint)Marshal.SizeOf(qPipeBuffer);
                        byte[] buffer = new byte[toRead];
                        uint read = 0;

                        // One ReadFile per connection: each connection carries exactly one request
                        // and, after the reply, is disconnected.
                        if (ReadFile(pipeHandle, buffer, toRead, ref read, IntPtr.Zero))
                        {
                            // Pins the buffer so the same address serves PtrToStructure now and
                            // StructureToPtr for the reply.
                            GCHandle qHandle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
                            try
                            {
                                // If the conversion throws, qPipeBuffer keeps the value it was
                                // created with, and that value's message type decides which
                                // branch, if any, runs below. The buffer is still written back.
                                qPipeBuffer = (TDeploymentPipeBuffer)Marshal.PtrToStructure(qHandle.AddrOfPinnedObject(), typeof(TDeploymentPipeBuffer));
                            }
                            catch (Exception ex2)
                            {
                                GFILog.LogError("Ex2: {0}", ex2.Message);
                                // This exception is ocasionaly somehow trown. It looks like pingnet writes somtimes
                                // defult data to the pipe for some reason.
                            }


                            // Send event
                            if (qPipeBuffer.dwMessageType == 1 || qPipeBuffer.dwMessageType == 2)
                            {
                                // Copy the data to a new structure
                                GFILog.LogInfo("Task Data recevieved with orig ID: {0}.",
                                    qPipeBuffer.deploymenttask_id);

                                // Types 1 and 2 carry the same task fields and are handled alike.
                                // If TaskReport has not yet taken the previous task message,
                                // Monitor.Wait releases the lock and blocks until TaskReport
                                // pulses after copying it. A message is therefore never
                                // overwritten before it is read.
                                lock (deployTaskDataLock)
                                {
                                    // Check to see if data is taken.
                                    if (deployTaskData.bRead == false)
                                    {
                                        GFILog.LogInfo("Task data was no read yet, waiting for it to be read");

                                        // Sleep until data is in data so it doen't lose it.
                                        Monitor.Wait(deployTaskDataLock);

                                        GFILog.LogInfo("Task data was read now, clean up and continue writing data");

                                        // If the reader has not been restarted clean the struct
                                        deployTaskData.Clean();
                                    }


                                    // Send real data
                                    deployTaskData.taskId = qPipeBuffer.deploymenttask_id;
                                    deployTaskData.taskType = qPipeBuffer.deploymenttask_dtype;
                                    System.Text.Encoding qEncoding = System.Text.Encoding.Unicode;
                                    deployTaskData.taskStatusDetail = FixStringFromEncoder(qEncoding.GetString(qPipeBuffer.deploymenttask_dTaskStatus));
                                    deployTaskData.taskTime = FixStringFromEncoder(qEncoding.GetString(qPipeBuffer.deploymenttask_dTime));
                                    deployTaskData.patchCaption = FixStringFromEncoder(qEncoding.GetString(qPipeBuffer.deploymenttask_patchName));
                                    deployTaskData.compName = FixStringFromEncoder(qEncoding.GetString(qPipeBuffer.deploymenttask_compName));
                                    // The session ID arrives as text. An empty or non-numeric
                                    // value leaves 0, the value meaning no linked scan, and a bad
                                    // value is also logged.
                                    deployTaskData.taskScanSessionID = 0;
                                    string tmpConvert = FixStringFromEncoder(qEncoding.GetString(qPipeBuffer.deploymenttask_sessionID));
                                    try
                                    {
                                        if (tmpConvert != "")
                                        {
                                            deployTaskData.taskScanSessionID = System.Convert.ToInt32(tmpConvert);
                                        }
                                        
                                    }
                                    catch (Exception conEx)
                                    {
                                        GFILog.LogError("Exception caught while converting scan session ID {1}. Exception: {0}", conEx.Message, tmpConvert);
                                    }




                                    // After this log the slot is marked unread, so a task message
                                    // arriving before TaskReport copies this one will wait.
                                    // ReportProgress is then raised outside the lock with the slot
                                    // ID as its number. It is queued to the UI thread, so the
                                    // worker replies and disconnects without waiting for the tree
                                    // update.
                                    GFILog.LogInfo("Reporting task with ID: {0}, having ss id: {1}({2})",
                                        deployTaskData.taskId, tmpConvert, deployTaskData.taskScanSessionID);

                                    // Mark that we have unread data.
                                    deployTaskData.bRead = false;
                                }


                                // Notify the form on the new data
                                backgroundSchedDeploy.ReportProgress(ConstansID.ID_TASK_REPORT);
                            }
                            else if (qPipeBuffer.dwMessageType == 3)
                            {
                                // Copy the data to a new structure
                                GFILog.LogInfo("Task Status received for task with orig ID: {0}",
                                    qPipeBuffer.status_taskId);

                                // Type 3 is a computer status and uses the same
                                // wait-before-overwrite handshake with StatusReport.
                                lock (deployStatusDataLock)
                                {
                                    // Check to see if data is taken.
                                    if (deployStatusData.bRead == false)
                                    {
                                        GFILog.LogInfo("Status data was no read yet, waiting for it to be read");

                                        // Sleep until data is in data so it doen't lose it.
                                        Monitor.Wait(deployStatusDataLock);

                                        GFILog.LogInfo("Status data was read now, clean up and continue writing data");

                                        // If the reader has not been restarted clean the struct
                                        deployStatusData.Clean();
                                    }


                                    // Send real data
                                    deployStatusData.taskId = qPipeBuffer.status_taskId;
                                    // iconId is passed through unchanged. StatusReport treats a
                                    // negative value as progress, 0 as a rescheduled final result
                                    // and a positive value as another final result.
                                    deployStatusData.iconId = qPipeBuffer.status_iconId;
                                    System.Text.Encoding qEncoding = System.Text.Encoding.Unicode;
                                    deployStatusData.compName = FixStringFromEncoder(qEncoding.GetString(qPipeBuffer.status_compName));
                                    deployStatusData.compStatus = FixStringFromEncoder(qEncoding.GetString(qPipeBuffer.status_compStatus));

                                    // Mark that we have unread data.
                                    deployStatusData.bRead = false;
                                }

                                // Notify the form on the new data
                                backgroundSchedDeploy.ReportProgress(ConstansID.ID_STATUS_REPORT);
                            }
                            else if (qPipeBuffer.dwMessageType == 7)
                            {
                                // Copy the data to a new structure
                                GFILog.LogInfo("Patch status received for task with orig ID: {0}, patch_index: {1}",
                                    qPipeBuffer.patchstatus_taskId, qPipeBuffer.patchstatus_patchIndex);

                                // Type 7 says how many patches of one computer have completed;
                                // PatchStatusReport marks that many patch nodes from the top.
                                lock (deployPatchStatusDataLock)
                                {
                                    // Check to see if data is taken.
                                    if (deployPatchStatusData.bRead == false)
                                    {
                                        GFILog.LogInfo("Patch status data was no read yet, waiting for it to be read");

                                        // Sleep until data is in data so it doen't lose it.
                                        Monitor.Wait(deployPatchStatusDataLock);

                                        GFILog.LogInfo("Patch status data was read now, clean up and continue writing data");

                                        // If the reader has not been restarted clean the struct
                                        deployPatchStatusData.Clean();
                                    }


                                    // Send real data
                                    deployPatchStatusData.taskId = qPipeBuffer.patchstatus_taskId;
                                    System.Text.Encoding qEncoding = System.Text.Encoding.Unicode;
                                    deployPatchStatusData.compName = FixStringFromEncoder(qEncoding.GetString(qPipeBuffer.patchstatus_compName));
                                    deployPatchStatusData.patchIndex = qPipeBuffer.patchstatus_patchIndex;

                                    // Mark that we have unread data.
                                    deployPatchStatusData.bRead = false;
                                }

                                // Notify the form on the new data
                                backgroundSchedDeploy.ReportProgress(ConstansID.ID_PATCHSTATUS_REPORT);
                            }
                            else if (qPipeBuffer.dwMessageType == 4)
                            {
                                // Request cancel process
                                if (this.IsHandleCreated)
                                {
                                    // Type 4 asks whether a task should be canceled. The answer
                                    // needs tree state, so the check runs on the UI thread through
                                    // Invoke, which blocks this thread until it returns. A reply
                                    // of -1 means cancel and 0 means go on. Without a window
                                    // handle Invoke cannot be used, so the reply is 0.
                                    int taskToCheckIfCancel = qPipeBuffer.cancellation_taskid;
                                    // IsTaskCaceling also moves a Canceling task to Canceled, so
                                    // only the first query for that task gets -1; later queries
                                    // see Canceled and get 0.
                                    bool bCancelpending = (bool)Invoke(cancelCheck, new object[] { taskToCheckIfCancel });
                                    if (bCancelpending)
                                    {
                                        GFILog.LogInfo("Canceling request reported for task {0}?", qPipeBuffer.cancellation_taskid);
                                        qPipeBuffer.result_dwValue = -1;
                                    }
                                    else
                                    {
                                        qPipeBuffer.result_dwValue = 0;
                                    }
                                }
                                else
                                {
                                    GFILog.LogInfo("Handle is not created yet");
                                    qPipeBuffer.result_dwValue = 0;
                                }
                            }
                            else if (qPipeBuffer.dwMessageType == 6)
                            {
                                // Request the initial list of tasks
                                if (firstLoadFromPipe == true)
                                {
                                    GFILog.LogInfo("Requesting the initial list of tasks");
                                    qPipeBuffer.result_dwValue = 1;
                                    firstLoadFromPipe = false;
                                }
                                else
                                {
                                    qPipeBuffer.result_dwValue = 0;
                                }
                            }
                            else if (qPipeBuffer.dwMessageType == 8)
                            {
                                GFILog.LogInfo("No Action required notification recevieved for SS ID: {0}.",
                                    qPipeBuffer.deploymenttask_sessionID);

                                // Type 8 reads only the session ID, from the same field as task
                                // messages, and uses the same handshake with NoActionReport.
                                lock (deployNoActionRequiredLock)
                                {
                                    // Check to see if data is taken.
                                    if (deployNoActionRequired.bRead == false)
                                    {
                                        GFILog.LogInfo("Task data was no read yet, waiting for it to be read");

                                        // Sleep until data is in data so it doen't lose it.
                                        Monitor.Wait(deployNoActionRequiredLock);

                                        GFILog.LogInfo("Task data was read now, clean up and continue writing data");

                                        // If the reader has not been restarted clean the struct
                                        deployNoActionRequired.Clean();
                                    }


                                    System.Text.Encoding qEncoding = System.Text.Encoding.Unicode;
                                    deployNoActionRequired.taskScanSessionID = 0;
                                    string tmpConvert = FixStringFromEncoder(qEncoding.GetString(qPipeBuffer.deploymenttask_sessionID));
                                    try
                                    {
                                        if (tmpConvert != "")
                                        {
                                            deployNoActionRequired.taskScanSessionID = System.Convert.ToInt32(tmpConvert);
                                        }

                                    }
                                    catch (Exception conEx)
                                    {
                                        GFILog.LogError("Exception caught while converting scan session ID {1}. Exception: {0}", conEx.Message, tmpConvert);
                                    }




                                    GFILog.LogInfo("Reporting NoAction required for ss id: {0}",
                                        deployNoActionRequired.taskScanSessionID);

                                    // Mark that we have unread data.
                                    deployNoActionRequired.bRead = false;
                                }


                                // Notify the form on the new data
                                backgroundSchedDeploy.ReportProgress(ConstansID.ID_NO_ACTION);
                            }



                            // Post reply
                            Marshal.StructureToPtr(qPipeBuffer, qHandle.AddrOfPinnedObject(), true);

                            // The reply is the whole buffer after the structure has been copied
                            // back into it. result_dwValue is set for types 4 and 6; for any other
                            // type the request is echoed.
                            WriteFile(pipeHandle, buffer, toRead, ref read, IntPtr.Zero);




                            // Deallocate the pointer
                            qHandle.Free();
                        }
                        else
                        {
                            // A failed read is logged, and the loop still disconnects and waits
                            // for the next client.
                            GFILog.LogError("Failed to read from pipe. Last Error: {0}, Readbytes: {1}",
                                Marshal.GetLastWin32Error(), read);
                        }


                    }

                    // Disconnecting frees the single instance so the next client can connect; the
                    // loop condition is checked again only after this.
                    DisconnectNamedPipe(pipeHandle);
                }


                // End of flow
                CloseHandle(pipeHandle);
            }
            catch (Exception ex)
            {
                // An exception ends DoWork and with it the pipe loop.
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Runs on the UI thread for each ReportProgress call. It passes the slot ID to the report
        /// method that copies that slot and releases the worker; an unknown ID does nothing.
        /// </summary>
        private void backgroundScheduleScanPipeThread_ProgressChanged(
            object sender,
            ProgressChangedEventArgs e)
        {
            GFILog.LogInfo("Begin");


            if (e.ProgressPercentage.Equals(ConstansID.ID_TASK_REPORT))
            {
                TaskReport();
            }
            else if (e.ProgressPercentage.Equals(ConstansID.ID_STATUS_REPORT))
            {
                StatusReport();
            }
            else if (e.ProgressPercentage.Equals(ConstansID.ID_PATCHSTATUS_REPORT))
            {
                PatchStatusReport();
            }
            else if (e.ProgressPercentage.Equals(ConstansID.ID_NO_ACTION))
            {
                NoActionReport();
            }


            GFILog.LogInfo("End");
        }
        #endregion

        #region lParse avenues
        /// <summary>
        /// Applies one task message to the tree. A new task ID inserts a task node at the top, with
        /// optional status-detail, computer, patch and pending-status children. A known ID updates
        /// the status-detail child and adds a missing computer or patch. Tree changes run inside
        /// the try, so a bad message is logged and skipped.
        /// </summary>
        private void TaskReport()
        {
            GFILog.LogInfo("Begin task report");

            // Everything after the lock uses this local copy, so the worker may overwrite the slot
            // as soon as the lock is released.
            TDeployTask tdtNewTaskReport = new TDeployTask();
            // Copy the structure from other thread to local one
            lock (deployTaskDataLock)
            {
                tdtNewTaskReport.taskId = deployTaskData.taskId;
                tdtNewTaskReport.patchCaption = deployTaskData.patchCaption;
                tdtNewTaskReport.compName = deployTaskData.compName;
                tdtNewTaskReport.taskStatusDetail = deployTaskData.taskStatusDetail;
                tdtNewTaskReport.taskType = deployTaskData.taskType;
                tdtNewTaskReport.taskTime = deployTaskData.taskTime;
                tdtNewTaskReport.taskScanSessionID = deployTaskData.taskScanSessionID;

                deployTaskData.bRead = true;

                // Pulse wakes the worker only if it is waiting on this lock. If it is not waiting,
                // the pulse is lost, but bRead is already true, so the next write does not wait.
                Monitor.Pulse(deployTaskDataLock);
            }

            try
            {
                GFILog.LogInfo("Deployment task data received. ID: {0}, Patch: {1}, PcName: {2}, Type: {3}, Time: {4}, Task status: {5}, Task ss id: {6}",
                    tdtNewTaskReport.taskId,
                    tdtNewTaskReport.patchCaption,
                    tdtNewTaskReport.compName,
                    tdtNewTaskReport.taskType,
                    tdtNewTaskReport.taskTime,
                    tdtNewTaskReport.taskStatusDetail,
                    tdtNewTaskReport.taskScanSessionID);


                // The raw type number is cast to DeploymentTaskType; a number without a case in
                // GetDeploymentTaskString gives an empty type in the task text.
                DeploymentTaskType crtTaskType = (DeploymentTaskType)tdtNewTaskReport.taskType;
                string taskTypeString = GetDeploymentTaskString(crtTaskType);



                TDeployObject tdoNewTask = new TDeployObject();
                tdoNewTask.taskId = tdtNewTaskReport.taskId;
                // Starts at zero and rises with each computer node added for the task, here or in
                // later messages.
                tdoNewTask.activeComputersCount = 0;
                tdoNewTask.deploymentStatus = DeploymentTaskStatus.Scheduled;
                // deploymentStatusToBeSet gathers the final results of the task's computers in
                // StatusReport. It starts at Done, the outcome when every computer completes
                // cleanly.
                tdoNewTask.deploymentStatusToBeSet = DeploymentTaskStatus.Done; // Default assumption

                tdoNewTask.taskTypeString = taskTypeString;
                // FormatTimeString expects 14 digits, year to second, and returns the current
                // culture's date text, or the raw input when it cannot parse it.
                tdoNewTask.taskTimeString = FormatTimeString(tdtNewTaskReport.taskTime);


                if (tdtNewTaskReport.taskType == (int)DeploymentTaskType.Autoremediation)
                {
                    tdoNewTask.scanSessionId = tdtNewTaskReport.taskScanSessionID;
                }
                else
                {
                    tdoNewTask.scanSessionId = 0;
                }

                // First check if the task already exists
                bool createNew = true;
                TreeNode tndTaskNode = null;
                // Scans from the first node, unlike the database load. It finds the same node
                // either way, because task IDs stay unique among root nodes: both paths merge into
                // an existing ID.
                foreach (TreeNode crtTask in treeViewDeploy.Nodes)
                {
                    if (((TDeployObject)crtTask.Tag).taskId == tdoNewTask.taskId)
                    {
                        tndTaskNode = crtTask;
                        createNew = false;
                        break;
                    }
                }


                if (createNew == true)
                {
                    tndTaskNode = new TreeNode(string.Format(OperationsDeploys.Properties.Resources.IDS_TaskText,
                        taskTypeString, tdoNewTask.taskTimeString, Properties.Resources.IDS_DStatusScheduled));
                    tndTaskNode.Tag = tdoNewTask;


                    tndTaskNode.ImageIndex = tndTaskNode.SelectedImageIndex = (int)IconIndices.DeploymentTask;

                    // New tasks go to the top, so the newest pipe task is listed first; the
                    // database load appends in query order.
                    treeViewDeploy.Nodes.Insert(0, tndTaskNode);

                    // Links the new task to its scheduled scan as soon as it has a session ID.
                    if (tdoNewTask.scanSessionId != 0)
                    {
                        NotifySSOpOnAutoremediationId(tdoNewTask.scanSessionId, tdoNewTask.taskId);
                    }

                    // A non-empty status detail means the task is already running. The task is
                    // shown as Running, and the detail is added as a blue underlined child with
                    // the StatusDetailText icon. Later updates find the detail node by that icon,
                    // and MouseMove and MouseClick treat it as a link by its text prefix.
                    if (tdtNewTaskReport.taskStatusDetail != "" && tdtNewTaskReport.taskStatusDetail != null)
                    {
                        // We have a task detail status. Update the status of the parent task.
                        tndTaskNode.Text = string.Format(OperationsDeploys.Properties.Resources.IDS_TaskText,
                            taskTypeString, tdoNewTask.taskTimeString, Properties.Resources.IDS_DStatusRunning);

                        tdoNewTask = (TDeployObject)tndTaskNode.Tag;
                        tdoNewTask.deploymentStatus = DeploymentTaskStatus.Running;
                        tndTaskNode.Tag = tdoNewTask;
                        tndTaskNode.ImageIndex = tndTaskNode.SelectedImageIndex = (int)IconIndices.Running;



                        // Add the status as a child node
                        string crtStatus = string.Format(OperationsDeploys.Properties.Resources.IDS_TaskDetailStatus, tdtNewTaskReport.taskStatusDetail);
                        TreeNode newStatusNode = new TreeNode(crtStatus);

                        newStatusNode.ImageIndex = newStatusNode.SelectedImageIndex = (int)IconIndices.StatusDetailText;
                        newStatusNode.ForeColor = System.Drawing.Color.Blue;
                        Font underlineFont = new Font(treeViewDeploy.Font, FontStyle.Underline); ;
                        newStatusNode.NodeFont = underlineFont;
                        tndTaskNode.Nodes.Add(newStatusNode);

                    }

                    // The computer starts as Incomplete in Tag and without a status suffix in its
                    // text; StatusReport adds the suffix and changes the Tag when the computer
                    // reports.
                    if (tdtNewTaskReport.compName != "" && tdtNewTaskReport.compName != null)
                    {
                        TreeNode newCompNode = new TreeNode(tdtNewTaskReport.compName);
                        newCompNode.ImageIndex = newCompNode.SelectedImageIndex = (int)IconIndices.Computer;
                        newCompNode.Expand();
                        newCompNode.Tag = CompDeployStatus.Incomplete;
                        tndTaskNode.Nodes.Add(newCompNode);


                        tdoNewTask = (TDeployObject)tndTaskNode.Tag;
                        tdoNewTask.activeComputersCount = tdoNewTask.activeComputersCount + 1;
                        tndTaskNode.Tag = tdoNewTask;


                        if (tdtNewTaskReport.patchCaption != "" && tdtNewTaskReport.patchCaption != null)
                        {
                            TreeNode newPatchNode = new TreeNode(tdtNewTaskReport.patchCaption);
                            // The icon comes from the caption's prefix; a caption without a known
                            // prefix gets -1.
                            int patchIcon = GetPatchIconFromTypeString(tdtNewTaskReport.patchCaption);
                            newPatchNode.ImageIndex = newPatchNode.SelectedImageIndex = patchIcon;
                            newPatchNode.Expand();
                            newCompNode.Nodes.Add(newPatchNode);

                            // Every patch reported here starts as Pending. PatchStatusReport turns
                            // it Completed, and a negative status in StatusReport or a
                            // cancellation turns it Failed.
                            string crtStatus = GetPatchStatusString(PatchStatus.Pending);
                            TreeNode newStatusNode = new TreeNode(crtStatus);

                            newStatusNode.ImageIndex = newStatusNode.SelectedImageIndex = (int)IconIndices.PatchPending;
                            newPatchNode.Nodes.Add(newStatusNode);
                        }
                    }


                    // Expand the newest node
                    tndTaskNode.ExpandAll();
                    this.actionCollapseAll.Enabled = true;
                    GFILog.LogInfo("A new deployment task has been added <{0}>, for task {1}", taskTypeString, tdtNewTaskReport.taskId);

                    // Sends the link for every new autoremediation task whatever its session ID. A
                    // task with a nonzero ID therefore sends it here as well as above, and one
                    // with ID 0 sends 0.
                    if (tdtNewTaskReport.taskType == (int)DeploymentTaskType.Autoremediation)
                    {
                        NotifySSOpOnAutoremediationId(tdoNewTask.scanSessionId, tdoNewTask.taskId);
                    }
                }
                else
                {
                    // A task loaded from the database as incomplete is running again, so mark it as running
                    if (((TDeployObject)tndTaskNode.Tag).deploymentStatus == DeploymentTaskStatus.Incomplete)
                    {
                        // Only the text becomes Running; the icon is already the Running one that
                        // the database load gave to Incomplete tasks.
                        GFILog.LogInfo("This taks ({0}: {1}) is set to Incomplete because it was loaded from database. We'll set it to running",
                            tdoNewTask.taskId, tndTaskNode.Text);

                        tndTaskNode.Text = string.Format(OperationsDeploys.Properties.Resources.IDS_TaskText,
                            taskTypeString, tdoNewTask.taskTimeString, Properties.Resources.IDS_DStatusRunning);

                        tdoNewTask = (TDeployObject)tndTaskNode.Tag;
                        tdoNewTask.deploymentStatus = DeploymentTaskStatus.Running;
                        tndTaskNode.Tag = tdoNewTask;
                    }


                    // Add the new status or update
                    if (tdtNewTaskReport.taskStatusDetail != "" && tdtNewTaskReport.taskStatusDetail != null)
                    {
                        // The detail node, when present, is always the first child, because it is
                        // inserted at index 0; it is recognized by its icon. Its text is rewritten
                        // only when the detail changed.
                        if (tndTaskNode.FirstNode != null && tndTaskNode.FirstNode.ImageIndex == (int)IconIndices.StatusDetailText)
                        {
                            if (tndTaskNode.FirstNode.Text != string.Format(OperationsDeploys.Properties.Resources.IDS_TaskDetailStatus, tdtNewTaskReport.taskStatusDetail))
                            {
                                // Update text node
                                tndTaskNode.FirstNode.Text = string.Format(OperationsDeploys.Properties.Resources.IDS_TaskDetailStatus, tdtNewTaskReport.taskStatusDetail);
                            }
                        }
                        else
                        {
                            // Create text node.
                            tndTaskNode.Text = string.Format(OperationsDeploys.Properties.Resources.IDS_TaskText,
                                taskTypeString, tdoNewTask.taskTimeString, Properties.Resources.IDS_DStatusRunning);

                            // The task's text was just set to Running. Here its status and icon
                            // follow, and the detail node is inserted first, ahead of any
                            // computers.
                            tdoNewTask = (TDeployObject)tndTaskNode.Tag;
                            tdoNewTask.deploymentStatus = DeploymentTaskStatus.Running;
                            tndTaskNode.Tag = tdoNewTask;
                            tndTaskNode.ImageIndex = tndTaskNode.SelectedImageIndex = (int)IconIndices.Running;



                            // Add the status as a child node
                            string crtStatus = string.Format(OperationsDeploys.Properties.Resources.IDS_TaskDetailStatus, tdtNewTaskReport.taskStatusDetail);
                            TreeNode newStatusNode = new TreeNode(crtStatus);

                            newStatusNode.ImageIndex = newStatusNode.SelectedImageIndex = (int)IconIndices.StatusDetailText;
                            newStatusNode.ForeColor = System.Drawing.Color.Blue;
                            Font underlineFont = new Font(treeViewDeploy.Font, FontStyle.Underline); ;
                            newStatusNode.NodeFont = underlineFont;
                            tndTaskNode.Nodes.Insert(0, newStatusNode);
                        }
                    }
                    else
                    {
                        // Remove status node if exists
                        if (tndTaskNode.FirstNode != null && tndTaskNode.FirstNode.ImageIndex == (int)IconIndices.StatusDetailText)
                        {
                            // An empty detail removes the detail node but leaves the task's status
                            // and icon as they were.
                            tndTaskNode.FirstNode.Remove();
                        }
                    }


                    if (tdtNewTaskReport.compName != null && tdtNewTaskReport.compName != "")
                    {
                        //Does this computer node exist already
                        TreeNode tndCompNode = null;
                        bool compCreateNew = true;
                        foreach (TreeNode checkForComp in tndTaskNode.Nodes)
                        {
                            // Same case-sensitive name rule as the database load; the last
                            // matching child wins.
                            if (checkForComp.Text == tdtNewTaskReport.compName || (checkForComp.Text.StartsWith(tdtNewTaskReport.compName) && checkForComp.Text[tdtNewTaskReport.compName.Length] == ' '))
                            {
                                compCreateNew = false;
                                tndCompNode = checkForComp;
                            }
                        }


                        if (compCreateNew == true)
                        {
                            // New node
                            tndCompNode = new TreeNode(tdtNewTaskReport.compName);
                            tndCompNode.ImageIndex = tndCompNode.SelectedImageIndex = (int)IconIndices.Computer;
                            // Unlike a database computer, this node's text is the bare name until
                            // StatusReport appends a status.
                            tndCompNode.Tag = CompDeployStatus.Incomplete;
                            tndTaskNode.Nodes.Add(tndCompNode);


                            tdoNewTask = (TDeployObject)tndTaskNode.Tag;
                            tdoNewTask.activeComputersCount = tdoNewTask.activeComputersCount + 1;
                            tndTaskNode.Tag = tdoNewTask;


                            if (tdtNewTaskReport.patchCaption != "" && tdtNewTaskReport.patchCaption != null)
                            {
                                TreeNode newPatchNode = new TreeNode(tdtNewTaskReport.patchCaption);
                                int patchIcon = GetPatchIconFromTypeString(tdtNewTaskReport.patchCaption);
                                newPatchNode.ImageIndex = newPatchNode.SelectedImageIndex = patchIcon;
                                newPatchNode.Expand();
                                tndCompNode.Nodes.Add(newPatchNode);

                                string crtStatus = GetPatchStatusString(PatchStatus.Pending);
                                TreeNode newStatusNode = new TreeNode(crtStatus);

                                newStatusNode.ImageIndex = newStatusNode.SelectedImageIndex = (int)IconIndices.PatchPending;
                                newPatchNode.Nodes.Add(newStatusNode);
                            }


                            // Expand the newest node
                            tndTaskNode.ExpandAll();
                            this.actionCollapseAll.Enabled = true;
                            GFILog.LogInfo("A new computer ({2}) was added to task <{0}>, for task id {1}", taskTypeString, tdtNewTaskReport.taskId, tdtNewTaskReport.compName);
                        }
                        else
                        {
                            // Check if this is a new patch
                            bool patchCreateNew = true;
                            // Patches are matched by exact caption among the computer's children;
                            // a caption already present only logs a warning and adds nothing.
                            foreach (TreeNode chkNode in tndCompNode.Nodes)
                            {
                                if (chkNode.Text == tdtNewTaskReport.patchCaption)
                                {
                                    patchCreateNew = false;
                                }
                            }

                            if (patchCreateNew == true)
                            {
                                // New node
                                TreeNode newPatchNode = new TreeNode(tdtNewTaskReport.patchCaption);
                                int patchIcon = GetPatchIconFromTypeString(tdtNewTaskReport.patchCaption);
                                newPatchNode.ImageIndex = newPatchNode.SelectedImageIndex = patchIcon;
                                newPatchNode.Expand();
                                tndCompNode.Nodes.Add(newPatchNode);


                                string crtStatus = GetPatchStatusString(PatchStatus.Pending);
                                TreeNode newStatusNode = new TreeNode(crtStatus);

                                newStatusNode.ImageIndex = newStatusNode.SelectedImageIndex = (int)IconIndices.PatchPending;
                                newPatchNode.Nodes.Add(newStatusNode);


                                // Expand the newest node
                                tndTaskNode.ExpandAll();
                                this.actionCollapseAll.Enabled = true;
                            }
                            else
                            {
                                GFILog.LogWarning("Same data received again, it shouldn't get here!");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Applies one computer status message. After copying and releasing the slot, it finds the
        /// task by ID and drops the message for a finished task. A negative iconId is progress and
        /// marks the task Running unless it is Canceling. Zero or positive is final: it counts the
        /// computer down and folds the result into deploymentStatusToBeSet. The matching computer's
        /// text and Tag are then rewritten. Only the first task with the ID is handled.
        /// </summary>
        private void StatusReport()
        {
            TDeployStatus tmpDeploymentStatus = new TDeployStatus();
            lock (deployStatusDataLock)
            {
                tmpDeploymentStatus.taskId = deployStatusData.taskId;
                tmpDeploymentStatus.compName = deployStatusData.compName;
                tmpDeploymentStatus.iconId = deployStatusData.iconId;
                tmpDeploymentStatus.compStatus = deployStatusData.compStatus;

                deployStatusData.bRead = true;

                Monitor.Pulse(deployStatusDataLock);
            }



            try
            {
                GFILog.LogInfo("Deployment status data received. TaskID: {0}, Msg: {1}, PcName: {2}, Icon: {3}",
                    tmpDeploymentStatus.taskId, tmpDeploymentStatus.compStatus, tmpDeploymentStatus.compName, tmpDeploymentStatus.iconId);



                // Find requested task.
                foreach (TreeNode crtTask in treeViewDeploy.Nodes)
                {
                    if (((TDeployObject)crtTask.Tag).taskId == tmpDeploymentStatus.taskId)
                    {
                        // Only Scheduled, Canceling, Incomplete or Running tasks accept status.
                        // Canceled, Done and Failed tasks ignore it and log a warning.
                        if (((TDeployObject)crtTask.Tag).deploymentStatus != DeploymentTaskStatus.Scheduled &&
                            ((TDeployObject)crtTask.Tag).deploymentStatus != DeploymentTaskStatus.Canceling &&
                            ((TDeployObject)crtTask.Tag).deploymentStatus != DeploymentTaskStatus.Incomplete &&
                            ((TDeployObject)crtTask.Tag).deploymentStatus != DeploymentTaskStatus.Running)
                        {
                            // We got an event for a deployment task that is already finished.
                            GFILog.LogWarning("DeploymentNewStatus - Status: <{0}> recieved for task {1} which is already finished",
                                tmpDeploymentStatus.compStatus, tmpDeploymentStatus.taskId);

                            break;
                        }



                        // Progress on a Canceling task leaves it Canceling, so IsTaskCaceling can
                        // still answer the next cancellation query with -1.
                        if (tmpDeploymentStatus.iconId < 0)
                        {
                            // On first response on a task try to update it to deploying if it's not canceled
                            if (((TDeployObject)crtTask.Tag).deploymentStatus != DeploymentTaskStatus.Canceling)
                            {
                                crtTask.Text = string.Format(OperationsDeploys.Properties.Resources.IDS_TaskText,
                                    ((TDeployObject)crtTask.Tag).taskTypeString, ((TDeployObject)crtTask.Tag).taskTimeString, Properties.Resources.IDS_DStatusRunning);
                                crtTask.ImageIndex = crtTask.SelectedImageIndex = (int)IconIndices.Running;

                                // The Tag is read into a local, changed and assigned back, the
                                // pattern used for every TDeployObject update here; it works
                                // whether TDeployObject is a value or a reference type.
                                TDeployObject tmpCrtTask = (TDeployObject)crtTask.Tag;
                                tmpCrtTask.deploymentStatus = DeploymentTaskStatus.Running;
                                crtTask.Tag = tmpCrtTask;

                                GFILog.LogInfo("New deploying status ({0}) received for task {1}",
                                    Properties.Resources.IDS_DStatusRunning, tmpDeploymentStatus.taskId);
                            }
                        }
                        else
                        {
                            // If icon has value then it's final status
                            TDeployObject tmpCrtTask = (TDeployObject)crtTask.Tag;

                            // Decrement computers
                            tmpCrtTask.activeComputersCount = tmpCrtTask.activeComputersCount - 1;
                            // Example with two computers: the count starts at 2 and the pending
                            // result at Done. A Completed report gives 1 and Done. A
                            // CompletedWithErrors report then gives 0 and DoneWithErrors, which
                            // becomes the task's text, icon and status. An iconId of 0 also takes
                            // this branch and counts down.
                            DeploymentTaskStatus tmpTaskStatus = tmpCrtTask.deploymentStatusToBeSet;

                            // Folds this result into the pending outcome. Completed sets Done unless
                            // an earlier computer had errors or failed, CompletedWithErrors lowers
                            // Done to DoneWithErrors, and TimedOut or
                            // Failed set Failed. Other values leave it unchanged.
                            tmpCrtTask.deploymentStatusToBeSet = GetDtStatusToBeSet((DeploymentTaskIconStatus)tmpDeploymentStatus.iconId, tmpTaskStatus); ;

                            crtTask.Tag = tmpCrtTask;


                            // The final status is applied only when the count reaches exactly 0;
                            // until then the task keeps its current text and icon.
                            if (((TDeployObject)crtTask.Tag).activeComputersCount == 0)
                            {
                                // All computers finished so final icon is as latest
                                string textNode = GetDeployTaskStatusString(tmpCrtTask.deploymentStatusToBeSet);
                                // GetDeployTaskStatusIcon falls back to the Done icon for a status
                                // it has no case for.
                                int imageIndex = (int)GetDeployTaskStatusIcon(tmpCrtTask.deploymentStatusToBeSet);

                                crtTask.Text = string.Format(OperationsDeploys.Properties.Resources.IDS_TaskText,
                                    ((TDeployObject)crtTask.Tag).taskTypeString, ((TDeployObject)crtTask.Tag).taskTimeString, textNode);
                                crtTask.ImageIndex = crtTask.SelectedImageIndex = imageIndex;

                                tmpCrtTask = (TDeployObject)crtTask.Tag;
                                tmpCrtTask.deploymentStatus = tmpCrtTask.deploymentStatusToBeSet;
                                crtTask.Tag = tmpCrtTask;

                                GFILog.LogInfo("New done status ({0}) received for task {1}",
                                    textNode, tmpDeploymentStatus.taskId);
                            }
                        }




                        // Find the deployed computer and update the status
                        bool compFound = false;
                        foreach (TreeNode crtComp in crtTask.Nodes)
                        {
                            // Same name rule as elsewhere but case-insensitive, since both sides
                            // are upper-cased; the first match is updated and the loop stops.
                            if (crtComp.Text.ToUpper() == tmpDeploymentStatus.compName.ToUpper() ||
                                (crtComp.Text.ToUpper().StartsWith(tmpDeploymentStatus.compName.ToUpper()) &&
                                crtComp.Text.ToUpper()[tmpDeploymentStatus.compName.Length] == ' '))
                            {
                                compFound = true;
                                // Name and status are trimmed, so the new text keeps the name
                                // (status) form that the lookups expect.
                                string newStatus = string.Format("{0} ({1})", tmpDeploymentStatus.compName.Trim(),
                                    tmpDeploymentStatus.compStatus.Trim());

                                GFILog.LogInfo("New comp status preview. Length: {3} Composed: {0} Comp name: {1} Comp status: {2}",
                                    newStatus, tmpDeploymentStatus.compName, tmpDeploymentStatus.compStatus,
                                    tmpDeploymentStatus.compName.Length);
                                crtComp.Text = newStatus;


                                // Sets the computer Tag from iconId: 0 sets Rescheduled, any
                                // positive value sets Incomplete, and a negative value leaves the
                                // Tag unchanged. These Tags decide whether the task can be
                                // canceled in GetRescheduledAndIncompleteForTask, where one
                                // Incomplete computer blocks cancelling.
                                if (tmpDeploymentStatus.iconId == 0)
                                {
                                    // This is a rescheduled computer
                                    crtComp.Tag = CompDeployStatus.Rescheduled;
                                }
                                else if (tmpDeploymentStatus.iconId > 0)
                                {
                                    crtComp.Tag = CompDeployStatus.Incomplete;
                                }



                                // On a negative iconId, every patch whose status node still has
                                // the Pending text gets the Failed text and image 16. A patch node
                                // without exactly one child is only logged.
                                if (tmpDeploymentStatus.iconId < 0)
                                {
                                    // Show the pending patches as failed
                                    for (int index = 0; index < crtComp.Nodes.Count; index++)
                                    {
                                        if (crtComp.Nodes[index].Nodes.Count == 1)
                                        {
                                            if (crtComp.Nodes[index].Nodes[0].Text == Properties.Resources.IDS_PatchStatus_Pending)
                                            {
                                                // Mark this patch as failed
                                                crtComp.Nodes[index].Nodes[0].Text = Properties.Resources.IDS_PatchStatus_Failed;
                                                crtComp.Nodes[index].Nodes[0].ImageIndex = 16;
                                                crtComp.Nodes[index].Nodes[0].SelectedImageIndex = 16;
                                            }
                                        }
                                        else
                                        {
                                            GFILog.LogError("Patch {1} with index ({0}) has no status child node!",
                                                index, crtComp.Nodes[index].Text);
                                        }
                                    }



                                }




                                // The state of the computer was changed so we must force a redraw and show at least a new icon
                                crtTask.ExpandAll();
                                // The ExpandAll above redraws the task after the change, so
                                // Collapse all is enabled again.
                                actionCollapseAll.Enabled = true;
                                GFILog.LogInfo("New status ({0}) added on PC ({1}) for task {2}",
                                    tmpDeploymentStatus.compStatus, tmpDeploymentStatus.compName, tmpDeploymentStatus.taskId);
                                break;
                            }
                        }




                        // A computer not found in the task is logged, but the count and status
                        // changes made above stay applied.
                        if (compFound == false)
                        {
                            GFILog.LogWarning("Unable to find computer {0} in taks ({1}: {2}) list to update its status.",
                                tmpDeploymentStatus.compName, tmpDeploymentStatus.taskId, crtTask.Text);

                        }

                        break;
                    }
                }
            }
            catch (Exception ex)
            {

                GFILog.LogError("Exception caught: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Applies a patch progress message, taking patchIndex as the number of finished patches on
        /// that computer, so patches 0 to patchIndex-1 become Completed. For example, patchIndex 2
        /// on a computer with 3 patches completes the first two and leaves the third. patchIndex 5
        /// is logged and clipped to 3, and 0 or a negative value changes nothing. All tasks and
        /// computers are scanned without stopping at the first match.
        /// </summary>
        private void PatchStatusReport()
        {
            GFILog.LogInfo("PSR - Begin");

            TDeployPatchStatus tmpDeployPatchStatus = new TDeployPatchStatus();
            lock (deployPatchStatusDataLock)
            {
                tmpDeployPatchStatus.taskId = deployPatchStatusData.taskId;
                tmpDeployPatchStatus.compName = deployPatchStatusData.compName;
                tmpDeployPatchStatus.patchIndex = deployPatchStatusData.patchIndex;

                deployPatchStatusData.bRead = true;

                Monitor.Pulse(deployPatchStatusDataLock);
            }



            try
            {
                GFILog.LogInfo("Patch status data received. ID: {0}, PcName: {1}, Patch index: {2}",
                    tmpDeployPatchStatus.taskId,
                    tmpDeployPatchStatus.compName,
                    tmpDeployPatchStatus.patchIndex);



                // Find requested task.
                foreach (TreeNode crtTask in treeViewDeploy.Nodes)
                {
                    if (((TDeployObject)crtTask.Tag).taskId == tmpDeployPatchStatus.taskId)
                    {
                        TDeployObject crtTaskObject = (TDeployObject)crtTask.Tag;
                        // A task left Incomplete by the database load gets Running text when its
                        // patches report; its icon already is the Running one.
                        if (crtTaskObject.deploymentStatus == DeploymentTaskStatus.Incomplete)
                        {
                            GFILog.LogInfo("This taks ({0}: {1}) is set to Incomplete because it was loaded from database. We'll set it to running",
                                crtTaskObject.taskId, crtTask.Text);

                            crtTask.Text = string.Format(OperationsDeploys.Properties.Resources.IDS_TaskText,
                                crtTaskObject.taskTypeString, crtTaskObject.taskTimeString, Properties.Resources.IDS_DStatusRunning);

                            crtTaskObject.deploymentStatus = DeploymentTaskStatus.Running;
                            crtTask.Tag = crtTaskObject;
                        }


                        foreach (TreeNode crtComp in crtTask.Nodes)
                        {
                            // Matches the exact name or the name followed by a space, as StatusReport
                            // does, so "PC1" does not update "PC10 (...)".
                            if (crtComp.Text.ToUpper() == tmpDeployPatchStatus.compName.ToUpper() ||
                                (crtComp.Text.ToUpper().StartsWith(tmpDeployPatchStatus.compName.ToUpper()) &&
                                crtComp.Text.ToUpper()[tmpDeployPatchStatus.compName.Length] == ' '))
                            {
                                // Update all the patches on this comp as successfull
                                int totalNodes = tmpDeployPatchStatus.patchIndex;
                                if (tmpDeployPatchStatus.patchIndex > crtComp.Nodes.Count)
                                {
                                    GFILog.LogError("Patch index ({0}) is bigger than total available patches ({1})!",
                                        totalNodes, crtComp.Nodes.Count);
                                    totalNodes = crtComp.Nodes.Count;
                                }

                                for (int index = 0; index < totalNodes; index++)
                                {
                                    // A patch node is expected to have exactly its status node as
                                    // child; any other shape is logged and skipped.
                                    if (crtComp.Nodes[index].Nodes.Count == 1)
                                    {
                                        crtComp.Nodes[index].Nodes[0].Text = Properties.Resources.IDS_PatchStatus_Completed;
                                        crtComp.Nodes[index].Nodes[0].ImageIndex = (int)IconIndices.PatchCompleted;
                                        crtComp.Nodes[index].Nodes[0].SelectedImageIndex = (int)IconIndices.PatchCompleted;
                                    }
                                    else
                                    {
                                        GFILog.LogError("Patch {1} with index ({0}) has no status child node!",
                                            index, crtComp.Nodes[index].Text);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                GFILog.LogError("Exception caught: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Copies the session ID under the lock, marks the slot read and pulses the worker. It then
        /// sends the scheduled scan module that session with remediation ID 0.
        /// </summary>
        private void NoActionReport()
        {
            GFILog.LogInfo("Begin No action");

            TDeployNoActionRequired tmpDeployNoActionRequired = new TDeployNoActionRequired();
            lock (deployNoActionRequiredLock)
            {
                tmpDeployNoActionRequired.taskScanSessionID = deployNoActionRequired.taskScanSessionID;

                deployNoActionRequired.bRead = true;

                Monitor.Pulse(deployNoActionRequiredLock);
            }


            try
            {
                NotifySSOpOnAutoremediationId(tmpDeployNoActionRequired.taskScanSessionID, 0);
            }
            catch (Exception ex)
            {

                GFILog.LogError("Exception caught: {0}", ex.Message);
            }
        }
        #endregion
        
        #region Parse functions
        /// <summary>
        /// Maps a numeric patch type, as stored in database rows, to its tree icon. NA and any type
        /// without a case give -1; captions from the pipe use GetPatchIconFromTypeString instead.
        /// </summary>
        private static int GetPatchIconFromType(PatchDeployType patchType)
        {
            int image = -1;

            try
            {
                switch (patchType)
                {
                    case PatchDeployType.CustomSoftware:
                        image = (int)IconIndices.CustomSoftwareDeploy;
                        break;
                    case PatchDeployType.AppUninstall:
                        image = (int)IconIndices.CustomSoftwareUninstall;
                        break;
                    case PatchDeployType.SpInstall:
                    case PatchDeployType.PatchInstall:
                        image = (int)IconIndices.PatchInstall;
                        break;
                    case PatchDeployType.PatchUninstall:
                    case PatchDeployType.SpUninstall:
                        image = (int)IconIndices.PatchUninstall;
                        break;
                }
            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }

            return image;
        }

        /// <summary>
        /// Picks the icon from the caption's leading text, checked in order: custom, application
        /// uninstall, patch or service pack install, then patch or service pack uninstall. The
        /// first matching prefix wins, and no match gives -1. A null caption throws inside the try
        /// and also gives -1.
        /// </summary>
        private static int GetPatchIconFromTypeString(string patchTypeString)
        {
            int image = -1;

            try
            {
                if (patchTypeString.StartsWith(Properties.Resources.IDS_PatchT_Custom))
                {
                    image = (int)IconIndices.CustomSoftwareDeploy;
                }
                else if (patchTypeString.StartsWith(Properties.Resources.IDS_PatchT_AppUninst))
                {
                    image = (int)IconIndices.CustomSoftwareUninstall;
                }
                else if (patchTypeString.StartsWith(Properties.Resources.IDS_PatchT_PatchIns) ||
                    patchTypeString.StartsWith(Properties.Resources.IDS_PatchT_SPInst))
                {
                    image = (int)IconIndices.PatchInstall;
                }
                else if (patchTypeString.StartsWith(Properties.Resources.IDS_PatchT_PatchUninst) ||
                    patchTypeString.StartsWith(Properties.Resources.IDS_PatchT_SPUninst))
                {
                    image = (int)IconIndices.PatchUninstall;
                }
            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }

            return image;
        }

        /// <summary>
        /// A Completed patch keeps its status and the icon the caller set. Otherwise the computer's
        /// code decides: Incomplete or Rescheduled show it as Pending, and any other code shows it
        /// as Failed. For example, a Pending patch on a TimedOut computer becomes Failed with the
        /// PatchFailed icon.
        /// </summary>
        private static void UpdatePatchStatusFromCompStatus(CompDeployStatus compStatusCode, ref PatchStatus patchStatus, ref int iindx)
        {
            try
            {
                if (patchStatus != PatchStatus.Completed)
                {
                    if (compStatusCode == CompDeployStatus.Incomplete || compStatusCode == CompDeployStatus.Rescheduled)
                    {
                        // This patch might not yet be notified as done so preview it as pending
                        patchStatus = PatchStatus.Pending;
                        iindx = (int)IconIndices.PatchPending;
                    }
                    else
                    {
                        patchStatus = PatchStatus.Failed;
                        iindx = (int)IconIndices.PatchFailed;
                    }
                }
            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Resends the link for every root task with a nonzero session ID, including tasks loaded
        /// from the database, using the task ID as the remediation ID.
        /// </summary>
        private void ParseForAutoremediationNotifications()
        {
            try
            {
                foreach (TreeNode tndAutoremNode in treeViewDeploy.Nodes)
                {
                    TDeployObject tdoTask = (TDeployObject)tndAutoremNode.Tag;
                    if (tdoTask.scanSessionId != 0)
                    {
                        NotifySSOpOnAutoremediationId(tdoTask.scanSessionId, tdoTask.taskId);
                    }
                }
            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }
        }



        /// <summary>
        /// Maps a task status to its localized text, giving an empty string for a value without a
        /// case. AfterSelect searches task text for these same strings, so a task's text must
        /// contain them for its actions to be enabled.
        /// </summary>
        private static string GetDeployTaskStatusString(
            DeploymentTaskStatus dplTaskStatus)
        {
            string strTaskStatus = "";

            try
            {
                switch (dplTaskStatus)
                {
                    case DeploymentTaskStatus.Canceled:
                        strTaskStatus = Properties.Resources.IDS_DStatusCanceled;
                        break;
                    case DeploymentTaskStatus.Canceling:
                        strTaskStatus = Properties.Resources.IDS_DStatusCanceling;
                        break;
                    case DeploymentTaskStatus.Running:
                        strTaskStatus = Properties.Resources.IDS_DStatusRunning;
                        break;
                    case DeploymentTaskStatus.Done:
                        strTaskStatus = Properties.Resources.IDS_DStatusDone;
                        break;
                    case DeploymentTaskStatus.DoneWithErrors:
                        strTaskStatus = Properties.Resources.IDS_DStatusDoneErrors;
                        break;
                    case DeploymentTaskStatus.Scheduled:
                        strTaskStatus = Properties.Resources.IDS_DStatusScheduled;
                        break;
                    case DeploymentTaskStatus.Failed:
                        strTaskStatus = Properties.Resources.IDS_DStatusFailed;
                        break;
                    case DeploymentTaskStatus.Incomplete:
                        strTaskStatus = Properties.Resources.IDS_DStatusIncomplete;
                        break;
                }
            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }

            return strTaskStatus;
        }

        /// <summary>
        /// Defaults to the Done icon, which an Incomplete status also gets because it has no case.
        /// Canceling shares the Scheduled icon.
        /// </summary>
        private static IconIndices GetDeployTaskStatusIcon(
            DeploymentTaskStatus dplTaskStatus)
        {
            IconIndices nodeIcon = IconIndices.Done;

            try
            {
                switch (dplTaskStatus)
                {
                    case DeploymentTaskStatus.Canceled:
                        nodeIcon = IconIndices.Canceled;
                        break;
                    case DeploymentTaskStatus.Canceling:
                        nodeIcon = IconIndices.Scheduled;
                        break;
                    case DeploymentTaskStatus.Running:
                        nodeIcon = IconIndices.Running;
                        break;
                    case DeploymentTaskStatus.Done:
                        nodeIcon = IconIndices.Done;
                        break;
                    case DeploymentTaskStatus.DoneWithErrors:
                        nodeIcon = IconIndices.DoneWithErrors;
                        break;
                    case DeploymentTaskStatus.Scheduled:
                        nodeIcon = IconIndices.Scheduled;
                        break;
                    case DeploymentTaskStatus.Failed:
                        nodeIcon = IconIndices.Failed;
                        break;
                }
            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }

            return nodeIcon;
        }

        /// <summary>
        /// The last computer code applied wins, except CompletedErrors, which only lowers Done. For
        /// example, codes Completed, TimedOut, CompletedErrors give Done, Failed, Failed, while
        /// TimedOut, Rescheduled give Failed, Incomplete. Codes without a case, such as Completed,
        /// leave the status unchanged.
        /// </summary>
        private static DeploymentTaskStatus UpdateDeployTaskStatus(CompDeployStatus compStatusCode, DeploymentTaskStatus dplTaskStatus)
        {
            try
            {
                //Evaluate the computer code and updated the complete status
                switch (compStatusCode)
                {
                    case CompDeployStatus.CompletedErrors:
                        if (dplTaskStatus == DeploymentTaskStatus.Done)
                        {
                            dplTaskStatus = DeploymentTaskStatus.DoneWithErrors;
                        }
                        break;
                    case CompDeployStatus.TimedOut:
                        dplTaskStatus = DeploymentTaskStatus.Failed;
                        break;
                    case CompDeployStatus.Incomplete:
                    case CompDeployStatus.Rescheduled:
                        // Update task status as last in priority
                        dplTaskStatus = DeploymentTaskStatus.Incomplete;
                        break;
                }
            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }

            return dplTaskStatus;
        }


        /// <summary>
        /// Gives the localized prefix placed before a patch's display name. NA is logged as
        /// unexpected, and a type without a case gives an empty prefix.
        /// </summary>
        private static string GetPatchTypeString(
            PatchDeployType patchType)
        {
            string patchDescr = "";

            try
            {
                switch (patchType)
                {
                    case PatchDeployType.NA:
                        GFILog.LogWarning("Patch type is NA it should never get here.");
                        patchDescr = Properties.Resources.IDS_PatchT_NA;
                        break;

                    case PatchDeployType.PatchInstall:
                        patchDescr = Properties.Resources.IDS_PatchT_PatchIns;
                        break;

                    case PatchDeployType.SpInstall:
                        patchDescr = Properties.Resources.IDS_PatchT_SPInst;
                        break;

                    case PatchDeployType.AppUninstall:
                        patchDescr = Properties.Resources.IDS_PatchT_AppUninst;
                        break;

                    case PatchDeployType.CustomSoftware:
                        patchDescr = Properties.Resources.IDS_PatchT_Custom;
                        break;

                    case PatchDeployType.PatchUninstall:
                        patchDescr = Properties.Resources.IDS_PatchT_PatchUninst;
                        break;

                    case PatchDeployType.SpUninstall:
                        patchDescr = Properties.Resources.IDS_PatchT_SPUninst;
                        break;
                }
            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }

            return patchDescr;
        }

        /// <summary>
        /// Maps a patch status to its text. StatusReport and IsTaskCaceling compare or set these
        /// exact resource strings on status nodes, so the text also serves as state.
        /// </summary>
        private static string GetPatchStatusString(
            PatchStatus patchStatus)
        {
            string strPatchStatus = "";

            try
            {
                switch (patchStatus)
                {
                    case PatchStatus.Pending:
                        strPatchStatus = Properties.Resources.IDS_PatchStatus_Pending;
                        break;

                    case PatchStatus.Completed:
                        strPatchStatus = Properties.Resources.IDS_PatchStatus_Completed;
                        break;

                    case PatchStatus.Failed:
                        strPatchStatus = Properties.Resources.IDS_PatchStatus_Failed;
                        break;
                }
            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }

            return strPatchStatus;
        }

        /// <summary>
        /// Maps a computer code to its text; Incomplete embeds the error message through a format
        /// string unless the message is empty. A code without a case gives an empty string, so the
        /// computer shows as its name followed by empty parentheses.
        /// </summary>
        private static string GetCompStatusString(CompDeployStatus status, string errorMsg)
        {
            string statusText = "";

            try
            {
                switch (status)
                {
                    case CompDeployStatus.Completed:
                        statusText = Properties.Resources.IDS_CompStatus_Done;
                        break;
                    case CompDeployStatus.CompletedErrors:
                        statusText = Properties.Resources.IDS_CompStatus_DoneErr;
                        break;
                    case CompDeployStatus.TimedOut:
                        statusText = Properties.Resources.IDS_CompStatus_Timeout;
                        break;
                    case CompDeployStatus.Rescheduled:
                        statusText = Properties.Resources.IDS_CompStatus_Rescheduled;
                        break;
                    case CompDeployStatus.Incomplete:
                        if (errorMsg == "")
                        {
                            statusText = Properties.Resources.IDS_CompStatus_IncompleteNoError;
                        }
                        else
                        {
                            statusText = string.Format(Properties.Resources.IDS_CompStatus_Incomplete, errorMsg);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }

            return statusText;
        }

        /// <summary>
        /// Maps a task type to its localized name. AfterSelect looks for the autoremediation name
        /// in a task's text to enable the go-to-scan action.
        /// </summary>
        private static string GetDeploymentTaskString(DeploymentTaskType dttData)
        {
            string taskStr = "";

            try
            {
                switch (dttData)
                {
                    case DeploymentTaskType.PatchesInstall:
                        taskStr = Properties.Resources.IDS_PatchesInstall;
                        break;

                    case DeploymentTaskType.PatchesUninstall:
                        taskStr = Properties.Resources.IDS_PatchesUninstall;
                        break;

                    case DeploymentTaskType.SpsInstall:
                        taskStr = Properties.Resources.IDS_SpsInstall;
                        break;

                    case DeploymentTaskType.SpsUninstall:
                        taskStr = Properties.Resources.IDS_SpsUninstall;
                        break;

                    case DeploymentTaskType.CustomSoftware:
                        taskStr = Properties.Resources.IDS_CustomSoftware;
                        break;

                    case DeploymentTaskType.ApplicationsUninstall:
                        taskStr = Properties.Resources.IDS_ApplicationsUninstall;
                        break;

                    case DeploymentTaskType.Autoremediation:
                        taskStr = Properties.Resources.IDS_AutoRemediation;
                        break;
                }
            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }

            return taskStr;
        }

        /// <summary>
        /// Turns a 14-digit time into the current culture's date and time text. If the input is
        /// shorter than 14 characters, Substring throws and the input is returned unchanged. If the
        /// digits are not a valid date, ParseExact throws and the slashed intermediate, such as
        /// 2005/13/01, 00:00:00, is returned.
        /// </summary>
        private string FormatTimeString(string timeOrig)
        {
            string modifiedString = timeOrig;
            try
            {
                // Convert "20050223212459" into "2005/02/23, 21:24:59" first then into acceptible date.
                modifiedString = String.Format("{0}/{1}/{2}, {3}:{4}:{5}",
                    timeOrig.Substring(0, 4), // Anno
                    timeOrig.Substring(4, 2), // Luna
                    timeOrig.Substring(6, 2), // Zi
                    timeOrig.Substring(8, 2), // Ora
                    timeOrig.Substring(10, 2), // Min
                    timeOrig.Substring(12, 2)); // Sec

                DateTime uselessDate = DateTime.ParseExact(modifiedString, "yyyy/MM/dd, HH:mm:ss", null);

                modifiedString = uselessDate.ToString();
            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }

            return modifiedString;
        }

        /// <summary>
        /// Returns the text before the first NUL. For example, PC1 followed by NULs gives PC1, and
        /// a buffer starting with NUL gives an empty string. With no NUL, IndexOf gives -1 and
        /// Substring throws, so the whole string is returned after an error is logged.
        /// </summary>
        private string FixStringFromEncoder(string stringToBeFixed)
        {
            string rightString = stringToBeFixed;
            try
            {
                // Cut at first \0
                int pos = stringToBeFixed.IndexOf('\0');
                rightString = stringToBeFixed.Substring(0, pos);
            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }

            return rightString;
        }

        /// <summary>
        /// Once the pending result is Failed it stays Failed, since Completed and
        /// CompletedWithErrors both leave it alone. DoneWithErrors can only move on to Failed.
        /// </summary>
        private static DeploymentTaskStatus GetDtStatusToBeSet(DeploymentTaskIconStatus dtIconStatus,
            DeploymentTaskStatus dTaskStatusToBeSet)
        {
            switch (dtIconStatus)
            {
                case DeploymentTaskIconStatus.Completed:
                    if (dTaskStatusToBeSet != DeploymentTaskStatus.DoneWithErrors && dTaskStatusToBeSet != DeploymentTaskStatus.Failed)
                    {
                        dTaskStatusToBeSet = DeploymentTaskStatus.Done;
                    }
                    break;
                case DeploymentTaskIconStatus.CompletedWithErrors:
                    if (dTaskStatusToBeSet == DeploymentTaskStatus.Done)
                    {
                        dTaskStatusToBeSet = DeploymentTaskStatus.DoneWithErrors;
                    }
                    break;

                case DeploymentTaskIconStatus.TimedOut:
                case DeploymentTaskIconStatus.Failed:
                    dTaskStatusToBeSet = DeploymentTaskStatus.Failed;
                    break;
            }

            return dTaskStatusToBeSet;
        }
        #endregion

        #region Events
        private void actionCancelSelected_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            CancelSelected();
        }

        /// <summary>
        /// Cancels the task that owns the selected node after confirmation. Done, DoneWithErrors,
        /// Canceled and Canceling tasks are refused with a message. A Running task is accepted only
        /// when at least one computer is Rescheduled and none is Incomplete; any other status,
        /// including Scheduled, Incomplete and Failed, goes straight to confirmation. Confirming
        /// only marks the task Canceling, which reaches the client as the reply to its next
        /// cancellation query.
        /// </summary>
        private void CancelSelected()
        {
            try
            {
                TreeNode tndCheckedNode = treeViewDeploy.SelectedNode;
                if (tndCheckedNode == null)
                {
                    // With nothing selected, the user is told so and nothing changes.
                    GFILog.LogInfo("No node selected. Display message.");
                    MessageBox.Show(Properties.Resources.IDS_NoSelTask, ConstansID.DialogCaption,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    // Find the parent.
                    while (tndCheckedNode.Level > 0)
                    {
                        // Walks up to the root, so selecting a computer, patch or status node acts
                        // on its task, and selects that root.
                        tndCheckedNode = tndCheckedNode.Parent;
                    }
                    treeViewDeploy.SelectedNode = tndCheckedNode;

                    TDeployObject crtTaskInfo;
                    // Root nodes are given a TDeployObject Tag when created, so a null Tag is only
                    // logged and the action is dropped.
                    if (tndCheckedNode.Tag != null)
                    {
                        crtTaskInfo = (TDeployObject)tndCheckedNode.Tag;
                    }
                    else
                    {
                        GFILog.LogError("Tag object for task {0} is null!", tndCheckedNode.Text);
                        return;
                    }


                    if (crtTaskInfo.deploymentStatus == DeploymentTaskStatus.Done ||
                        crtTaskInfo.deploymentStatus == DeploymentTaskStatus.DoneWithErrors)
                    {
                        GFILog.LogInfo("Deployment: {0}  on task {1} already finished. Display message.",
                            tndCheckedNode.Text, crtTaskInfo.taskId);

                        MessageBox.Show(Properties.Resources.IDS_AlCanFin, ConstansID.DialogCaption,
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else if (crtTaskInfo.deploymentStatus == DeploymentTaskStatus.Canceled ||
                        crtTaskInfo.deploymentStatus == DeploymentTaskStatus.Canceling)
                    {
                        GFILog.LogInfo("Deployment: {0}  on task {1} already canceled. Display message.",
                            tndCheckedNode.Text, crtTaskInfo.taskId);

                        MessageBox.Show(Properties.Resources.IDS_AlCan, ConstansID.DialogCaption,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        if (crtTaskInfo.deploymentStatus == DeploymentTaskStatus.Running)
                        {
                            bool atLeastOneRescheduled = false;
                            bool atLeastOneIncomplete = false;


                            GetRescheduledAndIncompleteForTask(tndCheckedNode, out atLeastOneRescheduled, out atLeastOneIncomplete);


                            // For example, computers Rescheduled and Completed allow cancelling,
                            // while Rescheduled and Incomplete, or only Completed ones, show the
                            // already-deploying message instead.
                            if (atLeastOneRescheduled == false || atLeastOneIncomplete == true)
                            {
                                GFILog.LogInfo("Deployment: {0}  on task {1} is already deploying. Display message.",
                                    tndCheckedNode.Text, crtTaskInfo.taskId);

                                MessageBox.Show(Properties.Resources.IDS_AlDeploying, ConstansID.DialogCaption,
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }

                        }


                        // The confirmation names the task by the type and start time kept in its
                        // Tag.
                        DialogResult ensure = MessageBox.Show(String.Format(Properties.Resources.IDS_MsgCancelAskIfSure,
                            crtTaskInfo.taskTypeString, crtTaskInfo.taskTimeString),
                            ConstansID.DialogCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                        if (ensure != DialogResult.Yes)
                        {
                            GFILog.LogInfo("Cancellation for deployment {0}  on task {1} has been aborted.",
                                tndCheckedNode.Text, crtTaskInfo.taskId);
                            return;
                        }


                        // Confirmed action
                        crtTaskInfo.deploymentStatus = DeploymentTaskStatus.Canceling;
                        tndCheckedNode.Tag = crtTaskInfo;

                        tndCheckedNode.Text = string.Format(OperationsDeploys.Properties.Resources.IDS_TaskText,
                            crtTaskInfo.taskTypeString, crtTaskInfo.taskTimeString, Properties.Resources.IDS_DStatusCanceling);

                        GFILog.LogInfo("Action confirmed, Task {0} is marked for canceling and its text was changed to: {1}",
                            crtTaskInfo.taskId, tndCheckedNode.Text);
                        // Forces an immediate repaint so the Canceling text shows before the
                        // handler returns.
                        treeViewDeploy.Update();
                    }
                }
            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }
        }

        private void cancelSelectedDeploymentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CancelSelected();
        }

        /// <summary>
        /// Expand all disables itself after use. treeViewDeploy_AfterCollapse enables it again when
        /// any node collapses, and expanding raises AfterExpand, which enables Collapse all.
        /// </summary>
        private void actionExpandAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

            treeViewDeploy.ExpandAll();
            this.actionExpandAll.Enabled = false;
        }

        private void expandAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            treeViewDeploy.ExpandAll();
            this.actionExpandAll.Enabled = false;
        }

        /// <summary>
        /// Mirrors Expand all: disabled after use and enabled again by treeViewDeploy_AfterExpand.
        /// </summary>
        private void actionCollapseAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            treeViewDeploy.CollapseAll();
            this.actionCollapseAll.Enabled = false;
        }

        private void collapseAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            treeViewDeploy.CollapseAll();
            this.actionCollapseAll.Enabled = false;
        }

        private void treeViewDeploy_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            this.actionExpandAll.Enabled = true;
        }

        private void treeViewDeploy_AfterExpand(object sender, TreeViewEventArgs e)
        {
            this.actionCollapseAll.Enabled = true;
        }

        /// <summary>
        /// The menu items copy the enabled state of the matching links each time the menu opens.
        /// The links, set by AfterSelect and the expand and collapse handlers, are therefore the
        /// single source of that state.
        /// </summary>
        private void contextMenuDeploy_Opening(object sender, CancelEventArgs e)
        {
            this.mniExpand.Enabled = this.actionExpand.Enabled;
            this.mniCollapse.Enabled = this.actionCollapse.Enabled;
            this.collapseAllToolStripMenuItem.Enabled = this.actionCollapseAll.Enabled;
            this.expandAllToolStripMenuItem.Enabled = this.actionExpandAll.Enabled;
            this.cancelSelectedDeploymentToolStripMenuItem.Enabled = this.actionCancelSelected.Enabled;
            this.goToAssociatedScheduledScanToolStripMenuItem.Enabled = this.actionGoToScheduledScan.Enabled;
        }

        /// <summary>
        /// Sends the given ID both as the request target and inside the XML body built from
        /// MOD_COMM_XML with this module's name; the method argument is the fixed text NOT_USED.
        /// </summary>
        private void ModuleComm(string modCommID)
        {
            string modCommXML = string.Format(ConstansID.MOD_COMM_XML, ConstansID.MODULE_NAME,
                modCommID);

            base.Framework.SendRequest(ConstansID.MODULE_ID,
                modCommID, "NOT_USED", true, modCommXML);
        }

        private void commonTaskNewCustomSoftwareDeployment_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ModuleComm("custompatchesui");
        }

        /// <summary>
        /// Recomputes the four selection-dependent links on each selection, starting from all
        /// disabled. Expand and collapse need the selected node to have children. Cancel and
        /// go-to-scan depend on the root task and are read from its text, not its Tag. A Scheduled
        /// text allows cancel; a Running or Incomplete text allows it when there is at least one
        /// Rescheduled and no Incomplete computer. The autoremediation type name in the text allows
        /// going to the scan.
        /// </summary>
        private void treeViewDeploy_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                this.actionCancelSelected.Enabled = false;
                this.actionGoToScheduledScan.Enabled = false;
                this.actionExpand.Enabled = false;
                this.actionCollapse.Enabled = false;


                // With no selection, all four links stay disabled.
                if (treeViewDeploy.SelectedNode != null)
                {
                    TreeNode tmpNode = treeViewDeploy.SelectedNode;

                    if (tmpNode.GetNodeCount(false) > 0)
                    {
                        this.actionExpand.Enabled = true;
                        this.actionCollapse.Enabled = true;
                    }

                    while (tmpNode.Level > 0)
                    {
                        tmpNode = tmpNode.Parent;
                    }


                    if (tmpNode.Text.Contains(Properties.Resources.IDS_DStatusScheduled))
                    {
                        this.actionCancelSelected.Enabled = true;
                    }
                    else if (tmpNode.Text.Contains(Properties.Resources.IDS_DStatusRunning)
                        || tmpNode.Text.Contains(Properties.Resources.IDS_DStatusIncomplete))
                    {
                        bool atLeastOneRescheduled = false;
                        bool atLeastOneIncomplete = false;


                        GetRescheduledAndIncompleteForTask(tmpNode, out atLeastOneRescheduled, out atLeastOneIncomplete);

                        if (atLeastOneRescheduled == true && atLeastOneIncomplete == false)
                        {
                            this.actionCancelSelected.Enabled = true;
                        }
                    }


                    if (tmpNode.Text.Contains(Properties.Resources.IDS_AutoRemediation))
                    {
                        this.actionGoToScheduledScan.Enabled = true;
                    }

                }
            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Scans the task's direct children and skips a null Tag, as on the status detail node. The
        /// first Incomplete computer sets its flag and stops the scan, so a Rescheduled computer
        /// after it is not seen, though one before it is. For example, Rescheduled then Incomplete
        /// gives true and true, while Incomplete then Rescheduled gives false and true.
        /// </summary>
        private static void GetRescheduledAndIncompleteForTask(TreeNode tnTaskNode, out bool atLeastOneRescheduled, out bool atLeastOneIncomplete)
        {
            atLeastOneRescheduled = false;
            atLeastOneIncomplete = false;
            try
            {
                foreach (TreeNode crtCompNode in tnTaskNode.Nodes)
                {
                    if (crtCompNode.Tag != null)
                    {
                        if ((CompDeployStatus)crtCompNode.Tag == CompDeployStatus.Incomplete)
                        {
                            // An incomplete computer makes the task not cancelable.
                            atLeastOneIncomplete = true;
                            break;
                        }
                        else if ((CompDeployStatus)crtCompNode.Tag == CompDeployStatus.Rescheduled)
                        {
                            atLeastOneRescheduled = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Answers the worker's cancellation query on the UI thread. Only a task in Canceling state
        /// returns true, and answering moves it to Canceled, so a second query for it returns
        /// false; an unknown ID or any other state also returns false. Cancelling rewrites each
        /// Rescheduled computer as canceled, tags it CompletedErrors and sets its patch statuses to
        /// Failed.
        /// </summary>
        private bool IsTaskCaceling(int qTaskID)
        {
            bool bCanceling = false;

            try
            {
                // Find requested task.
                foreach (TreeNode crtTask in treeViewDeploy.Nodes)
                {
                    TDeployObject tmpTaskData = (TDeployObject)crtTask.Tag;
                    if (tmpTaskData.taskId == qTaskID)
                    {
                        if (tmpTaskData.deploymentStatus == DeploymentTaskStatus.Canceling)
                        {
                            GFILog.LogInfo("Questioned task {0} found marked for canceling. Modifying state",
                                qTaskID);

                            // Cancel this task
                            crtTask.ImageIndex = crtTask.SelectedImageIndex = (int)IconIndices.Canceled;
                            crtTask.Text = string.Format(OperationsDeploys.Properties.Resources.IDS_TaskText,
                                tmpTaskData.taskTypeString, tmpTaskData.taskTimeString, Properties.Resources.IDS_DStatusCanceled);
                            tmpTaskData.deploymentStatus = DeploymentTaskStatus.Canceled;
                            crtTask.Tag = tmpTaskData;


                            // Cancel all active Nodes for this task
                            foreach (TreeNode tnComputer in crtTask.Nodes)
                            {
                                if (tnComputer.Tag != null && (CompDeployStatus)tnComputer.Tag == CompDeployStatus.Rescheduled)
                                {
                                    // This node is still rescheduled we need to make it just failed
                                    int parCRIndex = tnComputer.Text.IndexOf('(');
                                    // Strips the old status before adding the new one. For
                                    // example, PC1 (Rescheduled) has its parenthesis at 4,
                                    // Remove(3) leaves PC1, and the new text is PC1 followed by
                                    // the canceled status in parentheses. A text with no
                                    // parenthesis, or with one at index 0, is kept whole.
                                    if (parCRIndex > 0)
                                    {
                                        tnComputer.Text = tnComputer.Text.Remove(parCRIndex - 1);
                                    }
                                    string newStatus = string.Format("{0} ({1})", tnComputer.Text,
                                        string.Format(OperationsDeploys.Properties.Resources.IDS_CompStatus_Incomplete, OperationsDeploys.Properties.Resources.IDS_DStatusCanceled));

                                    GFILog.LogInfo("New comp status preview. Composed: {0} Comp name: {1}",
                                        newStatus, tnComputer.Text);
                                    tnComputer.Text = newStatus;

                                    // CompletedErrors takes the computer out of both the
                                    // Rescheduled and the Incomplete checks used to decide whether
                                    // the task can be canceled.
                                    tnComputer.Tag = CompDeployStatus.CompletedErrors;

                                    // Mark all corresponding patch deploy rows as fail
                                    for (int index = 0; index < tnComputer.Nodes.Count; index++)
                                    {
                                        if (tnComputer.Nodes[index].Nodes.Count == 1)
                                        {
                                            tnComputer.Nodes[index].Nodes[0].Text = Properties.Resources.IDS_PatchStatus_Failed;
                                            tnComputer.Nodes[index].Nodes[0].ImageIndex = 16;
                                            tnComputer.Nodes[index].Nodes[0].SelectedImageIndex = 16;
                                        }
                                        else
                                        {
                                            GFILog.LogError("Patch {1} with index ({0}) has no status child node!",
                                                index, tnComputer.Nodes[index].Text);
                                        }
                                    }

                                }
                            }


                            treeViewDeploy.Update();

                            bCanceling = true;
                        }
                        break;
                    }
                }
            }
            catch (Exception ex)
            {

                GFILog.LogError("Exception caught: {0}", ex.Message);
            }

            return bCanceling;
        }

        private void actionGoToScheduledScan_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GoToAssocitateSS();
        }

        /// <summary>
        /// Sends the scheduled scan module the session ID of the selected node's root task, asking
        /// it to select that scan; a task without a session sends 0. It needs a selection, and the
        /// link is enabled only when the selected task's text names an autoremediation.
        /// </summary>
        private void GoToAssocitateSS()
        {
            try
            {
                GFILog.LogInfo("A request was made to go to associated SS");
                TreeNode currentNode = treeViewDeploy.SelectedNode;
                while (currentNode.Level > 0)
                {
                    currentNode = currentNode.Parent;
                }

                TDeployObject parentData = (TDeployObject)currentNode.Tag;
                int ssID = parentData.scanSessionId;

                GFILog.LogInfo("Notifying ss to select scan {0} ", ssID);

                base.Framework.SendRequest(ConstansID.MODULE_ID, ConstansID.IDS_OpSSID,
                    ConstansID.IDS_REQM_SelectScan, true, ssID);
            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Tells the scheduled scan module that a scan session has this remediation task;
        /// NoActionReport passes 0 as the task ID.
        /// </summary>
        private void NotifySSOpOnAutoremediationId(int scanSessionID, int remediationID)
        {
            try
            {
                GFILog.LogInfo("Notifying scheduled scan {0} on the autoremediation {1}.",
                                scanSessionID, remediationID);
                base.Framework.SendRequest(ConstansID.MODULE_ID,
                    ConstansID.IDS_OpSSID, ConstansID.IDS_REQM_RemediationLink, false, scanSessionID, remediationID);
            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Collapses the whole tree, then selects, expands and scrolls to the root task with this
        /// ID, after moving keyboard focus to the tree. An unknown ID is logged and leaves the tree
        /// collapsed.
        /// </summary>
        private void SelectTask(int remediationID)
        {
            try
            {
                treeViewDeploy.CollapseAll();

                // Find this task and select it.
                TreeNode tndTaskNode = null;
                foreach (TreeNode crtTask in treeViewDeploy.Nodes)
                {
                    if (((TDeployObject)crtTask.Tag).taskId == remediationID)
                    {
                        tndTaskNode = crtTask;
                        break;
                    }
                }
                if (tndTaskNode != null)
                {
                    panelPageContent.Focus();
                    treeViewDeploy.Focus();
                    treeViewDeploy.SelectedNode = tndTaskNode;
                    tndTaskNode.ExpandAll();
                    tndTaskNode.EnsureVisible();
                }
                else
                {
                    GFILog.LogWarning("Failed to find remediation task with ID: {0}", remediationID);
                }
            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }
        }

        private void goToAssociatedScheduledScanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GoToAssocitateSS();
        }
        
        /// <summary>
        /// Selects the node under the click, which AfterSelect and the menus then act on. A click
        /// on a status detail node sends a request to the idOperationsDownloads module. Such a node
        /// is recognized by its text starting with the detail template formatted with an empty
        /// argument.
        /// </summary>
        private void treeViewDeploy_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                TreeViewHitTestInfo tvhit = treeViewDeploy.HitTest(e.X, e.Y);
                if (tvhit.Node != null)
                {
                    treeViewDeploy.SelectedNode = tvhit.Node;

                    if (tvhit.Node.Text.StartsWith(string.Format(OperationsDeploys.Properties.Resources.IDS_TaskDetailStatus, "")))
                    {
                        // It's a status detail text node! call the other module - "operationdownloads"
                        Framework.SendRequest(ID, "idOperationsDownloads", "NOT_USED", true, null);
                    }
                }
            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }            
        }

        /// <summary>
        /// Wired to the helpAutoDeployMsPatches link; opens help topic 1.
        /// </summary>
        private void helpProgramUpdates_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Utils.HelpLauncher.Launch(this, Properties.Resources.IDS_HelpTopicID_1);
        }

        /// <summary>
        /// Opens help topic 2 for the application uninstall link.
        /// </summary>
        private void helpAutoUninstallApplications_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Utils.HelpLauncher.Launch(this, Properties.Resources.IDS_HelpTopicID_2);
        }

        private void helpMonitorScheduledOperations_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Utils.HelpLauncher.Launch(this, Properties.Resources.IDS_HelpTopicID_0);
        }

        /// <summary>
        /// Item of the page-level context menu; asks the custompatchesui module through ModuleComm.
        /// </summary>
        private void mniNewCustomSoftwareDeployment_Click(object sender, EventArgs e)
        {
            ModuleComm("custompatchesui");
        }
        #endregion

        /// <summary>
        /// Shows the hand cursor over status detail nodes, using the same text test as MouseClick,
        /// and the default cursor elsewhere or after an error.
        /// </summary>
        private void treeViewDeploy_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                TreeViewHitTestInfo tvhit = treeViewDeploy.HitTest(e.Location);
                if (tvhit.Node != null && tvhit.Node.Text.StartsWith(string.Format(OperationsDeploys.Properties.Resources.IDS_TaskDetailStatus, "")))
                {
                    this.treeViewDeploy.Cursor = System.Windows.Forms.Cursors.Hand;
                }
                else
                {
                    this.treeViewDeploy.Cursor = System.Windows.Forms.Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
                this.treeViewDeploy.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        private void mniExpand_Click(object sender, EventArgs e)
        {
            ExpandSelected();
        }

        /// <summary>
        /// Expands the selected node and all its descendants. It needs a selection; the link and
        /// menu item are enabled only when AfterSelect saw a selected node with children.
        /// </summary>
        private void ExpandSelected()
        {
            TreeNode tnd = this.treeViewDeploy.SelectedNode;
            tnd.ExpandAll();
        }

        private void mniCollapse_Click(object sender, EventArgs e)
        {
            CollapseSelected();
        }

        /// <summary>
        /// Collapses the selected node. Like ExpandSelected, it needs a selection and relies on the
        /// enabled state of its link and menu item.
        /// </summary>
        private void CollapseSelected()
        {
            TreeNode tnd = this.treeViewDeploy.SelectedNode;
            tnd.Collapse();
        }

        private void actionExpand_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ExpandSelected();
        }

        private void actionCollapse_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            CollapseSelected();
        }


        #region Native Funtions
        /// <summary>
        /// Every import sets SetLastError, so Marshal.GetLastWin32Error in DoWork returns the error
        /// of the most recent of these calls.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        static extern IntPtr CreateNamedPipe(
            string lpName, uint dwOpenMode, uint dwPipeMode, uint nMaxInstances,
            uint nOutBufferSize, uint nInBufferSize, uint nDefaultTimeOut,
            IntPtr lpSecurityAttributes);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool ConnectNamedPipe(IntPtr hHandle,
            IntPtr lpOverlapped);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool DisconnectNamedPipe(IntPtr hHandle);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// Called without an OVERLAPPED structure on a pipe opened without overlapped I/O, so it
        /// blocks until a message arrives; read receives the byte count.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool ReadFile(IntPtr handle, [Out] byte[] buffer, uint toRead, ref uint read, IntPtr lpOverLapped);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool WriteFile(IntPtr handle, [In] byte[] buffer, uint count, ref uint written, IntPtr lpOverlapped);
        #endregion
    }
}
