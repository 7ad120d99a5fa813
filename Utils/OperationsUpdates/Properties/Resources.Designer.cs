namespace OperationsUpdates.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("OperationsUpdates.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static string IDS_Bar_Attendant { get { return ResourceManager.GetString("IDS_Bar_Attendant"); } }
        internal static string IDS_Bar_Debug { get { return ResourceManager.GetString("IDS_Bar_Debug"); } }
        internal static string IDS_Bar_Nag_DaysLic { get { return ResourceManager.GetString("IDS_Bar_Nag_DaysLic"); } }
        internal static string IDS_Bar_Nag_DaysSMA { get { return ResourceManager.GetString("IDS_Bar_Nag_DaysSMA"); } }
        internal static string IDS_Bar_Nag_ExpiredLic { get { return ResourceManager.GetString("IDS_Bar_Nag_ExpiredLic"); } }
        internal static string IDS_Bar_Nag_ExpiredSMA { get { return ResourceManager.GetString("IDS_Bar_Nag_ExpiredSMA"); } }
        internal static string IDS_Bar_Nag_InvalidLic { get { return ResourceManager.GetString("IDS_Bar_Nag_InvalidLic"); } }
        internal static string IDS_Bar_Nag_PartDaysLic { get { return ResourceManager.GetString("IDS_Bar_Nag_PartDaysLic"); } }
        internal static string IDS_Bar_Nag_PartDaysSMA { get { return ResourceManager.GetString("IDS_Bar_Nag_PartDaysSMA"); } }
        internal static string IDS_Bar_NewBuild { get { return ResourceManager.GetString("IDS_Bar_NewBuild"); } }
        internal static string IDS_Bar_NewPatches { get { return ResourceManager.GetString("IDS_Bar_NewPatches"); } }
        internal static string IDS_Bar_SchedUpdates { get { return ResourceManager.GetString("IDS_Bar_SchedUpdates"); } }
    }
}
