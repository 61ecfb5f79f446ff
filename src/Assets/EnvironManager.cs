/*
 * Runs a round of the game. It loads a land level prefab, places rabbits on randomly chosen free
 * positions from that level's LevelContent, makes waiting rabbits shoot on two timers, turns mouse
 * clicks into hits, and opens the results or fail panel once lives or rabbits run out. It shares
 * state with GameParameter.instace (lives, rabbits left, mode, playing and pause flags), which
 * calls back through the static instace field. A level is built by RelodLandLevel, then
 * ResetRabbitObjects and FillLandLevel, which places each rabbit via GetFreeRabbitPosition and
 * FillRabbitPosition; Update then drives ShotManager and HitInObject every frame.
 */
using UnityEngine;

public class EnvironManager : MonoBehaviour
{
    public enum enumRabitType : int
    {
        RABBIT_PUMPKIN = 0,
        RABBIT_WATERMELON,
        RABBIT_APPLE,
        RABBIT_LAST,
    };

    public static EnvironManager instace;

    public GameObject PanelNextLevel;
    public GameObject PanelResults;
    public GameObject PanelPumpkin;
    public GameObject PanelPause;

    public GameObject AimTarget;

    public GameObject MainDirect;

    public GameObject[] m_LandLevelPrefabs;
    public GameObject m_CurentLandLevel;

    /// <summary>
    /// Number of land prefabs, used to wrap the level index back to 0.
    /// </summary>
    int iNumLandLevel;
    public int iCurentLandLevel;
    public LevelContent m_CurentLevelContent;

    public GameObject[] m_CrazyRabbitPrefabs;
    /// <summary>
    /// One spawned rabbit per placed position; ResetRabbitObjects relies on its length matching
    /// iNumRabbitPosition.
    /// </summary>
    public GameObject[] m_CrazyRabbit;

    public int iNumCrazyRabbitPrefabs;
    public int iNumRabbitPosition;
    /// <summary>
    /// Holds the level's position count during FillLandLevel, but ShotManager and AllRabbitEmotions
    /// overwrite it with the number of waiting rabbits.
    /// </summary>
    public int iNumFreeRabbitPosition;
    public int iNumRabbit;

    /// <summary>
    /// Countdown timers in seconds for the two shot waves; FillLandLevel starts them at 1 and 4.
    /// </summary>
    public float fShotTimeWave01;
    public float fShotTimeWave02;

    /// <summary>
    /// Starting at 17, the first fail already passes the threshold of 10 (17+1=18) and shows an
    /// interstitial at once; the counter then restarts at 0.
    /// </summary>
    int Interstitial_Counter = 17;

    /// <summary>
    /// Counts interstitial attempts from -10. ShowBanner is called only while it is below 3, so at
    /// most 13 interstitials appear for the life of this component.
    /// </summary>
    int iNumBanerShow = -10;

    /// <summary>
    /// Rises from 0 toward a cap of 2 while playing and shortens both shot intervals.
    /// </summary>
    public float fCurentPlayTime;
    public float fCurentPlayTimeSpeed;

    /// <summary>
    /// Shared by the fail delay and the level-complete delay; each branch resets it when its delay
    /// elapses.
    /// </summary>
    float fEventTimeDelay;

    public AdMob_Interstitial m_AdMob_Interstitial;
    public AdMob_Banner m_AdMob_Banner;
    // Use this for initialization
    void Start()
    {
        // Must be assigned before GameParameter.instace.Reset, which calls RelodLandLevel through
        // this static field.
        instace = this;
        iNumLandLevel = m_LandLevelPrefabs.Length;
        iNumCrazyRabbitPrefabs = m_CrazyRabbitPrefabs.Length;
        GameParameter.instace.Reset();

        RelodLandLevel();
    }

