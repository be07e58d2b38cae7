/*
 * Resumes game time by setting Time.timeScale back to 1.
 */
using UnityEngine;

public class GamePlayManager : MonoBehaviour
{
    public void ContinuePlay()
    {
        Time.timeScale = 1.0f;
    }
}
