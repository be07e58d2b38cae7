/*
 * Holds values shared by all scripts: plain static fields that last only while the program runs,
 * plus Coin and Apple, which read and write PlayerPrefs on every access and default to 0.
 */
using UnityEngine;

public static class GlobalValue
{
    public static int[] TheRecordNumber;
    public static int VideoAppear;
    public static int CommentAppear;
    public static int HutuiAppear;
    public static int GetNoTest_BL;
    public static int GetShowAdsLevel;

    public static int Coin
    {
        get { return PlayerPrefs.GetInt("Coin", 0); }
        set { PlayerPrefs.SetInt("Coin", value); }
    }

    public static int Apple
    {
        get { return PlayerPrefs.GetInt("Apple", 0); }
        set { PlayerPrefs.SetInt("Apple", value); }
    }
}
