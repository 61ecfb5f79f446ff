/*
 * Swaps one panel for another on click, then applies an optional side effect chosen in the
 * inspector: pausing or resuming game time, flagging the market for an update, or saving the
 * current player and the profile.
 */
using UnityEngine;

public class NGUI_ChangePanel : MonoBehaviour {
	
	public enum enumChangeAddOption
	{
		ADDITION_NO = 0,
		
		SET_GAME_PAUSE = 1,
		
		SET_GAME_CONTINUE = 2,
		
		SET_ClOSE_MOONSHINE = 3,
		
		SET_ClOSE_SELECT_CHARACTERS = 4,
	}
	
	public GameObject ClosePanel;
	
	public GameObject OpenPanel;
	
	public enumChangeAddOption en_ChangeAddOption;
	
	void OnClick(){
		
		NGUITools.SetActive(ClosePanel,false);
		NGUITools.SetActive(OpenPanel,true);
		
		switch(en_ChangeAddOption)
		{
		case enumChangeAddOption.ADDITION_NO:
			
			break;
		case enumChangeAddOption.SET_GAME_PAUSE:	
			
			// Pause sets the shared flag and sets timeScale to 0, which stops time-scaled motion.
			// Continue clears the flag and restores a scale of 1.
			GameParameter.instace.pause = true;
		
			Time.timeScale = 0;
			
			break;
			
		case enumChangeAddOption.SET_GAME_CONTINUE:
		
			GameParameter.instace.pause = false;
		
			Time.timeScale = 1;
			
			break;
			
		case enumChangeAddOption.SET_ClOSE_MOONSHINE:
			
			GameParameter.instace.iUpdateMarket = 1;
			
			break;
		
		case enumChangeAddOption.SET_ClOSE_SELECT_CHARACTERS :
			
			ProFile.SaveCurentPlayer();
			
			ProFile.SaveProFile();
			
			break;
			
		}
		
		
	}
	
}
