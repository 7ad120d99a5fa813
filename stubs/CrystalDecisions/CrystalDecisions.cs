// Stand-in for the CrystalDecisions report engine (a commercial renderer): a plain one. It does not read the
// template's format (no sections, subreports or parameter fields); its HTML export writes the rows it was given.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using CrystalDecisions.Shared;

namespace CrystalDecisions.Shared
{
	public enum OpenReportMethod { OpenReportByTempCopy = 1 }

	public enum ReportObjectKind { SubreportObject = 5 }

	public enum ParameterValueKind { NumberParameter, CurrencyParameter, BooleanParameter, DateParameter, StringParameter, DateTimeParameter, TimeParameter }

	public enum ExportDestinationType { DiskFile = 1 }

	public enum ExportFormatType { HTML40 = 9 }

	public class ParameterDiscreteValue
	{
		public object Value { get; set; }
	}

	public class ParameterValues : List<ParameterDiscreteValue>
	{
	}

	public class DiskFileDestinationOptions
	{
		public string DiskFileName { get; set; }
	}

	public class HTMLFormatOptions
	{
		public string HTMLBaseFolderName { get; set; }
		public string HTMLFileName { get; set; }
		public bool UsePageRange { get; set; }
		public bool HTMLEnableSeparatedPages { get; set; }
		public bool HTMLHasPageNavigator { get; set; }
	}

	public class ExportOptions
	{
		public object FormatOptions { get; set; }
		public object DestinationOptions { get; set; }
		public ExportDestinationType ExportDestinationType { get; set; }
		public ExportFormatType ExportFormatType { get; set; }
	}
}

namespace CrystalDecisions.CrystalReports.Engine
{
	public class ReportObject
	{
		public ReportObjectKind Kind { get; protected set; }
	}

	public class SubreportObject : ReportObject
	{
		public string Name { get; set; }
		public string SubreportName { get; set; }
	}

	public class ParameterFieldDefinition
	{
		public string Name { get; set; }
		public ParameterValueKind ParameterValueKind { get; set; }
		public ParameterValues CurrentValues { get; private set; }

		public void ApplyCurrentValues(ParameterValues values)
		{
			CurrentValues = values;
		}
	}

	public class ReportDefinition
	{
		public List<ReportObject> ReportObjects = new List<ReportObject>();
	}

	public class DataDefinition
	{
		public List<ParameterFieldDefinition> ParameterFields = new List<ParameterFieldDefinition>();
	}

	public class ReportDocument
	{
		object dataSource;

		public string Name { get; private set; }
		public ReportDefinition ReportDefinition { get; private set; }
		public DataDefinition DataDefinition { get; private set; }
		public ExportOptions ExportOptions { get; private set; }

		public ReportDocument()
		{
			ReportDefinition = new ReportDefinition();
			DataDefinition = new DataDefinition();
			ExportOptions = new ExportOptions();
		}

		public void Load(string filename, OpenReportMethod openMethod)
		{
			if (!File.Exists(filename))
				throw new FileNotFoundException("Load report failed.", filename);
			// Only the name is taken from the file. ReportObjects and ParameterFields stay empty,
			// whereas Crystal Reports fills them from the template.
			Name = Path.GetFileNameWithoutExtension(filename);
		}

		public ReportDocument OpenSubreport(string subreportName)
		{
			ReportDocument subreport = new ReportDocument();
			subreport.Name = subreportName;
			return subreport;
		}

		public void SetDataSource(object dataSource)
		{
			this.dataSource = dataSource;
		}

		/// <summary>HTML 4.0 to disk: writes &lt;HTMLBaseFolderName&gt;/&lt;report name&gt;/&lt;HTMLFileName&gt;
		/// holding a table of the data source's rows.</summary>
		public void Export()
		{
			// The output is always HTML, whatever ExportFormatType and ExportDestinationType say,
			// and the page range, separated pages and page navigator options are ignored.
			HTMLFormatOptions html = (HTMLFormatOptions)ExportOptions.FormatOptions;
			string folder = Path.Combine(html.HTMLBaseFolderName, Name);
			Directory.CreateDirectory(folder);

			StringBuilder page = new StringBuilder("<html><body><table border=\"1\">\n");
			// Only an ADO recordset or null works here. A DataSet or DataTable, which Crystal
			// Reports also accepts, fails this cast with an InvalidCastException.
			ADODB.RecordsetClass records = (ADODB.RecordsetClass)dataSource;
			if (records != null)
			{
				page.Append("<tr>");
				for (int i = 0; i < records.Fields.Count; i++)
					page.Append("<th>" + WebUtility.HtmlEncode(records.Fields[i].Name) + "</th>");
				page.Append("</tr>\n");
				for (records.MoveFirst(); !records.EOF; records.MoveNext())
				{
					page.Append("<tr>");
					for (int i = 0; i < records.Fields.Count; i++)
						page.Append("<td>" + WebUtility.HtmlEncode(Convert.ToString(records.Fields[i].Value)) + "</td>");
					page.Append("</tr>\n");
				}
			}
			page.Append("</table></body></html>\n");
			File.WriteAllText(Path.Combine(folder, html.HTMLFileName), page.ToString());
		}
	}
}
