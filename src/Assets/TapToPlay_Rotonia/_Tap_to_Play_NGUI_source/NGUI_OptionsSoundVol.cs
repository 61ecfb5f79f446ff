/*
 * Binds a UISlider to the saved sound volume. Start copies the profile value into the slider, and
 * each change writes it back, then applies it to NGUITools.soundVolume and SoundManager.
 */
using UnityEngine;

public class NGUI_OptionsSoundVol : MonoBehaviour {
    UISlider _Volumeslider;
	//------------------------------------
    void Start() {
        _Volumeslider = this.gameObject.GetComponent<UISlider>();
        _Volumeslider.value = (float)ProFile.str_ProFileData.OPTONS_dSoundVol;
    }
	//----------------------------------
    public void OnValueChange() {
        ProFile.str_ProFileData.OPTONS_dSoundVol = _Volumeslider.value;
		NGUITools.soundVolume = (float)ProFile.str_ProFileData.OPTONS_dSoundVol;
		SoundManager.instance.ChangeSoundVolume((float)ProFile.str_ProFileData.OPTONS_dSoundVol);
    }
}
