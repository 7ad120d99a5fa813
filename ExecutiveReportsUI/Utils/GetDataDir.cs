using System.IO;

namespace Utils
{
    /// <summary>
    /// The product's data folder: Data beside the programs, returned without a trailing separator.
    /// </summary>
    public static class GetDataDir
    {
        public static string Get()
        {
            return Path.Combine(Path.GetDirectoryName(typeof(GetDataDir).Assembly.Location), "Data");
        }
    }
}
