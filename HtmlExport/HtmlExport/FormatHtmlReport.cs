/*
 * Rewrites an exported HTML report through a side file named after it plus ".tmp". AddHeadItems
 * writes a head block into the .tmp, followed by the whole original file, and Save replaces the
 * original with the .tmp. DropCopyrightBar writes a filtered copy into the same .tmp, leaving out
 * div blocks that ValidDivNode rejects. Because both write the same .tmp, each must be followed by
 * Save before the other runs.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Text;
using System.Runtime.InteropServices;
using System.Net;

using NorveRio;

namespace HtmlExport
{
	/// <summary>
	/// Summary description for FormatHtmlReport.
	/// </summary>
	public class FormatHtmlReport
	{
		private readonly string htmlFileName = "";

		public FormatHtmlReport(string htmlFileName)
		{
			this.htmlFileName = htmlFileName;
		}

		public string GetRpExportCssFileName()
		{
            // Id 23 is the id the logging class loads as its product registry key; "Config" is
            // appended to form the subkey opened under HKLM.
            StringBuilder p_sBuilder = new StringBuilder(1024, 1024);
            LoadBrandingString(23, p_sBuilder, 1024);
            p_sBuilder.Append("Config");
            // If the subkey is absent, OpenSubKey returns null and the next line throws, which
            // AddHeadItems catches and logs; a missing DataDir value leaves just
            // "/Templates/reportpack.css".
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(p_sBuilder.ToString());
			return rk.GetValue("DataDir") + @"/Templates/reportpack.css";
		}

        [DllImport("apistrings.dll")]
        public static extern int LoadBrandingString(int stringId, [MarshalAs(UnmanagedType.LPWStr)]StringBuilder stringValue, int buffCount);



        public void AddHeadItems(string reportID, string sScanDate, string sScanTarget)
		{
            StreamReader sreader = null;
            StreamWriter swriter = null;
            try
            {
                // The friendly name is joined in before string.Format fills {0} with the
                // stylesheet path and {1} with the HTML-encoded title; the name itself is not
                // encoded.
                string htmlHeadItems = "<head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-16\"/><link href='{0}' rel='stylesheet' type='text/css'/> " +
                    "<Div class=\"crystalstyle\" style=\"position:absolute; top:31px; left:0px;\"><div title=\"Text Object\" class=\"rp_Title\" style=\"top:0px;left:30px;width:0px;height:100px;\"><table width=\"640px\" border=\"0\" cellpadding=\"0\" cellspacing=\"0px\"><tr><td><table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr><td class =\"rp_Title\">" +
                    GetReportFriendlyName(reportID) + " Report</td></tr></table></td></tr></table></div>" +
                    "<TITLE>{1}</TITLE></head>";
                htmlHeadItems = string.Format(htmlHeadItems, GetRpExportCssFileName(),
                    WebUtility.HtmlEncode(GetReportFriendlyUniqueName(reportID, sScanDate, sScanTarget)));


                // The original is only read here and the new content goes to the .tmp, so the
                // original stays intact until Save.
                sreader = new StreamReader(htmlFileName);
                swriter = new StreamWriter(htmlFileName + ".tmp");

                char[] buffer = new char[1024];
                int charsRead;

                swriter.Write(htmlHeadItems);

                while ((charsRead = sreader.Read(buffer, 0, 1024)) != 0)
                {
                    swriter.Write(buffer, 0, charsRead);
                    buffer = new char[1024];
                }

                sreader.Close();
                swriter.Close();
            }
            catch (Exception ex)
            {
                NorveRio.LANDETROLog.LogError("Exception occured while adding header items : {0}", ex.Message);
                if (sreader != null) sreader.Close();
                if (swriter != null) swriter.Close();
                // Removing the partial .tmp means Save finds nothing to move, and the exported
                // file is left as it was.
                if (File.Exists(htmlFileName + ".tmp")) File.Delete(htmlFileName + ".tmp");
            }
		}

			public string GetReportFriendlyName(string reportID)
		{
			string reportFriendlyName = "";
			// These substring tests run in order with no early return, so a later match overrides
			// an earlier one; an id that matches none gives "", and the title cell then reads just
			// " Report".
			if (reportID.IndexOf("repPlugInLNSS9[E01]_NetworkVulnerability_Summary") >= 0)
			{
				reportFriendlyName = "Network Vulnerability Summary";
			}

			if (reportID.IndexOf("repPlugInLNSS9[TOP05]_VulnerableHostsByVulnLevel") >= 0)
			{
				reportFriendlyName = "Vulnerable Hosts Based on Vulnerability Level";
			}

			if (reportID.IndexOf("repPlugInLNSS9[E03]_NetworkPatchingStatus") >= 0)
			{
				reportFriendlyName = "Network Patching Status";
			}

			if (reportID.IndexOf("repPlugInLNSS9[E04]_SoftwareAudit") >= 0)
			{
				reportFriendlyName = "Software Audit";
			}

			if (reportID.IndexOf("repPlugInLNSS9[S03]_OS+SP_Distribution_OSbreakdown") >= 0)
			{
				reportFriendlyName = "Operating System and Service Pack Distribution";
			}

			return reportFriendlyName;
		}

		public string GetReportFriendlyUniqueName(string reportID, string sScanDate, string sScanTarget)
		{
			string nonEscapedUniqueName = GetReportFriendlyName(reportID);

			// Parts are joined with underscores even when empty: "Software Audit" with an empty
			// target and date gives "Software Audit__".
			nonEscapedUniqueName = nonEscapedUniqueName + "_" + sScanTarget;
			nonEscapedUniqueName = nonEscapedUniqueName + "_" + sScanDate;

			return nonEscapedUniqueName;
		}

		public void Save()
		{
			//making sure that the previous file has 
			//been closed before moving the new temp one
			if(File.Exists(htmlFileName + ".tmp"))
			{
				// The original is deleted first because File.Move does not overwrite an existing
				// target.
				File.Delete(htmlFileName);
				File.Move(htmlFileName + ".tmp", htmlFileName);
			}
		}

		/// <summary>
		/// Drops the copyright bar.
		/// </summary>
		public void DropCopyrightBar()
		{
			FileStream fileStr = new FileStream(htmlFileName, FileMode.Open, FileAccess.Read);
			BinaryReader br = new BinaryReader(fileStr);
			StreamWriter strWrite = new StreamWriter(htmlFileName + ".tmp");

			char c;
			char [] chtmp = new char[4];
			string tmp = "";
			string divNodeString = "";
			bool readingDivNode = false;

			// Characters are decoded one at a time; a '<' pulls in the next four, so "<div " gives
			// "div " and "</div" gives "/div". Any other text is written out or buffered
			// unchanged.
			while (br.BaseStream.Position<br.BaseStream.Length)
			{
				c = br.ReadChar();

			    if (c == '<')
				{
					chtmp = br.ReadChars(4);
					tmp = "" + chtmp[0] + chtmp[1] + chtmp[2] + chtmp[3];

					if (tmp.ToLower().IndexOf("div") >= 0)
					{
						//check if node is opening or closing
						if (tmp[0] != '/')
						{
							//we've found a new div opening node
							//make sure to write the previous div node (if any)
							strWrite.Write(divNodeString);

							//start a new div node string
							divNodeString = "" + c + tmp;
							// An opening div inside an open one writes the outer buffer out
							// unchecked, so only the innermost div before a closing tag is tested.
							readingDivNode = true;
						}
						else
						{
							//we've found a closing div node
							//ending of div
							divNodeString = divNodeString + c + tmp;

							//check if it's a valid xml node
							if (ValidDivNode(divNodeString))
							{
								//keep the node
								strWrite.Write(divNodeString);
							}
							else
							{ 
								//the div node contained the strings we don't wnat to show
								//drop .'s
								br.ReadChar();
							}

							// The closing tag's '>' has not been read yet: a kept block gets it
							// later as an ordinary character, and for a dropped block the extra
							// read above discards it.
							readingDivNode = false;
							divNodeString = "";
						}
					}
					else
					{
						//we're not dealing with a div node
						//writes current div node, if any ( it may belong to the previous one)
						if (readingDivNode)
						{
							// Non-div tags inside a div are buffered with it, so they are kept or
							// dropped along with the whole block.
							divNodeString = divNodeString + c + tmp;
						}
						else
						{ 
							strWrite.Write("" + c + tmp);
						}
					}
		        }
				else    
				{
					//we're not dealing with any node
					//find what we are dealing with
					if (readingDivNode)
					{
						divNodeString = divNodeString + c;  
					}
					else
					{ 
						strWrite.Write(c);  
					}              
				}

			}//while

			br.Close();
			fileStr.Close();
			strWrite.Close();
		}

		private bool ValidDivNode(string xmlDivNode)
		{
			if (xmlDivNode.IndexOf("Page N of M (String)") >= 0)
				return false;

			string copyrightString = PluginStrings.GetInstance.GetString("ReportLabels", "IDS_Copyright");

			// A trailing dot yields an empty token, and IndexOf of an empty string is 0, so such
			// tokens always count as found.
			string [] strArray = copyrightString.Split(' ', '.');
			int pmt = 0;
		
			for(int i = 0; i < strArray.Length; ++i)
			{
				if (xmlDivNode.IndexOf(strArray[i]) >= 0)
				{
					++pmt;
				}
			}
		
			// A block is dropped only when every token appears in it, in any order: for tokens
			// "A", "B" and "", a div containing A and B scores 3 of 3.
			if (pmt == strArray.Length)
				return false;
		
			//else, true
			return true;
			
		}
	}
}
