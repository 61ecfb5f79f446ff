/*
 * Spawns the prefab at the effect type's integer index, unrotated, at the given point, and
 * destroys it fEffectLifeTime seconds later.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour {
	
	public GameObject[] m_EffectPrefabs;
	
	public float fEffectLifeTime = 2f;
	
	public void InitEffect(EnumEffectType en_EffectType, Vector3 EffectPosVector)
		{
			GameObject curentEffect = (GameObject)Instantiate(m_EffectPrefabs[(int)en_EffectType], EffectPosVector, Quaternion.identity);
		
			Destroy(curentEffect, fEffectLifeTime);
		}
}