    // Update is called once per frame
    void Update()
    {
        // Out of lives: on the first such frame the round stops and waiting rabbits may cheer.
        // After 2 s the fail panel opens once, guarded by iGameFail.
        if (GameParameter.instace.iLifePoint < 1)
        {
            if (GameParameter.instace.isPlaying)
            {
                GameParameter.instace.isPlaying = false;
                AllRabbitEmotions();
            }

            if (GameParameter.instace.iGameFail == 0)
            {
                fEventTimeDelay += Time.deltaTime;
                if (fEventTimeDelay > 2f)
                {
                    GameParameter.instace.isPlaying = false;
                    fEventTimeDelay = 0f;
                    GameParameter.instace.iGameFail = 1;
                    // Only normal mode saves the fail flag, which GameParameter.Reset later checks
                    // to decide whether to restore progress.
                    if(GameParameter.instace.en_GameMode == enumGameMode.GAME_MODE_NORMAL)
                        ProFile.str_PlayerData.iGameFail = GameParameter.instace.iGameFail;
                    if (GameParameter.instace.en_GameMode == enumGameMode.GAME_MODE_PUMPKIN)
                    {
                        if (PanelPumpkin != null)
                        {
                            NGUITools.SetActive(PanelPumpkin, true);
                            PanelPumpkin.GetComponent<NGUI_MenuResults>().ResetPanelMenuResults();
                        }
                    }
                    else
                    {
                        if (PanelResults != null)
                        {
                            NGUITools.SetActive(PanelResults, true);
                            PanelResults.GetComponent<NGUI_MenuResults>().ResetPanelMenuResults();
                        }
                    }
                    if (PanelPause != null)
                    {
                        NGUITools.SetActive(PanelPause, false);
                    }

                    Interstitial_Counter++;
                    if (Interstitial_Counter > 10)
                    {
                        Interstitial_Counter = 0;
                        if (iNumBanerShow < 3)
                        {
                            m_AdMob_Interstitial.ShowBanner();
                        }
                        iNumBanerShow++;
                    }

                }
            }
        }



        // All rabbits gone: after 2.5 s of still playing, the level counts as complete and the
        // results panel opens. Once the fail branch has cleared isPlaying, this branch does
        // nothing.
        if (GameParameter.instace.iNumRabbitOnTheLevel < 1)
        {
            if (GameParameter.instace.isPlaying)
            {
                fEventTimeDelay += Time.deltaTime;
                if (fEventTimeDelay > 2.5f)
                {
                    GameParameter.instace.isPlaying = false;
                    GameParameter.instace.iCompliteLevelCounter++;
                    fEventTimeDelay = 0f;

                    if (PanelResults != null)
                    {
                        NGUITools.SetActive(PanelResults, true);
                        PanelResults.GetComponent<NGUI_MenuResults>().ResetPanelMenuResults();
                    }
                    if (PanelPause != null)
                    {
                        NGUITools.SetActive(PanelPause, false);
                    }

                    Interstitial_Counter++;
                    // A win needs the counter above 20 rather than 10, so interstitials come less
                    // often after completed levels.
                    if (Interstitial_Counter > 20)
                    {

                        Interstitial_Counter = 0;
                        if (iNumBanerShow < 3)
                        {
                            m_AdMob_Interstitial.ShowBanner();
                        }
                        iNumBanerShow++;
                    }

                }
            }
        }

        if (GameParameter.instace.isPlaying && !GameParameter.instace.pause)
        {
            // With 5 rabbits the speed is 0.15/5 = 0.03 per second, so the cap of 2 is reached
            // after about 67 s.
            fCurentPlayTime += fCurentPlayTimeSpeed * Time.deltaTime;

            if (fCurentPlayTime > 2f)
            {
                fCurentPlayTime = 2f;
            }


            fShotTimeWave01 -= Time.deltaTime;
            if (fShotTimeWave01 < 0) 
            {
                ShotManager();
                // The interval shrinks from 2.5 s to 0.5 s as play time grows. The other timer is
                // pushed back 0.3 s if it is about to fire, so two shots do not land almost
                // together.
                fShotTimeWave01 = 2.5f - fCurentPlayTime;

                if (fShotTimeWave02 < 0.3f)
                {
                    fShotTimeWave02 += 0.3f;
                }
            }

            fShotTimeWave02 -= Time.deltaTime;
            if (fShotTimeWave02 < 0)
            {
                ShotManager();
                // The second wave repeats every 6 s, shrinking to 4 s.
                fShotTimeWave02 = 6f -fCurentPlayTime;

                if (fShotTimeWave01 < 0.3f)
                {
                    fShotTimeWave01 += 0.3f;
                }
            }

            if (Input.GetMouseButtonDown(0))
            {
                RaycastHit hit;
                // Clicks count only while playing and unpaused; the ray from the main camera
                // through the cursor reports the nearest collider hit.
                if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
                {
                    HitInObject(hit.collider.gameObject);
                }
            }
        }
    }

