/*
 * Drives the framework's bottom note bar from a 30-second timer: each tick runs Update, which
 * tries the license, attendant, scheduled-updates, new-build, new-patches and debug checks in that
 * order. After the license check, each check puts up its note only when the note already shown has
 * a lower priority. The shown note is identified by matching its text against resource strings.
 * The static lastBarText and lastBarTime fields limit how often the same note is shown again.
 * Click handlers hide the bar and act on the note. Initialize must run first, because every check
 * uses the Framework it stores.
 */
using System;
using NorveRio;
using GfiAppFramework;
using LsapiDotnet;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Diagnostics;
using System.Timers;
using OperationsUpdates.Properties;
using Microsoft.Win32;

namespace YellowBarUtils
{
	public static class YellowBar
	{
		/// <summary>
		/// The value 3 is the only one the code treats as a newer build being available; any other
		/// value records that there is no newer build.
		/// </summary>
		[DllImport("lnssversion.dll",
			CallingConvention = CallingConvention.StdCall,
			CharSet = CharSet.Unicode,
			EntryPoint = "IsLatestProductBuildInstalled")]
		public static extern Int32 IsLatestProductBuildInstalled();

		/// <summary>
		/// Text of the last note this class put up; the checks compare against it so the same note
		/// is not shown again before its interval has passed.
		/// </summary>
		static string lastBarText = "";
		/// <summary>
		/// Last text built from a license reply, kept apart from lastBarText so that a change in
		/// license status is shown at once, even if another note was shown in between.
		/// </summary>
		static string lastBarNagText = "";
		static System.Timers.Timer ringer;
		static IFramework Framework;
		/// <summary>
		/// Set while a license request sent by ShowNagwareInBar is outstanding.
		/// InterpretNagWareResponse clears it, and so does the next ShowNagwareInBar call, so a
		/// reply that never arrives only delays the next request by one tick.
		/// </summary>
		public static bool licenseRequestPending = false;
		/// <summary>
		/// Time the last note was shown; the one-day and 30-minute intervals are measured from it.
		/// </summary>
		static DateTime lastBarTime;

        /// <summary>
        /// Changes from NotChecked to NewBuildAvailable or NoNewerBuilds after one DLL call, and to
        /// ShownInBar once the note is up, so the DLL is not queried again unless the state is set
        /// back to NotChecked.
        /// </summary>
        public static CheckForNewBuildsState newBuildCheckState = CheckForNewBuildsState.NotChecked;

		public static void Initialize(ISynchronizeInvoke winFormsComponent, IFramework gfiFramework)
		{
			try
			{
				GFILog.LogInfo("Initializing yellow bar...");

				// A fixed past date makes the one-day and 30-minute checks pass for the first
				// note.
				lastBarTime = new DateTime(2008, 1, 1);
				Framework = gfiFramework;

				CRMIMODULELib.UpdatesConfig updateConfig = new CRMIMODULELib.UpdatesConfigClass();

				// With the startup check turned off, the state skips NotChecked, so
				// ShowNewBuildsInfoInBar neither calls the DLL nor shows the note.
				if (updateConfig.CheckForNewBuildsAtStartup == 0)
					newBuildCheckState = CheckForNewBuildsState.ShownInBar;

				// updates frequency initialize;
				ringer = new System.Timers.Timer();
				ringer.AutoReset = true;
				// 30000 ms, and with AutoReset on, Update runs every 30 seconds while the timer
				// stays enabled.
				ringer.Interval = 30000;
				ringer.Elapsed += new ElapsedEventHandler(OnRinger);

				// raise the timer on the given component's thread, if any.
				if (winFormsComponent != null)
					ringer.SynchronizingObject = winFormsComponent;
				
				// Enabled last, after the handler and the synchronizing object are set, so the
				// first Elapsed event sees a fully set-up timer.
				ringer.Enabled = true;

				GFILog.LogInfo("Yellow bar initialized");
			}
			catch ( Exception ex )
			{
				GFILog.LogError("Exception caught: {0}", ex.Message);
			}
		}

		public static void Update()
		{
			try
			{
				// A helper returning true stops the chain. Only the scheduled-updates and
				// new-patches helpers can return true, so the debug check runs only when neither
				// of them reports anything.
				if (!ShowNagwareInBar())
					if (!ShowAttendantWarningsInBar())
						if (!ShowScheduledUpdatesWarningsInBar())
							if (!ShowNewBuildsInfoInBar())
								if (!ShowNewPatchesInfoInBar())
									ShowDebugEnabledWarningsInBar();
			}
			catch (Exception ex)
			{
				GFILog.LogError("Exception caught: {0}", ex.Message);
			}
		}

