/*
 * Bridges the game to the Android activity: each Call method gets the current activity through
 * UnityPlayer and invokes a Java method by name, and the matching Get method takes one string
 * reply, parses it and applies it to GlobalValue, PlayerPrefs or scene objects. Requests that
 * expect a reply first store what was asked in statics (order_num, order_num2, gameID, rewardID),
 * with 99 meaning nothing pending, and the reply handlers dispatch on them and reset them after
 * success. Awake loads the saved record array and asks the Java side for button visibility, and
 * Start looks up scene-specific objects by scene name.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Service : MonoBehaviour
{
    /// <summary>
    /// When true, Awake skips its Java queries; the Call methods still go to Android regardless of
    /// it.
    /// </summary>
    public static bool UnityEditor = false;
    /// <summary>
    /// Pack number of the purchase awaiting a reply; GetBudanCallback can also set it to replay a
    /// purchase.
    /// </summary>
    static int order_num = 99;
    public static int order_num2 = 99;
    public static int gameID = 99;
    public static int rewardID = 99;
    public static int scene01 = 0;

    GameObject PlayBtn;
    GameObject MainMenuGui;
    GameObject PanelMenu;
    GameObject Home;
    GameObject MainMenu;

    public GameObject Lock, Panel_Menu;

    private void Awake()
    {
        // Loaded first, because Start and the pay and comment callbacks write indices 0, 5 and 6
        // of this array and save it back.
        GlobalValue.TheRecordNumber = PlayerPrefsExtend.GetIntArray("TheRecordNumber",0,10);
        
        // Resets the time scale in case a previous scene left it changed, so this scene runs at
        // normal speed.
        Time.timeScale = 1.0f;

        if (UnityEditor == false)
        {
            #region 游戏中不同意用户隐私政策 0缩紧 1广告 2金币 3激活码 4提示界面没有先从mianmenu开始 5检测有没有发送过信息 6全局评价  7推送发送判定 8看视频判定 9通知发送判定 10倒数时间
            // Only the MainMenu scene triggers the server re-check; the video and comment
            // visibility queries run in every scene, their replies landing in
            // GetValueOfVideoCallback and GetValueOfCommentCallback.
            if (SceneManager.GetActiveScene().name == "MainMenu")//判断从第一个界面启动 检查是否发送推送
            {
                CallCheckAgain();//发送推送
            }
            CallVideoAppeared();
            CallCommentAppeared();
            #endregion
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        // Each branch only acts in the named scene, so the object fields stay null elsewhere.
        if (SceneManager.GetActiveScene().name == "5.Start")
        {
            GlobalValue.TheRecordNumber[5] = 1;
            PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
        }
        if (SceneManager.GetActiveScene().name == "2.JumpJump")
        {
        }
        if (SceneManager.GetActiveScene().name == "1.Home")
        {
            PlayBtn = GameObject.Find("Play_Btn");
        }
        if (SceneManager.GetActiveScene().name == "Snake")
        {
            MainMenu = GameObject.Find("MainMenu");
        }
        if (SceneManager.GetActiveScene().name == "Block")
        {
            MainMenuGui = GameObject.Find("MainMenuGui");
        }
        if (SceneManager.GetActiveScene().name == "Game")
        {
            PanelMenu = GameObject.Find("Panel_Menu");
        }
        if (SceneManager.GetActiveScene().name == "Paokuxia")
        {
            // Goes through Transform.Find under Camera, which also reaches an inactive Panel_Menu
            // that GameObject.Find would not return.
            Panel_Menu = GameObject.Find("Camera").transform.Find("Anchor/Panel_Menu").gameObject;
        }
    }

    // Update is called once per frame
    void Update()
    {
        //测试用特殊按键
        if(Input.GetKeyDown(KeyCode.K))
        {
            // Adds 5000 coins to the shared balance on each frame K is pressed.
            GlobalValue.Coin += 5000;
        }
    }
    //---------------------支付函数-----------------------
    public void CallPay1(int index)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//获取安卓JAVA类
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");//获取当前安卓环境

        // Stored before the Java call so GetPayCallback knows which pack was bought; starting
        // another purchase before the reply replaces the pending number. CallPay2 to CallPay6
        // differ only in this number.
        order_num = 1;
        jo.Call("SDKPay", index, order_num);  // Java backside point
    }
    public void CallPay2(int index)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//获取安卓JAVA类
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");//获取当前安卓环境
        order_num = 2;
        jo.Call("SDKPay", index, order_num);  // Java backside point
    }
    public void CallPay3(int index)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//获取安卓JAVA类
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");//获取当前安卓环境

        order_num = 3;
        jo.Call("SDKPay", index, order_num);  // Java backside point
    }
    public void CallPay4(int index)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//获取安卓JAVA类
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");//获取当前安卓环境

        order_num = 4;
        jo.Call("SDKPay", index, order_num);  // Java backside point
    }
    public void CallPay5(int index)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//获取安卓JAVA类
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");//获取当前安卓环境

        order_num = 5;
        jo.Call("SDKPay", index, order_num);  // Java backside point
    }
    public void CallPay6(int index)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//获取安卓JAVA类
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");//获取当前安卓环境
        order_num = 6;
        jo.Call("SDKPay", index, order_num);  // Java backside point
    }
    public void GetPayCallback(string str)
    {
        // bool.Parse accepts true or false in any letter case and throws on anything else; a false
        // reply changes nothing and leaves order_num pending.
        bool boolen = System.Boolean.Parse(str);
        if(boolen)
        {
            // Packs 2 to 5 add 1000, 5000, 10000 and 20000 coins and pack 6 adds nothing. Pack 1
            // adds 500, marks record slot 0, saves it, and hides its buy button by a fixed path
            // under Canvas, which must exist in the loaded scene.
            if (order_num == 1)
            {
                GlobalValue.Coin += 500;

                GlobalValue.TheRecordNumber[0] = 1;
                PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
                GameObject.Find("Canvas").transform.Find("MainMenuBackground/Shop/MainMenuShop(Clone)/Commodity1/Buy1").gameObject.SetActive(false);
            }
            else if (order_num == 2)
            {
                GlobalValue.Coin += 1000;
            }
            else if (order_num == 3)
            {
                GlobalValue.Coin += 5000;
            }
            else if (order_num == 4)
            {
                GlobalValue.Coin += 10000;
            }
            else if (order_num == 5)
            {
                GlobalValue.Coin += 20000;
            }
            else if (order_num == 6)
            {

            }
            // Cleared only after success, so a repeated success reply matches no branch and grants
            // nothing.
            order_num = 99;
        }
        
    }

    #region 广告类
    public void CallInMenu()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//获取安卓JAVA类
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");//获取当前安卓环境

        jo.Call("in_Maps_Screen");
    }

    public void CallInGame()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//获取安卓JAVA类
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");//获取当前安卓环境

        jo.Call("in_Game_Screen");
    }

    public void CallVideoAppeared()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//获取安卓JAVA类
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");//获取当前安卓环境
        jo.Call("get_Show_Video_Button");
    }
    public void GetValueOfVideoCallback(string str)
    {
        // int.Parse throws on a non-numeric reply; LuckyRoll reads this value both in Start and on
        // each video button click.
        GlobalValue.VideoAppear = int.Parse(str);
    }

    public void CallVideo(int _gameID, int _rewardID)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//获取安卓JAVA类
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");//获取当前安卓环境
        // Kept so GetVideoCallback can route the reward; gameID 0 with rewardID 2 is the lucky
        // wheel draw from LuckyRoll.
        gameID = _gameID;
        rewardID = _rewardID;
        jo.Call("show_Inter_Video_Ad", gameID, rewardID);
    }
    public void GetVideoCallback(string str)
    {
        // Dispatches on the stored pair, e.g. gameID 0 with rewardID 1 adds 500 coins, while
        // several pairs have empty branches and grant nothing. Targets are found by object name,
        // so the reply must arrive while that game's scene is loaded.
        if (bool.Parse(str))
        {
            if (gameID == 0)
            {
                if (rewardID == 1)
                {
                    GlobalValue.Coin += 500;
                }
                else if (rewardID == 2)
                {
                    LuckyRoll.instance.ChouJiang();
                }
            }
            else if(gameID == 1)
            {
                if (rewardID == 1)
                {
                    GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().ContinuePlay();
                }
                else if (rewardID == 2)
                {
                    GlobalValue.Apple += 50;
                    GameObject.Find("GeneralFunction").GetComponent<GeneralFunction>().UpdateApple();
                }
            }
            else if (gameID == 2)
            {
                if (rewardID == 1)
                {
                }
                else if (rewardID == 2)
                {
                }
            }
            else if (gameID == 3)
            {
                if (rewardID == 1)
                {
                    PlayerMovment PM = GameObject.Find("PlayerManager").GetComponent<PlayerMovment>();
                    PM._Continue();
                    PM.relifeTimer = -1;
                }
                else if (rewardID == 2)
                {
                }
            }
            else if (gameID == 4)
            {
                if (rewardID == 1)
                {
                }
                else if (rewardID == 2)
                {
                }
            }
            else if (gameID == 5)
            {
                if (rewardID == 1)
                {
                }
                else if (rewardID == 2)
                {
                }
            }
            else if (gameID == 6)
            {
                if (rewardID == 1)
                {
                }
                else if (rewardID == 2)
                {
                }
            }
            else if (gameID == 7)
            {
                if (rewardID == 1)
                {
                }
                else if (rewardID == 2)
                {
                    GameObject.Find("CoinManager").GetComponent<DashyCube.CoinManager>().AddCoins(50);
                }
            }
            else if (gameID == 8)
            {
                if (rewardID == 1)
                {
                }
                else if (rewardID == 2)
                {
                    ScoreHandler.instance.specialPoints += 30;
                }
            }
            else if (gameID ==9)
            {
                if (rewardID == 1)
                {
                }
                else if (rewardID == 2)
                {
                }
            }
            else if (gameID == 10)
            {
                if (rewardID == 1)
                {

                }
                else if (rewardID == 2)
                {
                }
            }
            // Only gameID is reset, and only on success; rewardID keeps its last value until the
            // next CallVideo.
            gameID = 99;
        }
    }
    #endregion

    public void GetChangeScene()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//获取安卓JAVA类
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");//获取当前安卓环境
        jo.Call("get_UI_Type");
    }
    public void GetUIType(string str)
    {
        // Stores the reply to GetChangeScene; int.Parse throws if it is not a number.
        scene01 = int.Parse(str);

    }
    #region 评论类
    public void CallCommentAppeared()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//获取安卓JAVA类
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");//获取当前安卓环境
        jo.Call("get_Show_Cm_Button");
    }
    public void GetValueOfCommentCallback(string str)
    {
        GlobalValue.CommentAppear = int.Parse(str);
    }
    public void CallComment(int num)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//获取安卓JAVA类
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");//获取当前安卓环境
        // Remembered for GetCmCallback: 1 grants 5000 coins and 2 hides Lock, and both mark record
        // slot 6.
        order_num2 = num;
        jo.Call("show_Cm_Dialog", order_num2);
    }
    public void GetCmCallback(string str)
    {
        if (bool.Parse(str))
        {
            if (order_num2 == 1)
            {
                GlobalValue.Coin += 5000;

                GlobalValue.TheRecordNumber[6] = 1;
                PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
                if (SceneManager.GetActiveScene().name == "4.Start")
                {
                }
            }
            else if (order_num2 == 2)
            {
                Lock.SetActive(false);
                GlobalValue.TheRecordNumber[6] = 1;
                PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
            }

            // Clears the pending request and asks again whether the comment button should show, so
            // GlobalValue.CommentAppear can change after the reward.
            order_num2 = 99;
            CallCommentAppeared();
        }
    }
    #endregion

    #region 互推函数
    public void CallHutuiAppeared()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//获取安卓JAVA类
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");//获取当前安卓环境
        jo.Call("get_Show_Hutui_Button");
    }
    public void GetValueOfHutuiCallback(string str)
    {
        GlobalValue.HutuiAppear = int.Parse(str);
    }

    public void CallHutui()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//获取安卓JAVA类
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");//获取当前安卓环境
        jo.Call("go_To_Hutui_App_Detail");
    }
    #endregion


    #region cdkey类
    public void CallCdkey()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//获取安卓JAVA类
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");//获取当前安卓环境
        jo.Call("show_Ex_Dialog");
    }

    public void GetEx_ID(string str)
    {
        // A code value k from 1 to 10 adds 500 times k coins, e.g. 4 adds 2000; any other number
        // adds nothing, and no pending state is read or cleared.
        int num = int.Parse(str);
        if (num == 1)
        {
            GlobalValue.Coin += 500;
        }
        else if (num == 2)
        {
            GlobalValue.Coin += 1000;
        }
        else if (num == 3)
        {
            GlobalValue.Coin += 1500;
        }
        else if (num == 4)
        {
            GlobalValue.Coin += 2000;
        }
        else if (num == 5)
        {
            GlobalValue.Coin += 2500;
        }
        else if (num == 6)
        {
            GlobalValue.Coin += 3000;
        }
        else if (num == 7)
        {
            GlobalValue.Coin += 3500;
        }
        else if (num == 8)
        {
            GlobalValue.Coin += 4000;
        }
        else if (num == 9)
        {
            GlobalValue.Coin += 4500;
        }
        else if (num == 10)
        {
            GlobalValue.Coin += 5000;
        }
    }
    #endregion

    public void CallGetNoTest_BL()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//获取安卓JAVA类
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");//获取当前安卓环境
        jo.Call("get_NoTest_BL");
    }
    public void GetPercentCallback(string str)
    {
        GlobalValue.GetNoTest_BL = int.Parse(str);
    }
    #region 超时补单方案
    public void CallBudan()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//获取安卓JAVA类
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");//获取当前安卓环境
        jo.Call("check_Budan_Now");
    }

    public void GetBudanCallback(string str)
    {
        // A reply of 0 does nothing; any other value is taken as the pack number of a paid order
        // and replayed through GetPayCallback as a success, e.g. 3 adds 5000 coins. Values outside
        // 1 to 6 reach no branch there.
        int num = int.Parse(str);
        if (num == 0)
        {

        }
        else
        {
            order_num = num;
            GetPayCallback("true");
        }
    }
    #endregion

    public void CallShowAdsLevel()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//获取安卓JAVA类
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");//获取当前安卓环境
        jo.Call("get_Show_Ad_Level");
    }
    public void GetShowAdsLevel(string str)
    {
        GlobalValue.GetShowAdsLevel = int.Parse(str);
    }


    public void CallShowAds()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//获取安卓JAVA类
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");//获取当前安卓环境
        jo.Call("show_Inter_Ad"); //显示插屏
    }
    public void CallCheckAgain()//再次遍历服务器中的信息
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//获取安卓JAVA类
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");//获取当前安卓环境
        jo.Call("checkSendFlag_Again");
    }

    public void CallShowToast(string str0)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//获取安卓JAVA类
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");//获取当前安卓环境
        jo.Call("showToast", str0);
    }

    public void GameExit()//终结掉游戏
    {
        // Calls gameExit only from the Main or Main02 scene; in other scenes the call does
        // nothing.
        if (SceneManager.GetActiveScene().name == "Main" || SceneManager.GetActiveScene().name == "Main02")
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//获取安卓JAVA类
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");//获取当前安卓环境
            jo.Call("gameExit");
        }

    }

    #region OpenMoreGame 跳出到其他游戏界面
    public void OpenMoreGame()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//获取安卓JAVA类
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");//获取当前安卓环境
        jo.Call("JD_MoreGame");
    }
    #endregion

    public void OpenInfo()
    {
        GameObject UI_Top = GameObject.Find("Canvas");
        // Transform.Find also returns an inactive Information child, so a hidden panel can be
        // switched on here; if it is missing, nothing happens.
        Transform Info_Panel = UI_Top.transform.Find("Information");
        if (Info_Panel != null)
        {
            Info_Panel.gameObject.SetActive(true);
        }
    }
}
