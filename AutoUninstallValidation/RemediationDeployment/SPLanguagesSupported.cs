/*
 * XmlSerializer maps the index file onto these three classes. The root holds OSLanguage elements,
 * each with LangID and DispName attributes and Files children. The file attribute of each Files
 * child names a file. Load reads a whole file in one call.
 */
namespace RemediationDeployment
{
    using System;
    using System.IO;
    using System.Xml.Serialization;

    /// <summary>
    /// The patch catalog index: one OSLanguage element per catalog language, naming its file.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class SPLanguagesSupported
    {
        [XmlElement("OSLanguage")]
        public SPLanguagesSupportedOSLanguage[] Items;

        /// <summary>
        /// Throws if the file cannot be opened or its XML does not fit these classes; the using
        /// block closes the stream either way.
        /// </summary>
        public static SPLanguagesSupported Load(string fileName)
        {
            using (FileStream stream = File.OpenRead(fileName))
            {
                return (SPLanguagesSupported)new XmlSerializer(typeof(SPLanguagesSupported)).Deserialize(stream);
            }
        }
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class SPLanguagesSupportedOSLanguage
    {
        [XmlElement("Files")]
        public SPLanguagesSupportedOSLanguageFiles[] Files;

        [XmlAttribute]
        public string LangID;

        [XmlAttribute]
        public string DispName;
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class SPLanguagesSupportedOSLanguageFiles
    {
        [XmlAttribute]
        public string file;
    }
}
