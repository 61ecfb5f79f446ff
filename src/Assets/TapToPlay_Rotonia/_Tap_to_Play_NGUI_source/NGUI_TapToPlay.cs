/*
 * Starts a game from the menu. A click calls QuickStart, which stores the chosen game mode and
 * refreshes the game bar. It then swaps the menu panels and either shows the help panel or starts
 * play. Finally it resets the profile, starts theme music and hides the banner.
 */
using UnityEngine;

public class NGUI_TapToPlay : MonoBehaviour 
{
    public GameObject OpenMenuPanel_1;
    public GameObject OpenMenuPanel_2;
    public GameObject HelpMenuPanel;
    public GameObject CloseMenuPanel;
    public AdMob_Banner m_AdMob_Banner;

    public enumGameMode en_GameMode;



    void OnClick() {
        QuickStart();
    }
    //-------------------
    public void QuickStart() {
        GameParameter.instace.en_GameMode = en_GameMode;

        switch (en_GameMode) {
            case enumGameMode.GAME_MODE_NORMAL:
                break;

            case enumGameMode.GAME_MODE_PUMPKIN:
                // Only pumpkin mode resets GameParameter, and normal mode keeps its current
                // values.
                GameParameter.instace.Reset();
                break;
        }

        GameBarManager.instance.SetGameBarData();
        GameBarManager.instance.UpdateGameBar();

        if (CloseMenuPanel != null) {
            NGUITools.SetActive(CloseMenuPanel, false);
        }

        if (OpenMenuPanel_1 != null) {
            NGUITools.SetActive(OpenMenuPanel_1, true);
        }

        if (OpenMenuPanel_2 != null) {
            NGUITools.SetActive(OpenMenuPanel_2, true);
        }

        // A zero first-start flag for the chosen mode shows the help panel and leaves isPlaying as
        // it was. Any other value starts play at once.
        if (GameParameter.instace.en_GameMode == enumGameMode.GAME_MODE_NORMAL) {
            if (ProFile.str_PlayerData.i_FerstStart == 0) {
                if (HelpMenuPanel != null) {
                    NGUITools.SetActive(HelpMenuPanel, true);
                }
            } else {
                GameParameter.instace.isPlaying = true;
            }
        } else {
            if (ProFile.str_PlayerData.i_FerstPumpkinStart == 0) {
                if (HelpMenuPanel != null) {
                    NGUITools.SetActive(HelpMenuPanel, true);
                }
            } else {
                GameParameter.instace.isPlaying = true;
            }
        }
        GameParameter.instace.pause = false;

		ProFile.ResetProFile();
        Music.instance.PlayMusic(enumMusikType.MUSIK_THEME_1, enumMusikType.MUSIK_NULL);
        // Unlike the panels, m_AdMob_Banner has no null check, so it must be assigned.
        m_AdMob_Banner.HideBanner();
    }
}
