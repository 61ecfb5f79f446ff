/*
 * Holds the counters and flags a round shares (lives, level index, rabbits left, mode, playing and
 * pause) through the static instace set in Awake. Awake runs before other scripts' Start, so
 * EnvironManager.Start can call Reset. Reset starts a round from saved player data and reloads the
 * land level; ResetNextLevel keeps lives and the completed-level count and only refills rabbits on
 * the loaded level.
 */
using UnityEngine;

public class GameParameter : MonoBehaviour
{
    public static GameParameter instace;

    [HideInInspector]
    public bool pause;
    public int iLaunchLife = 4;
    public int iLaunchNumRabbit = 1;
    public int iLifePoint = 4;
    public int iCoins;
    public int iCurentLevel;

    public int iCompliteLevelCounter;
    public int iNumRabbitOnTheLevel;
    public int iNeutralizePabbits;
    public int iNeutralizePumpkin;
    public int iGameFail;
   
    public enumGameMode en_GameMode;

    [HideInInspector]
    public int iUpdateHut;

    [HideInInspector]
    public int iUpdateMarket;

    [HideInInspector]
    public int iScores;

    [HideInInspector]
    public int iZeroRezultData;


    public bool isPlaying;

    public float fAimHeightCorection = 1f;
       
	// Use this for initialization
	void Awake ()
    {
        instace = this;

        iLaunchNumRabbit = 1;
        pause = false;
        isPlaying = false;
        iLifePoint = iLaunchLife;
        iCurentLevel = 0;
        iCoins = 0;
        iCompliteLevelCounter = 0;
        iNumRabbitOnTheLevel = 0;
        iGameFail = 0;
    }

    void Start()
    {

    }

    public void Reset()
    {
        iLaunchNumRabbit = 1;
        pause = false;
        isPlaying = false;
        iLifePoint = iLaunchLife;
        iCurentLevel = ProFile.str_PlayerData.iCurentLevel;
        iCoins = 0;
        iCompliteLevelCounter = 0;

        // Progress and lives carry over only when the saved run did not end in a fail; otherwise
        // play starts at 0 completed levels with iLaunchLife lives.
        if (ProFile.str_PlayerData.iGameFail == 0)
        {
            iCompliteLevelCounter = ProFile.str_PlayerData.iCompliteLevel;
            iLifePoint = ProFile.str_PlayerData.iCurentLife;
        }

        iNumRabbitOnTheLevel = 0;
        iNeutralizePabbits = 0;
        iNeutralizePumpkin = 0;
        iGameFail = 0;

        EnvironManager.instace.RelodLandLevel();
    }

    public void ResetNextLevel()
    {
        iLaunchNumRabbit = 1;
        pause = false;
        isPlaying = false;
        iCurentLevel = ProFile.str_PlayerData.iCurentLevel;
        iCoins = 0;

        iNumRabbitOnTheLevel = 0;
        iNeutralizePabbits = 0;
        iNeutralizePumpkin = 0;
        
        iGameFail = 0;

        // Old rabbits must be removed before FillLandLevel, since ResetRabbitObjects uses the
        // previous rabbit count.
        EnvironManager.instace.ResetRabbitObjects();
        EnvironManager.instace.FillLandLevel();
    }
    
    // Update is called once per frame
    void Update ()
    {
	
	}

    public void Pause(bool isPause)
    {
        pause = isPause;
    }

    public void Resume()
    {
        pause = false;
    }
}
