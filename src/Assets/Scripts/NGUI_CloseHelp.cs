/*
 * Closes the help panel, starts play, and sets the first-start flag in the player data for the
 * current mode to 1. QuickStart is public so other code can run the same steps without a click.
 */
using UnityEngine;

public class NGUI_CloseHelp : MonoBehaviour {

	public GameObject CloseMenuPanel;
	
	void OnClick(){
		
		QuickStart();
	}
	
	public void QuickStart()
		{
		
			if(CloseMenuPanel!=null)
	 		{
				NGUITools.SetActive(CloseMenuPanel,false);
			}
		
			GameParameter.instace.isPlaying = true;
		
		 if(GameParameter.instace.en_GameMode == enumGameMode.GAME_MODE_NORMAL) {
		
			ProFile.str_PlayerData.i_FerstStart = 1;
		 
			}
		 else {
		
		 	// pumkin on level
		 
			ProFile.str_PlayerData.i_FerstPumpkinStart = 1;
		 
		 }
	}
}
