/*
 * Plain data holder whose constructor starts its four public fields at false, empty strings and a
 * zero handle.
 */
using System;
namespace AnalyzeUI
{
	internal class ModuleDetailsForTree
	{
		public bool Loaded;
		public string ID;
		public IntPtr WindowHandle;
		public string Dll;

		public ModuleDetailsForTree()
		{
			Loaded = false;
			ID = "";
			WindowHandle = IntPtr.Zero;
			Dll = "";
		}
	}
}
