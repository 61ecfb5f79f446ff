/*
 * Plays one-shot sound effects at the world origin, choosing the clip by enum index into
 * SoundClip. The volume is taken from the profile in Awake and can be changed later through
 * ChangeSoundVolume.
 */
using System;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager instance;
	public AudioClip[] SoundClip;
	public enumSoundType en_SoundType;
	private float fVolume;

	private void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
		ChangeSoundVolume(Convert.ToSingle(ProFile.str_ProFileData.OPTONS_dSoundVol));
	}

	public void ChangeSoundVolume(float fCurentVolume)
	{
		fVolume = fCurentVolume;
	}

	public void PlaySound (enumSoundType en_CurentSound)
	{
		AudioSource.PlayClipAtPoint(SoundClip[(int)en_CurentSound], Vector3.zero, fVolume);
	}
}
