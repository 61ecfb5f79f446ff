/*
 * Runs a level chooser panel that steps through the m_NGUI_Levelslist entries, showing the
 * selected level's name, description and sprite, and whether it is locked. Start turns the
 * profile's iEnableLevel count into the three unlock flags and opens on the saved current level.
 * ChangeLevel moves the selection and redraws it through SetNextLevel. BuyLevel spends coins to
 * unlock the selected level, and SelectLevel makes it current and reloads the land. Both save the
 * profile. iUpdateHud makes Update redraw once more on the frame after each change.
 */
using UnityEngine;


/// <summary>
/// One entry per level in the Inspector array. Its index is the level number used by iEnableLevels
/// and the profile.
/// </summary>
[System.Serializable]
public class NGUI_Levelslist
{
	public UISprite NGUI_LevelSprite;
	/// <summary>
	/// Coins BuyLevel takes when this level is unlocked.
	/// </summary>
	public int iLevelCost;
	/// <summary>
	/// SetNextLevel copies this label's text, and LCharDescr's, into the shared LLevelName and
	/// LLevelDescr labels.
	/// </summary>
	public UILabel LCharName;
	public UILabel LCharDescr;
}

public class NGUI_ChangeLevel : MonoBehaviour {
	
	public UILabel LLevelName;
	
	public UILabel LLevelDescr;
	
	public UILabel LLevelLock;
	
	public GameObject BottomSelectLevel;
	
	public NGUI_Levelslist[] m_NGUI_Levelslist;
	
	/// <summary>
	/// Each entry is 1 if that level is playable and 0 if locked, indexed like m_NGUI_Levelslist.
	/// CheckEnableLevel and BuyLevel only ever set entries to 1.
	/// </summary>
	private int[] iEnableLevels;
	
	private int iNumLevels;
	
	private int iCurentLevels;	

	/// <summary>
	/// Starts at 1 so that the first Update redraws the panel.
	/// </summary>
	private int iUpdateHud = 1;
	

	// Use this for initialization
	void Start () {
		
		iNumLevels = m_NGUI_Levelslist.Length;
		
		iEnableLevels = new int[iNumLevels];
		
		// For example, iEnableLevel 2 sets the flags for levels 1 and 2 and leaves level 3 locked.
		if(ProFile.str_PlayerData.iEnableLevel >0)
			{
				ProFile.str_PlayerData.iUnlockLevel_01 = 1;
			}
		
		if(ProFile.str_PlayerData.iEnableLevel >1)
			{
				ProFile.str_PlayerData.iUnlockLevel_02 = 1;
			}
		
		
		if(ProFile.str_PlayerData.iEnableLevel >2)
			{
				ProFile.str_PlayerData.iUnlockLevel_03 = 1;
			}
		
		// The first level never needs unlocking.
		iEnableLevels[0] = 1;
		
		CheckEnableLevel();
		
		for(int i = 0; i< iNumLevels; i++)
			{
				m_NGUI_Levelslist[i].NGUI_LevelSprite.enabled = false;
				
			}
		
		iCurentLevels = ProFile.str_PlayerData.iCurentLevel;
		
		SetNextLevel();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(iUpdateHud == 1)
			{
				SetNextLevel();
				
				
				iUpdateHud = 0;
			}
		
	}
	
	/// <summary>
	/// An iDirect of -1 steps back and any other value steps forward, wrapping at both ends. With
	/// four levels, stepping back from 0 gives 3, and stepping forward from 3 gives 0.
	/// </summary>
	public void ChangeLevel(int iDirect)
		{
		
			if(iDirect == -1)
				{
					iCurentLevels--;
					
					if(iCurentLevels <0)
						{
							iCurentLevels = iNumLevels -1;
						}
				}
			else
				{
					iCurentLevels++;
					
					if(iCurentLevels == iNumLevels)
						{
							iCurentLevels = 0;
						}
				}
			
				SetNextLevel(	);
		}
	
	
	private void SetNextLevel()
		{
			CheckEnableLevel();
			for(int i = 0; i< iNumLevels; i++)
				{
					m_NGUI_Levelslist[i].NGUI_LevelSprite.enabled = false;					
				}
			
			LLevelName.text = m_NGUI_Levelslist[iCurentLevels].LCharName.text;
			LLevelDescr.text = m_NGUI_Levelslist[iCurentLevels].LCharDescr.text;
			
			m_NGUI_Levelslist[iCurentLevels].NGUI_LevelSprite.enabled = true;
			
			// A locked level shows the lock label and its description and hides the select button.
			if(iEnableLevels[iCurentLevels] == 0)
				{
					LLevelLock.enabled = true;
					
					BottomSelectLevel.SetActive(false);
				
					LLevelDescr.enabled = true;
				}
			else
				{
					LLevelLock.enabled = false;
				
					// The level already in the profile needs no select button.
					if(ProFile.str_PlayerData.iCurentLevel == iCurentLevels){
						BottomSelectLevel.SetActive(false);
					}
					else{
						BottomSelectLevel.SetActive(true);
					}
				
					LLevelDescr.enabled = false;
				}
			
			// Update sees this and redraws once more on the next frame.
			iUpdateHud = 1;
		}
	
	public void BuyLevel()
		{
			// If there are too few coins, nothing is bought, but the panel still redraws.
			if(ProFile.str_PlayerData.iCoins >= m_NGUI_Levelslist[iCurentLevels].iLevelCost)
				{
					ProFile.str_PlayerData.iCoins-= m_NGUI_Levelslist[iCurentLevels].iLevelCost;
				
					iEnableLevels[iCurentLevels]=1;
				
					// Indexes 1 to 3 map to the flags _01 to _03, and index 0 has no flag.
					if(iCurentLevels == 1)
						{
							ProFile.str_PlayerData.iUnlockLevel_01 = 1;
						}
					if(iCurentLevels == 2)
						{
							ProFile.str_PlayerData.iUnlockLevel_02 = 1;
						}
					if(iCurentLevels == 3)
						{
							ProFile.str_PlayerData.iUnlockLevel_03 = 1;
						}
				
					// The bought level becomes the profile's current level, but the land is not
					// reloaded here.
					ProFile.str_PlayerData.iCurentLevel = iCurentLevels;
					
					ProFile.SaveCurentPlayer();
					
					ProFile.SaveProFile();
				}
			
			iUpdateHud = 1;
		}
	
	/// <summary>
	/// Stores the selected index as current, resets the game parameters, reloads the land, then
	/// saves.
	/// </summary>
	public void SelectLevel()
		{
			ProFile.str_PlayerData.iCurentLevel = iCurentLevels;
		
			GameParameter.instace.Reset();
		
			EnvironManager.instace.RelodLandLevel();
		
			
			ProFile.SaveCurentPlayer();
			
			ProFile.SaveProFile();
		}
	
	/// <summary>
	/// Copies the profile's unlock flags into entries 1 to 3, never clearing an entry already set.
	/// </summary>
	public void CheckEnableLevel()
		{
			 if(ProFile.str_PlayerData.iUnlockLevel_01 == 1)
				 {
					 iEnableLevels[1] = 1;
				 }
			
			
			 if(ProFile.str_PlayerData.iUnlockLevel_02 == 1)
				 {
					 iEnableLevels[2] = 1;
				 }
			
			
			if(ProFile.str_PlayerData.iUnlockLevel_03 == 1)
				 {
					 iEnableLevels[3] = 1;
				 }
			
			
			
			
			
		
		}
	
}
