using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace AppsInventory {

	// Image indices in imageListMain; the two app kinds are also a sort key.
	public enum IconsIndices {
		DetectedApps = 0,
		PofileApps = 1,
		Ascending = 2,
		Descending = 3
	}

	// Column order of listViewApps.
	public enum ColumnsIndices {
		Name = 0,
		Version = 1,
		Publisher = 2,
		Unauthorized = 3
	}

	// What the application list of a profile holds (option "ApplicationListAuthorized").
	public enum ApplicationsListType {
		ListsUnauthorized = 0,
		ListsAuthorized = 1
	}

	public static class Commons
	{
		public static readonly string MODULE_NAME = "AppsInventory";
		public static readonly string MODULE_ID = "idAppsInventory";

		public static readonly string MOD_COMM_XML = "<module name=\"{0}\" ID=\"1\"><call caller=\"{0}\" module=\"{1}\" run_in_background=\"0\" method=\"Select\" broadcast=\"0\"></call></module>";

		// Every application the scans found, once per name, version and publisher.
		public static readonly string APP_DB_QUERY = "SELECT DISTINCT [AppsInstalled].[AppName], [AppsInstalled].[AppVersion], [AppsInstalled].[AppPublisher] " +
													 "FROM [AppsInstalled]";

		public static readonly string DialogCaption = "Applications Inventory";

		// Joins profile names for display and sorting; "" for an empty list.
		public static string GetStringFromSL(List<string> list)
		{
			return String.Join(", ", list.ToArray());
		}
	}

	public static class Win32Utils
	{
		[DllImport("user32.dll")]
		public static extern bool HideCaret(IntPtr hWnd);
	}
}