    public void RelodLandLevel()
    {
        m_CurentLevelContent = null;
        if (m_CurentLandLevel != null)
        {
            Destroy(m_CurentLandLevel);
        }
        m_CurentLandLevel = null;

        ResetRabbitObjects();

        // Wraps past the last prefab to level 0; with 4 prefabs, index 4 becomes 0.
        if (GameParameter.instace.iCurentLevel > iNumLandLevel - 1)
        {
            GameParameter.instace.iCurentLevel = 0;
        }

        m_CurentLandLevel = (GameObject)Instantiate(m_LandLevelPrefabs[GameParameter.instace.iCurentLevel], Vector3.zero, Quaternion.identity);

        if (m_CurentLandLevel != null)
        {
            FillLandLevel();
        }
    }

    /// <summary>
    /// Destroys spawned rabbits using the previous iNumRabbitPosition, so it must run before
    /// FillLandLevel changes that count.
    /// </summary>
    public  void ResetRabbitObjects()
    {
        if (m_CrazyRabbit != null)
        {
            for (int iPositionLoop = 0; iPositionLoop < iNumRabbitPosition; iPositionLoop++)
            {
                Destroy(m_CrazyRabbit[iPositionLoop]);
            }
            m_CrazyRabbit = null;
        }   
    }

    /// <summary>
    /// Marks every position free again and returns its obstacle, shelter, support and fill place to
    /// the empty state, undoing FillRabbitPosition.
    /// </summary>
    public void ResetLevelObjects()
    {
        if (m_CurentLandLevel != null)
        {
            // Relies on m_CurentLevelContent, which FillLandLevel sets and initialises before
            // calling this.
            for (int iPositionLoop = 0; iPositionLoop < m_CurentLevelContent.iNumRabbitPosition; iPositionLoop++)
            {
                m_CurentLevelContent.m_RabbitPositionList[iPositionLoop].iUseCurenPos = 0;
                if (m_CurentLevelContent.m_RabbitPositionList[iPositionLoop].m_HidingObstacle != null)
                {
                    m_CurentLevelContent.m_RabbitPositionList[iPositionLoop].m_HidingObstacle.Restore();
                }
                if (m_CurentLevelContent.m_RabbitPositionList[iPositionLoop].m_Shelter != null)
                {
                    m_CurentLevelContent.m_RabbitPositionList[iPositionLoop].m_Shelter.GetComponent<HidingObstacle>().Restore();
                }
                if (m_CurentLevelContent.m_RabbitPositionList[iPositionLoop].m_Support != null)
                {
                    m_CurentLevelContent.m_RabbitPositionList[iPositionLoop].m_Support.SetActive(false);
                }
                if (m_CurentLevelContent.m_RabbitPositionList[iPositionLoop].m_FillPlace != null)
                {
                    m_CurentLevelContent.m_RabbitPositionList[iPositionLoop].m_FillPlace.SetActive(true);
                }
            }
        }
    }

