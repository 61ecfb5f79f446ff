/*
 * Runs the end-of-round results panel for two game modes: pumpkin mode and the other mode, which
 * counts pabbits and coins. ResetPanelMenuResults starts it by showing the stored totals, calling
 * the matching check method to update and save the profile and set iUseNewTop, and arming the
 * state machine. Update then counts the score up in steps every 0.1 s. In pumpkin mode it goes
 * straight to a shrinking, fading-in "new top" label when there is a record. In the other mode it
 * first counts coins. Both count-ups share iShowCounter, iShowCountStep and fShowCountStepTime,
 * and each prepare state resets them.
 */
using UnityEngine;

public class NGUI_MenuResults : MonoBehaviour {
	public UILabel ScoreLabel;
    public UILabel CoinLabel;
	public UILabel AllCoinLabel;
	public UILabel TopScoreLabel;
	public UILabel NewTopScoreLabel;

    public UILabel LabelPlay;
    public UILabel LabelOk;

    /// <summary>
    /// Each check method runs its save body only while this is 0.
    /// </summary>
    int iSaveData;
    int iCurentScore;

    /// <summary>
    /// Update does nothing until ResetPanelMenuResults sets this to 1, so the panel is idle before
    /// the first reset.
    /// </summary>
    int iMenuResultsShow;
    enumResultsShow en_ResultsShow;
	int iShowCounter;
	int iShowCountStep = 1;
	/// <summary>
	/// Each count-up uses a step of total / 8. The loop ends only once the counter passes the
	/// total. For a total of 30 the step is 3, and the counter passes 30 on the 11th tick, about
	/// 1.1 s.
	/// </summary>
	int iNumCountStep = 8;
	float fShowCountStepTime;

    float fNewFontSize;
    int iUseNewTop;

    int iAllCoins;

    void Start() {
        // The label stays hidden until the new-top animation fades it in.
        NewTopScoreLabel.alpha = 0;
    }

