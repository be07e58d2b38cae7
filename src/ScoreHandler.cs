/*
 * Publishes the most recently awakened instance through the static instance field.
 */
using UnityEngine;

public class ScoreHandler : MonoBehaviour
{
    public static ScoreHandler instance;
    public int specialPoints;

    void Awake()
    {
        instance = this;
    }
}
