/*
 * Holds a coin count that AddCoins changes by any given amount.
 */
using UnityEngine;

namespace DashyCube
{
    public class CoinManager : MonoBehaviour
    {
        public int coins;

        public void AddCoins(int amount)
        {
            coins += amount;
        }
    }
}