    //----------------------заполнения лэвела------------
    public void FillLandLevel() 
    {
        int iPositionLoop;
        int iBeginLoop = 0;
        int iEndLoop = 0;
        int iCurentRand;
        int iRabbitPosedPosition;
        int iHightLevelEnable = 1;
        int iCurentRabbitKind = 0;
        // Restarts the timers: first wave after 1 s, second after 4 s, with no speed-up yet.
        fEventTimeDelay = 0f;
        iNumRabbit = 0;
        fShotTimeWave01 = 1f;
        fShotTimeWave02 = 4f;
        fCurentPlayTime = 0f;
        
        m_CurentLevelContent = m_CurentLandLevel.GetComponent<LevelContent>();
        // Init must come first so iNumRabbitPosition matches the position list length.
        m_CurentLevelContent.Init();
        iNumFreeRabbitPosition = m_CurentLevelContent.iNumRabbitPosition;

        ResetLevelObjects();

        // Three rabbits plus one per completed level, capped at the level's positions: 4 completed
        // levels on a 20-position level gives 7.
        iNumRabbitPosition = 3;
        iNumRabbitPosition +=  GameParameter.instace.iCompliteLevelCounter;
        if (iNumRabbitPosition > iNumFreeRabbitPosition)
        {
            iNumRabbitPosition = iNumFreeRabbitPosition;
        }

        // Rabbit kinds unlock by count. Above min(10, positions) a second kind unlocks, and above
        // half the positions a third, never more than the prefabs. With 30 positions, 11 rabbits
        // allow kinds 0–1 and 16 allow kinds 0–2.
        int iThirdRabbitCount = 10;
        if (iThirdRabbitCount > iNumFreeRabbitPosition)
        {
            iThirdRabbitCount = iNumFreeRabbitPosition;
        }

        int iSecondRabbitCount = (int)(iNumFreeRabbitPosition *0.5f);


        GameParameter.instace.iNumRabbitOnTheLevel = iNumRabbitPosition;
        // With exactly three rabbits the loop makes three picks; otherwise it may run over every
        // position, and the early exit below stops it once enough rabbits are placed.
        if (iNumRabbitPosition == 3)
        {
            iEndLoop = iNumRabbitPosition;
        }

        if (iNumRabbitPosition > 3)
        {
            iEndLoop = iNumFreeRabbitPosition;
        }

        if (iNumRabbitPosition > iThirdRabbitCount)
        {
            iHightLevelEnable = 2;
        }


        if (iNumRabbitPosition > iSecondRabbitCount)
        {
            iHightLevelEnable = 3;
        }

        if (iHightLevelEnable > m_CrazyRabbitPrefabs.Length)
        {
            iHightLevelEnable = m_CrazyRabbitPrefabs.Length;
        }

        // Pumpkin mode overrides the above: 16 rabbits of the first kind only, drawn from all
        // positions.
        if (GameParameter.instace.en_GameMode == enumGameMode.GAME_MODE_PUMPKIN)
        {
            GameParameter.instace.iNumRabbitOnTheLevel = 16;
            iNumRabbitPosition = 16;
            iHightLevelEnable = 1;
            iEndLoop = iNumFreeRabbitPosition;
        }

        m_CrazyRabbit = new GameObject[iNumRabbitPosition];

        int iCurentFreeRabbit = iEndLoop;

        // Fewer rabbits make play time speed up faster; pumpkin mode adds 20 %, giving 0.15/16*1.2
        // ≈ 0.011 per second.
        fCurentPlayTimeSpeed = 0.15f / iNumRabbitPosition;

        if (GameParameter.instace.en_GameMode == enumGameMode.GAME_MODE_PUMPKIN)
        {
            fCurentPlayTimeSpeed *= 1.2f;
        }

        for (iPositionLoop = iBeginLoop; iPositionLoop < iEndLoop; iPositionLoop++)
        {
            iCurentFreeRabbit = iEndLoop - iNumRabbit;
            // The random index counts only unused positions, since each pick marks one used. With
            // three rabbits the ranges are 0–2, 0–1 and 0, so exactly positions 0, 1 and 2 are
            // filled, in random order.
            iCurentRand = UnityEngine.Random.Range(0, iCurentFreeRabbit);
            iRabbitPosedPosition = GetFreeRabbitPosition(iCurentRand);
            if (iHightLevelEnable > 1)
            {
                iCurentRabbitKind = UnityEngine.Random.Range(0, iHightLevelEnable);
            }

            FillRabbitPosition(iNumRabbit, iRabbitPosedPosition, iCurentRabbitKind);
            iNumRabbit++;

            if (iNumRabbit == iNumRabbitPosition)
            {
                // Forces the loop to end once every rabbit slot is filled.
                iPositionLoop = iEndLoop;
            }
        }
    }

