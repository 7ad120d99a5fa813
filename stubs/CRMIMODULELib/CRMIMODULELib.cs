// Stand-in for the engine's COM API (CRMIMODULELib interop: interface X + coclass XClass). Plain: it keeps
// what the console writes in EngineStore and returns it on later reads; it scans and commands no machine.
using System;
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;

namespace CRMIMODULELib
{
	public class EngineObject
	{
		protected EngineStore store = EngineStore.Main;
		List<string> rows = new List<string>();
		int pos;
		protected string current;

		protected static string K(params object[] parts) { return EngineStore.Key(parts); }

		protected string First(List<string> list)
		{
			rows = list;
			pos = 0;
			return Next();
		}

		protected string Next()
		{
			current = pos < rows.Count ? rows[pos++] : null;
			return current;
		}

		protected int Int(string key)
		{
			int n;
			return int.TryParse(store.Get(key), out n) ? n : 0;
		}

		protected void SetInt(string key, int value) { store.Set(key, value.ToString()); }

		protected bool Matches(string key, string field, string value)
		{
			return (store.Get(K(key, field)) ?? "") == (value ?? "");
		}
	}

	/// <summary>Scanning profiles: "Profile|name|...".</summary>
	public class ProfileConfig : EngineObject
	{
		int category;

		public void ConnectToSnapshot(string snapshot) { }
		public void DisconnectSnapshot() { }
		public void FilterByCategory(int category) { this.category = category; }

		public void GetFirst(ref string name)
		{
			List<string> list = store.Names("Profile");
			if (category != 0)
				list = list.FindAll(p => Int(K("Profile", p, "Category")) == category);
			name = First(list);
		}

		public void GetNext(ref string name) { name = Next(); }

		public void GetProfileCategoryID(out int id) { id = Int(K("Profile", current, "Category")); }
		public void SetProfileCategoryID(int id) { SetInt(K("Profile", current, "Category"), id); }
		public void GetProfileDescription(out string text) { text = store.Get(K("Profile", current, "Description")) ?? ""; }
		public void SetProfileDescription(string text) { store.Set(K("Profile", current, "Description"), text); }

		public void Add(string name)
		{
			store.Set(K("Profile", name), "");
			current = name;
		}

		public void AddProfileCopy(string name, string template)
		{
			foreach (string part in new string[] { "Profile", "Option", "Operation" })
				store.Copy(K(part, template), K(part, name), false);
			Add(name);
		}

		public void Remove(string name)
		{
			foreach (string part in new string[] { "Profile", "Option", "Operation" })
				store.Remove(K(part, name));
		}

		public void Rename(string name, string newName)
		{
			foreach (string part in new string[] { "Profile", "Option", "Operation" })
				store.Copy(K(part, name), K(part, newName), true);
			if (store.Get("ActiveProfile") == name)
				store.Set("ActiveProfile", newName);
			current = newName;
		}

		public void GetActiveProfile(ref string name) { name = store.Get("ActiveProfile") ?? name; }
		public void SetActiveProfile(string name) { store.Set("ActiveProfile", name); }
	}
	public class ProfileConfigClass : ProfileConfig { }

	/// <summary>Global options ("Option||key") and a profile's options ("Option|profile|key").</summary>
	public class OptionConfig : EngineObject
	{
		string profile = "";

		public void ConnectToSnapshot(string snapshot) { }
		public void DisconnectSnapshot() { }
		public void SetProfile(string profile, int reserved) { this.profile = profile ?? ""; }
		public void GetString(string key, out string value) { value = store.Get(K("Option", profile, key)) ?? ""; }
		public void SetString(string key, string value) { store.Set(K("Option", profile, key), value); }
		public void GetInteger(string key, out int value) { value = Int(K("Option", profile, key)); }
		public void SetInteger(string key, int value) { SetInt(K("Option", profile, key), value); }
	}
	public class OptionConfigClass : OptionConfig { }

	/// <summary>A profile's enabled scan operations: "Operation|profile|op" = "1"/"0".</summary>
	public class OperationConfig : EngineObject
	{
		string profile = "";

