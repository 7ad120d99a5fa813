namespace RemediationDeployment.Properties {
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
                    resourceMan = new global::System.Resources.ResourceManager("RemediationDeployment.Properties.Resources", typeof(Resources).Assembly);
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

        internal static string IDS_Approved {
            get {
                return ResourceManager.GetString("IDS_Approved", resourceCulture);
            }
        }

        internal static string IDS_NotApproved {
            get {
                return ResourceManager.GetString("IDS_NotApproved", resourceCulture);
            }
        }

        internal static string IDS_AutoApprovePatchesAndSPs {
            get {
                return ResourceManager.GetString("IDS_AutoApprovePatchesAndSPs", resourceCulture);
            }
        }

        internal static string IDS_AutoApprovePatches {
            get {
                return ResourceManager.GetString("IDS_AutoApprovePatches", resourceCulture);
            }
        }

        internal static string IDS_AutoApproveSPs {
            get {
                return ResourceManager.GetString("IDS_AutoApproveSPs", resourceCulture);
            }
        }

        internal static string IDS_LinkDesc_AutoApproveAll {
            get {
                return ResourceManager.GetString("IDS_LinkDesc_AutoApproveAll", resourceCulture);
            }
        }

        internal static string IDS_LinkDesc_AutoApprovePatches {
            get {
                return ResourceManager.GetString("IDS_LinkDesc_AutoApprovePatches", resourceCulture);
            }
        }

        internal static string IDS_LinkDesc_AutoApproveSPs {
            get {
                return ResourceManager.GetString("IDS_LinkDesc_AutoApproveSPs", resourceCulture);
            }
        }

        internal static string IDS_BtnFind_Find {
            get {
                return ResourceManager.GetString("IDS_BtnFind_Find", resourceCulture);
            }
        }

        internal static string IDS_BtnFind_FindNext {
            get {
                return ResourceManager.GetString("IDS_BtnFind_FindNext", resourceCulture);
            }
        }

        internal static string IDS_Message_NotFound {
            get {
                return ResourceManager.GetString("IDS_Message_NotFound", resourceCulture);
            }
        }

        internal static string IDS_HelpTopicID_1 {
            get {
                return ResourceManager.GetString("IDS_HelpTopicID_1", resourceCulture);
            }
        }

        internal static string IDS_HelpTopicID_3 {
            get {
                return ResourceManager.GetString("IDS_HelpTopicID_3", resourceCulture);
            }
        }

        internal static string IDS_ApprovedPatchesAndSPs {
            get {
                return ResourceManager.GetString("IDS_ApprovedPatchesAndSPs", resourceCulture);
            }
        }

        internal static string IDS_ApprovedPatches {
            get {
                return ResourceManager.GetString("IDS_ApprovedPatches", resourceCulture);
            }
        }

        internal static string IDS_ApprovedSPs {
            get {
                return ResourceManager.GetString("IDS_ApprovedSPs", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Patch_auto_deployment48x48 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Patch_auto_deployment48x48", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap glass_numbers_1_green {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("glass_numbers_1_green", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap glass_numbers_2_green {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("glass_numbers_2_green", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap ScheduledScan48x48 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ScheduledScan48x48", resourceCulture)));
            }
        }
    }
}
