/*
 * Forwards a click to NGUI_ChangeLevel. An iSelectOrBuy of 0 changes level by iDirect, 2 buys, and
 * any other value selects.
 */
using UnityEngine;

public class NGUI_Character_Selector : MonoBehaviour {
	
	public NGUI_ChangeLevel m_ChangeLevel;
	
	public int iDirect;
	
	public int iSelectOrBuy;

	void OnClick(){
		
		if(iSelectOrBuy == 0)
			{
				m_ChangeLevel.ChangeLevel(iDirect);
			}
		else if(iSelectOrBuy == 2)
			{
				m_ChangeLevel.BuyLevel();
			}
		else
			{
				m_ChangeLevel.SelectLevel();
			}
		
	}
	
}
