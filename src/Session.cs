/*
 * Static in-memory key/value store shared across the whole program, keeping int, float, string and
 * bool values in one Hashtable until Delete or AllDelete removes them. Getters that take a default
 * write it into the table when the key is missing. Ints are stored shifted by a constant and
 * shifted back on read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Session
{
    /// <summary>
    /// Values are boxed, so reading a key with a getter of another type throws
    /// InvalidCastException, e.g. SetFloat("a", 1f) then GetInt("a").
    /// </summary>
    private static Hashtable d = new Hashtable();

    #region Main

    // Set
    private static void Set<T>(string key, T value)
    {
        if (d.ContainsKey(key))
        {
            d[key] = null;
            d[key] = value;
        }
        else
        {
            d.Add(key, value);
        }
    }

    // Get
    private static T Get<T>(string key)
    {
        // A missing key gives default(T): 0, 0f, null or false.
        if (d.ContainsKey(key))
        {
            return (T)d[key];
        }
        else
        {
            return default(T);
        }
    }

    // Debug: hashtableの中身を見る.
    public static void ShowTable()
    {
        string log = "ShowTable Session\n";

        // Stored ints appear here in their shifted form.
        foreach (string key in d.Keys)
        {
            log += "\n" + key + " -> " + d[key];
        }

        Debug.Log(log);
    }

    // int
    public static void SetInt(string key, int value)
    {
        // Int arithmetic is unchecked by default, so large values wrap around and the subtraction
        // in GetInt still restores them.
        Set<int>(key, value + 912915757);
    }

    public static int GetInt(string key)
    {
        // A key never set returns 0 minus the constant, not 0.
        return Get<int>(key) - 912915757;
    }

    public static int GetInt(string key, int value)
    {
        // An existing value wins over the default, and a written default stays for later plain
        // gets.
        if (!d.ContainsKey(key))
        {
            SetInt(key, value);
        }

        return GetInt(key);
    }

    // float
    public static void SetFloat(string key, float value)
    {
        Set<float>(key, value);
    }
    public static float GetFloat(string key)
    {
        return Get<float>(key);
    }
    public static float GetFloat(string key, float value)
    {
        if (!d.ContainsKey(key))
        {
            SetFloat(key, value);
        }

        return GetFloat(key);
    }

    // string
    public static void SetString(string key, string value)
    {
        Set<string>(key, value);
    }
    public static string GetString(string key)
    {
        return Get<string>(key);
    }
    public static string GetString(string key, string value)
    {
        if (!d.ContainsKey(key))
        {
            SetString(key, value);
        }

        return GetString(key);
    }

    // boolean
    public static void SetBoolean(string key, bool value)
    {
        Set<bool>(key, value);
    }
    public static bool GetBoolean(string key)
    {
        return Get<bool>(key);
    }
    public static bool GetBoolean(string key, bool value)
    {
        if (!d.ContainsKey(key))
        {
            SetBoolean(key, value);
        }

        return GetBoolean(key);
    }

    /// <summary>
    /// custom
    /// </summary>
    public static void AllDelete()
    {
        d.Clear();
    }

    public static void Delete(string key)
    {
        d.Remove(key);
    }
    #endregion
}
