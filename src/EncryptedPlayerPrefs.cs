/*
 * PlayerPrefs with a tamper check. Every value is stored as readable text under its key, next to
 * a SHA-256 hash of the key and value salted with keys. A value whose hash no longer matches reads
 * as "ERROR" from GetString and as the default from GetInt. keys must be set before the first
 * call, and changing them voids every stored check.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
    public static string[] keys;

    private const string CHECK_SUFFIX = "_check";

    public static int GetInt(string key, int defaultValue = 0)
    {
        int value;
        if (int.TryParse(GetString(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
        {
            return value;
        }
        return defaultValue;
    }

    public static void SetInt(string key, int value)
    {
        SetString(key, value.ToString(CultureInfo.InvariantCulture));
    }

    public static string GetString(string key, string defaultValue = "")
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return defaultValue;
        }

        string value = PlayerPrefs.GetString(key);
        if (PlayerPrefs.GetString(key + CHECK_SUFFIX) != Check(key, value))
        {
            return "ERROR";
        }
        return value;
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.SetString(key + CHECK_SUFFIX, Check(key, value));
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
        PlayerPrefs.DeleteKey(key + CHECK_SUFFIX);
    }

    /// <summary>
    /// The key is hashed along with the value, so a value copied to another key fails too.
    /// </summary>
    private static string Check(string key, string value)
    {
        string salted = string.Join("|", keys) + "|" + key + "|" + value;
        return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(salted)));
    }
}
