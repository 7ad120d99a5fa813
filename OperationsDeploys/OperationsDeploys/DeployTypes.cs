/*
 * Enumerations and record types for deployment tasks: icon numbers for the tree, the task,
 * computer and patch states kept as integers, and the fixed-layout message of the monitor pipe.
 * Each of the four T-prefixed report classes holds one kind of pipe report, a bRead flag and a
 * Clean method that zeroes its other fields. TDeployObject carries the state of a task node.
 */
using System;
using System.Runtime.InteropServices;

namespace OperationsDeploys
{
    /// <summary>
    /// Indices into imageListMain.
    /// </summary>
    public enum IconIndices
    {
        /// <summary>
        /// The numbers are positions in the image list, so adding or moving images there changes
        /// which icon each member shows.
        /// </summary>
        DeploymentTask = 0,
        Done = 3,
        DoneWithErrors = 4,
        Failed = 6,
        Running = 7,
        Scheduled = 8,
        Canceled = 9,
        Computer = 10,
        PatchCompleted = 11,
        PatchPending = 12,
        PatchFailed = 14,
        StatusDetailText = 15,
        PatchInstall = 17,
        PatchUninstall = 18,
        CustomSoftwareDeploy = 19,
        CustomSoftwareUninstall = 20
    }

    /// <summary>
    /// Values follow declaration order (Scheduled = 0 to Canceled = 7), as in the enums below, so
    /// inserting or reordering members changes the number each one stands for.
    /// </summary>
    public enum DeploymentTaskStatus { Scheduled, Running, Done, DoneWithErrors, Failed, Incomplete, Canceling, Canceled }

    /// <summary>
    /// [DeploymentTasks].[Type] and the pipe's deploymenttask_dtype.
    /// </summary>
    public enum DeploymentTaskType { PatchesInstall, PatchesUninstall, SpsInstall, SpsUninstall, CustomSoftware, ApplicationsUninstall, Autoremediation }

    /// <summary>
    /// The pipe's status_iconId for a computer's final result.
    /// </summary>
    public enum DeploymentTaskIconStatus { Completed, CompletedWithErrors, TimedOut, Failed }

    /// <summary>
    /// [Deployments].[Completed].
    /// </summary>
    public enum CompDeployStatus { Completed, CompletedErrors, Incomplete, Rescheduled, TimedOut }

    /// <summary>
    /// [DeploymentDetails].[PatchType].
    /// </summary>
    public enum PatchDeployType { NA, PatchInstall, PatchUninstall, SpInstall, SpUninstall, CustomSoftware, AppUninstall }

    /// <summary>
    /// [DeploymentDetails].[Completed].
    /// </summary>
    public enum PatchStatus { Pending, Completed, Failed }

    /// <summary>
    /// The Tag of a task node.
    /// </summary>
    public struct TDeployObject
    {
        /// <summary>
        /// As a struct, the value in a node's Tag is boxed: a change to an unboxed copy reaches the
        /// node only when the struct is assigned back to Tag.
        /// </summary>
        public int taskId;
        public int activeComputersCount;
        public DeploymentTaskStatus deploymentStatus;
        public DeploymentTaskStatus deploymentStatusToBeSet;
        public string taskTypeString;
        public string taskTimeString;
        public int scanSessionId;
    }

    public class TDeployTask
    {
        public bool bRead;
        public int taskId;
        public int taskType;
        public string taskStatusDetail;
        public string taskTime;
        public string patchCaption;
        public string compName;
        public int taskScanSessionID;

        public void Clean()
        {
            // The chained assignment sets all three ints to 0; bRead keeps its value here and in
            // the other Clean methods.
            taskId = taskType = taskScanSessionID = 0;
            taskStatusDetail = taskTime = patchCaption = compName = null;
        }
    }

    public class TDeployStatus
    {
        public bool bRead;
        public int taskId;
        public int iconId;
        public string compName;
        public string compStatus;

        public void Clean()
        {
            taskId = iconId = 0;
            compName = compStatus = null;
        }
    }

    public class TDeployPatchStatus
    {
        public bool bRead;
        public int taskId;
        public string compName;
        public int patchIndex;

        public void Clean()
        {
            taskId = patchIndex = 0;
            compName = null;
        }
    }

    public class TDeployNoActionRequired
    {
        public bool bRead;
        public int taskScanSessionID;

        public void Clean()
        {
            taskScanSessionID = 0;
        }
    }

    /// <summary>
    /// One message on the deployment monitor pipe, read whole and written back as the reply.
    /// Strings are UTF-16, NUL-padded; the time is "yyyyMMddHHmmss".
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct TDeploymentPipeBuffer
    {
        /// <summary>
        /// Each group has its own space, as this is not a union. Nine 4-byte ints and 3712 bytes of
        /// arrays, all multiples of 4, give no padding under Pack = 4, so the structure takes 3748
        /// bytes.
        /// </summary>
        public int dwMessageType;

        public int deploymenttask_id;
        public int deploymenttask_dtype;
        /// <summary>
        /// 512 bytes hold up to 256 UTF-16 code units; the unused bytes are NUL.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public byte[] deploymenttask_dTaskStatus;
        /// <summary>
        /// 64 bytes are 32 UTF-16 units; the 14-character time takes 28 of them.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] deploymenttask_dTime;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] deploymenttask_patchName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public byte[] deploymenttask_compName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] deploymenttask_sessionID;

        public int status_taskId;
        public int status_iconId;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public byte[] status_compName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public byte[] status_compStatus;

        public int patchstatus_taskId;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public byte[] patchstatus_compName;
        public int patchstatus_patchIndex;

        public int cancellation_taskid;

        public int result_dwValue;
    }
}
