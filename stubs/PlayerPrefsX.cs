// Replacement for the PlayerPrefsX helper script (outside code that no registry serves): bools
// and bool arrays kept in PlayerPrefs.
using UnityEngine;

public static class PlayerPrefsX
{
    public static void SetBool(string name, bool value) => PlayerPrefs.SetInt(name, value ? 1 : 0);
    public static bool GetBool(string name) => PlayerPrefs.GetInt(name) == 1;

    /// <summary>Kept as a string of '0' and '1', one a value.</summary>
    public static bool SetBoolArray(string key, bool[] boolArray)
    {
        var chars = new char[boolArray.Length];
        for (int i = 0; i < boolArray.Length; i++) chars[i] = boolArray[i] ? '1' : '0';
        PlayerPrefs.SetString(key, new string(chars));
        return true;
    }

    public static bool[] GetBoolArray(string key)
    {
        string text = PlayerPrefs.GetString(key);
        var values = new bool[text.Length];
        for (int i = 0; i < text.Length; i++) values[i] = text[i] == '1';
        return values;
    }
}
