/*
 * Keeps three separate dictionaries for ints, bools and strings, so one key can hold a value of
 * each type at once. The Add methods insert a new key or overwrite an existing one, and the Get
 * methods index directly, so reading a key that was never added throws KeyNotFoundException.
 */
using System.Collections.Generic;

public class ScrData
{
	private Dictionary<string, int> ints = new Dictionary<string, int>();
    private Dictionary<string, bool> bools = new Dictionary<string, bool>();
    private Dictionary<string, string> strings = new Dictionary<string, string>();

    public void AddInt(string key, int value)
    {
        if (!ints.ContainsKey(key))
            ints.Add(key, value);
        else
            ints[key] = value;
    }
    public void AddBool(string key, bool value)
    {
        if (!bools.ContainsKey(key))
            bools.Add(key, value);
        else
            bools[key] = value;
    }
    public void AddString(string key, string value)
    {
        if (!strings.ContainsKey(key))
            strings.Add(key, value);
        else
            strings[key] = value;
    }

    public string GetString(string key)
    {
        return strings[key];
    }
    public int GetInt(string key)
    {
        return ints[key];
    }
    public bool GetBool(string key)
    {
        return bools[key];
    }
}
