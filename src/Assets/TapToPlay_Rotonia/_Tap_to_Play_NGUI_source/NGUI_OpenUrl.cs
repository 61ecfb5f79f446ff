/*
 * Opens the address in sUrlAdress through Unity when this object is clicked.
 */
using UnityEngine;

public class NGUI_OpenUrl : MonoBehaviour 
{
    public string sUrlAdress;
    //---------------------------
	void OnClick() 
	{
        Application.OpenURL(sUrlAdress);
	}
}
