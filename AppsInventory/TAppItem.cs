using System;
using System.Collections.Generic;

namespace AppsInventory {

	// An application of the inventory: found by the scans (DetectedApps) or listed by profiles (PofileApps).
	public class TAppItem
	{
		public string name = "";
		public string version = "";
		public string publisher = "";
		public IconsIndices iind = IconsIndices.DetectedApps;
		public bool merged = false;
		public List<string> unauthorizedList = new List<string>();
		public List<string> authorizedList = new List<string>();

		public string GetApplicationString()
		{
			string s = name;
			if (version != "")
				s += " " + version;
			if (publisher != "")
				s += " (" + publisher + ")";
			return s;
		}

		// This app, as a pattern, matches other: other's name contains this name, its version starts
		// with this version and its publisher contains this publisher (case-insensitive).
		public bool IsMatcherFor(TAppItem other)
		{
			return other.publisher.ToUpper().Contains(publisher.ToUpper())
				&& other.version.ToUpper().StartsWith(version.ToUpper())
				&& other.name.ToUpper().Contains(name.ToUpper());
		}

		public override bool Equals(object obj)
		{
			TAppItem other = obj as TAppItem;
			return other != null && other.name == name && other.version == version && other.publisher == publisher;
		}

		public override int GetHashCode()
		{
			return (name + "\n" + version + "\n" + publisher).GetHashCode();
		}
	}

	// An application's unauthorized profiles before and after a change.
	public class TCompareAppItem
	{
		public string name = "";
		public string version = "";
		public string publisher = "";
		public List<string> beforeUnauthorizedList = new List<string>();
		public List<string> afterUnauthorizedList = new List<string>();
	}

	// A scanning profile that enumerates installed applications.
	public class TDbProfile
	{
		public string profileName;
		public ApplicationsListType appsType = ApplicationsListType.ListsUnauthorized;
		public bool appliedToApplications = false;

		public TDbProfile(string profileName)
		{
			this.profileName = profileName;
		}

		public override bool Equals(object obj)
		{
			TDbProfile other = obj as TDbProfile;
			return other != null && other.profileName == profileName;
		}

		public override int GetHashCode()
		{
			return profileName == null ? 0 : profileName.GetHashCode();
		}
	}
}