		public void ConnectToSnapshot(string snapshot) { }
		public void DisconnectSnapshot() { }
		public void SetProfile(string profile, int reserved) { this.profile = profile ?? ""; }
		public void GetEnabled(string operation, out string enabled) { enabled = store.Get(K("Operation", profile, operation)) ?? "0"; }
		public void SetEnabled(string operation, string enabled) { store.Set(K("Operation", profile, operation), enabled); }
	}
	public class OperationConfigClass : OperationConfig { }

	/// <summary>Authorized/unauthorized application lists: rows "Application|n|Name/Version/Publisher/Profile".</summary>
	public class ApplicationsConfig : EngineObject
	{
		string profile = "";

		public void ConnectToSnapshot(string snapshot) { }
		public void DisconnectSnapshot() { }
		public void SetProfile(string profile) { this.profile = profile ?? ""; }

		List<string> Rows(string name, string version, string publisher, string profile)
		{
			return store.Names("Application").FindAll(r =>
				(name == null || Matches(K("Application", r), "Name", name)) &&
				(version == null || Matches(K("Application", r), "Version", version)) &&
				(publisher == null || Matches(K("Application", r), "Publisher", publisher)) &&
				(profile == "" || Matches(K("Application", r), "Profile", profile)));
		}

		string Field(string field) { return current == null ? null : store.Get(K("Application", current, field)); }

		public void GetFirst(out string name) { First(Rows(null, null, null, profile)); name = Field("Name"); }
		public void GetNext(out string name) { Next(); name = Field("Name"); }
		public void GetCurrentApplicationPublisher(out string publisher) { publisher = Field("Publisher") ?? ""; }
		public void GetCurrentApplicationVersion(out string version) { version = Field("Version") ?? ""; }
		public void GetCurrentApplicationProfile(out string profile) { profile = Field("Profile") ?? ""; }
		public void SetCurrentApplicationVersion(string version) { store.Set(K("Application", current, "Version"), version); }
		public void SetCurrentApplicationPublisher(string publisher) { store.Set(K("Application", current, "Publisher"), publisher); }

		public void AddApplicationByProfile(string name, string profile)
		{
			current = store.NextId("Application").ToString();
			store.Set(K("Application", current, "Name"), name);
			store.Set(K("Application", current, "Profile"), profile);
		}

		public void DeleteApplicationByValues(string name, string version, string publisher, string profile)
		{
			foreach (string r in Rows(name ?? "", version ?? "", publisher ?? "", profile ?? ""))
				store.Remove(K("Application", r));
		}

		public int ExistsApplication(string profile, string name, string version, string publisher, int reserved)
		{
			return Rows(name ?? "", version ?? "", publisher ?? "", profile ?? "").Count > 0 ? 1 : 0;
		}
	}
	public class ApplicationsConfigClass : ApplicationsConfig { }

	public class IgnoredApplicationsConfig : EngineObject { }
	public class IgnoredApplicationsConfigClass : IgnoredApplicationsConfig { }

	/// <summary>Auto-approval: properties, approved applications ("name_version") and patches ("title_index").</summary>
	public class AutoremediationConfig : EngineObject
	{
		public void UseAlternateStorage(string file) { store = EngineStore.At(file); }
		public void SaveConfig() { }
		public void GetProperty(string key, out string value) { value = store.Get(K("Autoremediation", key)) ?? ""; }
		public void SetProperty(string key, string value) { store.Set(K("Autoremediation", key), value); }

		public void AddApplication(string key) { store.Set(K("ApprovedApplication", key), ""); }

		public void AddApplication(string name, string version, string publisher, int status)
		{
			string key = name;
			AddApplication(key);
			store.Set(K("ApprovedApplication", key, "Version"), version);
			store.Set(K("ApprovedApplication", key, "Publisher"), publisher);
			SetInt(K("ApprovedApplication", key, "Status"), status);
		}

