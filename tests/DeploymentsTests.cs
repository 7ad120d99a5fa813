/*
 * Tests the deployment history page by pointing the engine store at a new temporary directory and
 * seeding its Deployments table. Each test then builds the page, reads its private tree view by
 * reflection, and compares node texts with the page's own resource strings. Live updates are
 * driven by marshalling TDeploymentPipeBuffer records to bytes and sending them over the page's
 * named pipe from a client thread, while the test thread pumps Windows Forms messages so the page
 * can handle them. Every test must end with Close, which stops the page's background worker,
 * disposes the page and deletes the directory.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CRMIMODULELib;
using LsapiDotnet;
using Mono.Data.Sqlite;
using OperationsDeploys;
using Xunit;

namespace Tests
{
    public class DeploymentsTests
    {
        // The local client: the kernel32 CallNamedPipe stand-in, as the deployment service would call the pipe.
        [DllImport("libstubs.so")]
        static extern bool CallNamedPipe(string name, byte[] inBuffer, uint inSize, byte[] outBuffer, uint outSize, ref uint read, uint timeout);

        /// <summary>
        /// Expected texts come from the page's own resources, so the assertions follow whatever
        /// wording or language those resources hold.
        /// </summary>
        static readonly ResourceManager strings = new ResourceManager("OperationsDeploys.Properties.Resources", typeof(SchedDeploys).Assembly);
        /// <summary>
        /// Set by OpenPage and deleted by Close; xUnit builds a new instance for each test, so
        /// tests never share it.
        /// </summary>
        string dir;

        /// <summary>
        /// Builds the page only after the store paths and the seeded rows are in place, because the
        /// first test reads the tree straight after construction.
        /// </summary>
        SchedDeploys OpenPage(string rows)
        {
            dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            EngineStore.DatabasePath = Path.Combine(dir, "scans.db");
            EngineStore.StatePath = Path.Combine(dir, "engine.xml");
            EngineStore.Main.Set(EngineStore.Key("MSPatchDeployment", "NumberOfDeploymentsToLoad"), "10");
            using (SqliteConnection con = new SqliteConnection(new DbConfigClass().GetConnectionString("")))
            using (SqliteCommand cmd = con.CreateCommand())
            {
                con.Open();
                cmd.CommandText = rows;
                // An empty string opens the connection but executes nothing, for tests that start
                // with no history.
                if (rows != "")
                    cmd.ExecuteNonQuery();
            }
            return new SchedDeploys();
        }

        static TreeView Tree(SchedDeploys page)
        {
            // GetField returns null if the private field is renamed, and GetValue then throws, so
            // these tests depend on that field name.
            return (TreeView)typeof(SchedDeploys).GetField("treeViewDeploy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
        }

        static byte[] Text(string s, int size)
        {
            // Returns a zero-filled buffer holding the UTF-16 text, so trailing zeros end the
            // string; "PC1" uses 6 of 512 bytes. A string longer than size makes CopyTo throw.
            byte[] b = new byte[size];
            Encoding.Unicode.GetBytes(s).CopyTo(b, 0);
            return b;
        }

        static TDeploymentPipeBuffer Record(int type)
        {
            // Gives every text field a zero-filled buffer so none is null when the record is
            // marshalled; the argument becomes the message type.
            TDeploymentPipeBuffer r = new TDeploymentPipeBuffer();
            r.dwMessageType = type;
            r.deploymenttask_dTaskStatus = Text("", 512);
            r.deploymenttask_dTime = Text("", 64);
            r.deploymenttask_patchName = Text("", 1024);
            r.deploymenttask_compName = Text("", 512);
            r.deploymenttask_sessionID = Text("", 64);
            r.status_compName = Text("", 512);
            r.status_compStatus = Text("", 512);
            r.patchstatus_compName = Text("", 512);
            return r;
        }

        /// <summary>The page's pipe, named as the page names it.</summary>
        static readonly string name = @"\\.\pipe\" + BrandingLsapi.LoadBrandingString(BrandingLsapi.LANGUAGE_KEYS.IDS_PRODUCT_NAME_COMBINED_SHORT) + "_" +
            BrandingLsapi.LoadBrandingString(BrandingLsapi.LANGUAGE_KEYS.IDS_COMPANY_NAME_SHORT) + "." +
            BrandingLsapi.LoadBrandingString(BrandingLsapi.LANGUAGE_KEYS.IDS_PRODUCT_NAME_SHORT) + "_monitor_deployment";

        /// <summary>Writes the record to the page's pipe from another thread, pumping the page's messages until the reply.</summary>
        static TDeploymentPipeBuffer Send(TDeploymentPipeBuffer record, bool answered = true)
        {
            int size = Marshal.SizeOf(typeof(TDeploymentPipeBuffer));
            byte[] request = new byte[size], reply = new byte[size];
            // The request array is pinned so StructureToPtr can write the record straight into it;
            // false is passed because the new buffer holds nothing to free.
            GCHandle h = GCHandle.Alloc(request, GCHandleType.Pinned);
            Marshal.StructureToPtr(record, h.AddrOfPinnedObject(), false);
            h.Free();
            bool ok = false;
            // The pipe call blocks until a reply arrives or 5000 ms pass. Running it on another
            // thread lets this thread pump messages, so the page can handle the record meanwhile.
            Thread client = new Thread(() => { uint read = 0; ok = CallNamedPipe(name, request, (uint)size, reply, (uint)size, ref read, 5000); });
            client.Start();
            Pump(() => !client.IsAlive);
            // Pumps another 200 ms after the reply so tree updates queued behind it are applied
            // before the caller asserts.
            Pump(() => false, 200);
            // Only Close passes answered false, because the worker may end without replying.
            Assert.True(ok || !answered);
            // If the call failed, the reply stays all zeros, so every field of the returned record
            // is zero.
            h = GCHandle.Alloc(reply, GCHandleType.Pinned);
            TDeploymentPipeBuffer answer = (TDeploymentPipeBuffer)Marshal.PtrToStructure(h.AddrOfPinnedObject(), typeof(TDeploymentPipeBuffer));
            h.Free();
            return answer;
        }

        /// <summary>A new task message (a patch deployment at a fixed time) for the computer and patch.</summary>
        static void SendTask(int id, string pc, string patch = "")
        {
            TDeploymentPipeBuffer task = Record(1);
            task.deploymenttask_id = id;
            // Every task sent here gets the same time string.
            task.deploymenttask_dTime = Text("20240301103000", 64);
            task.deploymenttask_patchName = Text(patch, 1024);
            task.deploymenttask_compName = Text(pc, 512);
            Send(task);
        }

        /// <summary>A computer's status message: a negative icon when it starts, else its final result.</summary>
        static void SendStatus(int id, string pc, int icon)
        {
            TDeploymentPipeBuffer status = Record(3);
            status.status_taskId = id;
            status.status_iconId = icon;
            status.status_compName = Text(pc, 512);
            status.status_compStatus = Text("Deploying", 512);
            Send(status);
        }

        /// <summary>
        /// Pumping stops when done is true or ms elapses; a timeout is not an error here, so
        /// callers check the outcome themselves.
        /// </summary>
        static void Pump(Func<bool> done, int ms = 5000)
        {
            Stopwatch w = Stopwatch.StartNew();
            while (!done() && w.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Stops the page's pipe worker (it ends before it listens, or after the next message) and waits for it.</summary>
        void Close(SchedDeploys page)
        {
            BackgroundWorker worker = (BackgroundWorker)typeof(SchedDeploys).GetField("backgroundSchedDeploy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
            // CancelAsync only sets a flag that the worker sees when it next checks it, so the
            // worker may still be blocked waiting for a pipe message.
            worker.CancelAsync();
            Pump(() => !worker.IsBusy, 300);
            if (worker.IsBusy)
                Send(Record(0), false);
            Pump(() => !worker.IsBusy);
            page.Dispose();
            // The paths are cleared before the directory is deleted, so nothing that runs later
            // points at removed files.
            EngineStore.StatePath = EngineStore.DatabasePath = null;
            Directory.Delete(dir, true);
        }

        [Fact]
        public void HistoryFromTheDatabaseIsATreeOfTasksComputersPatchesAndStatus()
        {
            // Task 5 has PC1 with patches KB100 and KB200 and PC10 with KB100; task 4 has an empty
            // computer name and NULL in the remaining columns.
            SchedDeploys page = OpenPage(
                "INSERT INTO [Deployments] VALUES (5, 0, '2024-03-01 10:00', NULL, 'PC1', 0, '', 1, 'KB100', 1);" +
                "INSERT INTO [Deployments] VALUES (5, 0, '2024-03-01 10:00', NULL, 'PC1', 0, '', 1, 'KB200', 1);" +
                "INSERT INTO [Deployments] VALUES (5, 0, '2024-03-01 10:00', NULL, 'PC10', 1, '', 1, 'KB100', 2);" +
                "INSERT INTO [Deployments] VALUES (4, 4, '2024-02-01 09:00', NULL, '', NULL, NULL, NULL, NULL, NULL);");
            try
            {
                TreeView tree = Tree(page);

                // Rows with the same task id become one node, so four rows give two tasks, with
                // task 5 first.
                Assert.Equal(2, tree.Nodes.Count);
                TreeNode task = tree.Nodes[0];
                Assert.StartsWith(strings.GetString("IDS_PatchesInstall"), task.Text);
                Assert.EndsWith(strings.GetString("IDS_DStatusDoneErrors"), task.Text);
                Assert.Equal(2, task.Nodes.Count);
                // PC1 is a prefix of PC10, so these separate checks show each computer got its own
                // node and status.
                TreeNode pc1 = task.Nodes[0], pc10 = task.Nodes[1];
                Assert.Equal("PC1 (" + strings.GetString("IDS_CompStatus_Done") + ")", pc1.Text);
                Assert.Equal("PC10 (" + strings.GetString("IDS_CompStatus_DoneErr") + ")", pc10.Text);
                Assert.Equal(2, pc1.Nodes.Count);
                // Patches sit under their computer in row order, so KB200 is the second child, and
                // its status is a child of the patch node.
                Assert.Equal(strings.GetString("IDS_PatchT_PatchIns") + "KB200", pc1.Nodes[1].Text);
                Assert.Equal(strings.GetString("IDS_PatchStatus_Completed"), pc1.Nodes[1].Nodes[0].Text);
                // A stored failure of a computer that completed with errors shows as failed.
                Assert.Equal(strings.GetString("IDS_PatchStatus_Failed"), pc10.Nodes[0].Nodes[0].Text);
                // A task with no computer failed and has no children.
                Assert.Contains(strings.GetString("IDS_DStatusFailed"), tree.Nodes[1].Text);
                // The empty-computer row adds no computer node.
                Assert.Equal(0, tree.Nodes[1].Nodes.Count);
            }
            finally
            {
                Close(page);
            }
        }

        [Fact]
        public void PipeRecordsUpdateTheStatusOfTheRightComputerOnly()
        {
            // The tree starts empty, so every node below comes from pipe messages.
            SchedDeploys page = OpenPage("");
            try
            {
                TreeView tree = Tree(page);
                string patch = strings.GetString("IDS_PatchT_PatchIns") + "KB300";
                // Sending the same task id twice with different computers adds a computer to one
                // task instead of adding a second task.
                foreach (string pc in new[] { "PC1", "PC10" })
                    SendTask(9, pc, patch);
            Assert.Equal(1, tree.Nodes.Count);
            Assert.Contains(strings.GetString("IDS_DStatusScheduled"), tree.Nodes[0].Text);
            Assert.Equal(2, tree.Nodes[0].Nodes.Count);

            // The first status of a scheduled task: it is deploying on PC1.
            SendStatus(9, "PC1", -1);
            Assert.Contains(strings.GetString("IDS_DStatusRunning"), tree.Nodes[0].Text);
            Assert.Equal("PC1 (Deploying)", tree.Nodes[0].Nodes[0].Text);
            // PC10's text has no status suffix, so the PC1 status did not reach it despite the
            // shared prefix.
            Assert.Equal("PC10", tree.Nodes[0].Nodes[1].Text);

            // The first patch of PC1 is done; PC10's stays pending.
            TDeploymentPipeBuffer progress = Record(7);
            // patchIndex 1 selects the first patch node, index 0, so the index is one-based.
            progress.patchstatus_taskId = 9;
            progress.patchstatus_compName = Text("PC1", 512);
            progress.patchstatus_patchIndex = 1;
            Send(progress);
            // The path runs task, computer, patch, status text.
            Assert.Equal(strings.GetString("IDS_PatchStatus_Completed"), tree.Nodes[0].Nodes[0].Nodes[0].Nodes[0].Text);
            Assert.Equal(strings.GetString("IDS_PatchStatus_Pending"), tree.Nodes[0].Nodes[1].Nodes[0].Nodes[0].Text);

            // The service's first request for the task list is answered yes once.
            Assert.Equal(1, Send(Record(6)).result_dwValue);
            // The second identical request gets 0.
            Assert.Equal(0, Send(Record(6)).result_dwValue);
            }
            finally
            {
                Close(page);
            }
        }

        [Fact]
        public void LiveTasksTakeLaterComputersKeepFailuresAndEndCanceled()
        {
            SchedDeploys page = OpenPage("");
            try
            {
                TreeView tree = Tree(page);
                // A task scheduled with no computer yet takes the computer of its next message.
                SendTask(7, "");
                // Task 7's first message had an empty computer, so this one fills in PC3 instead
                // of adding a second computer node.
                SendTask(7, "PC3");
                Assert.Equal("PC3", tree.Nodes[0].Nodes[0].Text);

                // One computer fails, the other completes: the task failed.
                SendTask(8, "PC1");
                // Task 8 is now at index 0 and task 7 has moved to index 1, so the newest task
                // goes to the top.
                SendTask(8, "PC2");
                SendStatus(8, "PC1", (int)DeploymentTaskIconStatus.Failed);
                SendStatus(8, "PC2", (int)DeploymentTaskIconStatus.Completed);
                // With one computer failed and one completed, the task ends as failed, not
                // completed.
                Assert.EndsWith(strings.GetString("IDS_DStatusFailed"), tree.Nodes[0].Text);

                // A task being canceled still shows its computers' status, but does not turn Running;
                // once the service has canceled it, later status leaves it Canceled.
                TDeployObject info = (TDeployObject)tree.Nodes[1].Tag;
                // The changed value is written back to Tag, which matters if TDeployObject is a
                // value type, because the cast would then give a copy.
                info.deploymentStatus = DeploymentTaskStatus.Canceling;
                tree.Nodes[1].Tag = info;
                SendStatus(7, "PC3", -1);
                Assert.Equal("PC3 (Deploying)", tree.Nodes[1].Nodes[0].Text);
                // Once the cancellation record is handled, the test expects -1 in the reply.
                TDeploymentPipeBuffer cancel = Record(4);
                cancel.cancellation_taskid = 7;
                Assert.Equal(-1, Send(cancel).result_dwValue);
                SendStatus(7, "PC3", -1);
                // The status after the cancellation leaves the task Canceled and does not turn it
                // Running again.
                Assert.EndsWith(strings.GetString("IDS_DStatusCanceled"), tree.Nodes[1].Text);
            }
            finally
            {
                // Runs even when an assertion fails, so the worker stops and the temporary
                // directory is removed.
                Close(page);
            }
        }
    }
}