		public static BarPriorities GetCurrentBarPriority()
		{
			BarPriorities returnValue = BarPriorities.None;

			try
			{
				bool active;
				string text;
				BottomNoteType type;
				// The bar's text is the only record of which note is up, so the priority is
				// inferred by comparing it with each resource string. Text matching none of them,
				// or an exception such as Framework not yet being set, yields None.
				Framework.GetBottomNoteBarInfo(out active, out text, out type);
				if (!active) return BarPriorities.None;

				// eval & license
				if (text == Resources.IDS_Bar_Nag_InvalidLic) return BarPriorities.NagInvalid;
				if (text == Resources.IDS_Bar_Nag_ExpiredLic) return BarPriorities.NagEvalExpired;
				// Notes that carry a day count are matched by their leading text only.
				if (text.StartsWith(Resources.IDS_Bar_Nag_PartDaysLic)) return BarPriorities.NagEvalDays;

				// SMA
				if (text == Resources.IDS_Bar_Nag_ExpiredSMA) return BarPriorities.NagSmaExpired;
				if (text.StartsWith(Resources.IDS_Bar_Nag_PartDaysSMA)) return BarPriorities.NagSmaDays;

				// attendant service not running 800
				if (text == Resources.IDS_Bar_Attendant) return BarPriorities.Attendant;

				// scheduled updates 700
				if (text == Resources.IDS_Bar_SchedUpdates) return BarPriorities.Updates;

				// newer build available
				if (text == Resources.IDS_Bar_NewBuild) return BarPriorities.NewBuilds;

				// new patches arrived 500
				if (text == Resources.IDS_Bar_NewPatches) return BarPriorities.NewPatches;

				// debug enabled
				if (text == Resources.IDS_Bar_Debug) return BarPriorities.Debug;
			}
			catch (Exception ex)
			{
				GFILog.LogError("Exception caught: {0}", ex.Message);
			}

			return returnValue;
		}

		public static void InterpretNagWareResponse(int value)
		{
			try
			{
				string text = "";
				// The type stays Greyed unless a day-count range below sets Warning; a code
				// outside every case leaves the text empty.
				BottomNoteType type = BottomNoteType.Greyed;

				switch (value)
				{
					case 1003: text = Resources.IDS_Bar_Nag_ExpiredLic; break;
					case 1004: text = Resources.IDS_Bar_Nag_InvalidLic; break;
					case 1001: text = Resources.IDS_Bar_Nag_ExpiredSMA; break;

					default:
						// The day count is the offset from the start of the range: for example
						// 21010 gives 8, and 11003 in the second range gives 3.
						if (value >= 21002 && value <= 21107)
						{
							text = string.Format(Resources.IDS_Bar_Nag_DaysLic, value - 21002);
							type = BottomNoteType.Warning;
						}
						else if (value >= 11000 && value <= 11005)
						{
							text = string.Format(Resources.IDS_Bar_Nag_DaysSMA, value - 11000);
							type = BottomNoteType.Warning;
						}
						break;
				}

				// a new text.
				if (text != "" && (DateTime.Now - lastBarTime).Days >= 1 || text != lastBarNagText)
				{
					lastBarNagText = text;
					lastBarText = text;
					lastBarTime = DateTime.Now;
					EventHandler handler = new EventHandler(Nag_Click);
					Framework.ShowBottomNoteBar(text, type, handler);
				}
				else if (licenseRequestPending)
				{
					// With the text unchanged and a reply to this class's own request, the
					// remaining checks run. ShowNagwareInBar then finds the flag still set, clears
					// it and sends nothing, so this does not loop.
					Update();
				}

				licenseRequestPending = false;
			}
			catch (Exception ex)
			{
				GFILog.LogError("Exception caught: {0}", ex.Message);
			}
		}

		static void OnRinger(object source, ElapsedEventArgs e)
		{
			try
			{
				Update();
			}
			catch (Exception ex)
			{
				GFILog.LogError("Exception caught: {0}", ex.Message);
			}
		}

