using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;

[GeneratedCode("xsd", "2.0.50727.1432")]
[Serializable()]
[DebuggerStepThrough()]
[DesignerCategory("code")]
[XmlType(AnonymousType=true)]
[XmlRoot(Namespace="", IsNullable=false)]
public class UpdatesHistoryLog {


	private UpdatesHistoryLogSession[] sessionField;

	private string last_checkedField;

	public static UpdatesHistoryLog Load(string path)
	{
		System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(UpdatesHistoryLog));
		System.IO.TextReader reader = new System.IO.StreamReader(path);
		UpdatesHistoryLog result = (UpdatesHistoryLog)serializer.Deserialize(reader);
		reader.Close();
		return result;
	}


	public void Save(string path)
	{
		System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(UpdatesHistoryLog));
		System.IO.TextWriter writer = new System.IO.StreamWriter(path);
		serializer.Serialize(writer, this);
		writer.Close();
	}

	[XmlElement("Session", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
	public UpdatesHistoryLogSession[] Session
	{
		get
		{
			return this.sessionField;
		}
		set
		{
			this.sessionField = value;
		}
	}

	[XmlAttribute()]
	public string last_checked
	{
		get
		{
			return this.last_checkedField;
		}
		set
		{
			this.last_checkedField = value;
		}
	}
}

[GeneratedCode("xsd", "2.0.50727.1432")]
[Serializable()]
[DebuggerStepThrough()]
[DesignerCategory("code")]
[XmlType(AnonymousType=true)]
public class UpdatesHistoryLogSession {

	private string statusDetailsField;

	private UpdatesHistoryLogSessionUpdate[] updateField;

	private string typeField;

	private string performedField;

	private string statusField;

	[XmlElement(Form=XmlSchemaForm.Unqualified)]
	public string StatusDetails
	{
		get
		{
			return this.statusDetailsField;
		}
		set
		{
			this.statusDetailsField = value;
		}
	}

	[XmlElement("Update", Form=XmlSchemaForm.Unqualified)]
	public UpdatesHistoryLogSessionUpdate[] Update
	{
		get
		{
			return this.updateField;
		}
		set
		{
			this.updateField = value;
		}
	}

	[XmlAttribute()]
	public string type
	{
		get
		{
			return this.typeField;
		}
		set
		{
			this.typeField = value;
		}
	}

	[XmlAttribute()]
	public string performed
	{
		get
		{
			return this.performedField;
		}
		set
		{
			this.performedField = value;
		}
	}

	[XmlAttribute()]
	public string status
	{
		get
		{
			return this.statusField;
		}
		set
		{
			this.statusField = value;
		}
	}
}

[GeneratedCode("xsd", "2.0.50727.1432")]
[Serializable()]
[DebuggerStepThrough()]
[DesignerCategory("code")]
[XmlType(AnonymousType=true)]
public class UpdatesHistoryLogSessionUpdate {

	private string statusDetailsField;

	private string updateFileNameField;

	private string updateVersionField;

	private string updateDateField;

	private string updateDescriptionField;

	private string nameField;

	private string statusField;

	[XmlElement(Form=XmlSchemaForm.Unqualified)]
	public string StatusDetails
	{
		get
		{
			return this.statusDetailsField;
		}
		set
		{
			this.statusDetailsField = value;
		}
	}

	[XmlElement(Form=XmlSchemaForm.Unqualified)]
	public string UpdateFileName
	{
		get
		{
			return this.updateFileNameField;
		}
		set
		{
			this.updateFileNameField = value;
		}
	}

	[XmlElement(Form=XmlSchemaForm.Unqualified)]
	public string UpdateVersion
	{
		get
		{
			return this.updateVersionField;
		}
		set
		{
			this.updateVersionField = value;
		}
	}

	[XmlElement(Form=XmlSchemaForm.Unqualified)]
	public string UpdateDate
	{
		get
		{
			return this.updateDateField;
		}
		set
		{
			this.updateDateField = value;
		}
	}

	[XmlElement(Form=XmlSchemaForm.Unqualified)]
	public string UpdateDescription
	{
		get
		{
			return this.updateDescriptionField;
		}
		set
		{
			this.updateDescriptionField = value;
		}
	}

	[XmlAttribute()]
	public string name
	{
		get
		{
			return this.nameField;
		}
		set
		{
			this.nameField = value;
		}
	}

	[XmlAttribute()]
	public string status
	{
		get
		{
			return this.statusField;
		}
		set
		{
			this.statusField = value;
		}
	}
}
