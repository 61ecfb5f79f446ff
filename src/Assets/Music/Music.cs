/*
 * Plays background music through one AudioSource created in Awake and kept across scene loads. A
 * per-frame state machine in Update fades the volume in, fades it out, or fades it down and back
 * up to swap clips. PlayMusic picks the path: with nothing playing it starts the first track
 * silent and fades it in; otherwise it fades the current clip down, RelodMusic loads the queued
 * one, and the volume fades back in. When a second track is given, the PLAY state counts down a
 * play time and then triggers the same swap, so the two tracks alternate.
 */
using System;
using UnityEngine;

public class Music : MonoBehaviour
{
	private enum enumMusikState
	{
		MUSIK_UPDATE_STATE_IDLE = 0x0,
		MUSIK_UPDATE_STATE_START = 0x1,
		MUSIK_UPDATE_STATE_FADE_IN = 0x2,
		MUSIK_UPDATE_STATE_PLAY = 0x3,
		MUSIK_UPDATE_STATE_FADE_OUT = 0x4,
		MUSIK_UPDATE_STATE_FADE_TO_CHANGE = 0x5
	};

	/// <summary>
	/// Holds all playback state; fMusPlayTime gives the seconds the first and second alternating
	/// tracks play before a swap (180 and 60).
	/// </summary>
	private struct structMusikState
	{
		public enumMusikState en_MusikState;
		public enumMusikType en_CurentMusikType;
		public enumMusikType en_NextMusikType;
		/// <summary>
		/// Set to 1 when a second track was given, so that PLAY counts down and alternates.
		/// </summary>
		public int iUseNextMusik;
		/// <summary>
		/// Volume now applied, ramped between 0 and the profile music volume.
		/// </summary>
		public float fMusVolumeParam;
		/// <summary>
		/// Volume change per second, set by SetMusicFadeTime.
		/// </summary>
		public float fMusFadeParam;
		public float fMusFadeTime;
		/// <summary>
		/// Index 0 or 1 into fMusPlayTime for the track now playing; it is -1 until PlayMusic sets
		/// it.
		/// </summary>
		public int iCurentMusikType;
		public float[] fMusPlayTime;
		public float fCurentMusPlayTime;
		
		public structMusikState(int iArraySize)
		{
			this.en_MusikState = enumMusikState.MUSIK_UPDATE_STATE_IDLE;
			this.en_CurentMusikType = enumMusikType.MUSIK_NULL;
			this.en_NextMusikType = enumMusikType.MUSIK_NULL;
			this.iUseNextMusik = 0;
			this.fMusVolumeParam = 0f;
			this.fMusFadeParam = 0f;
			this.fMusFadeTime = 0.95f;
			this.iCurentMusikType = -1;
			this.fMusPlayTime = (new float[2]);
			this.fMusPlayTime[0] = 180f;
			this.fMusPlayTime[1] = 60f;
			this.fCurentMusPlayTime = this.fMusPlayTime[0];
		}
	}

	public static Music instance;
	public AudioClip[] MusicClip;
	public AudioSource MusicSource;
	private structMusikState str_MusikState;

	public Music()
	{
		str_MusikState = new structMusikState(2);
	}

	private void Awake()
	{
		instance = this;
		DontDestroyOnLoad(this.gameObject);
		// The added source replaces any MusicSource set in the inspector, so MusicClip is the only
		// inspector input used here.
		MusicSource = this.gameObject.AddComponent<AudioSource>();
	}

	private void Start()
	{
		// Plays the menu clip directly at profile volume and leaves the state IDLE, so Update does
		// nothing until PlayMusic is called.
		MusicSource.clip = MusicClip[(int)enumMusikType.MUSIK_MENU];
		str_MusikState.fMusVolumeParam = Convert.ToSingle(ProFile.str_ProFileData.OPTONS_dMusicVol);
		SetMusicFadeTime(0.5f);
		ChangeMusikVolume(Convert.ToSingle(ProFile.str_ProFileData.OPTONS_dMusicVol));
		MusicSource.Play();
		MusicSource.loop = true;
	}

