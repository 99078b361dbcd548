using UnityEngine;

/// <summary>
/// Makes a coin at CoinPos (or here) each time a switch asks.
/// </summary>
public class CoinCreat : MonoBehaviour
{
    public GameObject Coin;
    public Transform CoinPos;

    public void InstanceCoin()
    {
        Instantiate(Coin, CoinPos != null ? CoinPos.position : transform.position, Quaternion.identity);
    }
}
