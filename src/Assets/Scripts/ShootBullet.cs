using UnityEngine;

public class ShootBullet : MonoBehaviour {
	
	public Rigidbody projectile;
	
	private float fCurentTime;

	// Use this for initialization
	void Start () {
	
		fCurentTime = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
		fCurentTime+=Time.deltaTime;
		
		if(fCurentTime>2)
			{
				Rigidbody instantiatedProjectile = Instantiate (projectile, transform.position, transform.rotation) as Rigidbody;
		
				instantiatedProjectile.velocity = transform.TransformDirection (0, 0, 20);
		
				fCurentTime = 0;
			}
		
	}
}
