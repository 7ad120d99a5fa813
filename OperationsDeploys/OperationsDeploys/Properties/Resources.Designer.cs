namespace OperationsDeploys.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("OperationsDeploys.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap Auto_remediate_settings48x48 {
            get {
                object obj = ResourceManager.GetObject("Auto_remediate_settings48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string IDS_TaskText {
            get {
                return ResourceManager.GetString("IDS_TaskText", resourceCulture);
            }
        }
        
        internal static string IDS_TaskDetailStatus {
            get {
                return ResourceManager.GetString("IDS_TaskDetailStatus", resourceCulture);
            }
        }
        
        internal static string IDS_MsgCancelAskIfSure {
            get {
                return ResourceManager.GetString("IDS_MsgCancelAskIfSure", resourceCulture);
            }
        }
        
        internal static string IDS_DStatusCanceled {
            get {
                return ResourceManager.GetString("IDS_DStatusCanceled", resourceCulture);
            }
        }
        
        internal static string IDS_DStatusCanceling {
            get {
                return ResourceManager.GetString("IDS_DStatusCanceling", resourceCulture);
            }
        }
        
        internal static string IDS_DStatusDone {
            get {
                return ResourceManager.GetString("IDS_DStatusDone", resourceCulture);
            }
        }
        
        internal static string IDS_DStatusDoneErrors {
            get {
                return ResourceManager.GetString("IDS_DStatusDoneErrors", resourceCulture);
            }
        }
        
        internal static string IDS_DStatusFailed {
            get {
                return ResourceManager.GetString("IDS_DStatusFailed", resourceCulture);
            }
        }
        
        internal static string IDS_DStatusIncomplete {
            get {
                return ResourceManager.GetString("IDS_DStatusIncomplete", resourceCulture);
            }
        }
        
        internal static string IDS_DStatusRunning {
            get {
                return ResourceManager.GetString("IDS_DStatusRunning", resourceCulture);
            }
        }
        
        internal static string IDS_DStatusScheduled {
            get {
                return ResourceManager.GetString("IDS_DStatusScheduled", resourceCulture);
            }
        }
        
        internal static string IDS_PatchStatus_Pending {
            get {
                return ResourceManager.GetString("IDS_PatchStatus_Pending", resourceCulture);
            }
        }
        
        internal static string IDS_PatchStatus_Completed {
            get {
                return ResourceManager.GetString("IDS_PatchStatus_Completed", resourceCulture);
            }
        }
        
        internal static string IDS_PatchStatus_Failed {
            get {
                return ResourceManager.GetString("IDS_PatchStatus_Failed", resourceCulture);
            }
        }
        
        internal static string IDS_PatchT_NA {
            get {
                return ResourceManager.GetString("IDS_PatchT_NA", resourceCulture);
            }
        }
        
        internal static string IDS_PatchT_PatchIns {
            get {
                return ResourceManager.GetString("IDS_PatchT_PatchIns", resourceCulture);
            }
        }
        
        internal static string IDS_PatchT_SPInst {
            get {
                return ResourceManager.GetString("IDS_PatchT_SPInst", resourceCulture);
            }
        }
        
        internal static string IDS_PatchT_AppUninst {
            get {
                return ResourceManager.GetString("IDS_PatchT_AppUninst", resourceCulture);
            }
        }
        
        internal static string IDS_PatchT_Custom {
            get {
                return ResourceManager.GetString("IDS_PatchT_Custom", resourceCulture);
            }
        }
        
        internal static string IDS_PatchT_PatchUninst {
            get {
                return ResourceManager.GetString("IDS_PatchT_PatchUninst", resourceCulture);
            }
        }
        
        internal static string IDS_PatchT_SPUninst {
            get {
                return ResourceManager.GetString("IDS_PatchT_SPUninst", resourceCulture);
            }
        }
        
        internal static string IDS_CompStatus_Done {
            get {
                return ResourceManager.GetString("IDS_CompStatus_Done", resourceCulture);
            }
        }
        
        internal static string IDS_CompStatus_DoneErr {
            get {
                return ResourceManager.GetString("IDS_CompStatus_DoneErr", resourceCulture);
            }
        }
        
        internal static string IDS_CompStatus_Timeout {
            get {
                return ResourceManager.GetString("IDS_CompStatus_Timeout", resourceCulture);
            }
        }
        
        internal static string IDS_CompStatus_Rescheduled {
            get {
                return ResourceManager.GetString("IDS_CompStatus_Rescheduled", resourceCulture);
            }
        }
        
        internal static string IDS_CompStatus_Incomplete {
            get {
                return ResourceManager.GetString("IDS_CompStatus_Incomplete", resourceCulture);
            }
        }
        
        internal static string IDS_CompStatus_IncompleteNoError {
            get {
                return ResourceManager.GetString("IDS_CompStatus_IncompleteNoError", resourceCulture);
            }
        }
        
        internal static string IDS_PatchesInstall {
            get {
                return ResourceManager.GetString("IDS_PatchesInstall", resourceCulture);
            }
        }
        
        internal static string IDS_PatchesUninstall {
            get {
                return ResourceManager.GetString("IDS_PatchesUninstall", resourceCulture);
            }
        }
        
        internal static string IDS_SpsInstall {
            get {
                return ResourceManager.GetString("IDS_SpsInstall", resourceCulture);
            }
        }
        
        internal static string IDS_SpsUninstall {
            get {
                return ResourceManager.GetString("IDS_SpsUninstall", resourceCulture);
            }
        }
        
        internal static string IDS_CustomSoftware {
            get {
                return ResourceManager.GetString("IDS_CustomSoftware", resourceCulture);
            }
        }
        
        internal static string IDS_ApplicationsUninstall {
            get {
                return ResourceManager.GetString("IDS_ApplicationsUninstall", resourceCulture);
            }
        }
        
        internal static string IDS_AutoRemediation {
            get {
                return ResourceManager.GetString("IDS_AutoRemediation", resourceCulture);
            }
        }
        
        internal static string IDS_NoSelTask {
            get {
                return ResourceManager.GetString("IDS_NoSelTask", resourceCulture);
            }
        }
        
        internal static string IDS_AlCanFin {
            get {
                return ResourceManager.GetString("IDS_AlCanFin", resourceCulture);
            }
        }
        
        internal static string IDS_AlCan {
            get {
                return ResourceManager.GetString("IDS_AlCan", resourceCulture);
            }
        }
        
        internal static string IDS_AlDeploying {
            get {
                return ResourceManager.GetString("IDS_AlDeploying", resourceCulture);
            }
        }
        
        internal static string IDS_HelpTopicID_0 {
            get {
                return ResourceManager.GetString("IDS_HelpTopicID_0", resourceCulture);
            }
        }
        
        internal static string IDS_HelpTopicID_1 {
            get {
                return ResourceManager.GetString("IDS_HelpTopicID_1", resourceCulture);
            }
        }
        
        internal static string IDS_HelpTopicID_2 {
            get {
                return ResourceManager.GetString("IDS_HelpTopicID_2", resourceCulture);
            }
        }
    }
}
