/*
 * On start, converts the saved sound-volume option to float and applies it to NGUI sounds.
 */
using System;
using UnityEngine;

public class SetMenuSoundVolume : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		NGUITools.soundVolume = Convert.ToSingle(ProFile.str_ProFileData.OPTONS_dSoundVol);		
	}
}