		public void RemoveApplication(string key) { store.Remove(K("ApprovedApplication", key)); }
		public int ApplicationApproved(string key) { return store.Get(K("ApprovedApplication", key)) != null ? 1 : 0; }
		public void GetFirstApplication(out string key) { key = First(store.Names("ApprovedApplication")); }
		public void GetNextApplication(out string key) { key = Next(); }
		public void GetCurrentApplicationVersion(out string version) { version = store.Get(K("ApprovedApplication", current, "Version")) ?? ""; }
		public void GetCurrentApplicationPublisher(out string publisher) { publisher = store.Get(K("ApprovedApplication", current, "Publisher")) ?? ""; }
		public void GetValidationStatus(out int status) { status = Int(K("ApprovedApplication", current, "Status")); }

		public void AddPatch(string key) { store.Set(K("ApprovedPatch", key), ""); }
		public void RemovePatch(string key) { store.Remove(K("ApprovedPatch", key)); }
		public int PatchApproved(string key) { return store.Get(K("ApprovedPatch", key)) != null ? 1 : 0; }
		public void GetFirstPatch(out string key) { key = First(store.Names("ApprovedPatch")); }
		public void GetNextPatch(out string key) { key = Next(); }
	}
	public class AutoremediationConfigClass : AutoremediationConfig { }

	/// <summary>Scheduled scans: rows "Schedule|id|..." and global properties "ScheduleScan|key".</summary>
	public class ScheduleScanConfig : EngineObject
	{
		public void UseAlternateStorage(string file) { store = EngineStore.At(file); }

		string Target(uint id) { return store.Get(K("Schedule", id, "Target")); }

		public void GetFirst(out string target, out uint id) { id = Id(First(store.Names("Schedule"))); target = Target(id); }
		public void GetNext(out string target, out uint id) { id = Id(Next()); target = Target(id); }
		static uint Id(string row) { return row == null ? 0 : uint.Parse(row); }
		public void MoveToId(uint id, out string target) { target = Target(id); }

		public void AddComputer(string target, out uint id)
		{
			id = store.NextId("Schedule");
			store.Set(K("Schedule", id, "Target"), target);
		}

		public void GetComputerValue(uint id, string key, ref string value) { value = store.Get(K("Schedule", id, "Value", key)) ?? (key == "name" ? Target(id) : null) ?? ""; }
		public void SetComputerValue(uint id, string key, string value) { store.Set(K("Schedule", id, "Value", key), value); }
		public void GetDataValue(uint id, string element, string attribute, out string value) { value = store.Get(K("Schedule", id, "Data", element, attribute)) ?? ""; }
		public void SetDataValue(uint id, string element, string attribute, string value) { store.Set(K("Schedule", id, "Data", element, attribute), value); }
		public void GetDeploymentOption(uint id, string key, out string value) { value = store.Get(K("Schedule", id, "Deploy", key)) ?? ""; }
		public void SetDeploymentOption(uint id, string key, string value) { store.Set(K("Schedule", id, "Deploy", key), value); }

		public void GetData1Id(uint id, out string storedId) { storedId = store.Get(K("Schedule", id, "Data1Id")) ?? ""; }
		public void GetData2Id(uint id, out string storedId) { storedId = store.Get(K("Schedule", id, "Data2Id")) ?? ""; }
		public void SetData1(string reserved, uint id, string plain) { SetData(id, "Data1Id", plain); }
		public void SetData2(string reserved, uint id, string plain) { SetData(id, "Data2Id", plain); }

		void SetData(uint id, string field, string plain)
		{
			string storedId = K("Schedule", id, field);
			store.Set(storedId, storedId);
			EngineStore.Main.Set(K("Password", storedId), plain);
		}

		public void GetRecurrenceType(uint id, out int type) { type = Int(K("Schedule", id, "RecurrenceType")); }
		public void SetRecurrenceType(uint id, int type) { SetInt(K("Schedule", id, "RecurrenceType"), type); }
		public void GetDailyRecurrencePeriodDay(uint id, out int days) { days = Int(K("Schedule", id, "PeriodDay")); }
		public void SetDailyRecurrencePeriodDay(uint id, int days) { SetInt(K("Schedule", id, "PeriodDay"), days); }

