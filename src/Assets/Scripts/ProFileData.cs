/*
 * Plain data structs for saved settings and per-player progress. ProFile.str_ProFileData holds the
 * structProFileData that Music and SoundManager read their volumes from.
 */
using UnityEngine;

/// <summary>
/// Per-player progress; the numbered groups, such as iUnlockLevel_01 to _10, are separate ints
/// rather than arrays.
/// </summary>
public struct structPlayerData
{
	public string sPlayerName;
	public int iGameFail;
	public int iDifficult;
	public int iCurentLevel;
	public int iScoress;
	public int iCoins;
	public int iKeyRedemption;
	public int iUpdateHut;
	public int iEnableLevel;
	public int iCompliteLevel;
	public int iCurentLife;
	public int i_FerstStart;
	public int iTopPumpkin;
	public int i_FerstPumpkinStart;
	public int iReserv_07;
	public int iBonus01;
	public int iBonus02;
	public int iBonus03;
	public int iBonus04;
	public int iBonus05;
	public int iBonus06;
	public int iBonus07;
	public int iBonus08;
	public int iBonus09;
	public int iUnlockLevel_01;
	public int iUnlockLevel_02;
	public int iUnlockLevel_03;
	public int iUnlockLevel_04;
	public int iUnlockLevel_05;
	public int iUnlockLevel_06;
	public int iUnlockLevel_07;
	public int iUnlockLevel_08;
	public int iUnlockLevel_09;
	public int iUnlockLevel_10;
	public int iItemCollectParts_01;
	public int iItemCollectParts_02;
	public int iItemCollectParts_03;
	public int iItemCollectParts_04;
	public int iItemCollectParts_05;
	public int iItemCollectParts_06;
	public int iItemCollectParts_07;
	public int iItemCollectParts_08;
	public int iItemCollectParts_09;
	public int iItemCollectParts_10;
}

public struct structProFileData
{
	public int iUseCurentProfile;
	public int iCurentPlayer;
	public int OPTONS_iVideoMode;
	public int OPTONS_iFullScren;
	public int OPTONS_iScrWidth;
	public int OPTONS_iScrHeight;
	public double OPTONS_dAspectRatio;
	/// <summary>
	/// SoundManager reads this value in Awake as its one-shot sound volume.
	/// </summary>
	public double OPTONS_dSoundVol;
	/// <summary>
	/// Music reads this value as the target volume for fades and as the numerator of the fade rate,
	/// converting it to float first.
	/// </summary>
	public double OPTONS_dMusicVol;
	public double OPTONS_dSFXVol;
	public double OPTONS_Rezerv_01;
	public double OPTONS_Rezerv_02;
	public double OPTONS_Rezerv_03;
	public double OPTONS_Rezerv_04;
	public structPlayerData[] strPlayerData;
}
