using System;

namespace AutoUninstallValidation
{
    /// <summary>
    /// One row of the applicable scheduled scans list.
    /// </summary>
    public class TSchedScans
    {
        public string scanTarget;
        public string profile;
        public string deploys;
        public string description;
        public uint id;
        public bool state;
    }
}
