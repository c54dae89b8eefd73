// Stand-in for UnityEngine.PlayerPrefs (Unity 4): kept in memory, read from Engine.PrefsFile by Engine.LoadPrefs(),
// written to it by Save() and by Application.Quit(). As in Unity, a value has a type (int, float or string) and a getter
// of another type gives the default.
//
// File format: UTF-8 text, one entry a line, `key=value` (the key ends at the first '='). Blank lines and lines starting
// with '#' are ignored. The value's form gives its type:
//   globalScore=7          int     (an optional '-' and digits)
//   volume=0.75            float   (written with a '.' or an exponent, invariant culture, e.g. 1.0)
//   playerName="Bob"       string  (in double quotes; \\ \" \n \r escaped with a backslash)
//   playerName=Bob         string  (a hand-written unquoted value that is not a number is a string as it stands)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public sealed class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			values.Remove(key);
		}

		internal static void DeleteAll()
		{
			values.Clear();
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void SetString(string key, string value)
		{
			values[key] = value ?? "";
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object v;
			return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void Save()
		{
			string file = Engine.PrefsFile;
			if (string.IsNullOrEmpty(file))
				return;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in values)
				sb.Append(pair.Key).Append('=').Append(Format(pair.Value)).Append('\n');
			File.WriteAllText(file, sb.ToString(), new UTF8Encoding(false));
		}

		// Replaces what is in memory by the file's entries (nothing when there is no file).
		internal static void Load(string file)
		{
			values.Clear();
			if (string.IsNullOrEmpty(file) || !File.Exists(file))
				return;
			foreach (string raw in File.ReadAllLines(file))
			{
				string line = raw.TrimEnd('\r');
				int eq = line.IndexOf('=');
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#") || eq < 0)
					continue;
				values[line.Substring(0, eq).Trim()] = Parse(line.Substring(eq + 1));
			}
		}

		static string Format(object v)
		{
			if (v is int)
				return ((int)v).ToString(CultureInfo.InvariantCulture);
			if (v is float)
			{
				string s = ((float)v).ToString("R", CultureInfo.InvariantCulture);
				return s.IndexOfAny(new[] { '.', 'E', 'N', 'I' }) < 0 ? s + ".0" : s;
			}
			StringBuilder sb = new StringBuilder("\"");
			foreach (char c in (string)v)
			{
				if (c == '\\' || c == '"')
					sb.Append('\\').Append(c);
				else if (c == '\n')
					sb.Append("\\n");
				else if (c == '\r')
					sb.Append("\\r");
				else
					sb.Append(c);
			}
			return sb.Append('"').ToString();
		}

		static object Parse(string s)
		{
			string t = s.Trim();
			int i;
			float f;
			if (int.TryParse(t, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out i))
				return i;
			if (t.Length > 0 && (char.IsDigit(t[0]) || t[0] == '-' || t[0] == '.') && float.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
				return f;
			if (t.Length >= 2 && t[0] == '"' && t[t.Length - 1] == '"')
			{
				StringBuilder sb = new StringBuilder();
				for (int k = 1; k < t.Length - 1; k++)
				{
					char c = t[k];
					if (c == '\\' && k + 1 < t.Length - 1)
					{
						c = t[++k];
						sb.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c);
					}
					else
						sb.Append(c);
				}
				return sb.ToString();
			}
			return s;
		}
	}
}
