/*
 * Command-line tool that exports one encrypted Crystal report to HTML for one scan session. Main
 * parses the /reportId:, /session: and /outputDir: arguments and passes them to Export. Export
 * decrypts the definition into a new temp folder, opens one ADO connection, fills recordsets for
 * the main query and for subreports that need their own, binds them with parameter values and
 * exports HTML. FormatHtmlReport then adds a head built from the session's Scans row, after which
 * the connection is closed and temp files removed. Failures are logged at each level and not
 * rethrown.
 */
using System;
using System.IO;
using System.Diagnostics;

using ADODB;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace HtmlExport
{
	class HtmlExport
	{
		public const string LANGUARD_PLUGINID = "mainPluginLNSS9Id";
		private const string REPORTID_PARAMNAME = "/reportId:";
		private const string SESSION_PARAMNAME	= "/session:";
		private const string OUTPUTDIR_PARAMNAME= "/outputDir:";

		private static int dbConnectionTimeout	= 15; //15 seconds
		private static int dbCommandTimeout		= 0; //default - no timeout

		private const int maxRecordSetCount	= 50;

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			ErrorManager.LogInfo("RpExportOP: parameters {0}>>", Environment.CommandLine);
			try
			{
				string sReportId = "";
				string sSession = "";
				string sOutputDir = "";

				// Arguments are matched by case-sensitive prefix; unknown ones are ignored, and a
				// repeated one overwrites the earlier value, e.g. "/session:2312434312" yields
				// "2312434312".
				for(int iArgCount=0; iArgCount < args.Length; ++iArgCount)
				{
					if(args[iArgCount].StartsWith(REPORTID_PARAMNAME))
					{
						sReportId = GetInputParamByName(args[iArgCount], REPORTID_PARAMNAME);
					}
					else if(args[iArgCount].StartsWith(SESSION_PARAMNAME))
					{
						sSession  = GetInputParamByName(args[iArgCount], SESSION_PARAMNAME);
					}
					else if(args[iArgCount].StartsWith(OUTPUTDIR_PARAMNAME))
					{
						sOutputDir  = GetInputParamByName(args[iArgCount], OUTPUTDIR_PARAMNAME);
					}
				}

				// A missing or whitespace-only value for any of the three prints usage and logs an
				// error instead of exporting.
				if(sReportId.Trim().Length == 0 ||  sSession.Trim().Length == 0 || sOutputDir.Trim().Length == 0)
				{
					Console.WriteLine("\nIncorrect usage. Make sure that you pass the following parameters :");
					Console.WriteLine("  reportId\t: the id of the report that must be exported");
					Console.WriteLine("  session\t: the value of the Session field of the [Scans] table, for which the report is generated");
					Console.WriteLine("  outputDir\t: the name of the directory to which to export the report");  
					Console.WriteLine("\nExample :");
					Console.WriteLine("  htmlexport.exe /reportId:repPlugInLNSS[E01]_NetworkVulnerability_Summary /session:2312434312 /outputDir:c:\\");
					ErrorManager.LogError("Incorrect Command Line Parameter Usage.");
				}
			
				else
					Export(sReportId, sSession, sOutputDir );
			}
			catch(Exception e) 
			{
				ErrorManager.LogError("RpExportOp: exception caught.");
				Trace.WriteLine(e.StackTrace);
			}
			
			ErrorManager.LogInfo("RpExportOP:  <<");
		}

		private static string GetInputParamByName(string fullParamString, string paramName)
		{
			try
			{
				// The caller has already matched the prefix, so this takes the rest of the
				// argument; a bare "/reportId:" gives "", which Main then treats as missing.
				return fullParamString.Substring(paramName.Length, fullParamString.Length-paramName.Length);
			}
			catch(Exception e) 
			{
				ErrorManager.LogError("GetInputParamByName: error while getting parametter value");
				Trace.WriteLine(e.StackTrace);
				return "";
			}
		}

		private static void Export(string reportId, string session, string outputDir)
		{
			ErrorManager.LogInfo("Export >>");
			try
			{
				ReportManager reportGenarator = new ReportManager();

				//building proper report file name
				string reportFileName = reportGenarator.GetReportFileName(reportId);

				//makind the temporary directory (in the current user space)
				string tmpDirName = Path.GetTempPath() + "dfrtorpt" + Guid.NewGuid() + "/";
				Directory.CreateDirectory(tmpDirName);

				//building the new decrypted dfr file path
				string decryptedDefinitionFileName = tmpDirName + reportId +".rpt";
		
				//checking the output directory (and making sure it ends with a "\")
				if(!Directory.Exists(outputDir)) 
				{
					ErrorManager.LogInfo("Export: The output directory does not exist, creating it...");
					Directory.CreateDirectory(outputDir);
					ErrorManager.LogInfo("Export: The output directory was succefully created.");
				}
				// A '/' is appended unconditionally, so each path built from outputDir below joins
				// with it directly.
				outputDir = outputDir + "/";

				DecryptManager decryptMan;

				// The encrypted definition must exist; if it does not, or if the target .rpt is
				// already present, Export logs and returns before any database work.
				if(File.Exists(reportFileName))
				{
					if(!File.Exists(decryptedDefinitionFileName))//checking the tmp directory
					{ 
						decryptMan = new DecryptManager();
						decryptMan.Decrypt(reportFileName, decryptedDefinitionFileName);
					}
					else
					{
						ErrorManager.LogError("Export: The temporary rpt file already exists, another report generating operation may be in progress.");
						return;
					}
				}
				else		
				{
					ErrorManager.LogError("Export: The dfr file does not exists");
					return;
				}

				//same connection string for all reports, as we run everything from the same DB
				//and the connection data is not stored in the .rpt files
				string connectionString = reportGenarator.GetConnectionString();

				//preparing the main report query;
				string reportQuery = reportGenarator.GetMainReportQuery(reportId);
				reportQuery = reportGenarator.FormatSqlQuery(reportId, reportQuery, session);

				//Loading the crystal report
				ReportDocument crystalRptDoc = new ReportDocument();				
				crystalRptDoc.Load(decryptedDefinitionFileName, OpenReportMethod.OpenReportByTempCopy);
				
				Connection dbConn = new ConnectionClass();
				// Holds at most 50 recordsets. Both the main query and every subreport except the
				// cover page advance the index, so exceeding 50 throws into the export catch.
				ADODB.RecordsetClass [] records = new ADODB.RecordsetClass[maxRecordSetCount];

				int recordCounter = 0;

				string[,] paramValuesSet = reportGenarator.GetParametersValues(reportId);

				dbConn.ConnectionTimeout = dbConnectionTimeout;
				// Everything from opening the connection to rewriting the HTML sits in this try,
				// so a failure at any step is logged and control still reaches the cleanup block.
				try
				{
				dbConn.Open(connectionString, "", "", 0);
				dbConn.CommandTimeout = dbCommandTimeout;

				records[recordCounter] = new RecordsetClass();

				// The final 1 is adCmdText, so the string runs as SQL, through a static, read-only
				// cursor.
				records[recordCounter].Open(reportQuery, dbConn, CursorTypeEnum.adOpenStatic, LockTypeEnum.adLockReadOnly, 1);
				
				// Slot 0 always holds the main recordset; the main report and inheriting
				// subreports bind to it later.
				recordCounter ++;

				//handling the underlying subreports
				foreach(ReportObject repObj in crystalRptDoc.ReportDefinition.ReportObjects)
				{
					if(repObj.Kind == ReportObjectKind.SubreportObject)
					{
						SubreportObject subRepObj = (SubreportObject)repObj;
						ReportDocument subReport = crystalRptDoc.OpenSubreport(subRepObj.SubreportName);

						//Filling underlying subreport record sets 

						//the cover page
						if(subRepObj.Name.Equals("REPORTCOVERPAGE")) 
						{ 
							//skip it as it is not requiring a recordset	 
						}
							//if it is the one that has to inherit the parent's recordset
						else if(subRepObj.Name.StartsWith("INHERITMAINRS")) 
						{ 
							// The counter still advances, leaving this slot null: if an inheriting
							// subreport comes first, slot 1 stays empty and the next own-query
							// subreport uses slot 2.
							subReport.SetDataSource(records[0]); 
							recordCounter ++;
						}
							//else we use a new different one
						else  
						{
							//gets the query corresponding to the subreport
							string subreportQuery = reportGenarator.GetQueryById(PluginFiles.GetInstance.PluginQueriesFile, subReport.Name);
							// The same session formatting is applied as for the main query; only
							// subreports reaching this branch get parameter values here.
							subreportQuery = reportGenarator.FormatSqlQuery(reportId, subreportQuery, session); 

							records[recordCounter] = new RecordsetClass();
							records[recordCounter].Open(subreportQuery, dbConn, CursorTypeEnum.adOpenStatic, LockTypeEnum.adLockReadOnly, 1);

							subReport.SetDataSource(records[recordCounter]);
							recordCounter ++;
							
							//Filling report parameters for the subreport				
							FillReportParameters(ref subReport, paramValuesSet);
						}
					}
				}
				
				// The main report is bound after its subreports, to the same recordset the
				// inheriting subreports share.
				crystalRptDoc.SetDataSource(records[0]);

					//filling report parameters
					FillReportParameters(ref crystalRptDoc, paramValuesSet);

					//Setting report export options
					DiskFileDestinationOptions diskOpts = new DiskFileDestinationOptions();
					HTMLFormatOptions htmlFormatOpt = new HTMLFormatOptions();
					htmlFormatOpt.HTMLBaseFolderName = outputDir;
					htmlFormatOpt.HTMLFileName = reportId + ".htm";
					htmlFormatOpt.UsePageRange = false;
					htmlFormatOpt.HTMLEnableSeparatedPages = false;
					htmlFormatOpt.HTMLHasPageNavigator = false;
					crystalRptDoc.ExportOptions.FormatOptions = htmlFormatOpt;
					diskOpts.DiskFileName = outputDir;
					crystalRptDoc.ExportOptions.DestinationOptions = diskOpts;
					crystalRptDoc.ExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
					crystalRptDoc.ExportOptions.ExportFormatType = ExportFormatType.HTML40;

					crystalRptDoc.Export ();

					// The header step looks for the export in a subfolder named after the report;
					// if no file is found there, AddHeadItems logs the failure and Save leaves the
					// output untouched.
					FormatHtmlReport htmlFormat = new FormatHtmlReport(outputDir + reportId + "/" +  reportId +".htm");
					
					string sScanDate = "";
					string sScanTarget = "";

					try
					{
						// Single quotes in the session are doubled for the SQL literal, so ab'c
						// becomes 'ab''c'.
						string qryScan = "SELECT [Scans].[Session],[Scans].[CreatedOn],[Scans].[ScanTarget] FROM [Scans] WHERE [Scans].[Session] = '" + session.Replace("'", "''") + "'";
						ADODB.RecordsetClass rsResults = new RecordsetClass();

						rsResults.Open (qryScan, dbConn, CursorTypeEnum.adOpenStatic, LockTypeEnum.adLockReadOnly, 1);
						GetScanDetails(rsResults, ref sScanDate, ref sScanTarget);
						rsResults.Close();
					}
					catch (Exception ex)
					{
						ErrorManager.LogError("Export: Failed to retrieve CreatedOn and ScanTarget fields for current SessionID.");
						Trace.WriteLine(ex.StackTrace);
					}
					
					// This runs even when the scan lookup failed; date and target are then empty
					// and the title ends in "__".
					htmlFormat.AddHeadItems(reportId, sScanDate, sScanTarget);
					// Save only swaps files when AddHeadItems left a .tmp behind, so a failed
					// header step keeps the plain export.
					htmlFormat.Save();
				}
				catch(Exception e)
				{
					ErrorManager.LogError("Export: Could not export the generated report to Html.");
					Trace.WriteLine(e.StackTrace);
				}
				//closing db connection and deleting created files 
				try
				{
					// ADO State is a bit mask; testing the open bit skips Close when the
					// connection never opened, e.g. after a failed Open.
					if((dbConn.State & (int)ObjectStateEnum.adStateOpen) != 0)
						dbConn.Close();
					File.Delete(decryptedDefinitionFileName);
					// The non-recursive delete throws if anything else remains in the temp folder;
					// that is logged and the folder stays.
					Directory.Delete(tmpDirName, false);
				}
				catch(Exception e)
				{
					ErrorManager.LogError("Export: Could not close the connection to db and delete the temp file.");
					Trace.WriteLine(e.StackTrace);
				}
			}
			catch(Exception e)
			{
				ErrorManager.LogError("Could not export report.");
				Trace.WriteLine(e.StackTrace);
			}
			ErrorManager.LogInfo("Export <<");
		}
		
		/// <summary>
		/// Reads the first row of the Scans query and relies on its column order: field 1 is
		/// CreatedOn and field 2 is ScanTarget.
		/// </summary>
		public static void	GetScanDetails(ADODB.RecordsetClass rs, ref string sScanDate, ref string sScanTarget)
		{
			ErrorManager.LogInfo("GetScanDetails >>");
			try
			{
				// The target is cleared first, so after any failure below it is empty, while
				// sScanDate keeps the caller's value.
				sScanTarget = "";
				string sTmpDate;
				DateTime dateTime;
				// Without a recordset of at least three fields, the current time stands in for the
				// scan date.
				dateTime = DateTime.Now;

				if (rs != null && rs.Fields.Count >= 3)
				{
					sTmpDate = rs.Fields[1].Value.ToString();
					// DateTime.Parse uses the current culture; a value it cannot read throws into
					// the catch and leaves sScanDate unchanged.
					dateTime = DateTime.Parse(sTmpDate);
					sScanTarget = rs.Fields[2].Value.ToString();
				}
			
				// Year, month, day and a six-digit time are joined by underscores, the form used
				// in the unique title.
				sScanDate = dateTime.ToString("yyyy_MM_dd_HHmmss");
				
			}
			catch(Exception e)
			{
				ErrorManager.LogError("GetScanDetails: error while getting scan details.");
				Trace.WriteLine(e.StackTrace);
			}
			ErrorManager.LogInfo("GetScanDetails <<");
		}

		/// <summary>
		/// Fills Report parameters with the values in the parameter set, represented as pairs (name, value).
		/// </summary>
		/// <param name="repDocument">prepared crystal report object</param>
		/// <param name="paramSet">parameters set</param>
		private static void FillReportParameters(ref ReportDocument repDocument, string[,] paramSet)
		{
			ErrorManager.LogInfo("FillReportParameters >>");
			try
			{				
				System.Collections.ArrayList parametersBinded = new System.Collections.ArrayList();
				
				// Each report parameter is looked up by exact, case-sensitive name in the set.
				foreach(ParameterFieldDefinition p in repDocument.DataDefinition.ParameterFields)
				{
					bool parameterDefaultValueApplied = false;
					// paramSet is an n-by-2 array, so Length/2 is the row count: a 3x2 set has
					// Length 6 and rows 0 to 2 are scanned. A name listed twice is applied twice,
					// and the later row wins.
					for(int i=0; i < paramSet.Length/2; ++i)
					{
						if(paramSet[i,0] == p.Name)
						{
							ParameterValues parameterValues = new ParameterValues();
							ParameterDiscreteValue discreteParameterValue = new ParameterDiscreteValue();
							// The text is converted to the type GetParamType picks; "2.5" for a
							// number parameter cannot become Int32 and throws, and the single
							// catch then leaves all remaining parameters unbound.
							discreteParameterValue.Value = Convert.ChangeType(paramSet[i,1], GetParamType(p.ParameterValueKind));
							parameterValues.Add(discreteParameterValue);
				  
							p.ApplyCurrentValues(parameterValues);
							parametersBinded.Add(p.Name);
							parameterDefaultValueApplied = true;
						}
					}
					if(!parameterDefaultValueApplied)
					{
						// An unmatched parameter is only written to the trace, not to the log.
						Trace.WriteLine(String.Format("The parameter {0} was not found !", p.Name));
					
					}
				}
			}
			catch(Exception e) 
			{
				ErrorManager.LogError("FillReportParameters: error while filling report parameters.");
				Trace.WriteLine(e.StackTrace);
			}
			ErrorManager.LogInfo("FillReportParameters <<");
		}
		
		private static System.TypeCode GetParamType(ParameterValueKind p_valKind)
		{
			try
			{
				// Currency values are passed on as strings and numbers as Int32; any kind not
				// listed also falls back to String.
				switch(p_valKind)
				{
					case ParameterValueKind.BooleanParameter :
						return TypeCode.Boolean; 
					case ParameterValueKind.CurrencyParameter :
						return TypeCode.String; 
					case ParameterValueKind.DateParameter :
						return TypeCode.DateTime; 
					case ParameterValueKind.DateTimeParameter :
						return TypeCode.DateTime; 
					case ParameterValueKind.NumberParameter :
						return TypeCode.Int32; 
					case ParameterValueKind.StringParameter :
						return TypeCode.String;
					case ParameterValueKind.TimeParameter :
						return TypeCode.DateTime; 	
					default:
						return TypeCode.String;
				}
			}
			catch(Exception e) 
			{
				ErrorManager.LogError("GetParamType: error while determining parameter type.");
				Trace.WriteLine(e.StackTrace);
				return TypeCode.String;
			}
		}
	}
}
