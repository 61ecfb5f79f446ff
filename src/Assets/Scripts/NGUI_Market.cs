/*
 * Shows the profile's coin and key counts, reading them in Start and again only when another
 * script raises GameParameter's iUpdateMarket flag.
 */
using UnityEngine;

public class NGUI_Market : MonoBehaviour {
	
	public UILabel CoinLabel;

	public UILabel KeyLabel;
	
	// Use this for initialization
	void Start () {
		
		CoinLabel.text = ProFile.str_PlayerData.iCoins.ToString();
		
		KeyLabel.text = ProFile.str_PlayerData.iKeyRedemption.ToString();
		
	}
	
	// Update is called once per frame
	void Update () {
	
		// Clearing the flag means each request redraws the labels only once.
		if(GameParameter.instace.iUpdateMarket == 1)
			{
				GameParameter.instace.iUpdateMarket = 0;
			
				CoinLabel.text = ProFile.str_PlayerData.iCoins.ToString();
				
				KeyLabel.text = ProFile.str_PlayerData.iKeyRedemption.ToString();
				
			}
		
	}
}