		public void GetWeeklyRecurrence(uint id, out int daysOfWeek, out string startTime)
		{
			daysOfWeek = Int(K("Schedule", id, "WeekDays"));
			startTime = store.Get(K("Schedule", id, "StartTime")) ?? "";
		}

		public void SetWeeklyRecurrence(uint id, int daysOfWeek, string startTime)
		{
			SetInt(K("Schedule", id, "WeekDays"), daysOfWeek);
			store.Set(K("Schedule", id, "StartTime"), startTime);
		}

		public void GetMonthlyRecurrenceExactDay(uint id, out int occurrences, out int daysOfMonth)
		{
			occurrences = Int(K("Schedule", id, "Occurrences"));
			daysOfMonth = Int(K("Schedule", id, "MonthDays"));
		}

		public void SetMonthlyRecurrenceExactDay(uint id, int occurrences, int daysOfMonth)
		{
			SetInt(K("Schedule", id, "Occurrences"), occurrences);
			SetInt(K("Schedule", id, "MonthDays"), daysOfMonth);
		}

		public void GetMonthlyRecurrenceOrdinalDay(uint id, out int months, out int interval, out int daysOfWeek)
		{
			months = Int(K("Schedule", id, "Months"));
			interval = Int(K("Schedule", id, "Interval"));
			daysOfWeek = Int(K("Schedule", id, "OrdinalDays"));
		}

		public void SetMonthlyRecurrenceOrdinalDay(uint id, int months, int interval, int daysOfWeek)
		{
			SetInt(K("Schedule", id, "Months"), months);
			SetInt(K("Schedule", id, "Interval"), interval);
			SetInt(K("Schedule", id, "OrdinalDays"), daysOfWeek);
		}

		// Matching against the running scan schedules is the scanner's work: nothing matches here.
		public void ExactMatchWeekDayRecurrence(string startDateTime, object reserved, uint[] tags, out int source, out object target)
		{
			source = 0;
			target = null;
		}

		public void ExactMatchDailyRecurrence(string startDateTime, object reserved, object reserved2, int periodDay, out int source, out object target)
		{
			source = 0;
			target = null;
		}

		public string GetProperty(string key) { return store.Get(K("ScheduleScan", key)) ?? ""; }
		public void SetProperty(string key, string value) { store.Set(K("ScheduleScan", key), value); }
		public void SaveUpdates() { }
		public string MailTo { get { return GetProperty("MailTo"); } }
		public string MailFrom { get { return GetProperty("MailFrom"); } }
		public string MailServer { get { return GetProperty("MailServer"); } }
		public int MailPort { get { return Int(K("ScheduleScan", "MailPort")); } }
	}
	public class ScheduleScanConfigClass : ScheduleScanConfig { }

	/// <summary>Credential store: "Password|id" = secret (kept as given: there is no key here).</summary>
	public class PasswordStorageConfig : EngineObject
	{
		public void Connect(string keyGuid) { }
		public void SaveUpdates(string keyGuid) { }
		public void UseAlternateStorage(string file, string keyGuid) { store = EngineStore.At(file); }
		public void Get(string storedId, out string plain) { plain = store.Get(K("Password", storedId)) ?? ""; }
		public void Modify(string storedId, string plain) { store.Set(K("Password", storedId), plain); }

		public int LogonType
		{
			get { return Int("LogonType"); }
			set { SetInt("LogonType", value); }
		}
	}
	public class PasswordStorageConfigClass : PasswordStorageConfig { }

	/// <summary>Per-host credentials: "ComputerProfile|host|section|key".</summary>
	public class ComputerProfileConfig : EngineObject
	{
		public void GetFirst(out string profile) { profile = First(store.Names("ComputerProfile")); }
		public void GetNext(out string profile) { profile = Next(); }
		public void GetComputerValue(string profile, string section, string key, out string value) { value = store.Get(K("ComputerProfile", profile, section, key)) ?? ""; }
	}
	public class ComputerProfileConfigClass : ComputerProfileConfig { }

