/*
 * Binds a UISlider to the saved music volume. Start copies the profile value into the slider, and
 * each change writes it back and passes it to Music.
 */
using UnityEngine;

public class NGUI_OptionsMusicVol : MonoBehaviour {
    UISlider _Volumeslider;
    //------------------------------------
    void Start() {
        _Volumeslider = this.gameObject.GetComponent<UISlider>();
        _Volumeslider.value = (float)ProFile.str_ProFileData.OPTONS_dMusicVol;
    }
    //----------------------------------
    public void OnValueChange() {
        ProFile.str_ProFileData.OPTONS_dMusicVol = _Volumeslider.value;
        Music.instance.ChangeMusikVolume((float)ProFile.str_ProFileData.OPTONS_dMusicVol);
    }
}