	private void Update()
	{
		switch(this.str_MusikState.en_MusikState)
		{
		case enumMusikState.MUSIK_UPDATE_STATE_PLAY:
		{
			if(this.str_MusikState.iUseNextMusik == 1)
			{
				this.str_MusikState.fCurentMusPlayTime -= Time.deltaTime;
				// On expiry the other slot's time is loaded: after 180 s of the first track the
				// second gets 60 s, then 180 s again.
				if(this.str_MusikState.fCurentMusPlayTime < 0f)
				{
					if(this.str_MusikState.iCurentMusikType == 0)
					{
						this.str_MusikState.iCurentMusikType = 1;
					}
					else
					{
						this.str_MusikState.iCurentMusikType = 0;
					}
					this.str_MusikState.fCurentMusPlayTime = this.str_MusikState.fMusPlayTime[this.str_MusikState.iCurentMusikType];
					this.str_MusikState.en_MusikState = enumMusikState.MUSIK_UPDATE_STATE_FADE_TO_CHANGE;
				}
			}
			break;
		}
		case enumMusikState.MUSIK_UPDATE_STATE_IDLE:
		{
			break;
		}
		case enumMusikState.MUSIK_UPDATE_STATE_FADE_IN:
		{
			this.str_MusikState.fMusVolumeParam += Time.deltaTime * this.str_MusikState.fMusFadeParam;
			// Example: a volume of 0.8 with a fade time of 0.95 gives about 0.84 per second, so
			// full volume is reached in about 0.95 s and then clamped exactly.
			if(this.str_MusikState.fMusVolumeParam >= ProFile.str_ProFileData.OPTONS_dMusicVol)
			{
				this.str_MusikState.fMusVolumeParam = Convert.ToSingle(ProFile.str_ProFileData.OPTONS_dMusicVol);
				this.str_MusikState.en_MusikState = enumMusikState.MUSIK_UPDATE_STATE_PLAY;
			}
			ChangeMusikVolume(this.str_MusikState.fMusVolumeParam);
			break;
		}
		case enumMusikState.MUSIK_UPDATE_STATE_FADE_OUT:
		{
			this.str_MusikState.fMusVolumeParam -= Time.deltaTime * this.str_MusikState.fMusFadeParam;
			if(this.str_MusikState.fMusVolumeParam <= 0f)
			{
				this.str_MusikState.fMusVolumeParam = 0f;
				this.str_MusikState.en_MusikState = enumMusikState.MUSIK_UPDATE_STATE_IDLE;
				MusicSource.Stop();
			}
			if(MusicSource != null)
			{
				ChangeMusikVolume(this.str_MusikState.fMusVolumeParam);
			}
			break;
		}
		case enumMusikState.MUSIK_UPDATE_STATE_FADE_TO_CHANGE:
		{
			this.str_MusikState.fMusVolumeParam -= Time.deltaTime * this.str_MusikState.fMusFadeParam;
			if(this.str_MusikState.fMusVolumeParam <= 0f)
			{
				this.str_MusikState.fMusVolumeParam = 0f;
				MusicSource.Stop();
			}
			ChangeMusikVolume(this.str_MusikState.fMusVolumeParam);
			// The exact compare works because the step above clamps to 0, so the reload happens in
			// the same frame the volume reaches silence.
			if(this.str_MusikState.fMusVolumeParam == 0f)
			{
				RelodMusic();
				this.str_MusikState.en_MusikState = enumMusikState.MUSIK_UPDATE_STATE_FADE_IN;
			}
			break;
		}
		default:
		{
			break;
		}
		}
	}