		static bool ShowNagwareInBar()
		{
			bool returnValue = false;

			try
			{
				// wait until last call has been complete;
				if ((licenseRequestPending))
				{
					licenseRequestPending = false;
					return returnValue;
				}

				// Set before the send; InterpretNagWareResponse clears it when it handles a reply.
				licenseRequestPending = true;

				string request = "<module name=\"{0}\" ID=\"1\"><call caller=\"{0}\" module=\"{1}\" run_in_background=\"0\" method=\"{2}\" broadcast=\"0\"></call></module>";

				// The caller id fills {0} twice, the target module fills {1} and the method name
				// fills {2}.
				request = string.Format(request, "idOperationsUpdates", "LNSSLicense", "GetData");
				// This method shows nothing itself; every license note is put up by
				// InterpretNagWareResponse.
				Framework.SendRequest("idOperationsUpdates", "LNSSLicense", "NOT_USED", false, request);

			}
			catch (Exception ex)
			{
				GFILog.LogError("Exception caught: {0}", ex.Message);
			}

			return returnValue;
		}

		static bool ShowAttendantWarningsInBar()
		{
			bool returnValue = false;

			try
			{
				// The attendant counts as running whenever any process named lnssatt exists,
				// whatever the service state.
				if (System.Diagnostics.Process.GetProcessesByName("lnssatt").Length == 0)
				{
					// only show bar if it has lower priority than currently
					// shown bar note...
					if (GetCurrentBarPriority() < BarPriorities.Attendant)
						if (lastBarText != Resources.IDS_Bar_Attendant || (DateTime.Now - lastBarTime).TotalMinutes >= 30)
						{
							// While the text stays the same, this note is shown again at most once
							// every 30 minutes.
							lastBarText = Resources.IDS_Bar_Attendant;
							lastBarTime = DateTime.Now;
							EventHandler handler = new EventHandler(Attendant_Click);
							Framework.ShowBottomNoteBar(Resources.IDS_Bar_Attendant, BottomNoteType.Warning, handler);
						}
				}
				else
				{
					// attendant running currently, hide bar if it belongs to
					// check if attendant bar is up...
					if (GetCurrentBarPriority() == BarPriorities.Attendant)
						Framework.HideBottomNoteBar();
				}
			}
			catch (Exception ex)
			{
				GFILog.LogError("Exception caught: {0}", ex.Message);
			}

			return returnValue;
		}

		static bool ShowScheduledUpdatesWarningsInBar()
		{
			bool returnValue = false;

			try
			{
				// The reply is cast to bool, so a null or non-bool reply throws, is logged and
				// leaves returnValue false.
				returnValue = (bool)Framework.SendRequest("idOperationsUpdates", "idOperationsUpdates", "CheckForUpdatesErros", false, null);
				// A true reply still stops the Update chain, even when a higher-priority note
				// keeps this one from being shown.
				if (returnValue && GetCurrentBarPriority() < BarPriorities.Updates)
				{
					if (lastBarText != Resources.IDS_Bar_SchedUpdates || (DateTime.Now - lastBarTime).TotalMinutes >= 30)
					{
						lastBarText = Resources.IDS_Bar_SchedUpdates;
						lastBarTime = DateTime.Now;
						EventHandler handler = new EventHandler(SchedUpdates_Click);

						// reset, show this error only once per run.
						// clicking will reset, as well.
						Framework.SendRequest("idOperationsUpdates", "idOperationsUpdates", "UpdateCheckForUpdatesErros", false, null);

						Framework.ShowBottomNoteBar(Resources.IDS_Bar_SchedUpdates, BottomNoteType.Warning, handler);
					}
				}
			}
			catch (Exception ex)
			{
				GFILog.LogError("Exception caught: {0}", ex.Message);
			}

			return returnValue;
		}

        static bool ShowNewBuildsInfoInBar()
        {
            bool returnValue = false;

            try
            {
                if (newBuildCheckState == CheckForNewBuildsState.NotChecked)
                {
                    Int32 installStatus = IsLatestProductBuildInstalled();
                    // Any other status, including failures the DLL reports as other values,
                    // settles the state so the DLL is not asked again.
                    if (installStatus == 3)
                        newBuildCheckState = CheckForNewBuildsState.NewBuildAvailable;
                    else
                        newBuildCheckState = CheckForNewBuildsState.NoNewerBuilds;
                }

                if (newBuildCheckState != CheckForNewBuildsState.NewBuildAvailable)
                    return returnValue;

                if (GetCurrentBarPriority() < BarPriorities.NewBuilds)
                {
                    // There is no time check here: once shown, the state becomes ShownInBar and
                    // later calls return early, so this note appears once per run.
                    if (lastBarText != Resources.IDS_Bar_NewBuild)
                    {
                        newBuildCheckState = CheckForNewBuildsState.ShownInBar;
                        lastBarText = Resources.IDS_Bar_NewBuild;
                        lastBarTime = DateTime.Now;
                        EventHandler handler = new EventHandler(NewBuild_Click);
                        Framework.ShowBottomNoteBar(Resources.IDS_Bar_NewBuild, BottomNoteType.Information, handler);
                    }
                }
            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }

            return returnValue;
        }