	void Update () {
        if (iMenuResultsShow == 1) {
            switch (en_ResultsShow) {
                case enumResultsShow.SHOW_DEFAULT:
                    break;

                case enumResultsShow.SHOW_PREPARE_TOPSCORES:

					if (GameParameter.instace.en_GameMode == enumGameMode.GAME_MODE_PUMPKIN) {
						// Integer division can give 0. For example, 5 pabbits give 5/8 = 0, which
						// is clamped to 1, so the counter passes 5 on the 6th tick. A total of 0
						// ends on the first tick.
						iShowCountStep = GameParameter.instace.iNeutralizePumpkin / iNumCountStep;
					} else {
						iShowCountStep = GameParameter.instace.iNeutralizePabbits / iNumCountStep;
					}

					if (iShowCountStep < 1) {
						iShowCountStep = 1;
					}

					fShowCountStepTime = 0;
                    iShowCounter = 0;
                    en_ResultsShow = enumResultsShow.SHOW_COUNT_TOPSCORES;
                    break;

                case enumResultsShow.SHOW_COUNT_TOPSCORES:

					fShowCountStepTime += Time.deltaTime;

                    if (fShowCountStepTime > 0.1f) {
                        SoundManager.instance.PlaySound(enumSoundType.SOUND_COUNTER);
						// Any time beyond 0.1 s is dropped, so ticks come at intervals slightly
						// longer than 0.1 s and depend on frame timing.
						fShowCountStepTime = 0;
						iShowCounter += iShowCountStep;

						// Pumpkin mode has no coin count-up, which matches CheckPumpkinResults
						// adding no coins to the profile.
						if (GameParameter.instace.en_GameMode == enumGameMode.GAME_MODE_PUMPKIN) {
							if (iShowCounter > GameParameter.instace.iNeutralizePumpkin) {
								iShowCounter = GameParameter.instace.iNeutralizePumpkin;

                                if (iUseNewTop == 1) {
                                    en_ResultsShow = enumResultsShow.SHOW_PREPARE_NEW_TOPSCORES;
                                } else {
                                    en_ResultsShow = enumResultsShow.SHOW_DEFAULT;
                                }
							}
						} else {
							if (iShowCounter > GameParameter.instace.iNeutralizePabbits) {
								iShowCounter = GameParameter.instace.iNeutralizePabbits;
                                en_ResultsShow = enumResultsShow.SHOW_PREPARE_COINS;
							}
						}

                        // This is written after the clamp, so the last tick shows the exact total
                        // rather than an overshoot.
                        ScoreLabel.text = iShowCounter.ToString();
                    }
                    break;

                case enumResultsShow.SHOW_PREPARE_NEW_TOPSCORES:
                    NewTopScoreLabel.fontSize = 80;
                    fNewFontSize = 0;
                    en_ResultsShow = enumResultsShow.SHOW_NEW_TOPSCORES;
                    SoundManager.instance.PlaySound(enumSoundType.SOUND_GET_NEW_TOP);

                    // Both routes into this state need iUseNewTop == 1. TopScoreLabel has shown
                    // the old stored record since the reset, and here it switches to the new one.
                    if (iUseNewTop == 1) {
						if (GameParameter.instace.en_GameMode == enumGameMode.GAME_MODE_PUMPKIN) {
							TopScoreLabel.text = GameParameter.instace.iNeutralizePumpkin.ToString();

						} else {
							TopScoreLabel.text = GameParameter.instace.iNeutralizePabbits.ToString();
						}

                        GameBarManager.instance.UpdateTopScores();
                    }
                    break;

                case enumResultsShow.SHOW_NEW_TOPSCORES:
                    // fNewFontSize is a 0-to-1 progress value that gains 10 per second, so the
                    // effect lasts about 0.1 s. At 0.5 the font size is 62 and alpha is 0.5. At 1
                    // they are 44 and 1. This state never moves on, so it keeps holding those
                    // values.
                    fNewFontSize += 10 * Time.deltaTime;

                    if (fNewFontSize > 1) {
                        fNewFontSize = 1;
                    }

                    NewTopScoreLabel.fontSize = 80 - (int)(fNewFontSize * 36);
                    NewTopScoreLabel.alpha = fNewFontSize;

                    break;

				case enumResultsShow.SHOW_PREPARE_COINS:
					iShowCountStep = GameParameter.instace.iCoins / iNumCountStep;

					if (iShowCountStep < 1) {
						iShowCountStep = 1;
					}

					fShowCountStepTime = 0;
					iShowCounter = 0;
					en_ResultsShow = enumResultsShow.SHOW_COUNT_COINS;
					break;

				case enumResultsShow.SHOW_COUNT_COINS:
                    int iCoinSoure = 0;
					fShowCountStepTime += Time.deltaTime;

                    if (fShowCountStepTime > 0.1f) {
                        SoundManager.instance.PlaySound(enumSoundType.SOUND_COUNTER);
						fShowCountStepTime = 0;
						iShowCounter += iShowCountStep;

						if (iShowCounter > GameParameter.instace.iCoins) {
							iShowCounter = GameParameter.instace.iCoins;
							if (iUseNewTop == 1) {
								en_ResultsShow = enumResultsShow.SHOW_PREPARE_NEW_TOPSCORES;
							} else {
								en_ResultsShow = enumResultsShow.SHOW_DEFAULT;
							}
						}

						// The game bar counts down from the round's coins to 0 while CoinLabel
						// counts up. iAllCoins holds the total from before the round. With 100
						// stored and 20 earned, the step is 2 and the label ends at 120.
						int iShowCount = GameParameter.instace.iCoins - iShowCounter;
						GameBarManager.instance.CoinsLabel.text = iShowCount.ToString();


                        iCoinSoure = iAllCoins + iShowCounter;
                        CoinLabel.text = iCoinSoure.ToString();
                    }
					break;
            }
        }
    }
    
