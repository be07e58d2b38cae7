/*
 * Runs a daily lucky-wheel draw. LuckyRoll charges for a draw: free, with coins, or through a
 * rewarded video whose success comes back through Service. It then spins the panel in FixedUpdate
 * at a random speed that drops by a fixed step until it stops, and keeps the day's draw count in
 * PlayerPrefs. CheckCollider keeps the name of the 2D trigger it is touching, and once LuckyRoll
 * reports a started draw that has come to rest, it turns that name into a coin prize. The two
 * share state only through LuckyRoll's isStart and isPause flags, and CheckCollider clears isStart
 * so each draw pays out once.
 */
using UnityEngine;
using DoozyUI;
using UnityEngine.UI;
using System;

public class CheckCollider : MonoBehaviour
{
    public LuckyRoll luckRoll;
    private string rewardName;
    public Text cointText;

    public GameObject showReward;
    void OnTriggerStay2D(Collider2D coll)
    {
        // Overwritten on every physics step of overlap, so when the wheel stops it holds the last
        // segment touched; it stays null until an overlap happens.
        rewardName=coll.gameObject.name;
    }
    private void Update()
    {
        // Both flags true means a draw was started and the spin has finished, since FixedUpdate
        // sets isPause when speed reaches zero; clearing isStart right after stops the same prize
        // being paid again next frame.
        if(luckRoll.isStart && luckRoll.isPause)
        {
            GetReward(rewardName);
            luckRoll.isStart = false;
        }
    }
    /// <summary>
    /// Maps a segment name to a fixed coin prize, adds it to GlobalValue.Coin and writes the amount
    /// to cointText, e.g. Reward3 adds 200. A name matching no case adds nothing, yet the popup
    /// below is still shown.
    /// </summary>
    public void GetReward(string str)
    {
        switch (str)
        {
            case "Reward1":
                GlobalValue.Coin = GlobalValue.Coin + 50;
                cointText.text = 50.ToString();
                break;
            case "Reward2":
                GlobalValue.Coin = GlobalValue.Coin + 100;
                cointText.text = 100.ToString();
                break;
            case "Reward3":
                GlobalValue.Coin = GlobalValue.Coin + 200;
                cointText.text = 200.ToString();
                break;
            case "Reward4":
                GlobalValue.Coin = GlobalValue.Coin + 300;
                cointText.text = 300.ToString();
                break;
            case "Reward5":
                GlobalValue.Coin = GlobalValue.Coin + 400;
                cointText.text = 400.ToString();
                break;
            case "Reward6":
                GlobalValue.Coin = GlobalValue.Coin + 500;
                cointText.text = 500.ToString();
                break;
        }
        showReward.SetActive(true);
    }

}

/// <summary>
/// isPause true means the wheel is idle and isStart true means a draw awaits payout; instance is
/// set in Start so Service's video callback can start a draw here.
/// </summary>
public class LuckyRoll : MonoBehaviour
{
    public static LuckyRoll instance = null;
    public Transform mRoolPanel;
    /// <summary>
    /// Speed lost per physics step; a start speed of 1500 reaches zero after 300 steps, 2100 after
    /// 420.
    /// </summary>
    private float mDelta = 5;
    private float mInitSpeed;

    public bool isStart = false;
    public bool isPause = true;
    //菜单界面是否能转动转盘  只有满足isStart == true && isPause == true的情况下游戏界面转动转盘的按钮才会失效
    public static int count;   //计数 每天只有4次抽奖机会



    public Text lastText;
    public bool isLookVideo;
    
    public Text startCoinText;
    public Text startVideoText;

    public Service service;
    public Text coinText;
    /// <summary>
    /// Captured once when the component is created, so a scene left open past midnight uses the
    /// earlier date for both the reset check and the saved LastDate.
    /// </summary>
    DateTime now = System.DateTime.Now;

    public GameObject StartCoinReward;
    public GameObject StartVideoReward;