    void FillRabbitPosition(int iCurentRabbit, int iCurentPos, int iRabitType)
    {
        // Spawns the chosen kind at the position marker and wires its direction and aim transforms
        // before Init.
        m_CrazyRabbit[iCurentRabbit] = (GameObject)Instantiate(m_CrazyRabbitPrefabs[iRabitType], m_CurentLevelContent.m_RabbitPositionList[iCurentPos].m_PositionMarker.transform.position, Quaternion.identity);
        m_CrazyRabbit[iCurentRabbit].GetComponent<Rabbit_Cell>().MainDirect = MainDirect.transform;
        m_CrazyRabbit[iCurentRabbit].GetComponent<Rabbit_Cell>().AimTarget = AimTarget.transform;
        m_CrazyRabbit[iCurentRabbit].GetComponent<Rabbit_Cell>().Init();

        // Restores obstacle and shelter, shows the support and hides the fill place, the reverse
        // of ResetLevelObjects.
        if (m_CurentLevelContent.m_RabbitPositionList[iCurentPos].m_HidingObstacle != null)
        {
            m_CrazyRabbit[iCurentRabbit].GetComponent<Rabbit_Cell>().m_HidingObstacle = m_CurentLevelContent.m_RabbitPositionList[iCurentPos].m_HidingObstacle;
            m_CurentLevelContent.m_RabbitPositionList[iCurentPos].m_HidingObstacle.Restore();
        }

        if (m_CurentLevelContent.m_RabbitPositionList[iCurentPos].m_Shelter != null)
        {
            m_CurentLevelContent.m_RabbitPositionList[iCurentPos].m_Shelter.GetComponent<HidingObstacle>().Restore();
        }

        if (m_CurentLevelContent.m_RabbitPositionList[iCurentPos].m_Support != null)
        {
            m_CurentLevelContent.m_RabbitPositionList[iCurentPos].m_Support.SetActive(true);
        }

        if (m_CurentLevelContent.m_RabbitPositionList[iCurentPos].m_FillPlace != null)
        {
            m_CurentLevelContent.m_RabbitPositionList[iCurentPos].m_FillPlace.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the iCurendRand-th unused position (0-based, list order) and marks it used. With
    /// positions 1 and 3 taken, rand 2 skips 0 and 2 and returns 4. Returns 0 without marking
    /// anything when no such position exists.
    /// </summary>
    int GetFreeRabbitPosition(int iCurendRand)
    {
        int iPositionLoop;
        int iLoopCount = 0;

        for (iPositionLoop = 0; iPositionLoop < iNumFreeRabbitPosition; iPositionLoop++)
        {
            if (m_CurentLevelContent.m_RabbitPositionList[iPositionLoop].iUseCurenPos == 0)
            {
                if (iCurendRand == iLoopCount)
                {
                    m_CurentLevelContent.m_RabbitPositionList[iPositionLoop].iUseCurenPos = 1;
                    return iPositionLoop;
                }
                else
                {
                    iLoopCount++;
                }
            }
        }
        return 0;
    }
    //---------------------------shooting-------------------
    void ShotManager()
    {
        // Counts rabbits in STATE_WAITING, picks one at random and calls its Shoot; does nothing
        // when none are waiting.
        iNumFreeRabbitPosition = 0;
        int iRabbitLoop;
        int iCurentFreeRand;
        int iCurentFreeLoop = 0;
        //----------- proving free rabbits--------
        for (iRabbitLoop = 0; iRabbitLoop < iNumRabbitPosition; iRabbitLoop++)
        {
            if (m_CrazyRabbit[iRabbitLoop].GetComponent<Rabbit_Cell>().en_RabbitState == enumRabbitState.STATE_WAITING)
            {
                iNumFreeRabbitPosition++;
            }
        }

        if (iNumFreeRabbitPosition > 0)
        {
            iCurentFreeRand = UnityEngine.Random.Range(0, iNumFreeRabbitPosition);
            for (iRabbitLoop = 0; iRabbitLoop < iNumRabbitPosition; iRabbitLoop++)
            {
                if (m_CrazyRabbit[iRabbitLoop].GetComponent<Rabbit_Cell>().en_RabbitState == enumRabbitState.STATE_WAITING)
                {
                    if (iCurentFreeRand == iCurentFreeLoop)
                    {
                        m_CrazyRabbit[iRabbitLoop].GetComponent<Rabbit_Cell>().Shoot();
                        // Ends the loop after the single shot.
                        iRabbitLoop = iNumRabbitPosition;
                    }
                    else
                    {
                        iCurentFreeLoop++;
                    }
                }
            }
        }
    }

    void AllRabbitEmotions()
    {
        iNumFreeRabbitPosition = 0;
        int iRabbitLoop;
        int iCurendRand;
        //----------- proving free rabbits--------
        for (iRabbitLoop = 0; iRabbitLoop < iNumRabbitPosition; iRabbitLoop++)
        {
            if (m_CrazyRabbit[iRabbitLoop].GetComponent<Rabbit_Cell>().en_RabbitState == enumRabbitState.STATE_WAITING)
            {
                // Range(0, 2) returns 0 or 1, giving each waiting rabbit a one-in-two chance of
                // Joy.
                iCurendRand = UnityEngine.Random.Range(0, 2);
                if (iCurendRand == 1)
                {
                    m_CrazyRabbit[iRabbitLoop].GetComponent<Rabbit_Cell>().Joy();
                }
            }
        }
    }

    void HitInObject(GameObject curentGameObject)
    {
        // Rabbit, obstacle and bullet components are checked independently, so one object can
        // receive several hits.
        if (curentGameObject.GetComponent<Rabbit_Cell>() != null)
        {
            curentGameObject.GetComponent<Rabbit_Cell>().HitToRabit(curentGameObject.transform.position);
        }

        if (curentGameObject.GetComponent<HidingObstacle>() != null)
        {
            curentGameObject.GetComponent<HidingObstacle>().HitObstacle(1, curentGameObject.transform.position);
        }

        Bullet curentBullet = curentGameObject.GetComponent<Bullet>();
        if (curentBullet != null)
        {
            curentBullet.HitBullet();
            if (GameParameter.instace.en_GameMode == enumGameMode.GAME_MODE_PUMPKIN)
            {
                // In pumpkin mode each bullet shot down counts toward iNeutralizePumpkin and sets
                // iUpdateHut.
                GameParameter.instace.iNeutralizePumpkin++;
                GameParameter.instace.iUpdateHut = 1;
            }

            enumSoundType curentSoundHit = enumSoundType.SOUND_HIT_TO_PUMPKIN_01;
            if (curentBullet.en_BulletType == enumBulletType.BULLET_TYPE_WATERMELON)
            {
                curentSoundHit = enumSoundType.SOUND_HIT_TO_WATERMELON_01;
            }
            if (curentBullet.en_BulletType == enumBulletType.BULLET_TYPE_APPLE)
            {
                curentSoundHit = enumSoundType.SOUND_HIT_TO_APPLE_01;
            }
            // Adding 0 or 1 picks the chosen sound or the enum member after it.
            curentSoundHit += UnityEngine.Random.Range(0, 2);
            SoundManager.instance.PlaySound(curentSoundHit);
        }
    }
}
