/*
 * Runs the real scripts through Player against the stub engine. The tests check coins, saved
 * records, labels and the SDK calls that the stub prints to the captured console. The constructor
 * clears saved prefs, the paid flag and the two appear counters, redirects Console to a fresh
 * buffer, then loads MainMenu. Each test therefore starts with that scene's start-up output
 * already in the buffer. Type feeds lines as the console would and returns everything printed so
 * far.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: every test lives in this one class, so they run one at a time.
public class GameTests
{
    /// <summary>
    /// Collects one test's whole console output, including the SDK lines from the constructor's
    /// Load.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Prefs are static, so without clearing them one test's coins and records would reach the
        // next.
        PlayerPrefs.DeleteAll();
        AndroidJavaObject.paid = false;
        // Only these statics are reset; tests that depend on others, such as HutuiAppear,
        // GetShowAdsLevel or scene01, set those first.
        GlobalValue.VideoAppear = 0;
        GlobalValue.CommentAppear = 0;
        Console.SetOut(output);
        Player.Load("MainMenu");
    }

    string Type(params string[] lines)
    {
        foreach (string line in lines)
        {
            Player.Type(line);
        }
        // Returns the whole buffer, so Contains also matches earlier lines, while EndsWith pins
        // down only the latest output.
        return output.ToString();
    }

    static int[] SavedRecords()
    {
        // Gives ten zeros when no record array was saved.
        return PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10);
    }

    [Fact]
    public void SceneStart_AsksTheSdkAndSavesRecordFiveInItsScene()
    {
        // The stub answers "1" to both the video and the comment button queries, and the
        // constructor's load is expected to leave each counter at 1.
        Assert.Contains("SDK checkSendFlag_Again", output.ToString());
        Assert.Equal(1, GlobalValue.VideoAppear);
        Assert.Equal(1, GlobalValue.CommentAppear);
        Assert.Equal(new int[10], GlobalValue.TheRecordNumber);

        // After three loads, splitting on the flag request must leave exactly one piece past the
        // first, meaning the request was sent only once.
        Player.Load("5.Start");
        Player.Load("Main");
        Assert.Equal(1, GlobalValue.TheRecordNumber[5]);
        Assert.Single(output.ToString().Split("checkSendFlag_Again")[1..]);
    }

    [Fact]
    public void KeyK_AddsFiveThousandCoinsOnce()
    {
        // The key is down only in the frame run for "press K"; OpenInfo runs another frame, which
        // must not add the coins again.
        Type("press K", "OpenInfo");
        Assert.Equal(5000, GlobalValue.Coin);
    }

    [Fact]
    public void Payment_UnpaidGivesNothing_PaidOrdersGiveTheirCoins()
    {
        // Unpaid, the stub answers false to GetPayCallback, so no coins arrive and Buy1 stays.
        Assert.Contains("SDK SDKPay 1 1", Type("CallPay1 1"));
        Assert.Equal(0, GlobalValue.Coin);
        Assert.NotNull(GameObject.Find("Buy1"));

        AndroidJavaObject.paid = true;
        Type("CallPay1 1");
        Assert.Equal(500, GlobalValue.Coin);
        Assert.Equal(1, SavedRecords()[0]);
        // Find skips inactive objects, so null means Buy1 was removed or hidden.
        Assert.Null(GameObject.Find("Buy1"));

        // Orders 2 to 5 pay these amounts in turn; for example, CallPay3 adds amounts[1] = 5000.
        int[] amounts = { 1000, 5000, 10000, 20000 };
        for (int order = 2; order <= 5; order++)
        {
            int before = GlobalValue.Coin;
            Type("CallPay" + order + " 1");
            Assert.Equal(before + amounts[order - 2], GlobalValue.Coin);
        }
    }

    [Fact]
    public void Reissue_GrantsTheWaitingOrderAndNothingForNone()
    {
        Assert.Contains("SDK check_Budan_Now", Type("CallBudan"));
        Assert.Equal(0, GlobalValue.Coin);
        // Reissuing order 4 pays 10000, the same as CallPay4, while the stub's own answer of 0
        // paid nothing.
        Type("GetBudanCallback 4");
        Assert.Equal(10000, GlobalValue.Coin);
    }

    [Fact]
    public void Ads_ReachTheSdkAndSetTheAdLevel()
    {
        // Starts at 3, so a drop to 0 shows that the stub's answer arrived.
        GlobalValue.GetShowAdsLevel = 3;
        string said = Type("CallInMenu", "CallInGame", "CallShowAds", "CallShowAdsLevel");
        Assert.Contains("SDK in_Maps_Screen", said);
        Assert.Contains("SDK in_Game_Screen", said);
        Assert.Contains("SDK show_Inter_Ad", said);
        Assert.Equal(0, GlobalValue.GetShowAdsLevel);
    }

    [Fact]
    public void RewardedVideo_PaysEachGamesReward()
    {
        // Game 0 with reward 1 pays 500, since the stub answers true.
        Assert.Contains("SDK show_Inter_Video_Ad 0 1", Type("CallVideo 0 1"));
        Assert.Equal(500, GlobalValue.Coin);

        // Pausing first shows that this reward restores normal speed.
        Time.timeScale = 0;
        Type("CallVideo 1 1");
        Assert.Equal(1f, Time.timeScale);

        Type("CallVideo 1 2");
        Assert.Equal(50, GlobalValue.Apple);
        Assert.Contains("AppleText: 50", Player.Screen());

        Time.timeScale = 0;
        Type("CallVideo 3 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(-1, GameObject.Find("PlayerManager").GetComponent<PlayerMovment>().relifeTimer);

        Type("CallVideo 7 2");
        Assert.Equal(50, GameObject.Find("CoinManager").GetComponent<DashyCube.CoinManager>().coins);

        Type("CallVideo 8 2");
        Assert.Equal(30, ScoreHandler.instance.specialPoints);

        // Sets the pending game and reward directly; a false answer must leave the total at the
        // earlier 500.
        Service.gameID = 0;
        Service.rewardID = 1;
        Type("GetVideoCallback false");
        Assert.Equal(500, GlobalValue.Coin);
    }

    [Fact]
    public void Rating_PaysOrUnlocksSetsRecordSixAndAsksTheFlagAgain()
    {
        string said = Type("CallComment 1");
        Assert.Equal(5000, GlobalValue.Coin);
        Assert.Equal(1, SavedRecords()[6]);
        // The new button query must follow show_Cm_Dialog straight away, with nothing printed
        // between them.
        Assert.Contains("SDK show_Cm_Dialog 1" + Environment.NewLine + "SDK get_Show_Cm_Button", said);

        // A fresh start: option 2 must hide or remove Lock and pay nothing, yet still set record
        // 6.
        PlayerPrefs.DeleteAll();
        Player.Load("MainMenu");
        Type("CallComment 2");
        Assert.Null(GameObject.Find("Lock"));
        Assert.Equal(0, GlobalValue.Coin);
        Assert.Equal(1, SavedRecords()[6]);
    }

    [Fact]
    public void CrossPromotion_ReadsItsFlagAndOpensTheApp()
    {
        GlobalValue.HutuiAppear = 0;
        // HutuiAppear goes from 0 to 1 through the stub's answer of "1".
        Assert.Contains("SDK go_To_Hutui_App_Detail", Type("CallHutuiAppeared", "CallHutui"));
        Assert.Equal(1, GlobalValue.HutuiAppear);
    }

    [Fact]
    public void RedeemCode_GivesFiveHundredEachStepAndNothingWhenRefused()
    {
        Assert.Contains("SDK show_Ex_Dialog", Type("CallCdkey"));
        Assert.Equal(0, GlobalValue.Coin);
        // Code n adds 500 × n, so code 4 adds 2000; the stub's own answer of 0 added nothing.
        for (int code = 1; code <= 10; code++)
        {
            int before = GlobalValue.Coin;
            Type("GetEx_ID " + code);
            Assert.Equal(before + 500 * code, GlobalValue.Coin);
        }
    }

    [Fact]
    public void SdkSettings_SetTheSceneTypeAndTheTestShare()
    {
        // Both start at 5, so the drop to 0 shows that the stub's answers arrived.
        Service.scene01 = 5;
        GlobalValue.GetNoTest_BL = 5;
        Type("GetChangeScene", "CallGetNoTest_BL");
        Assert.Equal(0, Service.scene01);
        Assert.Equal(0, GlobalValue.GetNoTest_BL);
    }

    [Fact]
    public void ToastMoreGamesAndExit_ReachTheSdk_ExitOnlyInMainScenes()
    {
        string said = Type("CallShowToast hello", "OpenMoreGame", "GameExit");
        Assert.Contains("SDK showToast hello", said);
        Assert.Contains("SDK JD_MoreGame", said);
        // gameExit must not be sent from MainMenu, and after loading Main or Main02 it must be the
        // last line printed.
        Assert.DoesNotContain("gameExit", said);

        foreach (string scene in new[] { "Main", "Main02" })
        {
            Player.Load(scene);
            Assert.EndsWith("SDK gameExit" + Environment.NewLine, Type("GameExit"));
        }
    }

    [Fact]
    public void OpenInfo_ShowsTheInformationPanel()
    {
        // Information starts inactive, so Screen leaves it out until OpenInfo shows it.
        Assert.DoesNotContain("Information", Player.Screen());
        Type("OpenInfo");
        Assert.Contains("Information: ", Player.Screen());
    }

    [Fact]
    public void Wheel_StopsAndPaysTheSectorUnderThePointer_HideShowsTheCoins()
    {
        // One input line spins the wheel to a stop, because Type keeps running frames while
        // isStart holds.
        Type("OnCoinBtnClick");
        Assert.True(Player.wheel.isPause);
        Assert.NotEqual(0, Player.wheel.mRoolPanel.eulerAngles.z);
        int[] pays = { 50, 100, 200, 300, 400, 500 };
        // The payout comes from the sector under the pointer, Reward1 to Reward6 paying 50 to 500;
        // for example, Reward4 pays pays[3] = 300.
        int sector = int.Parse(Player.UnderPointer().gameObject.name.Substring("Reward".Length));
        Assert.Equal(pays[sector - 1], GlobalValue.Coin);
        Assert.Contains("ShowReward: " + GlobalValue.Coin, Player.Screen());
        Assert.Contains("LastText: 3", Player.Screen());

        Type("Hide");
        Assert.DoesNotContain("ShowReward", Player.Screen());
        Assert.Contains("CoinText: " + GlobalValue.Coin, Player.Screen());
    }

    [Fact]
    public void Wheel_CoinDrawsCostMoreEachTime_TooFewCoinsToast_NoFifthDraw()
    {
        // The nth draw costs costs[n-1]: free, then 50, 100 and 150. Each paid round first tries
        // one coin short and expects a toast with no charge.
        int[] costs = { 0, 50, 100, 150 };
        foreach (int cost in costs)
        {
            GlobalValue.Coin = cost - 1;
            if (cost > 0)
            {
                Assert.EndsWith("SDK showToast 金币不足" + Environment.NewLine, Type("OnCoinBtnClick"));
                Assert.Equal(cost - 1, GlobalValue.Coin);
            }
            GlobalValue.Coin = cost;
            Type("OnCoinBtnClick");
            Assert.Contains("ShowReward: " + GlobalValue.Coin, Player.Screen());
            Type("Hide");
        }
        // After four draws the label reads 0, and a fifth draw by coins or by video neither
        // charges nor spins.
        Assert.Contains("LastText: 0", Player.Screen());

        GlobalValue.Coin = 1000;
        Type("OnCoinBtnClick", "OnVideoBtnClick");
        Assert.Equal(1000, GlobalValue.Coin);
        Assert.False(Player.wheel.isStart);
    }

    [Fact]
    public void Wheel_VideoDrawGoesThroughARewardedVideo()
    {
        // A video draw goes through the rewarded-video call with game 0 and reward 2.
        Assert.Contains("SDK show_Inter_Video_Ad 0 2", Type("OnVideoBtnClick"));
        Assert.Contains("LastText: 3", Player.Screen());
        Assert.Contains("ShowReward: " + GlobalValue.Coin, Player.Screen());
    }

    [Fact]
    public void Wheel_CountIsKeptForTheDayAndResetOnANewOne()
    {
        // A saved Count of 4 dated today leaves LastText at 0; dating it yesterday makes the label
        // read 4.
        PlayerPrefs.SetInt("Count", 4);
        PlayerPrefs.SetString("LastDate", DateTime.Now.Date.ToString());
        Player.Load("MainMenu");
        Assert.Contains("LastText: 0", Player.Screen());

        PlayerPrefs.SetString("LastDate", DateTime.Now.Date.AddDays(-1).ToString());
        Player.Load("MainMenu");
        Assert.Contains("LastText: 4", Player.Screen());
    }
}
