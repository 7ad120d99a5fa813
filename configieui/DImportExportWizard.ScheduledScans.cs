  /*
   * Imports selected configuration sections from an exported folder into the live configuration
   * stores, reporting progress either to a background worker or as window messages to native
   * controls. DoImport picks a path by task, and DoImportConfigurations builds the node tree and
   * then calls DoImportFromFile. DoImportFromFile visits each checked tree node in a fixed order,
   * calls that section's importer and moves the progress value up through rising percentages. For
   * scheduled scans, ImportScheduleScans opens the exported XML as an alternate store and resolves
   * each checked node to a schedule id. AddScheduleScan then creates a new entry in the live
   * store, and SetScheduleScanProperties fills it field by field, reading credentials from a
   * password store bound to the exported data file. nCurrentProgress is shared state that carries
   * the silent-mode progress position from one SetImportProgress call to the next.
   */
  using System;
using System.IO;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Security.Cryptography;
using CRMIMODULELib;
using System.Reflection;
using NorveRio;

namespace configieui
{
	public partial class DImportExportWizard : System.Windows.Forms.Form
	{
        /// <summary>
        /// Copies each stored property of schedule ScheduleID in confFile onto entry nTempImportID
        /// in confDB: computer values, data attributes, deployment options, recurrence settings and
        /// credentials. The entry must already exist and be current in confDB; AddScheduleScan adds
        /// it and moves to it before calling here.
        /// </summary>
        private void SetScheduleScanProperties( ScheduleScanConfig confDB, ScheduleScanConfig confFile, UInt32 ScheduleID, UInt32 nTempImportID, string strDtaFile )
        {
            // Shared buffer for most copied values. GetComputerValue takes it by ref, so it enters
            // each such call still holding the previous key's value.
            String strOut = "";

//  "enabled" (string)
            confFile.GetComputerValue(ScheduleID, "enabled",  ref strOut);
            confDB.SetComputerValue(nTempImportID, "enabled", strOut);

//  "autodeploy_patches" (string)
            confFile.GetComputerValue(ScheduleID, "autodeploy_patches", ref strOut);
            confDB.SetComputerValue(nTempImportID, "autodeploy_patches", strOut);

//  "autodeploy_SP" (string)
            confFile.GetComputerValue(ScheduleID, "autodeploy_SP",  ref strOut);
            confDB.SetComputerValue(nTempImportID, "autodeploy_SP", strOut);

//  "autouninstall_applications" (string)
            confFile.GetComputerValue(ScheduleID, "autouninstall_applications",  ref strOut);
            confDB.SetComputerValue(nTempImportID, "autouninstall_applications", strOut);

//  "profile" (string)
            confFile.GetComputerValue(ScheduleID, "profile",  ref strOut);
            // The profile is passed through ConvertScanningProfileName before storing, so confDB
            // receives the converted name rather than the text read from the file.
            strOut = ConvertScanningProfileName(strOut);
            confDB.SetComputerValue(nTempImportID, "profile", strOut);

//  "logontype" (string)
            String strLogonType = "";
            // An exception from reading or writing logontype is swallowed so the rest of the copy
            // continues. strLogonType keeps whatever it held at that point, and the credential
            // step below uses it to decide the final logontype.
            try
            {
                confFile.GetComputerValue(ScheduleID, "logontype", ref strLogonType);
                confDB.SetComputerValue(nTempImportID, "logontype", strLogonType);
            }
            catch
            {
            }

//  "computer_profiles_enabled" (string)
            confFile.GetComputerValue(ScheduleID, "computer_profiles_enabled",  ref strOut);
            confDB.SetComputerValue(nTempImportID, "computer_profiles_enabled", strOut);

//  "scan_all" (string)
            confFile.GetComputerValue(ScheduleID, "scan_all", ref strOut);
            confDB.SetComputerValue(nTempImportID, "scan_all", strOut);

//  "date" attribute of "Last_scan" element (string)
            confFile.GetDataValue(ScheduleID, "Last_scan", "date", out strOut);
            confDB.SetDataValue(nTempImportID, "Last_scan", "date", strOut);

//  "date" attribute of "Next_scan" element (string)
            confFile.GetDataValue(ScheduleID, "Next_scan", "date", out strOut);
            confDB.SetDataValue(nTempImportID, "Next_scan", "date", strOut);

//  "date" attribute of "LastCheck" element (string)
            confFile.GetDataValue(ScheduleID, "LastCheck", "date", out strOut);
            confDB.SetDataValue(nTempImportID, "LastCheck", "date", strOut);

//  "value" attribute of "Forced_scan" element (string)
            confFile.GetDataValue(ScheduleID, "Forced_scan", "value", out strOut);
            confDB.SetDataValue(nTempImportID, "Forced_scan", "value", strOut);

//  "time" attribute of "Interval" element (string)
            confFile.GetDataValue(ScheduleID, "Interval", "time", out strOut);
            confDB.SetDataValue(nTempImportID, "Interval", "time", strOut);

//  "runOnce" attribute of "Interval" element (string)
            confFile.GetDataValue(ScheduleID, "Interval", "runOnce", out strOut);
            confDB.SetDataValue(nTempImportID, "Interval", "runOnce", strOut);

//  "text" attribute of "Description" element (string)
            confFile.GetDataValue(ScheduleID, "Description", "text", out strOut);
            confDB.SetDataValue(nTempImportID, "Description", "text", strOut);

//  "text" attribute of "Description" element (string)
            confFile.GetDataValue(ScheduleID, "Description", "text", out strOut);
            confDB.SetDataValue(nTempImportID, "Description", "text", strOut);

//  "WarnUser" item of deployment options (string)
            confFile.GetDeploymentOption(ScheduleID, "WarnUser", out strOut);
            confDB.SetDeploymentOption(nTempImportID, "WarnUser", strOut);

//  "StopServices" item of deployment options (string)
            confFile.GetDeploymentOption(ScheduleID, "StopServices", out strOut);
            confDB.SetDeploymentOption(nTempImportID, "StopServices", strOut);

//  "ServicesList" item of deployment options (string)
            confFile.GetDeploymentOption(ScheduleID, "ServicesList", out strOut);
            confDB.SetDeploymentOption(nTempImportID, "ServicesList", strOut);

//  "CustomShare" item of deployment options (string)
            confFile.GetDeploymentOption(ScheduleID, "CustomShare", out strOut);
            confDB.SetDeploymentOption(nTempImportID, "CustomShare", strOut);

//  "RebootAndShutdown" item of deployment options (string)
            confFile.GetDeploymentOption(ScheduleID, "RebootAndShutdown", out strOut);
            confDB.SetDeploymentOption(nTempImportID, "RebootAndShutdown", strOut);

//  "DeleteFiles" item of deployment options (string)
            confFile.GetDeploymentOption(ScheduleID, "DeleteFiles", out strOut);
            confDB.SetDeploymentOption(nTempImportID, "DeleteFiles", strOut);

//  "ThreadCount" item of deployment options (string)
            confFile.GetDeploymentOption(ScheduleID, "ThreadCount", out strOut);
            confDB.SetDeploymentOption(nTempImportID, "ThreadCount", strOut);

//  "Timeout" item of deployment options (string)
            confFile.GetDeploymentOption(ScheduleID, "Timeout", out strOut);
            confDB.SetDeploymentOption(nTempImportID, "Timeout", strOut);
 
// Credentials   
            String strUserNameId;
            String strPasswordId;          
            String strUserName;
            String strPassword;          
            
            // These four reads are not copied directly. They are ids looked up in the password
            // store further down, and only the values found there are written to confDB.
            confFile.GetDeploymentOption(ScheduleID, "guid3", out strUserNameId);
            confFile.GetDeploymentOption(ScheduleID, "guid4", out strPasswordId);
            confFile.GetData1Id(ScheduleID, out strUserName);
            confFile.GetData2Id(ScheduleID, out strPassword);

// Copy Recurrence
            int nRecurrenceType = 0;
            // Every recurrence form is copied whatever the recurrence type is: daily period,
            // weekly days and start time, monthly exact day and monthly ordinal day. The new entry
            // therefore holds the file's values for all forms.
            confFile.GetRecurrenceType(ScheduleID, out nRecurrenceType);
            confDB.SetRecurrenceType(nTempImportID, nRecurrenceType);
            int nDailyRecurrencePeriodDay = 0;
            confFile.GetDailyRecurrencePeriodDay(ScheduleID, out nDailyRecurrencePeriodDay);
            confDB.SetDailyRecurrencePeriodDay(nTempImportID, nDailyRecurrencePeriodDay);
            int nDaysOfWeek = 0;
            String strStartTime = "";
            confFile.GetWeeklyRecurrence(ScheduleID, out nDaysOfWeek, out strStartTime);
            confDB.SetWeeklyRecurrence(nTempImportID, nDaysOfWeek, strStartTime);
            int nDayOfMonthMask = 0;
            int nOccurrenceMask = 0;
            // The getter returns the occurrence mask first and the day-of-month mask second. The
            // setter receives them in that same order.
            confFile.GetMonthlyRecurrenceExactDay(ScheduleID, out nOccurrenceMask, out nDayOfMonthMask);
            confDB.SetMonthlyRecurrenceExactDay(nTempImportID, nOccurrenceMask, nDayOfMonthMask);
            int nMonthsOfYearMask = 0;
            int nDaysOfWeekMask = 0;
            int nInterval = 0;
            // The out values arrive as months mask, interval, days-of-week mask. They are passed
            // to the setter in the same order.
            confFile.GetMonthlyRecurrenceOrdinalDay(ScheduleID, out nMonthsOfYearMask, out nInterval, out nDaysOfWeekMask);
            confDB.SetMonthlyRecurrenceOrdinalDay(nTempImportID, nMonthsOfYearMask, nInterval, nDaysOfWeekMask);

            // Decrypt password    
            CRMIMODULELib.PasswordStorageConfigClass objUtils = new PasswordStorageConfigClass();
            // The password store is pointed at the exported data file strDtaFile, then connected
            // with the same fixed identifier string. All the Get lookups below run after both
            // calls, so they are served from that file.
            PasswordStorageConfig objCfg = new PasswordStorageConfigClass();
            objCfg.UseAlternateStorage(strDtaFile, "7C5B7940-3BC4-4888-A8E4-F948A163BD20");
            objCfg.Connect("7C5B7940-3BC4-4888-A8E4-F948A163BD20");
            
            String strDecrypted;
            // The Data1 id read from the file is looked up to get the stored user name. A
            // non-empty result means the schedule has credentials. For example, a stored name with
            // an empty strLogonType gives logontype "1". No stored name gives "0", which replaces
            // whatever value was copied earlier.
            objCfg.Get(strUserName, out strDecrypted);
            if (strDecrypted != null && strDecrypted != "")
            {
                if (strLogonType != null && strLogonType != "")
                {
                    confDB.SetComputerValue(nTempImportID, "logontype", strLogonType);
                }
                else
                {
                    confDB.SetComputerValue(nTempImportID, "logontype", "1");
                }
                // The user name is written as Data1 of the new entry. The password lookup below
                // runs only in this branch, so a password is never stored without a user name.
                confDB.SetData1("", nTempImportID, strDecrypted);


                String strDecryptedPassW;
                objCfg.Get(strPassword, out strDecryptedPassW);
                // An empty or null password lookup leaves Data2 unset. The user name and logontype
                // already written stay in place.
                if (strDecryptedPassW != null && strDecryptedPassW != "")
                {
                    confDB.SetData2("", nTempImportID, strDecryptedPassW);
                }
            }
            else
            {
                // No stored user name: logontype is forced to "0", replacing the value copied in
                // the try block above.
                confDB.SetComputerValue(nTempImportID, "logontype", "0");
            }

// Copy UserNameId and PassWordId
            String strGUIDOut;
            // The guid3 and guid4 ids are resolved through the password store, and the results are
            // written as deployment options. This happens in both credential branches above.
            objCfg.Get(strUserNameId, out strGUIDOut);
            confDB.SetDeploymentOption(nTempImportID, "guid3", strGUIDOut);
            

            String strPassword2;
            
            objCfg.Get(strPasswordId, out strPassword2);
            confDB.SetDeploymentOption(nTempImportID, "guid4", strPassword2);
        }

