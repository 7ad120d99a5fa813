using System;
using System.Windows.Forms;

namespace configieui
{
	static class Program
	{
		/// <summary>configieui.exe [folder of another installation to import from]</summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.Run(new DImportExportWizard(args.Length > 0 ? args[0] : ""));
		}
	}
}
