/*
 * Turns the object once at start to face CurentTarget; a Slerp factor of 1 yields the target
 * rotation directly.
 */
using UnityEngine;

public class Look_To_Object : MonoBehaviour
{
        public GameObject CurentTarget;
        public Transform CurentTransform;
	
	void Start ()
    {
        transform.rotation = Quaternion.Slerp(transform.rotation,
        Quaternion.LookRotation(CurentTarget.transform.position - transform.position), 1f);       
    }
}
