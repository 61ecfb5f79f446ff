/*
 * Quits the application when its NGUI button is clicked.
 */
using UnityEngine;

public class NGUI_ApplicationQuit : MonoBehaviour {

	void OnClick(){
		
		Application.Quit();
	}
}
