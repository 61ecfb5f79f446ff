/*
 * Aims a turret and fires projectiles along a ballistic arc at m_TheAim. SetDefaul turns the
 * footing toward m_TheMainDirect and tilts the barrel. ShotTheEnemy snaps the tower onto the
 * target and spawns m_CurentShot at the gun tip. It then gives the shot a launch velocity from
 * calcBallisticVelocityVector, destroys it after eight seconds and plays a shot sound.
 */
using UnityEngine;

public class Turret : MonoBehaviour {
	
	public GameObject m_TurretFooting;
	
	public GameObject m_TurretTower;
	
	public GameObject m_TurretBarrel;
	
	public GameObject m_CurentShot;
	
	public Transform m_GunTip;
	
	public Transform m_TheAim;
	
	public Transform m_TheMainDirect;
	
	private float fCurentTime;
	
	// Use this for initialization
	void Start () {
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void SetDefaul()
		{
			if(m_TheMainDirect != null)
				{
					// A Slerp with t equal to 1 returns the target rotation, so the footing turns
					// instantly.
					m_TurretFooting.transform.rotation =  Quaternion.Slerp(m_TurretFooting.transform.rotation, Quaternion.LookRotation(m_TheMainDirect.position - m_TurretFooting.transform.position),1);
				
				}	
			
			if(m_TurretBarrel !=null)
				{		
					// The tilt is relative, so each call adds another -20 degrees about the
					// barrel's local X axis.
					m_TurretBarrel.transform.Rotate(-20,0,0,Space.Self);
				}
		
		}
	
	public void InstantlyAimTheEnemy()
		{
			if( m_TheAim != null){
				
				m_TurretTower.transform.rotation =  Quaternion.Slerp(m_TurretTower.transform.rotation, Quaternion.LookRotation(m_TheAim.position - m_TurretTower.transform.position),1);	
			}
		}
	
	
	public void AimTheEnemy()
		{
			
		}
	
	public int ShotTheEnemy()
		{
			if(m_TheAim  == null)
				{
					// Returns 0 without firing when no target is set, and returns 1 after a shot.
					return 0;
				}
			
			InstantlyAimTheEnemy();
			
			GameObject instantiatedProjectile = Instantiate (m_CurentShot, m_GunTip.transform.position, Quaternion.identity) as GameObject;		
		
			Vector3 aimVector = calcBallisticVelocityVector(m_GunTip, m_TheAim, 20);			
			
			
			
			instantiatedProjectile.rigidbody.velocity= aimVector;		
			
			
			Destroy(instantiatedProjectile,8f);
			
			SoundManager.instance.PlaySound(enumSoundType.SOUND_RABBIT_SHOT);
			
			return 1;
		}
	
	// this function will return the launch velocity of the gun
Vector3 calcBallisticVelocityVector (Transform gunTip , Transform target , float angle)
{
	// The launch angle drops by one degree for every 10 units of tip Z. With an angle of 20 and a
	// z of 50, the shot fires at 15 degrees.
	float curentAngle = angle - (gunTip.transform.position.z/10.0f);
	Vector3 dir = target.position - gunTip.position; // get target direction
	float h = dir.y; // get height difference
	dir.y = 0; // retain only the horizontal direction
	float dist = dir.magnitude ; // get horizontal distance
	float a = curentAngle * Mathf.Deg2Rad; // convert angle to radians
	dir .y=  dist * Mathf.Tan (a); // set dir to the elevation angle
	
	float ratio = 1;
	
	
	// The height checks run in order, and each later match overwrites the one before. A tip at y
	// 5.5 passes the checks for 3, 4 and 5 and ends with a ratio of 0.85. A tip between 2 and 3
	// keeps a ratio of 1.
	if(gunTip.position.y < 2)
		{
			ratio = 1.04f;
		}	
	
	if(gunTip.position.y < 1)
	{
			ratio = 1.08f;
		}
	
	
	if(gunTip.position.y > 3)
		{
			ratio = 0.96f;
		}	
	
	if(gunTip.position.y > 4)
		{
			ratio = 0.91f;
		}
	
	if(gunTip.position.y > 5)
		{
			ratio = 0.85f;
		}
	
	
	if(gunTip.position.y > 6)
		{
			ratio = 0.8f;
		}
	
	
	if(gunTip.position.y > 7)
		{
			ratio = 0.76f;
		}
	
	
	if(gunTip.position.y > 8)
		{
			ratio = 0.73f;
		}
	
	
	if(gunTip.position.y > 9)
		{
			ratio = 0.69f;
		}
	
	if(gunTip.position.y > 10)
		{
			ratio = 0.68f;
		}
	
	if(gunTip.position.y > 11)
		{
			ratio = 0.67f;
		}
	
	if(gunTip.position.y > 12)
		{
			ratio = 0.62f;
		}
	
	
	// The height difference divided by tan of the angle is scaled by ratio and added to the
	// horizontal distance. The speed then comes from the range formula v = sqrt(d·g / sin 2θ) and
	// is applied along the elevated direction.
	float fadeDist = h / Mathf.Tan(a);
		 
		 
		fadeDist = fadeDist * ratio;
	
		dist += fadeDist;
	
	
	float vel = Mathf.Sqrt ( (dist * Physics.gravity.magnitude) / Mathf.Sin (2*curentAngle * Mathf.Deg2Rad)); // calculate velocity
	return vel * dir.normalized;

}
}
