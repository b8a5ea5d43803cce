/*
 * Shows a rewarded video ad with itself as the callback; when the reward fires it adds 2500 coins
 * and reloads scene 0.
 */
using UnityEngine;
using SelteMex;

public class RewardedVdoScript : MonoBehaviour,IuserInIcentivizedCallback
{
	void Start ()
	{
	}
	
	void Update ()
	{

	}

    public void CallVdoAd()
    {
        MelrovikAds.showVideoAd(this);
    }

    public void incentivizeUsers()
    {
        Currency.UpdateCoins(2500, false);
        Application.LoadLevel(0);
    }
}
