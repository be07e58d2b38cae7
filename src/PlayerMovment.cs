/*
 * Holds relifeTimer, and sets Time.timeScale back to 1 in _Continue.
 */
using UnityEngine;

public class PlayerMovment : MonoBehaviour
{
    public float relifeTimer;

    public void _Continue()
    {
        Time.timeScale = 1.0f;
    }
}