	public int PlayMusic(enumMusikType en_MusikFerstType, enumMusikType en_MusikNextType)
	{
		// MUSIK_NULL as the first track means stop: fade out over 0.9 s and go IDLE. The method
		// returns 1 on every path.
		if(en_MusikFerstType == enumMusikType.MUSIK_NULL)
		{
			if(MusicSource != null)
			{
				str_MusikState.en_MusikState = enumMusikState.MUSIK_UPDATE_STATE_FADE_OUT;
				SetMusicFadeTime(0.9f);
			}
			return 1;
		}
		else
		{
			if(MusicSource.isPlaying == false)
			{
				this.str_MusikState.en_CurentMusikType = en_MusikFerstType;
				MusicSource.clip = MusicClip[(int)this.str_MusikState.en_CurentMusikType];
				ChangeMusikVolume(0f);
				MusicSource.Play();
				SetMusicFadeTime(0.95f);
				str_MusikState.fMusVolumeParam = 0f;
				str_MusikState.en_MusikState = enumMusikState.MUSIK_UPDATE_STATE_FADE_IN;
			}
			else
			{
				this.str_MusikState.en_NextMusikType = en_MusikFerstType;
				str_MusikState.en_MusikState = enumMusikState.MUSIK_UPDATE_STATE_FADE_TO_CHANGE;
				// The fade down starts from the full profile volume, not from the source's actual
				// volume.
				str_MusikState.fMusVolumeParam = Convert.ToSingle(ProFile.str_ProFileData.OPTONS_dMusicVol);
				SetMusicFadeTime(0.5f);
			}
			if(en_MusikNextType != enumMusikType.MUSIK_NULL)
			{
				str_MusikState.iUseNextMusik = 1;
				// RelodMusic swaps the two, so the follow-up waits as the next track
				if(str_MusikState.en_MusikState == enumMusikState.MUSIK_UPDATE_STATE_FADE_TO_CHANGE)
				{
					str_MusikState.en_CurentMusikType = en_MusikNextType;
				}
				else
				{
					str_MusikState.en_NextMusikType = en_MusikNextType;
				}
				// Restarts the alternation with the first slot's 180 s; the 3.95 s fade overrides
				// the fade time chosen above.
				str_MusikState.fMusPlayTime[0] = 180f;
				str_MusikState.fMusPlayTime[1] = 60f;
				str_MusikState.iCurentMusikType = 0;
				str_MusikState.fCurentMusPlayTime = str_MusikState.fMusPlayTime[0];
				SetMusicFadeTime(3.95f);
			}
			else
			{
				str_MusikState.iUseNextMusik = 0;
			}
			return 1;
		}
	}

	private void SetMusicFadeTime(float fCurentFadeTime)
	{
		str_MusikState.fMusFadeTime = fCurentFadeTime;
		// Rate = profile music volume / seconds, so a fade across the full range lasts
		// fCurentFadeTime seconds.
		str_MusikState.fMusFadeParam = Convert.ToSingle(ProFile.str_ProFileData.OPTONS_dMusicVol) / str_MusikState.fMusFadeTime;
	}

	public void ChangeMusikVolume(float fCurentVolume)
	{
		MusicSource.volume = fCurentVolume;
	}

	private void MusicPause()
	{
		MusicSource.Pause();
	}

	private void MusicRun()
	{
		MusicSource.Play();
	}

	private void RelodMusic()
	{
		MusicSource.Stop();
		// en_NextMusikType must be a real track, because MUSIK_NULL (-1) would index outside
		// MusicClip. Swapping current and next keeps the previous track queued for the next
		// alternation.
		MusicSource.clip = MusicClip[(int)this.str_MusikState.en_NextMusikType];
		enumMusikType en_TempType = this.str_MusikState.en_NextMusikType;
		this.str_MusikState.en_NextMusikType = this.str_MusikState.en_CurentMusikType;
		this.str_MusikState.en_CurentMusikType = en_TempType;
		ChangeMusikVolume(0f);
		MusicSource.Play();
	}
}
