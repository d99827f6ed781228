// Stand-in for the PreviewLabs.PlayerPrefs plug-in (not the plug-in itself): preferences kept in
// one text file, a "key=value" line each, read at first use and written by Flush.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		static string filePath = "playerprefs.txt";
		static Dictionary<string, string> values;

		/// Where the file lies; setting it drops what was read, so the next call reads that file.
		public static string FilePath
		{
			get { return filePath; }
			set { filePath = value; values = null; }
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(filePath))
						foreach (string line in File.ReadAllLines(filePath))
						{
							int split = line.IndexOf('=');
							if (split > 0)
								values[line.Substring(0, split)] = line.Substring(split + 1);
						}
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static int GetInt(string key)
		{
			int value;
			string text;
			return Values.TryGetValue(key, out text) && int.TryParse(text, out value) ? value : 0;
		}

		public static string GetString(string key)
		{
			string text;
			return Values.TryGetValue(key, out text) ? text : "";
		}

		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static void SetString(string key, string value) { Values[key] = value; }

		public static void Flush()
		{
			File.WriteAllLines(filePath, Values.Select(p => p.Key + "=" + p.Value));
		}
	}
}
