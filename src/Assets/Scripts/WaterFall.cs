using UnityEngine;

public class WaterFall : MonoBehaviour {
	
	private Vector2 vec_WaterOffset;

	// Use this for initialization
	void Start () {
	
		vec_WaterOffset = new Vector2(0,0);
	}
	
	// Update is called once per frame
	void Update () {
		
		vec_WaterOffset.x += 0.005f* Time.deltaTime;
		
		renderer.material.SetTextureOffset("_MainTex", vec_WaterOffset);
		
	}
}
