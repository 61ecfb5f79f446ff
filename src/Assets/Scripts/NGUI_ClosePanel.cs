/*
 * Closes a panel and reopens the stored parent from GameBarManager. The second-level slot wins
 * over the first-level one, and the used slot is cleared so it reopens only once. It then saves
 * according to en_OpenPanel: options saves the profile, and market saves the current player before
 * the profile.
 */
using UnityEngine;

public class NGUI_ClosePanel : MonoBehaviour {
	
	public GameObject ClosePanel;

	
	void OnClick(){
		
		NGUITools.SetActive(ClosePanel,false);
		
	
		
		if(GameBarManager.instance.RootPanel_SecondLevel!=null)
	
			{
				NGUITools.SetActive(GameBarManager.instance.RootPanel_SecondLevel,true);
				
				GameBarManager.instance.RootPanel_SecondLevel = null;
				
			
			}
		else if(GameBarManager.instance.RootPanel_FerstLevel!=null){
			
				NGUITools.SetActive(GameBarManager.instance.RootPanel_FerstLevel,true);
				
				GameBarManager.instance.RootPanel_FerstLevel = null;
			
			}
		
		
		switch(GameBarManager.instance.en_OpenPanel)
			{
				case enumOpenPanel.PANEL_SELECT_DEFAULT:
				break;
				
				case enumOpenPanel.PANEL_SELECT_OPTIONS:
				
				ProFile.SaveProFile();
				
				break;
				
				case enumOpenPanel.PANEL_SELECT_MARKET:
				
				ProFile.SaveCurentPlayer();
			
				ProFile.SaveProFile();
				
				break;
				
				
			}
	}
}
