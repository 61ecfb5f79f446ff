/*
 * Handles the end-of-level buttons. In main menu mode it calls ResetNextLevel or Reset depending
 * on iGameFail, unpauses, swaps the game panels for the menu, shows the banner and plays menu
 * music. In result panel mode, iGameFail 0 moves straight into the next level, while any other
 * value resets to normal mode and returns to the menu. Both result paths then refresh the game
 * bar.
 */
using UnityEngine;

public class NGUI_EndUpGame : MonoBehaviour {
	
	public enum enumEndUpGame
	{
		END_UP_MAIN_MENU = 0,
		
		END_UP_RESULT_PANEL = 1,
	}
	
	public GameObject CloseMenuPanel_01;
	
	public GameObject CloseMenuPanel_02;
	
	public GameObject OpenMenuPanel_01;
	
	public GameObject OpenMenuPanel_02;
	
	public GameObject OpenMenuPanel_03;
	
	public AdMob_Banner m_AdMob_Banner;
	
	public enumEndUpGame en_EndUpGame;
	
	void OnClick(){
		
		switch(en_EndUpGame)
			{
			case enumEndUpGame.END_UP_MAIN_MENU:
				GameParameter.instace.en_GameMode = enumGameMode.GAME_MODE_NORMAL;
			
				// An iGameFail of 0 calls ResetNextLevel, and any other value calls the full
				// Reset.
				if(GameParameter.instace.iGameFail == 0)
					{
						GameParameter.instace.ResetNextLevel();
					}
				else
					{
						GameParameter.instace.Reset();
					}
			
				GameParameter.instace.pause = false;
			
				Time.timeScale = 1;
			
				GameBarManager.instance.UpdateTopScores();
				
				if(CloseMenuPanel_01!=null)
	 				{
						NGUITools.SetActive(CloseMenuPanel_01,false);
					}
							
				if(CloseMenuPanel_02!=null)
	 				{
						NGUITools.SetActive(CloseMenuPanel_02,false);
					}
						
				if(OpenMenuPanel_01!=null)
					{
						NGUITools.SetActive(OpenMenuPanel_01,true);
						
					}
				
				if(OpenMenuPanel_02!=null)
					{
						NGUITools.SetActive(OpenMenuPanel_02,true);
					}
				
				m_AdMob_Banner.ShowBanner();
				
				Music.instance.PlayMusic(enumMusikType.MUSIK_MENU,enumMusikType.MUSIK_NULL);
				
				break;
				
				case enumEndUpGame.END_UP_RESULT_PANEL:
				
				// Time scale is restored before either branch, so the next level or the menu runs
				// at normal speed even after a pause.
				Time.timeScale = 1;
				
				
				if(GameParameter.instace.iGameFail == 0)
					{
						GameParameter.instace.ResetNextLevel();
				
						GameParameter.instace.isPlaying = true;
				
						GameParameter.instace.pause = false;
				
						if(OpenMenuPanel_03!=null)
							{
								NGUITools.SetActive(OpenMenuPanel_03,true);
							}
					}
				else
					{
						GameParameter.instace.en_GameMode = enumGameMode.GAME_MODE_NORMAL;
						
						
						GameParameter.instace.Reset();
						
						if(CloseMenuPanel_02!=null)
				 			{
								NGUITools.SetActive(CloseMenuPanel_02,false);
							}
					
						if(OpenMenuPanel_01!=null)
							{
								NGUITools.SetActive(OpenMenuPanel_01,true);
							}
						
						m_AdMob_Banner.ShowBanner();
				
						Music.instance.PlayMusic(enumMusikType.MUSIK_MENU,enumMusikType.MUSIK_NULL);
					}
			
				// The bar is refreshed after the reset so that its labels and life icons show the
				// new values rather than those of the finished level.
				GameBarManager.instance.SetGameBarData();
				
				GameBarManager.instance.UpdateGameBar();
			
				GameBarManager.instance.UpdateTopScores();
				
				
				if(CloseMenuPanel_01!=null)
	 				{
						NGUITools.SetActive(CloseMenuPanel_01,false);
					}
					
					
					if(OpenMenuPanel_02!=null)
						{
							NGUITools.SetActive(OpenMenuPanel_02,true);
						}
				
				break;
			
			}
	}
}
