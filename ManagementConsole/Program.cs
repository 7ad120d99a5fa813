using System;

namespace ManagementConsole
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
        }
    }
}
