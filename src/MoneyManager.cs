using Core;
using Core.Utils;
using UnityEngine;

public class MoneyManager : MonoSingleton<MoneyManager>
{
    // Currency 0 of the bank bucket, the key that its server merge reads.
    private const string PREF_MONEY = BucketBank.BANK_CURRENCY_AMMOUNT + "0";

    public bool CanAfford(int cost)
    {
        return PlayerPrefs.GetInt(PREF_MONEY, 0) >= cost;
    }

    /// <summary>
    /// A negative amount spends.
    /// </summary>
    public void GiveMoney(int amount)
    {
        PlayerPrefs.SetInt(PREF_MONEY, PlayerPrefs.GetInt(PREF_MONEY, 0) + amount);
        GameEvents.SendMoneyValueChangedEvent(amount);
    }
}
