/*
 * Exposes the strings and two bitmaps of the configieui.Properties.Resources resource set as typed
 * static properties. Each property asks one shared ResourceManager for its entry by a fixed key
 * and passes the Culture field along. Setting Culture before a read changes which localized value
 * comes back, and leaving it null lets the manager use the thread's current UI culture. Nothing is
 * cached here except the manager, so every read looks its entry up again.
 */
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace configieui.Properties
{
	/// <summary>The strings and images of Resources.resx (the tree's set names are read by name: "Node" + set).</summary>
	internal class Resources
	{
		/// <summary>
		/// Created on the first read of ResourceManager and then reused by every property getter
		/// below.
		/// </summary>
		private static ResourceManager resourceMan;
		/// <summary>
		/// Stays null until Culture is set and is passed unchanged to every lookup; a null culture
		/// makes the manager use the current UI culture.
		/// </summary>
		private static CultureInfo resourceCulture;

		/// <summary>
		/// The base name must match the embedded resource's full name in this assembly. If it does
		/// not, the first lookup from any getter throws MissingManifestResourceException.
		/// </summary>
		internal static ResourceManager ResourceManager {
			get {
				if (resourceMan == null)
					resourceMan = new ResourceManager("configieui.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		/// <summary>
		/// All properties share this one field, so setting it changes every later read from any of
		/// them. It does not change Thread.CurrentUICulture.
		/// </summary>
		internal static CultureInfo Culture {
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		/// <summary>
		/// Each string getter returns null if its key is absent from the resource set and from the
		/// fallback cultures; it does not throw.
		/// </summary>
		internal static string ConfigurationsImported { get { return ResourceManager.GetString("ConfigurationsImported", resourceCulture); } }
		internal static string ConfigurationsExported { get { return ResourceManager.GetString("ConfigurationsExported", resourceCulture); } }
		internal static string Exporting { get { return ResourceManager.GetString("Exporting", resourceCulture); } }
		internal static string ImportFromAnotherInstanceTitle { get { return ResourceManager.GetString("ImportFromAnotherInstanceTitle", resourceCulture); } }
		internal static string ImportFromAnotherInstanceStatusDescriptions { get { return ResourceManager.GetString("ImportFromAnotherInstanceStatusDescriptions", resourceCulture); } }
		internal static string ImportFromFileConfigurations { get { return ResourceManager.GetString("ImportFromFileConfigurations", resourceCulture); } }
		internal static string InvalidPath { get { return ResourceManager.GetString("InvalidPath", resourceCulture); } }
		internal static string InvalidFile { get { return ResourceManager.GetString("InvalidFile", resourceCulture); } }
		internal static string InvalidFolder { get { return ResourceManager.GetString("InvalidFolder", resourceCulture); } }
		internal static string InvalidConfiguration { get { return ResourceManager.GetString("InvalidConfiguration", resourceCulture); } }
		internal static string ImportingScanningProfiles { get { return ResourceManager.GetString("ImportingScanningProfiles", resourceCulture); } }
		internal static string ImportedScanningProfiles { get { return ResourceManager.GetString("ImportedScanningProfiles", resourceCulture); } }
		internal static string ImportingVulnerabilities { get { return ResourceManager.GetString("ImportingVulnerabilities", resourceCulture); } }
		internal static string ImportedVulnerabilities { get { return ResourceManager.GetString("ImportedVulnerabilities", resourceCulture); } }
		internal static string ImportingPorts { get { return ResourceManager.GetString("ImportingPorts", resourceCulture); } }
		internal static string ImportedPorts { get { return ResourceManager.GetString("ImportedPorts", resourceCulture); } }
		internal static string ImportingFilteringReports { get { return ResourceManager.GetString("ImportingFilteringReports", resourceCulture); } }
		internal static string ImportedFilteringReports { get { return ResourceManager.GetString("ImportedFilteringReports", resourceCulture); } }
		internal static string ImportingComputerProfiles { get { return ResourceManager.GetString("ImportingComputerProfiles", resourceCulture); } }
		internal static string ImportedComputerProfiles { get { return ResourceManager.GetString("ImportedComputerProfiles", resourceCulture); } }
		internal static string ImportingScheduledScans { get { return ResourceManager.GetString("ImportingScheduledScans", resourceCulture); } }
		internal static string ImportedScheduledScans { get { return ResourceManager.GetString("ImportedScheduledScans", resourceCulture); } }
		internal static string ImportingApplicationsAutoUninstall { get { return ResourceManager.GetString("ImportingApplicationsAutoUninstall", resourceCulture); } }
		internal static string ImportedApplicationsAutoUninstall { get { return ResourceManager.GetString("ImportedApplicationsAutoUninstall", resourceCulture); } }
		internal static string ImportingPatchesAutoUninstall { get { return ResourceManager.GetString("ImportingPatchesAutoUninstall", resourceCulture); } }
		internal static string ImportedPatchesAutoUninstall { get { return ResourceManager.GetString("ImportedPatchesAutoUninstall", resourceCulture); } }
		internal static string ImportingDatabaseBackend { get { return ResourceManager.GetString("ImportingDatabaseBackend", resourceCulture); } }
		internal static string ImportedDatabaseBackend { get { return ResourceManager.GetString("ImportedDatabaseBackend", resourceCulture); } }
		internal static string ImportingAlertingOptions { get { return ResourceManager.GetString("ImportingAlertingOptions", resourceCulture); } }
		internal static string ImportedAlertingOptions { get { return ResourceManager.GetString("ImportedAlertingOptions", resourceCulture); } }
		internal static string ImportingScheduleScanOptions { get { return ResourceManager.GetString("ImportingScheduleScanOptions", resourceCulture); } }
		internal static string ImportedScheduleScanOptions { get { return ResourceManager.GetString("ImportedScheduleScanOptions", resourceCulture); } }
		internal static string ImportingPatchAutodownloadSettings { get { return ResourceManager.GetString("ImportingPatchAutodownloadSettings", resourceCulture); } }
		internal static string ImportedPatchAutodownloadSettings { get { return ResourceManager.GetString("ImportedPatchAutodownloadSettings", resourceCulture); } }
		internal static string ImportingPatchRepository { get { return ResourceManager.GetString("ImportingPatchRepository", resourceCulture); } }
		internal static string ImportedPatchRepository { get { return ResourceManager.GetString("ImportedPatchRepository", resourceCulture); } }
		internal static string ImportingInternalSettings { get { return ResourceManager.GetString("ImportingInternalSettings", resourceCulture); } }
		internal static string ImportedInternalSettings { get { return ResourceManager.GetString("ImportedInternalSettings", resourceCulture); } }
		/// <summary>
		/// The spelling "Faild" is part of the lookup key, so the .resx entries must be named
		/// exactly as written here.
		/// </summary>
		internal static string ImportedScanningProfilesFaild { get { return ResourceManager.GetString("ImportedScanningProfilesFaild", resourceCulture); } }
		internal static string ImportedDatabaseBackendFaild { get { return ResourceManager.GetString("ImportedDatabaseBackendFaild", resourceCulture); } }
		internal static string ImportedAlertingOptionsFaild { get { return ResourceManager.GetString("ImportedAlertingOptionsFaild", resourceCulture); } }
		/// <summary>
		/// The cast yields null when the key is missing and throws InvalidCastException when the
		/// stored object is not a Bitmap.
		/// </summary>
		internal static Bitmap Export1 { get { return (Bitmap)ResourceManager.GetObject("Export1", resourceCulture); } }
		internal static Bitmap Import1 { get { return (Bitmap)ResourceManager.GetObject("Import1", resourceCulture); } }
	}
}