		/// <summary>
		/// Adds one new schedule entry to confDB when nTempType is 0 to 4, then fills it from
		/// schedule ScheduleID in confFile. Any other type adds nothing. The nTempImportID passed
		/// in is replaced by the id AddComputer returns. Exceptions are logged and not rethrown, so
		/// the caller cannot tell that an entry failed.
		/// </summary>
		void AddScheduleScan( ScheduleScanConfig confDB, ScheduleScanConfig confFile, int nTempType, UInt32 ScheduleID, UInt32 nTempImportID, String strStartDateTime,  String strCommonTarget, String strDtaFile)
		{
            LANDETROLog.LogInfo("AddScheduleScan>>");
            int nSource;
            Object objTarget = new Object();
            // An empty tag array is passed to the match query below.
            UInt32[] arrTag = new UInt32[] {};
            try
            {
                switch (nTempType)
                {
                    case 0:
                        nSource = 0;
                        if (nSource == 0)
                        {
                            // For type 0 the weekday match query runs against the start date. The
                            // entry is added only when the returned nSource is 3 or less.
                            confDB.ExactMatchWeekDayRecurrence(strStartDateTime, null, arrTag, out nSource, out objTarget);
                            if (nSource <= 3)
                            {
                                String strOut = "";
                                // AddComputer overwrites nTempImportID with the new entry's id,
                                // named after strCommonTarget. MoveToId makes that entry current
                                // before its properties are written.
                                confDB.AddComputer(strCommonTarget, out nTempImportID);
                                confDB.MoveToId(nTempImportID, out strOut);

                                SetScheduleScanProperties(confDB, confFile, ScheduleID, nTempImportID, strDtaFile);

                            }
                        }
                        break;
                    case 1:
                        Int32 nDailyRecurrencePeriodDay = 0;
                        nSource = 0;
                        if (nSource == 0)
                        {

                            // For type 1 the daily match query runs with a period of 0, not the
                            // file's period. The same nSource limit of 3 decides whether the entry
                            // is added.
                            confDB.ExactMatchDailyRecurrence(strStartDateTime, null, null, nDailyRecurrencePeriodDay, out nSource, out objTarget);
                            if (nSource <= 3)
                            {
                                String strOut = "";
                                confDB.AddComputer(strCommonTarget, out nTempImportID);
                                confDB.MoveToId(nTempImportID, out strOut);

                                SetScheduleScanProperties(confDB, confFile, ScheduleID, nTempImportID, strDtaFile);
                            }
                        }
                        break;
                    case 2:
                        // Types 2, 3 and 4 run no match query. nSource is set to 0, so the entry
                        // is added every time.
                        nSource = 0;
                        if (nSource <= 3)
                        {
                            String strOut = "";
                            confDB.AddComputer(strCommonTarget, out nTempImportID);
                            confDB.MoveToId(nTempImportID, out strOut);

                            SetScheduleScanProperties(confDB, confFile, ScheduleID, nTempImportID, strDtaFile);
                        }
                        break;
                    case 3:
                        nSource = 0;
                        if (nSource <= 3)
                        {
                            String strOut = "";
                            confDB.AddComputer(strCommonTarget, out nTempImportID);
                            confDB.MoveToId(nTempImportID, out strOut);

                            SetScheduleScanProperties(confDB, confFile, ScheduleID, nTempImportID, strDtaFile);
                        }
                        break;
                    case 4:
                        nSource = 0;
                        if (nSource <= 3)
                        {
                            String strOut = "";
                            confDB.AddComputer(strCommonTarget, out nTempImportID);
                            confDB.MoveToId(nTempImportID, out strOut);

                            SetScheduleScanProperties(confDB, confFile, ScheduleID, nTempImportID, strDtaFile);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("AddScheduleScan>>" + ex.Message);
            }                
            LANDETROLog.LogInfo("AddScheduleScan<<");
		}

		/// <summary>
		/// Copies each checked scheduled-scan node from the exported toolcfg_schedulescan.xml in
		/// strXMLPath into the live schedule store. It returns false only when that file is
		/// missing. In every other case it returns true, including when parentNodeScheduledScans is
		/// null or an exception is logged.
		/// </summary>
		bool ImportScheduleScans( TreeNode ParentNode, String strXMLPath, int nImportType, String strDtaFile)
		{
            LANDETROLog.LogInfo("ImportScheduleScans>>");
            try
            {
                // When the export has no schedule-scan file, the method logs and returns before
                // creating any store.
                if (!File.Exists(strXMLPath + "/toolcfg_schedulescan.xml"))
                {
                    LANDETROLog.LogInfo("ImportScheduleScans file not found:" + strXMLPath + "\\toolcfg_schedulescan.xml");
                    return false;
                }

                if (parentNodeScheduledScans != null)
                {
                    ScheduleScanConfig confDB = new ScheduleScanConfigClass();
                    ScheduleScanConfig confFile = new ScheduleScanConfigClass();

                    // Only confFile is redirected to the exported XML. confDB keeps its default
                    // storage, so entries added through it land in the live configuration.
                    confFile.UseAlternateStorage(strXMLPath + "/toolcfg_schedulescan.xml");

                    String strOut = "";
                    UInt32 nTag = 0;
                    // Places confFile on its first schedule. Each checked node then moves the
                    // cursor again before its values are read.
                    confFile.GetFirst(out strOut, out nTag);
                    confFile.MoveToId(nTag, out strOut);

                    Int32 nDayOfMonthMask = 0;
                    String strDateTime = "";
                    String strName = "";
                    Object objType = new Object();

                    UInt32 nTempImportID = 0;

                    // nImportType 0 treats each node's Tag as the numeric schedule id. nImportType
                    // 1 finds the schedule by the node's text instead.
                    if (nImportType == 0)
                    {
                        for (int i = 0; i < ParentNode.Nodes.Count; i++)
                        {
                            if (TreeNodeChecked(ParentNode.Nodes[i]) == true)
                            {
                                // Tag must parse as UInt32. A bad tag throws, and because the
                                // catch is outside the loop, every remaining node is skipped.
                                nTag = Convert.ToUInt32(ParentNode.Nodes[i].Tag.ToString());
                                confFile.MoveToId(nTag, out strOut);
                                confFile.GetDataValue(nTag, "Next_scan", "date", out strDateTime);
                                confFile.GetComputerValue(nTag, "name", ref strName);
                                // GetRecurrenceType writes into nDayOfMonthMask, and that value
                                // becomes AddScheduleScan's type selector. nTag is passed both as
                                // the source id and as the placeholder target id; AddScheduleScan
                                // replaces the target id. Credentials are read from lnss.dta in
                                // strXMLPath.
                                confFile.GetRecurrenceType(nTag, out nDayOfMonthMask);
                                AddScheduleScan(confDB, confFile, nDayOfMonthMask, nTag, nTag, strDateTime, strName, strXMLPath + "/lnss.dta");
                            }
                        }
                    }
                    else if (nImportType == 1)
                    {
                        for (int i = 0; i < ParentNode.Nodes.Count; i++)
                        {
                            if (TreeNodeChecked(ParentNode.Nodes[i]) == true)
                            {
                                // MoveScheduleScanByName returns 0 when no schedule has this name.
                                // The reads that follow then use id 0.
                                nTag = MoveScheduleScanByName(ParentNode.Nodes[i].Text, ref confFile);
                                confFile.GetDataValue(nTag, "Next_scan", "date", out strDateTime);
                                confFile.GetComputerValue(nTag, "name", ref strName);
                                confFile.GetRecurrenceType(nTag, out nDayOfMonthMask);
                                AddScheduleScan(confDB, confFile, nDayOfMonthMask, nTag, nTag, strDateTime, strName, strXMLPath + "/lnss.dta");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("ImportScheduleScans>>" + ex.Message);
            }
            LANDETROLog.LogInfo("ImportScheduleScans<<");
            return true;
		}

        /// <summary>
        /// Copies every application entry from the exported autoremediation file into the live
        /// store, then saves. The file is read through a cursor: GetFirstApplication, then
        /// GetNextApplication, until the name is null or empty. An exception returns false. If it
        /// happens before SaveConfig, the entries added so far are not saved by this call.
        /// </summary>
        bool ImportApplicationAutoUninstall(String strFileDest)
        {
            LANDETROLog.LogInfo("ImportApplicationAutoUninstall>>");
            try
            {
                AutoremediationConfig objOpsFile = new AutoremediationConfigClass();
                AutoremediationConfig objOps = new AutoremediationConfigClass();


                objOpsFile.UseAlternateStorage(strFileDest);

                String strOut = "";
                objOpsFile.GetFirstApplication(out strOut);
                while (strOut != null && strOut != "")
                {
                    String strVersion = "";
                    String strPublisher = "";
                    int nStatus = 0;

                    // Version, publisher and validation status are read from the current
                    // application, so these reads must stay between the first/next calls that move
                    // the cursor.
                    objOpsFile.GetCurrentApplicationVersion(out strVersion);
                    objOpsFile.GetCurrentApplicationPublisher(out strPublisher);
                    objOpsFile.GetValidationStatus(out nStatus);
                    objOps.AddApplication(strOut, strVersion, strPublisher, nStatus);

                    objOpsFile.GetNextApplication(out strOut);
                }

                objOps.SaveConfig();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("ImportApplicationAutoUninstall>>" + ex.Message);
                return false;
            }
            LANDETROLog.LogInfo("ImportApplicationAutoUninstall<<");
            return true;
        }

        /// <summary>
        /// Copies three patch approval and notification properties, then every patch name, from the
        /// exported autoremediation file into the live store. SaveConfig runs once after the loop.
        /// As with applications, an exception returns false before saving.
        /// </summary>
        bool ImportPatchesAutoUninstall(String strFileDest)
        {
            LANDETROLog.LogInfo("ImportPatchesAutoUninstall>>");
            try
            {
                AutoremediationConfig objOpsFile = new AutoremediationConfigClass();
                AutoremediationConfig objOps = new AutoremediationConfigClass();


                objOpsFile.UseAlternateStorage(strFileDest);

                String strOut = "";
                String strValue = "";
		
                objOpsFile.GetProperty("EmailOnNewPatches", out strValue);
                objOps.SetProperty("EmailOnNewPatches", strValue);
                
                objOpsFile.GetProperty("AutoApprovePatches", out strValue);
                objOps.SetProperty("AutoApprovePatches", strValue);
                objOpsFile.GetProperty("AutoApproveServicePacks", out strValue);
                objOps.SetProperty("AutoApproveServicePacks", strValue);
		
                

                // The loop ends on the first null or empty patch name. An empty name partway
                // through the list would end the copy there.
                objOpsFile.GetFirstPatch(out strOut);
                while (strOut != null && strOut != "")
                {
                    objOps.AddPatch(strOut);
                    objOpsFile.GetNextPatch(out strOut);
                }

                objOps.SaveConfig();

            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("ImportPatchesAutoUninstall>>" + ex.Message);
                return false;
            }
            LANDETROLog.LogInfo("ImportPatchesAutoUninstall<<");
            return true;
        }

        /// <summary>
        /// Searches confFile from its first schedule for an exact, case-sensitive name match and
        /// returns the matching tag, or 0 if none matches. For example, with schedules "A" then
        /// "B", searching "B" reads A, steps to B and returns B's tag. The search leaves confFile's
        /// cursor where it stopped. Only null ends the loop; an empty name does not.
        /// </summary>
        UInt32 MoveScheduleScanByName(String strScheduleName, ref ScheduleScanConfig confFile)
        {

            String strOut = "";
            UInt32 nTag = 0;
            confFile.GetFirst(out strOut, out nTag);
            while (strOut != null)
            {
                if (strOut == strScheduleName)
                    return nTag;
                confFile.GetNext(out strOut, out nTag);
            }
            return 0;
        }

        /// <summary>
        /// Silent mode drives native controls directly, sending one step message per unit from
        /// nCurrentProgress up to nProgress. For example, 30 to 40 sends 10 steps, each followed by
        /// the caption text when one is given. Otherwise the value and caption go to the background
        /// worker as a StatusNotification.
        /// </summary>
        private void SetImportProgress(bool bSilent, int nProgress, string strCaption)
        {
            // Standard common-control and window messages: step the progress bar by its step size,
            // and set a window's text.
            const uint PBM_STEPIT = 0x0405;
            const uint WM_SETTEXT = 0x000C;
            if (bSilent == true)
            {
                for (int i = nCurrentProgress;
                i < nProgress; i++)
                {
                    SendMessage(hImportButton, PBM_STEPIT, 0, null);
                    if (strCaption != null && strCaption != "")
                        SendMessage(hImportLabel, WM_SETTEXT, 0, strCaption);
                }
                // The position is stored even when nProgress is not above it. A lower value
                // therefore sends no steps but moves the starting point back.
                nCurrentProgress = nProgress;
            }
            else
                backgroundWorker.ReportProgress(nProgress, new StatusNotification(strCaption));
        }
   
        /// <summary>
        /// Imports each checked section from strSourceFolder in a fixed order. Each section's start
        /// percentage equals the previous section's end percentage, so the bar rises steadily.
        /// Importer results mostly only choose the caption. The method returns false only on an
        /// exception or a failed internal-settings copy.
        /// </summary>
        bool DoImportFromFile( String strSourceFolder, int task, bool bSilent )
        {
            LANDETROLog.LogInfo("DoImportFromFile>>");
            try
            {

                //Import scanning profile
                if (parentNodeScanningProfiles != null && TreeNodeChecked(parentNodeScanningProfiles))
                {
                    this.SetImportProgress(bSilent, 0, Properties.Resources.ImportingScanningProfiles);
                    // Scanning profiles come from exported.xml when it exists, otherwise from
                    // operationsprofiles.xml. If neither exists, no completion progress is
                    // reported for this section. The vulnerability and port sections below use the
                    // same file preference.
                    if (File.Exists(strSourceFolder + "/exported.xml"))
                    {
                        if (ImportScanningProfiles(strSourceFolder + "/exported.xml", task, bSilent))
                            this.SetImportProgress(bSilent, c_nPortsTrojanImageIndex, Properties.Resources.ImportedScanningProfiles);
                        else
                            this.SetImportProgress(bSilent, c_nPortsTrojanImageIndex, Properties.Resources.ImportedScanningProfilesFaild);
                    }
                    else if (File.Exists(strSourceFolder + "/operationsprofiles.xml"))
                    {
                        if (ImportScanningProfiles(strSourceFolder + "/operationsprofiles.xml", task, bSilent))
                            this.SetImportProgress(bSilent, c_nPortsTrojanImageIndex, Properties.Resources.ImportedScanningProfiles);
                        else
                            this.SetImportProgress(bSilent, c_nPortsTrojanImageIndex, Properties.Resources.ImportedScanningProfilesFaild);
                    }
                }

                //Import vulnerabilities
                if (parentNodeVulnerabilitiesProfiles != null && TreeNodeChecked(parentNodeVulnerabilitiesProfiles))
                {
                    this.SetImportProgress(bSilent, c_nPortsTrojanImageIndex, Properties.Resources.ImportingVulnerabilities);
                    if (File.Exists(strSourceFolder + "/exported.xml"))
                    {
                        ImportVulnerabilities(strSourceFolder + "/exported.xml", task, bSilent);
                    }
                    else if (File.Exists(strSourceFolder + "/operationsprofiles.xml"))
                    {
                        ImportVulnerabilities(strSourceFolder + "/operationsprofiles.xml", task, bSilent);
                    }
                    this.SetImportProgress(bSilent, 30, Properties.Resources.ImportedVulnerabilities);
                }

                //Import Ports
                if (parentNodePortsProfiles != null && TreeNodeChecked(parentNodePortsProfiles))
                {
                    this.SetImportProgress(bSilent, 30, Properties.Resources.ImportingPorts);
                    if (File.Exists(strSourceFolder + "/exported.xml"))
                    {
                        ImportPorts(strSourceFolder + "/exported.xml", task, bSilent);
                    }
                    else if (File.Exists(strSourceFolder + "/operationsprofiles.xml"))
                    {
                        ImportPorts(strSourceFolder + "/operationsprofiles.xml", task, bSilent);
                    }
                    this.SetImportProgress(bSilent, 40, Properties.Resources.ImportedPorts);
                }

                //Import filtering reports
                if (parentNodeFilteringReports != null && TreeNodeChecked(parentNodeFilteringReports))
                {
                    this.SetImportProgress(bSilent, 40, Properties.Resources.ImportingFilteringReports);
                    ImportFilteringReports(strSourceFolder + "/toolcfg_filters.xml", task, bSilent);
                    this.SetImportProgress(bSilent, 50, Properties.Resources.ImportedFilteringReports);
                }

                //Import global computer profiles
                if (parentNodeComputerProfiles != null && TreeNodeChecked(parentNodeComputerProfiles))
                {
                    this.SetImportProgress(bSilent, 50, Properties.Resources.ImportingComputerProfiles);
                    ImportComputerProfiles(strSourceFolder + "/toolcfg_computer_profiles.xml", strSourceFolder + "/lnss.dta", task, bSilent);
                    this.SetImportProgress(bSilent, 60, Properties.Resources.ImportedComputerProfiles);
                }

                //Import scheduled scans
                if (parentNodeScheduledScans != null && TreeNodeChecked(parentNodeScheduledScans))
                {
                    this.SetImportProgress(bSilent, 60, Properties.Resources.ImportingScheduledScans);
                    // Nodes are resolved by their Tag (import type 0). The empty data-file
                    // argument does not decide where credentials come from, because
                    // ImportScheduleScans passes lnss.dta from the source folder on to
                    // AddScheduleScan.
                    ImportScheduleScans(parentNodeScheduledScans, strSourceFolder, 0, "");
                    this.SetImportProgress(bSilent, 70, Properties.Resources.ImportedScheduledScans);
                }

                //Import ApplicationAutoUninstall
                if (nodeApplicationAutoUninstallSetings != null && nodeApplicationAutoUninstallSetings.Checked == true)
                {
                    this.SetImportProgress(bSilent, 70, Properties.Resources.ImportingApplicationsAutoUninstall);
                    // The application and patch auto-uninstall sections both read
                    // toolcfg_autoremediation.xml. Their boolean results are not checked here.
                    ImportApplicationAutoUninstall(strSourceFolder + "/toolcfg_autoremediation.xml");
                    this.SetImportProgress(bSilent, 72, Properties.Resources.ImportedApplicationsAutoUninstall);
                }
                //Import PatchesAutoUninstall
                if (nodePatchAutoUninstallSetings != null && nodePatchAutoUninstallSetings.Checked == true)
                {
                    this.SetImportProgress(bSilent, 72, Properties.Resources.ImportingPatchesAutoUninstall);
                    ImportPatchesAutoUninstall( strSourceFolder + "/toolcfg_autoremediation.xml");
                    this.SetImportProgress(bSilent, 75, Properties.Resources.ImportedPatchesAutoUninstall);
                }

                //Import DB Backend
                if (nodeDatabaseBackend != null && nodeDatabaseBackend.Checked == true)
                {
                    this.SetImportProgress(bSilent, 75, Properties.Resources.ImportingDatabaseBackend);
                    if (ImportDBbackend(strSourceFolder + "/toolcfg_database.xml", strSourceFolder + "/lnss.dta", task, bSilent))
                        this.SetImportProgress(bSilent, 80, Properties.Resources.ImportedDatabaseBackend);
                    else
                        this.SetImportProgress(bSilent, 80, Properties.Resources.ImportedDatabaseBackendFaild);
                }

                //Import Alerting Options
                if (nodeAlertingOptions != null && nodeAlertingOptions.Checked == true)
                {
                    this.SetImportProgress(bSilent, 80, Properties.Resources.ImportingAlertingOptions);
                    // Alerting options are read from the schedule-scan XML, together with the data
                    // file for credentials.
                    if (ImportAlertingOptions(strSourceFolder + "/toolcfg_schedulescan.xml", strSourceFolder + "/lnss.dta", task))
                        this.SetImportProgress(bSilent, 85, Properties.Resources.ImportedAlertingOptions);
                    else
                        this.SetImportProgress(bSilent, 85, Properties.Resources.ImportedAlertingOptionsFaild);
                }

                //Import Schedule Scan Options
                if (nodeScheduleScanOptions != null && nodeScheduleScanOptions.Checked == true)
                {
                    this.SetImportProgress(bSilent, 85, Properties.Resources.ImportingScheduleScanOptions);
                    ImportScheduleScanOptions(strSourceFolder + "/toolcfg_schedulescan.xml");
                    this.SetImportProgress(bSilent, 87, Properties.Resources.ImportedScheduleScanOptions);
                }

// Import PatchAutoDownloadSettings
                if (nodePatchAutoDownloadSettings != null && nodePatchAutoDownloadSettings.Checked == true)
                {
                    this.SetImportProgress(bSilent, 87, Properties.Resources.ImportingPatchAutodownloadSettings);
                    // Task 0 reads the XML settings file; any other task reads the .mdb file.
                    if( task == 0 )
                        ImportPatchAutoDownloadSettings(strSourceFolder + "/PatchAutoDownloadSettings.xml", task, bSilent);
                    else
                        ImportPatchAutoDownloadSettings(strSourceFolder + "/toolcfg_patchautodownload.mdb", task, bSilent);
                    this.SetImportProgress(bSilent, 90, Properties.Resources.ImportedPatchAutodownloadSettings);
                }

                // Import PatchesRepository
                if (task == 1)
                {
                    if (nodePatchRepository != null && nodePatchRepository.Checked == true)
                    {
                        this.SetImportProgress(bSilent, 90, Properties.Resources.ImportingPatchRepository);
                        ImportPatchRepository(strSourceFolder);
                        this.SetImportProgress(bSilent, 95, Properties.Resources.ImportedPatchRepository);
                    }
                }

                //Import internal settings
                if (nodeInternalSettings != null && nodeInternalSettings.Checked == true)
                {
                    this.SetImportProgress(bSilent, 95, Properties.Resources.ImportingInternalSettings);
                    // Internal settings are copied into the Data folder under the application's
                    // startup path. On failure the method returns false at once, and the bar stays
                    // at 95.
                    if (!CopyInternalSettingsFiles(strSourceFolder, System.Windows.Forms.Application.StartupPath + "/Data", 1))
                        return false;
                    this.SetImportProgress(bSilent, 100, Properties.Resources.ImportedInternalSettings);
                }
 
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("DoImportFromFile>>" + ex.Message);
                return false;
            }
            LANDETROLog.LogInfo("DoImportFromFile<<");
            return true;
        }

		/// <summary>
		/// Builds the configuration list with GetMainNodes and, for task 0, imports from the folder
		/// chosen by ImportFolder, with progress sent to the background worker. bRet depends on
		/// GetMainNodes and on exceptions, not on DoImportFromFile's return value. StartService
		/// runs after the try block, so it is called on success and on failure.
		/// </summary>
		private bool DoImportConfigurations(String source, int task)
		{
            bool bRet = false;
            LANDETROLog.LogInfo(">>");
			try 
			{
                //Get All configurations
                LANDETROLog.LogInfo("Building configurations list...");
			    if (GetMainNodes())
				{

                    if( task < 2 )
                    {
                        if (task == 0)
                        {
                            String strXMLPath = ImportFolder();
                            DoImportFromFile(strXMLPath, task, false);
                        }
                    }
                    LANDETROLog.LogInfo("Done.");
                    // Completion is reported at 100 once the node list was built, whether or not
                    // any section was imported.
                    backgroundWorker.ReportProgress(100, new StatusNotification(configieui.Properties.Resources.ConfigurationsImported));
                    bRet = true;
                }
			}
			catch (Exception ex)
			{
				LANDETROLog.LogError(ex.Message);
			}
            StartService();
            LANDETROLog.LogInfo("<<");
            return bRet;
		}

        /// <summary>
        /// Sends task 0 to the configuration import, where bSilent is not passed on, and task 1 to
        /// the other-instance import. Any other task returns false without importing.
        /// </summary>
        private bool DoImport(string source, int task, bool bSilent)
        {
            if (task == 0)
                return DoImportConfigurations(source, task);
            else if( task == 1 )
                return DoImportOtherInstance(source, task, bSilent);
            return false;
        }

        /// <summary>
        /// Returns the current user's temporary folder as reported by Path.GetTempPath.
        /// </summary>
        private string GetTempFolderPath()
        {
            return System.IO.Path.GetTempPath();
        }        
	}
}
