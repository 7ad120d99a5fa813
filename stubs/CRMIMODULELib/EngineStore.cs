// Stand-in for the storage of the engine's COM server (CRMIMODULELib): what the console writes is kept
// as keyed strings in one XML file in the data folder and read back later. It starts empty.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace CRMIMODULELib
{
	public class EngineStore
	{
		/// <summary>The folder of the running assemblies (the test runner's own folder is elsewhere).</summary>
		public static readonly string Home = Path.GetDirectoryName(typeof(EngineStore).Assembly.Location);
		static string dataDir = Path.Combine(Home, "Data");
		static string statePath, databasePath;
		static readonly Dictionary<string, EngineStore> stores = new Dictionary<string, EngineStore>();

		/// <summary>The engine's state file (tests point it elsewhere).</summary>
		public static string StatePath
		{
			get { return statePath ?? Path.Combine(dataDir, "engine.xml"); }
			set { statePath = value; }
		}

		/// <summary>The scan results database that DbConfig names (tests point it elsewhere).</summary>
		public static string DatabasePath
		{
			get { return databasePath ?? Path.Combine(dataDir, "scans.db"); }
			set { databasePath = value; }
		}

		public static EngineStore Main { get { return At(StatePath); } }

		public static EngineStore At(string file)
		{
			file = Path.GetFullPath(file);
			lock (stores)
			{
				EngineStore s;
				if (!stores.TryGetValue(file, out s))
					stores[file] = s = new EngineStore(file);
				return s;
			}
		}

		public static string Key(params object[] parts)
		{
			return string.Join("|", parts);
		}

		readonly string file;
		XmlDocument doc;
		DateTime stamp;
		readonly Dictionary<string, XmlElement> index = new Dictionary<string, XmlElement>();

		EngineStore(string file)
		{
			this.file = file;
		}

		XmlElement Root
		{
			get
			{
				DateTime t = File.Exists(file) ? File.GetLastWriteTimeUtc(file) : DateTime.MinValue;
				if (doc == null || t != stamp)
				{
					doc = new XmlDocument();
					index.Clear();
					try { if (t != DateTime.MinValue) doc.Load(file); }
					catch (Exception) { doc = new XmlDocument(); }
					if (doc.DocumentElement == null)
						doc.AppendChild(doc.CreateElement("engine"));
					foreach (XmlNode n in doc.DocumentElement.ChildNodes)
						if (n is XmlElement && n.Name == "key")
							index[((XmlElement)n).GetAttribute("name")] = (XmlElement)n;
					stamp = t;
				}
				return doc.DocumentElement;
			}
		}

		void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			doc.Save(file);
			stamp = File.GetLastWriteTimeUtc(file);
		}

		/// <summary>The value kept under the key, or null.</summary>
		public string Get(string key)
		{
			lock (this)
			{
				XmlElement root = Root, e;
				return index.TryGetValue(key, out e) ? e.GetAttribute("value") : null;
			}
		}

		/// <summary>Keeps the value under the key and writes the file; null removes the key.</summary>
		public void Set(string key, string value)
		{
			lock (this)
			{
				XmlElement root = Root, e;
				if (value == null)
				{
					if (!index.TryGetValue(key, out e))
						return;
					root.RemoveChild(e);
					index.Remove(key);
				}
				else
				{
					if (!index.TryGetValue(key, out e))
					{
						e = doc.CreateElement("key");
						e.SetAttribute("name", key);
						root.AppendChild(e);
						index[key] = e;
					}
					e.SetAttribute("value", value);
				}
				Save();
			}
		}

		/// <summary>The distinct names that follow the prefix in the keys, in the order they were added.</summary>
		public List<string> Names(string prefix)
		{
			List<string> names = new List<string>();
			lock (this)
			{
				foreach (string k in Keys(prefix))
				{
					string rest = k.Substring(prefix.Length + 1);
					int bar = rest.IndexOf('|');
					string name = bar < 0 ? rest : rest.Substring(0, bar);
					if (!names.Contains(name))
						names.Add(name);
				}
			}
			return names;
		}

		List<string> Keys(string prefix)
		{
			List<string> keys = new List<string>();
			foreach (XmlNode n in Root.ChildNodes)
			{
				string k = n is XmlElement ? ((XmlElement)n).GetAttribute("name") : "";
				if (k.StartsWith(prefix + "|", StringComparison.Ordinal))
					keys.Add(k);
			}
			return keys;
		}

		/// <summary>Copies (or moves) the key and every key below it to another prefix.</summary>
		public void Copy(string from, string to, bool move)
		{
			lock (this)
			{
				List<string> keys = Keys(from);
				keys.Insert(0, from);
				foreach (string k in keys)
				{
					string v = Get(k);
					if (v == null)
						continue;
					if (move)
						Set(k, null);
					Set(to + k.Substring(from.Length), v);
				}
			}
		}

		/// <summary>Copies the key and every key below it into another store (a configuration export or import).</summary>
		public void CopyTo(EngineStore target, string prefix)
		{
			lock (this)
			{
				List<string> keys = Keys(prefix);
				keys.Insert(0, prefix);
				foreach (string k in keys)
				{
					string v = Get(k);
					if (v != null)
						target.Set(k, v);
				}
			}
		}

		/// <summary>Removes the key and every key below it.</summary>
		public void Remove(string prefix)
		{
			lock (this)
			{
				Set(prefix, null);
				foreach (string k in Keys(prefix))
					Set(k, null);
			}
		}

		/// <summary>A number not yet used as a name below the prefix (1, 2, ...).</summary>
		public uint NextId(string prefix)
		{
			uint max = 0, n;
			foreach (string name in Names(prefix))
				if (uint.TryParse(name, out n) && n > max)
					max = n;
			return max + 1;
		}
	}
}
