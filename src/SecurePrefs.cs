using UnityEngine;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Drop-in for PlayerPrefs that keeps every value in PlayerPrefs under its own key, with a hash of
/// the key and the value beside it under key + HASH_SUFFIX. A missing value, or one whose hash
/// does not match (edited by hand), reads as the default.
/// </summary>
public static class SecurePrefs
{
	private const string HASH_SUFFIX = ".hash";
	private const string SALT = "fk14:";

	private static string Hash(string key, string value)
	{
		byte[] bytes = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(SALT + key + "=" + value));
		StringBuilder sb = new StringBuilder();
		foreach (byte b in bytes)
		{
			sb.Append(b.ToString("x2"));
		}
		return sb.ToString();
	}

	private static bool IsValid(string key, string value)
	{
		if (PlayerPrefs.GetString(key + HASH_SUFFIX, string.Empty) == Hash(key, value))
		{
			return true;
		}
		Debug.LogWarning("[SecurePrefs] Value of " + key + " does not match its hash, using the default");
		return false;
	}

	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(key) && PlayerPrefs.HasKey(key + HASH_SUFFIX);
	}

	public static void DeleteKey(string key)
	{
		PlayerPrefs.DeleteKey(key);
		PlayerPrefs.DeleteKey(key + HASH_SUFFIX);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.SetString(key + HASH_SUFFIX, Hash(key, value.ToString()));
	}

	public static int GetInt(string key)
	{
		return GetInt(key, 0);
	}

	public static int GetInt(string key, int defaultValue)
	{
		if (!HasKey(key))
		{
			return defaultValue;
		}
		int value = PlayerPrefs.GetInt(key, defaultValue);
		return IsValid(key, value.ToString()) ? value : defaultValue;
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
		PlayerPrefs.SetString(key + HASH_SUFFIX, Hash(key, value));
	}

	public static string GetString(string key)
	{
		return GetString(key, string.Empty);
	}

	public static string GetString(string key, string defaultValue)
	{
		if (!HasKey(key))
		{
			return defaultValue;
		}
		string value = PlayerPrefs.GetString(key, defaultValue);
		return IsValid(key, value) ? value : defaultValue;
	}

	public static void Save()
	{
		PlayerPrefs.Save();
	}
}