	/// <summary>Database settings: the SQLite file EngineStore.DatabasePath, made from database/schema.sql when missing or empty.</summary>
	public class DbConfig : EngineObject
	{
		public string GetConnectionString(string keyGuid)
		{
			string file = EngineStore.DatabasePath;
			string connection = "Data Source=" + file + ";Version=3;";
			if (!File.Exists(file) || new FileInfo(file).Length == 0)
			{
				Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
				string schema = Path.Combine(EngineStore.Home, "database/schema.sql");
				using (SqliteConnection con = new SqliteConnection(connection))
				using (SqliteCommand cmd = con.CreateCommand())
				{
					con.Open();
					cmd.CommandText = File.ReadAllText(schema);
					cmd.ExecuteNonQuery();
				}
			}
			return connection;
		}

		public int DataBaseType { get { return 0; } }
		public string MdbPath { get { return EngineStore.DatabasePath; } }
		public string SqlServer { get { return ""; } }
	}
	public class DbConfigClass : DbConfig { }

	/// <summary>Scanner options: "Scanner|key".</summary>
	public class ScannerConfig : EngineObject
	{
		public void GetOption(string key, ref string value) { value = store.Get(K("Scanner", key)) ?? value; }
		public void SetOption(string key, string value) { store.Set(K("Scanner", key), value); }
	}
	public class ScannerConfigClass : ScannerConfig { }

	/// <summary>Program/patch update settings: "Updates|key", packages "Package|name|key".</summary>
	public class UpdatesConfig : EngineObject
	{
		public int CheckForNewBuildsAtStartup { get { return Int(K("Updates", "CheckForNewBuildsAtStartup")); } }
		public int UseAlternativeUrl { get { return Int(K("Updates", "UseAlternativeUrl")); } }
		public int UseAlternativeUrl2 { get { return Int(K("Updates", "UseAlternativeUrl2")); } }
		public void GetRecurrenceType(out int type) { type = Int(K("Updates", "RecurrenceType")); }
		public void GetRecurrenceTime(out string time) { time = store.Get(K("Updates", "RecurrenceTime")) ?? ""; }
		public void GetFirstPackage(out string name) { name = First(store.Names("Package")); }
		public void GetNextPackage(out string name) { name = Next(); }
		public void GetPackageOption(string key, out string value) { value = store.Get(K("Package", current, key)) ?? ""; }
	}
	public class UpdatesConfigClass : UpdatesConfig { }

	public class InternalConfig : EngineObject
	{
		public void GetUpdateOption(string key, out string value) { value = store.Get(K("Internal", key)) ?? ""; }
	}
	public class InternalConfigClass : InternalConfig { }

	public interface IHelpTopics
	{
		void GetTopicProperties(string topicId, out string helpFile, out string topic);
	}

	/// <summary>Help topics: "HelpTopic|id|File" and "HelpTopic|id|Topic".</summary>
	public class HelpTopics : EngineObject, IHelpTopics
	{
		public void GetTopicProperties(string topicId, out string helpFile, out string topic)
		{
			helpFile = store.Get(K("HelpTopic", topicId, "File")) ?? "";
			topic = store.Get(K("HelpTopic", topicId, "Topic")) ?? "";
		}
	}
	public class HelpTopicsClass : HelpTopics { }

	/// <summary>Saved result filters: "Filter|name|Category".</summary>
	public class FiltersConfig : EngineObject
	{
		public void MoveToFirstFilter(ref string name) { name = First(store.Names("Filter")); }
		public void MoveNextFilter(ref string name) { name = Next(); }
		public int CurFilterCategory { get { return Int(K("Filter", current, "Category")); } }
	}
	public class FiltersConfigClass : FiltersConfig { }

	/// <summary>Patch deployment options: "MSPatchDeployment|key".</summary>
	public class MSPatchDeployment : EngineObject
	{
		public void GetOption(string key, out string value) { value = store.Get(K("MSPatchDeployment", key)) ?? ""; }
	}
	public class MSPatchDeploymentClass : MSPatchDeployment { }
}