		static bool ShowNewPatchesInfoInBar()
		{
			bool returnValue = false;

			string xmlResult;
			string XMLContent;
			bool autoApprovePatches;
			bool autoApproveServicePacks;
			uint port;

			try
			{
				// notify has new patches.
				returnValue = (bool)Framework.SendRequest("idOperationsUpdates", "idOperationsUpdates", "CheckForNewPatches", false, null);

				// check if autoapprove is off
				CRMIMODULELib.AutoremediationConfig AutoremediationConfiguration = new CRMIMODULELib.AutoremediationConfigClass();
				// Only the exact string "1" counts as on; any other value counts as off.
				AutoremediationConfiguration.GetProperty("AutoApprovePatches", out XMLContent);
				autoApprovePatches = (XMLContent == "1");
				AutoremediationConfiguration.GetProperty("AutoApproveServicePacks", out XMLContent);
				autoApproveServicePacks = (XMLContent == "1");
				// Patches are reported only if at least one of the two auto-approve settings is
				// off.
				returnValue = returnValue && (autoApprovePatches == false || autoApproveServicePacks == false);

				// check if one of the virtual collections has an autoremediate policy
				CRMIMODULELib.ScheduleScanConfig scheduleScan = new CRMIMODULELib.ScheduleScanConfigClass();
				// Walks the schedule entries until the returned XML is empty or null; the port
				// returned with each entry is the key passed to GetComputerValue.
				scheduleScan.GetFirst(out xmlResult, out port);
				bool result = false;
				while (!string.IsNullOrEmpty(xmlResult))
				{
					scheduleScan.GetComputerValue(port, "autodeploy_patches", ref XMLContent);
					// Any value other than "0" counts as enabled and ends the search.
					if (XMLContent != "0")
					{
						result = true;
						break;
					}

					scheduleScan.GetComputerValue(port, "autodeploy_SP", ref XMLContent);
					if (XMLContent != "0")
					{
						result = true;
						break;
					}

					scheduleScan.GetNext(out xmlResult, out port);
				}
				// True only when the framework reports new patches, an auto-approve setting is off
				// and some entry deploys patches or service packs automatically.
				returnValue = (!returnValue) ? false : result;

				if (returnValue )
				{
					if (GetCurrentBarPriority() < BarPriorities.NewPatches)
					{
						if (lastBarText != Resources.IDS_Bar_NewPatches || (DateTime.Now - lastBarTime).TotalMinutes >= 30)
						{
							lastBarText = Resources.IDS_Bar_NewPatches;
							lastBarTime = DateTime.Now;
							EventHandler handler = new EventHandler(NewPatches_Click);
							Framework.ShowBottomNoteBar(Resources.IDS_Bar_NewPatches, BottomNoteType.Warning, handler);
						}
					}
				}
				else
				{
					// hide only if this is still the current banner
					if (GetCurrentBarPriority() == BarPriorities.NewPatches)
						Framework.HideBottomNoteBar();
				}
			}
			catch (Exception ex)
			{
				GFILog.LogError("Exception caught: {0}", ex.Message);
			}

			return returnValue;
		}

		static bool ShowDebugEnabledWarningsInBar()
		{
			bool returnValue = false;

			try
			{
				// The key is the branding path plus Config\ under HKEY_LOCAL_MACHINE.
				string path = BrandingLsapi.LoadBrandingString(23);
				path += "Config\\";

				RegistryKey hklm = Registry.LocalMachine;
				RegistryKey shDebug = hklm.OpenSubKey(path);

				long lDebug = -1;
				// A missing key or value leads to an exception here, which is logged; no note is
				// shown and none is hidden.
				object oDebug = shDebug.GetValue("Debug");
				string vDebug = oDebug.ToString();
				// TryParse overwrites the -1 and sets lDebug to 0 on failure, so an unparsable
				// value counts as debug off.
				Int64.TryParse(vDebug, out lDebug);

				// close both key objects
				hklm.Close();
				shDebug.Close();

				// Any non-zero value, negative values included, counts as debug on.
				if (lDebug != 0)
				{
					if (GetCurrentBarPriority() < BarPriorities.Debug)
					{
						if (lastBarText != Resources.IDS_Bar_Debug || (DateTime.Now - lastBarTime).TotalMinutes >= 30)
						{
							lastBarText = Resources.IDS_Bar_Debug;
							lastBarTime = DateTime.Now;
							EventHandler handler = new EventHandler(DisableDebug_Click);
							Framework.ShowBottomNoteBar(Resources.IDS_Bar_Debug, BottomNoteType.Information, handler);
						}
					}
				}
				else if (GetCurrentBarPriority() == BarPriorities.Debug)
				{
					Framework.HideBottomNoteBar();
				}
			}
			catch (Exception ex)
			{
				GFILog.LogError("Exception caught: {0}", ex.Message);
			}

			return returnValue;
		}

