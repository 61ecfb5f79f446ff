/*
 * On click, hides one NGUI panel and shows another, records the opened panel type on
 * GameBarManager, remembers or clears the closed panel by memory level, and refreshes market or
 * level panels.
 */
using UnityEngine;

public class NGUI_OpenPanel : MonoBehaviour 
{
	public GameObject OpenPanel;
	public GameObject ClosePanel;
	public enumOpenPanel en_OpenPanelType;
	public int iMemoryPanel;

	void OnClick() 
	{
		NGUITools.SetActive(ClosePanel, false);
        NGUITools.SetActive(OpenPanel, true);

		GameBarManager.instance.en_OpenPanel = en_OpenPanelType;

		// A value of 1 or 2 stores the closed panel as the first- or second-level root, and other
		// positive values store nothing. Zero or below clears both roots.
		if (iMemoryPanel > 0) {
			if (iMemoryPanel == 1) {
				GameBarManager.instance.RootPanel_FerstLevel = ClosePanel;
				GameBarManager.instance.en_MemoryPanel = enumMemoryPanel.PANEL_MEMORY_LEVEL_01;
			}

			if (iMemoryPanel == 2) {
				GameBarManager.instance.RootPanel_SecondLevel = ClosePanel;
				GameBarManager.instance.en_MemoryPanel = enumMemoryPanel.PANEL_MEMORY_LEVEL_02;
			}
		} else {
			GameBarManager.instance.RootPanel_FerstLevel = null;
			GameBarManager.instance.RootPanel_SecondLevel = null;
		}

		switch (en_OpenPanelType) {
		case enumOpenPanel.PANEL_SELECT_MARKET:
			GameParameter.instace.iUpdateMarket = 1;
			break;
		case enumOpenPanel.PANEL_SELECT_LEVEL:
			OpenPanel.GetComponent<NGUI_ChangeLevel>().CheckEnableLevel();
			break;
		default:
			break;
		}
    }
}
