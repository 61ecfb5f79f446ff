/*
 * Acts as one market button, with en_BuyChange choosing what a click buys. Start shows iItemsCost
 * and sets the boost slider from the profile's difficulty. OnClick spends coins only when its
 * checks pass. It then always raises the market and HUD refresh flags, even when nothing is bought
 * or for the coin entries, which have no case.
 */
using UnityEngine;

public class NGUI_MarketBotton : MonoBehaviour {

	public enum enumBuyChange
		{
			BUY_ONE_LIFE_POINT =0,
			BOOST_SCORES_BONUS = 1,
		
		    BUY_5000_COINS = 2,
		
			BUY_10000_COINS = 3,
		}
	
	public int iItemsCost;
	
	public UILabel CostLabel;
	
	public UISlider BoostSlider;
	
	public enumBuyChange en_BuyChange;
	
	// Use this for initialization
	void Start () {
	
		if(CostLabel!= null){
			CostLabel.text = iItemsCost.ToString();
			}
			
		if(BoostSlider!= null){
			switch (en_BuyChange)
			{
			case enumBuyChange.BOOST_SCORES_BONUS:
				

				// The value is one sixth plus one sixth per difficulty step: iDifficult 0 gives
				// about 0.167 and 5 gives 1.0.
				BoostSlider.value = 0.1666667f +  0.1666667f* ProFile.str_PlayerData.iDifficult ;
				
				break;
			
			case enumBuyChange.BUY_ONE_LIFE_POINT:
				 
			
				break;
			
			
			
			}
			
			
				
			}
			
		
	}
	
	void OnClick(){
		
		
		switch (en_BuyChange)
			{
			case enumBuyChange.BUY_ONE_LIFE_POINT:
				
				// A life is sold only while there are 1 to 3 lives, so the count never goes above
				// 4. The new count is copied into the profile.
				if(ProFile.str_PlayerData.iCoins  >=iItemsCost && GameParameter.instace.iLifePoint<4 && GameParameter.instace.iLifePoint>0)
					{
						ProFile.str_PlayerData.iCoins  -= iItemsCost;
				
						GameParameter.instace.iLifePoint++;
			
						ProFile.str_PlayerData.iCurentLife = GameParameter.instace.iLifePoint;
					}
				
				break;
			
			case enumBuyChange.BOOST_SCORES_BONUS:
				
				// iDifficult stops at 5, which fills the slider.
				if(ProFile.str_PlayerData.iCoins  >=iItemsCost && ProFile.str_PlayerData.iDifficult<5)
					{
						ProFile.str_PlayerData.iCoins  -= iItemsCost;
					
						ProFile.str_PlayerData.iDifficult++;
				
						if(BoostSlider!= null){
			
							BoostSlider.value = 0.1666667f +  0.1666667f* ProFile.str_PlayerData.iDifficult ;			
						}
					}
				
				break;
			
			
			
			
			}
			
		
		
		// The market labels and the HUD redraw on their next Update.
		GameParameter.instace.iUpdateMarket = 1;
	
		 GameParameter.instace.iUpdateHut = 1;
	}
}
