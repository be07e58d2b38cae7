/*
 * Hides the panel it sits on and refreshes the label on the object named CoinText to the current
 * GlobalValue.Coin total.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowRewardManager : MonoBehaviour
{
    private Text coinText;
    private Service service;
    // Start is called before the first frame update
    void Start()
    {
        coinText = GameObject.Find("CoinText").GetComponent<Text>();
        service = GameObject.Find("Main Camera").GetComponent<Service>();
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
        coinText.text = GlobalValue.Coin.ToString();
        
    }
}
