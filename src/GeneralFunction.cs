/*
 * Copies the saved apple count into its label when UpdateApple is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class GeneralFunction : MonoBehaviour
{
    public Text appleText;

    public void UpdateApple()
    {
        appleText.text = GlobalValue.Apple.ToString();
    }
}
