/*
 * Drives the in-game HUD labels and life icons from the shared GameParameter and ProFile state,
 * and the object survives scene loads. Start caches the life slot count, publishes the component
 * through the static instance and shows the top scores. Update redraws the bar only when another
 * component sets iUpdateHut to 1, then resets the flag to 0, so each request causes one redraw.
 * Panel scripts also call the public update methods directly and use RootPanel_FerstLevel and
 * RootPanel_SecondLevel as slots holding panels to reopen.
 */
using UnityEngine;

public class GameBarManager : MonoBehaviour {
	
	public UILabel	TopScoresLabel;
	
	public UILabel TopPumpkinLabel;
	
	
	public UILabel NumPumpkinLabel;
	
	
	public UILabel NumPabbitsOnTheLevel; 
	
	public UILabel NeutralizePabbits;
	
	public UILabel CoinsLabel;
	
	public UISprite[] uil_Life;
	
	private int iNumLifePos;
	
	public GameObject PanelRabbitsScores;
	
	public GameObject PanelPumpkinScores;
	
	public static GameBarManager instance;
	
	public enumOpenPanel en_OpenPanel;
	
	public enumMemoryPanel en_MemoryPanel;
	
	public GameObject RootPanel_FerstLevel;
	
	public GameObject RootPanel_SecondLevel;
	
	// Use this for initialization
	void Start () {
	
		iNumLifePos = uil_Life.Length;
		
		instance = this;
		
		DontDestroyOnLoad(gameObject);
		
		en_OpenPanel = enumOpenPanel.PANEL_SELECT_DEFAULT;
		
		en_MemoryPanel = enumMemoryPanel.PANEL_MEMORY_LEVEL_NONE;
		
		UpdateTopScores();
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(GameParameter.instace.iUpdateHut == 1){
			UpdateGameBar();	
			GameParameter.instace.iUpdateHut = 0;
			}
	}
	
	public void UpdateGameBar(){
		
			NeutralizePabbits.text = GameParameter.instace.iNeutralizePabbits.ToString();
			NumPumpkinLabel.text = GameParameter.instace.iNeutralizePumpkin.ToString();
		
			CoinsLabel.text = GameParameter.instace.iCoins.ToString();
		
			for(int i=0;i<iNumLifePos;i++)
			{
				// Life icons fill from the first slot. With iLifePoint 2 and five slots, indices 0
				// and 1 show and 2 to 4 hide. A value above the slot count shows every icon.
				if(GameParameter.instace.iLifePoint>i)
				{
					uil_Life[i].enabled = true;
				}
				else
				{
					uil_Life[i].enabled = false;
				}
			}
		
		}
	
	public void UpdateTopScores()
		{
		
			TopScoresLabel.text = ProFile.str_PlayerData.iScoress.ToString();
			TopPumpkinLabel.text = ProFile.str_PlayerData.iTopPumpkin.ToString();
		
		}
	
	public void SetGameBarData()
		{
			NumPabbitsOnTheLevel.text = EnvironManager.instace.iNumRabbit.ToString();
		
			// Normal mode shows the rabbit score panel, and every other mode shows the pumpkin
			// panel instead.
			if(GameParameter.instace.en_GameMode == enumGameMode.GAME_MODE_NORMAL){
				
				NGUITools.SetActive(PanelRabbitsScores,true);
				NGUITools.SetActive(PanelPumpkinScores,false);
			}
			else
			{
				NGUITools.SetActive(PanelRabbitsScores,false);
				NGUITools.SetActive(PanelPumpkinScores,true);
			}
		
		}
}
