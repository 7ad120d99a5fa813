using System;

namespace OperationsDeploys
{
    /// <summary>
    /// Module ids, request names, pipe progress codes and the history query of the page.
    /// </summary>
    public class ConstansID
    {
        public static readonly string MODULE_ID = "idOperationsDeploy";
        public static readonly string MODULE_NAME = "OperationsDeploys";

        /// <summary>
        /// {0} is the caller module name and {1} is the target module ID.
        /// </summary>
        public static readonly string MOD_COMM_XML = "<module name=\"{0}\" ID=\"1\"><call caller=\"{0}\" module=\"{1}\" run_in_background=\"0\" method=\"Select\" broadcast=\"0\"></call></module>";

        public static readonly string DialogCaption = "Deployment Operations";

        // The scheduled scan operations module and the requests exchanged with it
        public static readonly string IDS_OpSSID = "idSchedScanOperations";
        public static readonly string IDS_REQM_WakeUp = "WAKEUP";
        public static readonly string IDS_REQM_RequestLinks = "REQUESTLINKS";
        public static readonly string IDS_REQM_RemediationLink = "REMEDIATIONLINK";
        public static readonly string IDS_REQM_SelectRemediation = "SELECTREMEDIATION";
        public static readonly string IDS_REQM_SelectScan = "SELECTSCAN";

        // Progress codes of the pipe worker
        public static readonly int ID_TASK_REPORT = 1;
        public static readonly int ID_STATUS_REPORT = 2;
        public static readonly int ID_PATCHSTATUS_REPORT = 3;
        public static readonly int ID_NO_ACTION = 4;

        /// <summary>
        /// One row per patch of each computer of the last {0} deployment tasks, newest task first.
        /// A task with no computer gives one row with an empty Target.
        /// </summary>
        public static readonly string IDS_QRY_LoadOld = "SELECT [TaskID], [Type], [DateStarted], [Session], [Target], [Completed], [Error], " +
                                                        "[PatchType], [DisplayName], [DeploymentDetailCompleted] FROM [Deployments] " +
                                                        "WHERE [TaskID] IN (SELECT DISTINCT [TaskID] FROM [Deployments] ORDER BY [TaskID] DESC LIMIT {0}) " +
                                                        "ORDER BY [TaskID] DESC, [Target], [rowid]";
    }
}