    enum enumResultsShow {
        SHOW_DEFAULT,
        SHOW_PREPARE_TOPSCORES,
        SHOW_COUNT_TOPSCORES,
		SHOW_PREPARE_COINS,
		SHOW_COUNT_COINS,
        SHOW_PREPARE_NEW_TOPSCORES,
        SHOW_NEW_TOPSCORES
    }
    //--------------------------------------------------------------
    public void ResetPanelMenuResults() {
		// This is read before the check methods run, so for the non-pumpkin mode iAllCoins
		// excludes this round's coins, which CheckSaveResults adds. That keeps the coin count-up
		// from counting them twice.
		CoinLabel.text = ProFile.str_PlayerData.iCoins.ToString();

		iAllCoins = ProFile.str_PlayerData.iCoins;

		if (GameParameter.instace.en_GameMode == enumGameMode.GAME_MODE_PUMPKIN) {
			TopScoreLabel.text = ProFile.str_PlayerData.iTopPumpkin.ToString();
			CheckPumpkinResults();
		} else {
			TopScoreLabel.text = ProFile.str_PlayerData.iScoress.ToString();
			CheckSaveResults();
		}
		ScoreLabel.text = "0";
        iMenuResultsShow = 1;
        en_ResultsShow = enumResultsShow.SHOW_PREPARE_TOPSCORES;
        NewTopScoreLabel.alpha = 0;

        // A failed round shows the Ok label in place of Play.
        if (GameParameter.instace.iGameFail == 0) {
            LabelPlay.enabled = true;
            LabelOk.enabled = false;    
        } else {
            LabelPlay.enabled = false;
            LabelOk.enabled = true;    
        }
    }
    //-------------------------------------------
    public void CheckSaveResults() {
        iUseNewTop = 0;
        
        if (iSaveData == 0) {
            iCurentScore = GameParameter.instace.iNeutralizePabbits;

            // 25 or more pabbits unlock the level flag chosen by iCurentLevel. Level values other
            // than 0 to 3 unlock nothing.
            if (GameParameter.instace.iNeutralizePabbits > 24) {
                if (ProFile.str_PlayerData.iCurentLevel == 0) {
                    ProFile.str_PlayerData.iUnlockLevel_01 = 1;
                }

                if (ProFile.str_PlayerData.iCurentLevel == 1) {
                    ProFile.str_PlayerData.iUnlockLevel_02 = 1;
                }

                if (ProFile.str_PlayerData.iCurentLevel == 2) {
                    ProFile.str_PlayerData.iUnlockLevel_03 = 1;
                }

                if (ProFile.str_PlayerData.iCurentLevel == 3) {
                    ProFile.str_PlayerData.iUnlockLevel_04 = 1;
                }
            }

            // The comparison is strict, so equalling the record does not count as a new top and
            // skips that animation.
            if (iCurentScore > ProFile.str_PlayerData.iScoress) {
                ProFile.str_PlayerData.iScoress = iCurentScore;
                iUseNewTop = 1;
            }

            // The round's coins, fail flag, completed-level count and life points are copied into
            // the profile before the two save calls.
            ProFile.str_PlayerData.iCoins += GameParameter.instace.iCoins;
            ProFile.str_PlayerData.iGameFail = GameParameter.instace.iGameFail;
			ProFile.str_PlayerData.iCompliteLevel = GameParameter.instace.iCompliteLevelCounter;
            ProFile.str_PlayerData.iCurentLife = GameParameter.instace.iLifePoint;
            ProFile.SaveCurentPlayer();

            ProFile.SaveProFile();

            iSaveData = 0;
        }
    }
	//-------------------------------------------
	public void CheckPumpkinResults() {
		iUseNewTop = 0;
		
		if (iSaveData == 0) {
            iCurentScore = GameParameter.instace.iNeutralizePumpkin;

			// A record here only sets the flag. The pumpkin count-up then goes straight to the
			// new-top animation, with no coin stage.
			if (iCurentScore > ProFile.str_PlayerData.iTopPumpkin) {
                ProFile.str_PlayerData.iTopPumpkin = iCurentScore;
                iUseNewTop = 1;
            }

            ProFile.SaveCurentPlayer();
            ProFile.SaveProFile();

            iSaveData = 0;
        }
	}
}
