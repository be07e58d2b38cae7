/*
 * Saves an int array in PlayerPrefs as one string joined with the | character and reads it back.
 * When the key was never set, reading gives defaultSize copies of defaultValue.
 */
using System;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsExtend
{
    public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return Enumerable.Repeat(defaultValue, defaultSize).ToArray();
        }
        return PlayerPrefs.GetString(key).Split('|').Select(int.Parse).ToArray();
    }

    public static void SetIntArray(string key, int[] array)
    {
        PlayerPrefs.SetString(key, string.Join("|", array));
    }
}
