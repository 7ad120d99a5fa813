using System;

namespace StatisticsUI
{
    /// <summary>
    /// A computer of the scan results database, with the vulnerability level of its latest scan (0 or
    /// less: none could be computed).
    /// </summary>
    public class DbComputer
    {
        private int vulnLevel = 0;
        public int VulnLevel
        {
            get { return vulnLevel; }
            set { vulnLevel = value; }
        }
    }
}