		static void Attendant_Click(object sender, System.EventArgs e)
		{
			try
			{
				GFILog.LogInfo("Bar clicked...");
				Framework.HideBottomNoteBar();

				GFILog.LogInfo("Looking for attendant service...");

				// Every service whose name equals the branding string is started; if none matches,
				// only the log lines are written.
				System.ServiceProcess.ServiceController[] cons = System.ServiceProcess.ServiceController.GetServices();
				string svcname = BrandingLsapi.LoadBrandingString(20);

				for (int i = 0; i < cons.Length; ++i)
				{
					if (cons[i].ServiceName == svcname)
					{
						GFILog.LogInfo("Service found. start it.");
						cons[i].Start();
					}
				}
			}
			catch (Exception ex)
			{
				GFILog.LogError("Exception caught: {0}", ex.Message);
			}
		}

		static void Nag_Click(object sender, System.EventArgs e)
		{
			try
			{
				Framework.HideBottomNoteBar();
				Framework.SendRequest("idOperationsUpdates", "LNSSLicense", "NOT_USED", true, null);
			}
			catch (Exception ex)
			{
				GFILog.LogError("Exception caught: {0}", ex.Message);
			}
		}

		static void SchedUpdates_Click(object sender, System.EventArgs e)
		{
			try
			{
				Framework.HideBottomNoteBar();

				// shows scheduled updates frame
				Framework.SendRequest("idOperationsUpdates", "idOperationsUpdates", "NOT_USED", true, null);
			}
			catch (Exception ex)
			{
				GFILog.LogError("Exception caught: {0}", ex.Message);
			}
		}

		static void NewPatches_Click(object sender, System.EventArgs e)
		{
			try
			{
				Framework.HideBottomNoteBar();

				// update timestamp
				Framework.SendRequest("idOperationsUpdates", "idOperationsUpdates", "UpdateCheckForNewPatchesTimestamp", false, null);

				// goto deployment
				Framework.SendRequest("idOperationsUpdates", "idRemediationDeployment", "NOT_USED", true, null);
			}
			catch (Exception ex)
			{
				GFILog.LogError("Exception caught: {0}", ex.Message);
			}
		}

        static void NewBuild_Click(object sender, System.EventArgs e)
        {
            try
            {
                Framework.HideBottomNoteBar();
                Process oProc = new Process();
                CRMIMODULELib.InternalConfig xIC = new CRMIMODULELib.InternalConfigClass();
                string cmdLine, option;
                
                xIC.GetUpdateOption("AutocheckUrl", out option);
                // The target is AutocheckUrl, then "//", then KitName; for example "a" and "b"
                // give "a//b".
                cmdLine = option + "//";

                xIC.GetUpdateOption("KitName", out option);
                cmdLine += option;

                oProc.StartInfo.FileName = cmdLine;
                // Shell execute lets the string open in whatever handler is registered for it,
                // rather than requiring an executable path.
                oProc.StartInfo.UseShellExecute = true;

                oProc.Start();
            }
            catch (Exception ex)
            {
                GFILog.LogError("Exception caught: {0}", ex.Message);
            }
        }

		static void DisableDebug_Click(object sender, System.EventArgs e)
		{
			try
			{
				Framework.HideBottomNoteBar();

				string path = BrandingLsapi.LoadBrandingString(23);
				path += "Config\\";

				RegistryKey hklm = Registry.LocalMachine;
				// Opened writable, which SetValue requires.
				RegistryKey shDebug = hklm.OpenSubKey(path, true);

				// modify value.
				object oDebug = (long)0;
				// Written as a DWORD 0, so the next debug check reads it as off.
				shDebug.SetValue("Debug", oDebug, RegistryValueKind.DWord);

				// close both key objects
				hklm.Close();
				shDebug.Close();
			}
			catch (Exception ex)
			{
				GFILog.LogError("Exception caught: {0}", ex.Message);
			}
		}
	}
}
