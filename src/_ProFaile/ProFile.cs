/*
 * Keeps one game profile (shared settings plus an array of player save slots) in static fields and
 * moves it to and from storage. The static constructor fills every field with defaults and then
 * calls LoadProFile, so the first touch of ProFile loads saved data automatically.
 * iCurenSaveSistem picks the backend: 0 uses a binary file in the user's documents folder, 1 uses
 * Unity PlayerPrefs keys. On the first run either backend writes the defaults back out. Game code
 * edits str_PlayerData, copies it into its slot with SaveCurentPlayer, then calls SaveProFile;
 * LoadCurentPlayer copies the slot at iCurentPlayer back into str_PlayerData.
 */
using UnityEngine;
using System.IO;

public static class ProFile
{
	/// <summary>
	/// Sets the length of strPlayerData and the bound of every slot loop, so iCurentPlayer must
	/// stay between 0 and this value minus one. At 1, only slot 0 exists.
	/// </summary>
	static int NUM_SAVE_BLOOKS = 1;
	/// <summary>
	/// LoadProFile and SaveProFile test only the values 0 and 1, so any other value makes both of
	/// them do nothing.
	/// </summary>
	static int iCurenSaveSistem = 1; // 0 = ios, 1 = гугл
	/// <summary>
	/// Working copy of the active slot. The save methods never read this field, only
	/// str_ProFileData, so edits count only after SaveCurentPlayer puts it back into the array.
	/// </summary>
	public static structPlayerData str_PlayerData; //Данные текущего плеера
	public static structProFileData str_ProFileData; //Общие данные игры
	public static string sGameName; //Имя приложения
	public static string sCurentDirectory; //Текущая директория
	/// <summary>
	/// Full path of the binary profile file, used by Ios_LoadProFile and Ios_SaveProFile. Like
	/// sCurentDirectory and sGameName, it is assigned only when iCurenSaveSistem is 0.
	/// </summary>
	static string sCurentPat;
	/// <summary>
	/// Runs once before the first use of any ProFile member. The array is allocated and filled with
	/// defaults before any loading, so both backends can write into existing slots and a first-run
	/// save has complete data to store.
	/// </summary>
	static ProFile()
	{
		if(iCurenSaveSistem == 0)
		{
            // The leading slash makes the name a subfolder when it is appended to the documents
            // path; the file then sits one level below it as ProFile.dat.
            sGameName = "/MoonShineRabbit"; //HomeDirectory DocumentsAndSettings
            sCurentDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments)+sGameName;
            sCurentPat = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments)+sGameName+"/ProFile.dat";
		}
		
		//Чиним сериализацию
		str_ProFileData.strPlayerData = new structPlayerData[NUM_SAVE_BLOOKS];
		str_ProFileData.iUseCurentProfile = 0; //Видна ли игра в списке сохранений
		str_ProFileData.iCurentPlayer = 0; //Текущий плеер
		str_ProFileData.OPTONS_iVideoMode = 0;
		str_ProFileData.OPTONS_iFullScren = 0;
		// The default resolution of 1024 by 768 gives the aspect ratio set on the next lines: 1024
		// / 768 ≈ 1.333.
		str_ProFileData.OPTONS_iScrWidth = 1024;
		str_ProFileData.OPTONS_iScrHeight = 768;
		str_ProFileData.OPTONS_dAspectRatio = 1.333f;
		str_ProFileData.OPTONS_dSoundVol = 0.6f;
		str_ProFileData.OPTONS_dMusicVol = 0.3f;
		str_ProFileData.OPTONS_dSFXVol = 0.3f;
		str_ProFileData.OPTONS_Rezerv_01 = 0;
		str_ProFileData.OPTONS_Rezerv_02 = 0;
		str_ProFileData.OPTONS_Rezerv_03 = 0;
		str_ProFileData.OPTONS_Rezerv_04 = 0;
		
		//Чиним сериализацию
		for(int i = 0;i < NUM_SAVE_BLOOKS;i++)
		{
		str_ProFileData.strPlayerData[i].sPlayerName = "Player";
		str_ProFileData.strPlayerData[i].iGameFail = 0;
		str_ProFileData.strPlayerData[i].iDifficult = 0;
		str_ProFileData.strPlayerData[i].iEnableLevel = 0;
		str_ProFileData.strPlayerData[i].iCurentLevel = 0;
		str_ProFileData.strPlayerData[i].iScoress = 0;
		str_ProFileData.strPlayerData[i].iCompliteLevel = 0;
		str_ProFileData.strPlayerData[i].iCoins = 0;
		// Slot defaults other than zero are 3 here and 4 for iCurentLife. PlayerPrefs returns 0
		// for a missing key, so these defaults survive only until the first load from storage.
		str_ProFileData.strPlayerData[i].iKeyRedemption = 3;
		str_ProFileData.strPlayerData[i].iUpdateHut = 0;
		str_ProFileData.strPlayerData[i].iCurentLife = 4;
		str_ProFileData.strPlayerData[i].i_FerstStart = 0;
		str_ProFileData.strPlayerData[i].iTopPumpkin = 0;
		str_ProFileData.strPlayerData[i].i_FerstPumpkinStart = 0;
		str_ProFileData.strPlayerData[i].iReserv_07 = 0;
		str_ProFileData.strPlayerData[i].iBonus01 = 0;
		str_ProFileData.strPlayerData[i].iBonus02 = 0;
		str_ProFileData.strPlayerData[i].iBonus03 = 0;
		str_ProFileData.strPlayerData[i].iBonus04 = 0; 
		str_ProFileData.strPlayerData[i].iBonus05 = 0;
		str_ProFileData.strPlayerData[i].iBonus06 = 0; 
		str_ProFileData.strPlayerData[i].iBonus07 = 0;
		str_ProFileData.strPlayerData[i].iBonus08 = 0;
		str_ProFileData.strPlayerData[i].iBonus09 = 0;
		str_ProFileData.strPlayerData[i].iUnlockLevel_01 = 0; //Цветы
		str_ProFileData.strPlayerData[i].iUnlockLevel_02 = 0;
		str_ProFileData.strPlayerData[i].iUnlockLevel_03 = 0;
		str_ProFileData.strPlayerData[i].iUnlockLevel_04 = 0;
		str_ProFileData.strPlayerData[i].iUnlockLevel_05 = 0;
		str_ProFileData.strPlayerData[i].iUnlockLevel_06 = 0;
		str_ProFileData.strPlayerData[i].iUnlockLevel_07 = 0;
		str_ProFileData.strPlayerData[i].iUnlockLevel_08 = 0;
		str_ProFileData.strPlayerData[i].iUnlockLevel_09 = 0;
		str_ProFileData.strPlayerData[i].iUnlockLevel_10 = 0; //Костюмы
		str_ProFileData.strPlayerData[i].iItemCollectParts_01 = 0;
		str_ProFileData.strPlayerData[i].iItemCollectParts_02 = 0;
		str_ProFileData.strPlayerData[i].iItemCollectParts_03 = 0;
		str_ProFileData.strPlayerData[i].iItemCollectParts_04 = 0;
		str_ProFileData.strPlayerData[i].iItemCollectParts_05 = 0;
		str_ProFileData.strPlayerData[i].iItemCollectParts_06 = 0;
		str_ProFileData.strPlayerData[i].iItemCollectParts_07 = 0;
		str_ProFileData.strPlayerData[i].iItemCollectParts_08 = 0;
		str_ProFileData.strPlayerData[i].iItemCollectParts_09 = 0;
		str_ProFileData.strPlayerData[i].iItemCollectParts_10 = 0; //Аксессуары
		}
		// Fills str_PlayerData from the default slot so it holds valid data even if loading fails;
		// LoadProFile calls LoadCurentPlayer again after reading stored values.
		LoadCurentPlayer();
		LoadProFile();
	}
	public static void InitProFile()
	{
	}
	public static void ResetProFile()
	{
		
	}
	
	/// <summary>
	/// Dispatches on iCurenSaveSistem. Both backend loaders finish by calling LoadCurentPlayer, so
	/// str_PlayerData matches the loaded slot when this returns.
	/// </summary>
	public static void LoadProFile()
	{
		if(iCurenSaveSistem == 0)
		{
			Ios_LoadProFile();
		}
		if(iCurenSaveSistem == 1)
		{
			PlayerPrefs_LoadProFile();
		}
	}
	
	/// <summary>
	/// Whether this loads depends only on whether the marker key exists, not on its stored value.
	/// When the marker is present, any other key that is missing reads as 0, 0f or an empty string,
	/// not the constructor default.
	/// </summary>
	public static void PlayerPrefs_LoadProFile()
	{
		// On the first run this key is absent, which sends control to the else branch to store the
		// defaults.
		if(PlayerPrefs.HasKey("MoonShineRabbit_Ver"))
		{
			// The key names here must match PlayerPrefs_SaveProFile exactly; renaming a key on one
			// side makes existing saves load that field as 0.
			str_ProFileData.iUseCurentProfile = PlayerPrefs.GetInt("Ad_iUse");
			str_ProFileData.iCurentPlayer = PlayerPrefs.GetInt("Ad_iCurentPlayer");
			str_ProFileData.OPTONS_iVideoMode = PlayerPrefs.GetInt("Ad_iVideoMode");
			str_ProFileData.OPTONS_iFullScren = PlayerPrefs.GetInt("Ad_iFullScren");
			str_ProFileData.OPTONS_iScrWidth = PlayerPrefs.GetInt("Ad_iScrWidth");
			str_ProFileData.OPTONS_iScrHeight = PlayerPrefs.GetInt("Ad_iScrHeight");
			str_ProFileData.OPTONS_dAspectRatio = PlayerPrefs.GetFloat("Ad_dAspectRatio");
			str_ProFileData.OPTONS_dSoundVol = PlayerPrefs.GetFloat("Ad_dSoundVol");
			str_ProFileData.OPTONS_dMusicVol = PlayerPrefs.GetFloat("Ad_dMusicVol");
			str_ProFileData.OPTONS_dSFXVol = PlayerPrefs.GetFloat("Ad_dSFXVol");
			str_ProFileData.OPTONS_Rezerv_01 = PlayerPrefs.GetFloat("Ad_Rezerv_01");
			str_ProFileData.OPTONS_Rezerv_02 = PlayerPrefs.GetFloat("Ad_Rezerv_02");
			str_ProFileData.OPTONS_Rezerv_03 = PlayerPrefs.GetFloat("Ad_Rezerv_03");
			str_ProFileData.OPTONS_Rezerv_04 = PlayerPrefs.GetFloat("Ad_Rezerv_04");
			
			//Чиним сериализацию
			for(int i = 0;i < NUM_SAVE_BLOOKS;i++)
			{
				// The keys have no slot index in them, so every slot in this loop reads the same
				// stored values.
				str_ProFileData.strPlayerData[i].sPlayerName = PlayerPrefs.GetString("Ad_sPlayerName");
				// Several keys do not match their field names (this one, the next two, and the
				// Ad_Reserv_03 to 07 group). Existing saves depend on these key strings, so they
				// must stay unchanged even if the fields are renamed.
				str_ProFileData.strPlayerData[i].iGameFail = PlayerPrefs.GetInt("Ad_iUseCurSl");
				str_ProFileData.strPlayerData[i].iDifficult = PlayerPrefs.GetInt("Ad_iDiff");
				str_ProFileData.strPlayerData[i].iEnableLevel = PlayerPrefs.GetInt("Ad_SpeedLimit");
				str_ProFileData.strPlayerData[i].iCurentLevel = PlayerPrefs.GetInt("Ad_CurLevel");
				str_ProFileData.strPlayerData[i].iScoress = PlayerPrefs.GetInt("Ad_iScoress");
				str_ProFileData.strPlayerData[i].iCompliteLevel = PlayerPrefs.GetInt("Ad_iCompliteLevel");
				str_ProFileData.strPlayerData[i].iCoins = PlayerPrefs.GetInt("Ad_iCoins");
				str_ProFileData.strPlayerData[i].iKeyRedemption = PlayerPrefs.GetInt("Ad_iKeyRedemption");
				str_ProFileData.strPlayerData[i].iUpdateHut = PlayerPrefs.GetInt("Ad_UpdateHut");
				
				str_ProFileData.strPlayerData[i].iCurentLife = PlayerPrefs.GetInt("Ad_Reserv_03");
				str_ProFileData.strPlayerData[i].i_FerstStart = PlayerPrefs.GetInt("Ad_Reserv_04");
				str_ProFileData.strPlayerData[i].iTopPumpkin = PlayerPrefs.GetInt("Ad_Reserv_05");
				str_ProFileData.strPlayerData[i].i_FerstPumpkinStart = PlayerPrefs.GetInt("Ad_Reserv_06");
				str_ProFileData.strPlayerData[i].iReserv_07 = PlayerPrefs.GetInt("Ad_Reserv_07");
				
				str_ProFileData.strPlayerData[i].iBonus01 = PlayerPrefs.GetInt("Ad_Bo01");
				str_ProFileData.strPlayerData[i].iBonus02 = PlayerPrefs.GetInt("Ad_Bo02");
				str_ProFileData.strPlayerData[i].iBonus03 = PlayerPrefs.GetInt("Ad_Bo03");
				str_ProFileData.strPlayerData[i].iBonus04 = PlayerPrefs.GetInt("Ad_Bo04");
				str_ProFileData.strPlayerData[i].iBonus05 = PlayerPrefs.GetInt("Ad_Bo05");
				str_ProFileData.strPlayerData[i].iBonus06 = PlayerPrefs.GetInt("Ad_Bo06");
				str_ProFileData.strPlayerData[i].iBonus07 = PlayerPrefs.GetInt("Ad_Bo07");
				str_ProFileData.strPlayerData[i].iBonus08 = PlayerPrefs.GetInt("Ad_Bo08");
				str_ProFileData.strPlayerData[i].iBonus09 = PlayerPrefs.GetInt("Ad_Bo09");
				
				str_ProFileData.strPlayerData[i].iUnlockLevel_01 = PlayerPrefs.GetInt("Ad_UnloLe_01");
				str_ProFileData.strPlayerData[i].iUnlockLevel_02 = PlayerPrefs.GetInt("Ad_UnloLe_02");
				str_ProFileData.strPlayerData[i].iUnlockLevel_03 = PlayerPrefs.GetInt("Ad_UnloLe_03");
				str_ProFileData.strPlayerData[i].iUnlockLevel_04 = PlayerPrefs.GetInt("Ad_UnloLe_04");
				str_ProFileData.strPlayerData[i].iUnlockLevel_05 = PlayerPrefs.GetInt("Ad_UnloLe_05");
				str_ProFileData.strPlayerData[i].iUnlockLevel_06 = PlayerPrefs.GetInt("Ad_UnloLe_06");
				str_ProFileData.strPlayerData[i].iUnlockLevel_07 = PlayerPrefs.GetInt("Ad_UnloLe_07");
				str_ProFileData.strPlayerData[i].iUnlockLevel_08 = PlayerPrefs.GetInt("Ad_UnloLe_08");
				str_ProFileData.strPlayerData[i].iUnlockLevel_09 = PlayerPrefs.GetInt("Ad_UnloLe_09");
				str_ProFileData.strPlayerData[i].iUnlockLevel_10 = PlayerPrefs.GetInt("Ad_UnloLe_10");
				
				str_ProFileData.strPlayerData[i].iItemCollectParts_01 = PlayerPrefs.GetInt("Ad_ItCoPa_01");
				str_ProFileData.strPlayerData[i].iItemCollectParts_02 = PlayerPrefs.GetInt("Ad_ItCoPa_02");
				str_ProFileData.strPlayerData[i].iItemCollectParts_03 = PlayerPrefs.GetInt("Ad_ItCoPa_03");
				str_ProFileData.strPlayerData[i].iItemCollectParts_04 = PlayerPrefs.GetInt("Ad_ItCoPa_04");
				str_ProFileData.strPlayerData[i].iItemCollectParts_05 = PlayerPrefs.GetInt("Ad_ItCoPa_05");
				str_ProFileData.strPlayerData[i].iItemCollectParts_06 = PlayerPrefs.GetInt("Ad_ItCoPa_06");
				str_ProFileData.strPlayerData[i].iItemCollectParts_07 = PlayerPrefs.GetInt("Ad_ItCoPa_07");
				str_ProFileData.strPlayerData[i].iItemCollectParts_08 = PlayerPrefs.GetInt("Ad_ItCoPa_08");
				str_ProFileData.strPlayerData[i].iItemCollectParts_09 = PlayerPrefs.GetInt("Ad_ItCoPa_09");
				str_ProFileData.strPlayerData[i].iItemCollectParts_10 = PlayerPrefs.GetInt("Ad_ItCoPa_10");
			}
			
		}
		else
		{
			// The marker is set before SaveProFile, and PlayerPrefs_SaveProFile ends with
			// PlayerPrefs.Save, so the marker and the default values are written to disk together.
			// The next launch then takes the load branch.
			PlayerPrefs.SetInt("MoonShineRabbit_Ver", 1);
			SaveProFile();
		}
		// Runs on both branches, so str_PlayerData reflects either the loaded values or the
		// defaults just saved.
		LoadCurentPlayer();
	}
	
	/// <summary>
	/// Writes the shared settings and then the fields of slot 0 under fixed keys, the same ones
	/// PlayerPrefs_LoadProFile reads. With NUM_SAVE_BLOOKS at 1, slot 0 is the whole array.
	/// </summary>
	public static void PlayerPrefs_SaveProFile()
	{
		PlayerPrefs.SetInt("Ad_iUse", str_ProFileData.iUseCurentProfile);
		PlayerPrefs.SetInt("Ad_iCurentPlayer", str_ProFileData.iCurentPlayer);
		PlayerPrefs.SetInt("Ad_iVideoMode", str_ProFileData.OPTONS_iVideoMode);
		PlayerPrefs.SetInt("Ad_iFullScren", str_ProFileData.OPTONS_iFullScren);
		PlayerPrefs.SetInt("Ad_iScrWidth", str_ProFileData.OPTONS_iScrWidth);
		PlayerPrefs.SetInt("Ad_iScrHeight", str_ProFileData.OPTONS_iScrHeight);
		// PlayerPrefs stores only single-precision floats, so each option value is cast to float
		// here and comes back at float precision.
		PlayerPrefs.SetFloat("Ad_dAspectRatio", (float)str_ProFileData.OPTONS_dAspectRatio);
		PlayerPrefs.SetFloat("Ad_dSoundVol", (float)str_ProFileData.OPTONS_dSoundVol);
		PlayerPrefs.SetFloat("Ad_dMusicVol", (float)str_ProFileData.OPTONS_dMusicVol);
		PlayerPrefs.SetFloat("Ad_dSFXVol", (float)str_ProFileData.OPTONS_dSFXVol);
		PlayerPrefs.SetFloat("Ad_Rezerv_01", (float)str_ProFileData.OPTONS_Rezerv_01);
		PlayerPrefs.SetFloat("Ad_Rezerv_02", (float)str_ProFileData.OPTONS_Rezerv_02);
		PlayerPrefs.SetFloat("Ad_Rezerv_03", (float)str_ProFileData.OPTONS_Rezerv_03);
		PlayerPrefs.SetFloat("Ad_Rezerv_04", (float)str_ProFileData.OPTONS_Rezerv_04);
		

		// Reads from str_ProFileData, not str_PlayerData, so changes to the working copy need
		// SaveCurentPlayer first.
		PlayerPrefs.SetString("Ad_sPlayerName", str_ProFileData.strPlayerData[0].sPlayerName);
		PlayerPrefs.SetInt("Ad_iUseCurSl", str_ProFileData.strPlayerData[0].iGameFail);
		PlayerPrefs.SetInt("Ad_iDiff", str_ProFileData.strPlayerData[0].iDifficult);
		PlayerPrefs.SetInt("Ad_SpeedLimit", str_ProFileData.strPlayerData[0].iEnableLevel);
		PlayerPrefs.SetInt("Ad_CurLevel", str_ProFileData.strPlayerData[0].iCurentLevel);
		PlayerPrefs.SetInt("Ad_iScoress", str_ProFileData.strPlayerData[0].iScoress);
		PlayerPrefs.SetInt("Ad_iCompliteLevel", str_ProFileData.strPlayerData[0].iCompliteLevel);
		PlayerPrefs.SetInt("Ad_iCoins", str_ProFileData.strPlayerData[0].iCoins);
		PlayerPrefs.SetInt("Ad_iKeyRedemption", str_ProFileData.strPlayerData[0].iKeyRedemption);
		PlayerPrefs.SetInt("Ad_UpdateHut", str_ProFileData.strPlayerData[0].iUpdateHut);
		
		PlayerPrefs.SetInt("Ad_Reserv_03", str_ProFileData.strPlayerData[0].iCurentLife);
		PlayerPrefs.SetInt("Ad_Reserv_04", str_ProFileData.strPlayerData[0].i_FerstStart);
		PlayerPrefs.SetInt("Ad_Reserv_05", str_ProFileData.strPlayerData[0].iTopPumpkin);
		PlayerPrefs.SetInt("Ad_Reserv_06", str_ProFileData.strPlayerData[0].i_FerstPumpkinStart);
		PlayerPrefs.SetInt("Ad_Reserv_07", str_ProFileData.strPlayerData[0].iReserv_07);
		
		
		PlayerPrefs.SetInt("Ad_Bo01", str_ProFileData.strPlayerData[0].iBonus01);
		PlayerPrefs.SetInt("Ad_Bo02", str_ProFileData.strPlayerData[0].iBonus02);
		PlayerPrefs.SetInt("Ad_Bo03", str_ProFileData.strPlayerData[0].iBonus03);
		PlayerPrefs.SetInt("Ad_Bo04", str_ProFileData.strPlayerData[0].iBonus04);
		PlayerPrefs.SetInt("Ad_Bo05", str_ProFileData.strPlayerData[0].iBonus05);
		PlayerPrefs.SetInt("Ad_Bo06", str_ProFileData.strPlayerData[0].iBonus06);
		PlayerPrefs.SetInt("Ad_Bo07", str_ProFileData.strPlayerData[0].iBonus07);
		PlayerPrefs.SetInt("Ad_Bo08", str_ProFileData.strPlayerData[0].iBonus08);
		PlayerPrefs.SetInt("Ad_Bo09", str_ProFileData.strPlayerData[0].iBonus09);
		
		PlayerPrefs.SetInt("Ad_UnloLe_01", str_ProFileData.strPlayerData[0].iUnlockLevel_01);
		PlayerPrefs.SetInt("Ad_UnloLe_02", str_ProFileData.strPlayerData[0].iUnlockLevel_02);
		PlayerPrefs.SetInt("Ad_UnloLe_03", str_ProFileData.strPlayerData[0].iUnlockLevel_03);
		PlayerPrefs.SetInt("Ad_UnloLe_04", str_ProFileData.strPlayerData[0].iUnlockLevel_04);
		PlayerPrefs.SetInt("Ad_UnloLe_05", str_ProFileData.strPlayerData[0].iUnlockLevel_05);
		PlayerPrefs.SetInt("Ad_UnloLe_06", str_ProFileData.strPlayerData[0].iUnlockLevel_06);
		PlayerPrefs.SetInt("Ad_UnloLe_07", str_ProFileData.strPlayerData[0].iUnlockLevel_07);
		PlayerPrefs.SetInt("Ad_UnloLe_08", str_ProFileData.strPlayerData[0].iUnlockLevel_08);
		PlayerPrefs.SetInt("Ad_UnloLe_09", str_ProFileData.strPlayerData[0].iUnlockLevel_09);
		PlayerPrefs.SetInt("Ad_UnloLe_10", str_ProFileData.strPlayerData[0].iUnlockLevel_10);
		
		PlayerPrefs.SetInt("Ad_ItCoPa_01", str_ProFileData.strPlayerData[0].iItemCollectParts_01);
		PlayerPrefs.SetInt("Ad_ItCoPa_02", str_ProFileData.strPlayerData[0].iItemCollectParts_02);
		PlayerPrefs.SetInt("Ad_ItCoPa_03", str_ProFileData.strPlayerData[0].iItemCollectParts_03);
		PlayerPrefs.SetInt("Ad_ItCoPa_04", str_ProFileData.strPlayerData[0].iItemCollectParts_04);
		PlayerPrefs.SetInt("Ad_ItCoPa_05", str_ProFileData.strPlayerData[0].iItemCollectParts_05);
		PlayerPrefs.SetInt("Ad_ItCoPa_06", str_ProFileData.strPlayerData[0].iItemCollectParts_06);
		PlayerPrefs.SetInt("Ad_ItCoPa_07", str_ProFileData.strPlayerData[0].iItemCollectParts_07);
		PlayerPrefs.SetInt("Ad_ItCoPa_08", str_ProFileData.strPlayerData[0].iItemCollectParts_08);
		PlayerPrefs.SetInt("Ad_ItCoPa_09", str_ProFileData.strPlayerData[0].iItemCollectParts_09);
		PlayerPrefs.SetInt("Ad_ItCoPa_10", str_ProFileData.strPlayerData[0].iItemCollectParts_10);
		
		// Flushes the values set above to persistent storage right away instead of waiting for the
		// application to quit.
		PlayerPrefs.Save();

	}
	
	/// <summary>
	/// Reads the file field by field in exactly the order Ios_SaveProFile writes it. There are no
	/// markers or lengths except the string prefix, so adding, removing or reordering a field on
	/// one side misaligns every later value. A file shorter than this layout makes a Read call
	/// throw EndOfStreamException.
	/// </summary>
	public static void Ios_LoadProFile()
	{
		// If the file is missing, the else branch creates the folder and writes the current
		// defaults, so the next load finds a complete file.
		if(System.IO.File.Exists(sCurentPat))
		{
			// FileMode.Open requires the file to exist, which the check above has just confirmed.
			BinaryReader br = new BinaryReader(File.Open(sCurentPat,FileMode.Open));
			str_ProFileData.iUseCurentProfile = br.ReadInt32();
			str_ProFileData.iCurentPlayer = br.ReadInt32();
			str_ProFileData.OPTONS_iVideoMode = br.ReadInt32();
			str_ProFileData.OPTONS_iFullScren = br.ReadInt32();
			str_ProFileData.OPTONS_iScrWidth = br.ReadInt32();
			str_ProFileData.OPTONS_iScrHeight = br.ReadInt32();
			// These fields are read as 8-byte doubles, so their declared types must be double.
			// Otherwise Ios_SaveProFile's Write calls would pick a different overload and shift
			// the layout.
			str_ProFileData.OPTONS_dAspectRatio = br.ReadDouble();
			str_ProFileData.OPTONS_dSoundVol = br.ReadDouble();
			str_ProFileData.OPTONS_dMusicVol = br.ReadDouble();
			str_ProFileData.OPTONS_dSFXVol = br.ReadDouble();
			str_ProFileData.OPTONS_Rezerv_01 = br.ReadDouble();
			str_ProFileData.OPTONS_Rezerv_02 = br.ReadDouble();
			str_ProFileData.OPTONS_Rezerv_03 = br.ReadDouble();
			str_ProFileData.OPTONS_Rezerv_04 = br.ReadDouble();
			
			//Чиним сериализацию
			for(int i = 0;i < NUM_SAVE_BLOOKS;i++)
			{
			// ReadString expects the length-prefixed form that BinaryWriter.Write(string)
			// produces.
			str_ProFileData.strPlayerData[i].sPlayerName = br.ReadString();
			str_ProFileData.strPlayerData[i].iGameFail = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iDifficult = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iEnableLevel = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iCurentLevel = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iScoress = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iCompliteLevel = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iCoins = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iKeyRedemption = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iUpdateHut = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iCurentLife = br.ReadInt32();
			str_ProFileData.strPlayerData[i].i_FerstStart = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iTopPumpkin = br.ReadInt32();
			str_ProFileData.strPlayerData[i].i_FerstPumpkinStart = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iReserv_07 = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iBonus01 = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iBonus02 = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iBonus03 = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iBonus04 = br.ReadInt32(); 
			str_ProFileData.strPlayerData[i].iBonus05 = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iBonus06 = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iBonus07 = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iBonus08 = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iBonus09 = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iUnlockLevel_01 = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iUnlockLevel_02 = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iUnlockLevel_03 = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iUnlockLevel_04 = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iUnlockLevel_05 = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iUnlockLevel_06 = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iUnlockLevel_07 = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iUnlockLevel_08 = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iUnlockLevel_09 = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iUnlockLevel_10 = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iItemCollectParts_01 = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iItemCollectParts_02 = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iItemCollectParts_03 = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iItemCollectParts_04 = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iItemCollectParts_05 = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iItemCollectParts_06 = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iItemCollectParts_07 = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iItemCollectParts_08 = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iItemCollectParts_09 = br.ReadInt32();
			str_ProFileData.strPlayerData[i].iItemCollectParts_10 = br.ReadInt32();
			}
			LoadCurentPlayer();
			br.Close();
		}
		else
		{
			// CreateDirectory is needed because File.Open in Ios_SaveProFile cannot create the
			// documents subfolder by itself.
			if(!System.IO.Directory.Exists(sCurentDirectory))
			{
				System.IO.Directory.CreateDirectory(sCurentDirectory);
			}
			SaveProFile();
			LoadCurentPlayer();
		}
	}
	
	/// <summary>
	/// Dispatches on iCurenSaveSistem like LoadProFile. It writes whatever str_ProFileData
	/// currently holds and does not pull from str_PlayerData.
	/// </summary>
	public static void SaveProFile()
	{
		if(iCurenSaveSistem == 0)
		{
			Ios_SaveProFile();
		}
		if(iCurenSaveSistem == 1)
		{
			PlayerPrefs_SaveProFile();
		}
		
	}
	/// <summary>
	/// FileMode.Create replaces any existing file, so every save rewrites the whole profile. Field
	/// order here is the file format shared with Ios_LoadProFile.
	/// </summary>
	public static void Ios_SaveProFile()
	{
		BinaryWriter bw = new BinaryWriter(File.Open(sCurentPat,FileMode.Create));
		bw.Write(str_ProFileData.iUseCurentProfile);
		bw.Write(str_ProFileData.iCurentPlayer);
		bw.Write(str_ProFileData.OPTONS_iVideoMode);
		bw.Write(str_ProFileData.OPTONS_iFullScren);
		bw.Write(str_ProFileData.OPTONS_iScrWidth);
		bw.Write(str_ProFileData.OPTONS_iScrHeight);
		// Each Write call uses the overload for the field's declared type, which sets that value's
		// byte width in the file; the loader reads these values as doubles.
		bw.Write(str_ProFileData.OPTONS_dAspectRatio);
		bw.Write(str_ProFileData.OPTONS_dSoundVol);
		bw.Write(str_ProFileData.OPTONS_dMusicVol);
		bw.Write(str_ProFileData.OPTONS_dSFXVol);
		bw.Write(str_ProFileData.OPTONS_Rezerv_01);
		bw.Write(str_ProFileData.OPTONS_Rezerv_02);
		bw.Write(str_ProFileData.OPTONS_Rezerv_03);
		bw.Write(str_ProFileData.OPTONS_Rezerv_04);
		

		for(int i = 0;i < NUM_SAVE_BLOOKS;i++)
		{
		// BinaryWriter.Write(string) throws ArgumentNullException on null, so sPlayerName must not
		// be null when saving; the constructor default is "Player".
		bw.Write(str_ProFileData.strPlayerData[i].sPlayerName);
		bw.Write(str_ProFileData.strPlayerData[i].iGameFail);
		bw.Write(str_ProFileData.strPlayerData[i].iDifficult);
		bw.Write(str_ProFileData.strPlayerData[i].iEnableLevel);
		bw.Write(str_ProFileData.strPlayerData[i].iCurentLevel);
		bw.Write(str_ProFileData.strPlayerData[i].iScoress);
		bw.Write(str_ProFileData.strPlayerData[i].iCompliteLevel);
		bw.Write(str_ProFileData.strPlayerData[i].iCoins);
		bw.Write(str_ProFileData.strPlayerData[i].iKeyRedemption);
		bw.Write(str_ProFileData.strPlayerData[i].iUpdateHut);
		bw.Write(str_ProFileData.strPlayerData[i].iCurentLife);
		bw.Write(str_ProFileData.strPlayerData[i].i_FerstStart);
		bw.Write(str_ProFileData.strPlayerData[i].iTopPumpkin);
		bw.Write(str_ProFileData.strPlayerData[i].i_FerstPumpkinStart);
		bw.Write(str_ProFileData.strPlayerData[i].iReserv_07);
		bw.Write(str_ProFileData.strPlayerData[i].iBonus01);
		bw.Write(str_ProFileData.strPlayerData[i].iBonus02);
		bw.Write(str_ProFileData.strPlayerData[i].iBonus03);
		bw.Write(str_ProFileData.strPlayerData[i].iBonus04);
		bw.Write(str_ProFileData.strPlayerData[i].iBonus05);
		bw.Write(str_ProFileData.strPlayerData[i].iBonus06);
		bw.Write(str_ProFileData.strPlayerData[i].iBonus07);
		bw.Write(str_ProFileData.strPlayerData[i].iBonus08);
		bw.Write(str_ProFileData.strPlayerData[i].iBonus09);
		bw.Write(str_ProFileData.strPlayerData[i].iUnlockLevel_01);
		bw.Write(str_ProFileData.strPlayerData[i].iUnlockLevel_02);
		bw.Write(str_ProFileData.strPlayerData[i].iUnlockLevel_03);
		bw.Write(str_ProFileData.strPlayerData[i].iUnlockLevel_04);
		bw.Write(str_ProFileData.strPlayerData[i].iUnlockLevel_05);
		bw.Write(str_ProFileData.strPlayerData[i].iUnlockLevel_06);
		bw.Write(str_ProFileData.strPlayerData[i].iUnlockLevel_07);
		bw.Write(str_ProFileData.strPlayerData[i].iUnlockLevel_08);
		bw.Write(str_ProFileData.strPlayerData[i].iUnlockLevel_09);
		bw.Write(str_ProFileData.strPlayerData[i].iUnlockLevel_10);
		bw.Write(str_ProFileData.strPlayerData[i].iItemCollectParts_01);
		bw.Write(str_ProFileData.strPlayerData[i].iItemCollectParts_02);
		bw.Write(str_ProFileData.strPlayerData[i].iItemCollectParts_03);
		bw.Write(str_ProFileData.strPlayerData[i].iItemCollectParts_04);
		bw.Write(str_ProFileData.strPlayerData[i].iItemCollectParts_05);
		bw.Write(str_ProFileData.strPlayerData[i].iItemCollectParts_06);
		bw.Write(str_ProFileData.strPlayerData[i].iItemCollectParts_07);
		bw.Write(str_ProFileData.strPlayerData[i].iItemCollectParts_08);
		bw.Write(str_ProFileData.strPlayerData[i].iItemCollectParts_09);
		bw.Write(str_ProFileData.strPlayerData[i].iItemCollectParts_10);
		}
		
		// Closing flushes the buffered bytes into the file; stopping before this point can leave a
		// truncated file that the loader then cannot read in full.
		bw.Close();
	}


	/// <summary>
	/// Puts the working copy back into its slot so the next SaveProFile includes it. iCurentPlayer
	/// must be a valid index, or this throws IndexOutOfRangeException.
	/// </summary>
	public static void SaveCurentPlayer()
	{
		str_ProFileData.strPlayerData[str_ProFileData.iCurentPlayer] = str_PlayerData;
	}
	/// <summary>
	/// Copies the slot chosen by iCurentPlayer into str_PlayerData. Because iCurentPlayer can come
	/// from storage, a stored value of 1 or more with NUM_SAVE_BLOOKS at 1 makes this throw
	/// IndexOutOfRangeException.
	/// </summary>
	public static void LoadCurentPlayer()
	{
		str_PlayerData = str_ProFileData.strPlayerData[str_ProFileData.iCurentPlayer];
	}
}