    private void Awake()
    {
        // Daily reset: if today is later than the saved LastDate, the stored count goes back to 0
        // before it is read below, giving four draws again.
        if (PlayerPrefs.HasKey("LastDate"))
        {
            if (now.Date.CompareTo(DateTime.Parse(PlayerPrefs.GetString("LastDate"))) > 0)
            {
              PlayerPrefs.SetInt("Count",0);
            }
        }
        if (PlayerPrefs.HasKey("Count"))
        {
            count = PlayerPrefs.GetInt("Count", count);
            Debug.Log("Get Count number" + count);
        }
        else
        {
            PlayerPrefs.SetInt("Count",0);
            count =0;
            Debug.Log("Set Count 0");
        }
        lastText.text = (4 - count).ToString();

    }
    // Start is called before the first frame update
    void Start()
    {
       
        instance = this;
        // VideoAppear comes from Service's reply to its Awake query; whatever value has arrived by
        // now picks which start button shows, labelled for the current count.
        if (GlobalValue.VideoAppear == 1)
        {
            StartVideoReward.SetActive(true);
            StartCoinReward.SetActive(false);
            UpdateVideoUI(count);
        }
        else
        {
            StartCoinReward.SetActive(true);
            StartVideoReward.SetActive(false);
            UpdateCoinUI(count);
        }
        //根据每天的抽奖次数来控制UI的显示  第5次抽奖需要验证LastDate  
    }

    public void UpdateCoinUI(int num)
    {
        // Label for the next draw by count: 0 free, then 50, 100 and 150 coins, and 4 means none
        // left today; other values leave the text unchanged.
        switch (num)
        {
            case 0:
                startCoinText.text = "免费抽奖";
                break;
            case 1:
                startCoinText.text = "50金币抽奖";
                break;
            case 2:
                startCoinText.text = "100金币抽奖";
                break;
            case 3:
                startCoinText.text = "150金币抽奖";
                break;
            case 4:
                startCoinText.text = "明天再来";
                break;
        }
    }

    public void UpdateVideoUI(int num)
    {
        switch (num)
        {
            case 0:
                startVideoText.text = "免费抽奖";
                break;
            case 1:
            case 2:
            case 3:
                startVideoText.text = "看视频抽奖";
                break;
            case 4:
                startVideoText.text = "明天再来";
                break;
        }
    }

    public void OnCoinBtnClick()
    {
        // Each case charges the cost for the current count and passes the label for the following
        // one, e.g. count 1 charges 50 and then shows the 100-coin label, matching
        // UpdateCoinUI(2).
        if (isPause && count < 4) //count<4 表示可以抽奖
        {
            switch (count)
            {
                case 0:
                    CoinChoujiang("50金币抽奖", 0);
                    break;
                case 1:
                    CoinChoujiang("100金币抽奖", 50);
                    break;
                case 2:
                    CoinChoujiang("150金币抽奖", 100);
                    break;
                case 3:
                    CoinChoujiang("明天再来", 150);
                    break;
            }
        }
    }

    public void CoinChoujiang(string str,int num)
    {
        // Only when the balance covers the cost is it deducted and the spin begun; otherwise a
        // native toast is shown and count stays the same.
        if (GlobalValue.Coin >= num)
        {
            GlobalValue.Coin -= num;
            coinText.text = GlobalValue.Coin.ToString();
            ChouJiang();
            startCoinText.text = str;
        }
        else
        {
            service.CallShowToast("金币不足");
        }
    }

    /// <summary>
    /// Starts one draw: the int Range excludes its max, so the start speed is 1500 to 2099. The new
    /// count is saved with today's date so Awake can reset it the next day.
    /// </summary>
    public void ChouJiang()
    {
        mInitSpeed = UnityEngine.Random.Range(1500, 2100);
        isPause = false;
        isStart = true;  //已经满足转盘开始的两个条件  如果当前为游戏界面 游戏界面方才可以开始游戏
        count++;  //0 1 2 3 4
        lastText.text = (4 - count).ToString();
        PlayerPrefs.SetInt("Count",count);
        PlayerPrefs.SetString("LastDate", now.Date.ToString());
    }

    public void OnVideoBtnClick()
    {
        if (isPause && count < 4) //count<4  可以抽奖
        {
            // The label is set for the next draw before the video result is known; the draw itself
            // only starts when Service.GetVideoCallback gets success for gameID 0 and rewardID 2
            // and calls ChouJiang.
            if (count == 3)
            {
                startVideoText.text = "明天再来";
            }
            else
            {
                startVideoText.text = "看视频抽奖";
            }
            if (GlobalValue.VideoAppear == 1)
            {
                service.CallVideo(0, 2);
            }

        }
    }


    // FixedUpdate is called once per physics step
    void FixedUpdate()
    {
        if (!isPause)//isPause只有开始和结束才会为true
        {
            // Turns clockwise by speed times the physics step in degrees; with a 0.02 s step and
            // start speed 1500 the wheel turns about 4515 degrees, roughly 12.5 turns, over 300
            // steps.
            mRoolPanel.Rotate(new Vector3(0, 0, -1) * mInitSpeed * Time.fixedDeltaTime);
            mInitSpeed -= mDelta;
            if (mInitSpeed <= 0)
                isPause = true;
        }
    }
}
