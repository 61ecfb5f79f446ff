/*
 * Hides every active object tagged InGameMenu, then opens up to two configured panels. Either
 * panel may be left unset.
 */
using UnityEngine;

public class NGUI_CloseAllPanel : MonoBehaviour {
	
	public GameObject OpenMenuPanel_01;
	
	public GameObject OpenMenuPanel_02;

	void OnClick(){
	
		
		// FindGameObjectsWithTag returns only active objects, so menus that are already hidden are
		// not touched.
		GameObject[] cancelthis = GameObject.FindGameObjectsWithTag("InGameMenu");
        foreach(GameObject ob in cancelthis) {
            NGUITools.SetActive(ob,false);
        }
        
		if(OpenMenuPanel_01!=null)
			{
				NGUITools.SetActive(OpenMenuPanel_01,true);
			}
		
		if(OpenMenuPanel_02!=null)
			{
				NGUITools.SetActive(OpenMenuPanel_02,true);
			}
		
		
   	}
		
}
