/*
 * Makes a thrown projectile that spins at random once started. When it is hit, it hides its own
 * mesh and collider, switches on child fragment rigidbodies and pushes them outward, fires the
 * splash particles and schedules its own destruction. The hasExploded flag lets HitBullet run at
 * most once, and only after Start has run.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public enumBulletType en_BulletType;

    // For explosion affect parts.
    public Transform[] partsTransform;
    public GameObject partsInnerRoot;
    private GameObject splashEffect;
    /// <summary>
    /// Starts true so hits are ignored until Start clears it; set back to true after the first
    /// explosion.
    /// </summary>
    private bool hasExploded = true;

    public float destroyAfterSeconds = 2f;                 // How much time should pass before the grenade is destroyed.
    public float defaultExplosionForce = 15f;               // The amount of force added to explode the grenade.

    // Use this for initialization
    void Start()
    {
        // The child must be named exactly "SplashEffect"; if it is missing, Find returns null and
        // reading gameObject throws.
        splashEffect = transform.Find("SplashEffect").gameObject;
        hasExploded = false;
        Vector3 randomTorque;
        // Integer Range returns -200 to 199 on each axis.
        randomTorque.x = Random.Range(-200, 200);
        randomTorque.y = Random.Range(-200, 200);
        randomTorque.z = Random.Range(-200, 200);
        rigidbody.AddTorque(randomTorque);
    }

    // Update is called once per frame
    void Update()
    {

    }

    // 子弹被击中，碎片飞开，显示爆炸效果。
    public void HitBullet(Vector3? forceVector = null) 
    {
        if (hasExploded)
            return;

        // With no explicit force, the current velocity is used so the fragments keep the bullet's
        // path. A bullet at rest falls back to defaultExplosionForce with no carried motion.
        if (forceVector == null && rigidbody.velocity.magnitude > 0f)
            forceVector = rigidbody.velocity ;

        renderer.enabled = false;
        collider.enabled = false;
        partsInnerRoot.SetActive(true);

        // Example: velocity (0,0,-10) gives forceValue 10, so each fragment gets (0,0,-10) plus 5
        // along its outward direction.
        float forceValue = forceVector != null ? forceVector.Value.magnitude : defaultExplosionForce;
        Vector3 forceValueVec = forceVector != null ? forceVector.Value : Vector3.zero;
        foreach (Transform t in partsTransform)
        {
            Vector3 diff = t.position - transform.position;
            float dist = diff.magnitude;
            // A fragment sitting at the centre uses its own forward to avoid dividing by zero.
            Vector3 dudDirection = dist > 0f ? diff / dist : t.forward;
            Vector3 dudForce = 0.5f * dudDirection * forceValue;

            Rigidbody dudRigidbody = t.rigidbody;
            dudRigidbody.isKinematic = false;
            dudRigidbody.velocity = Vector3.zero;
            dudRigidbody.angularVelocity = Vector3.zero;
            dudRigidbody.AddForce(forceValueVec + dudForce);
            // When the bullet explodes, the dud objects should be cause to spin by the explosion.
            dudRigidbody.AddTorque(Vector3.Cross(partsInnerRoot.transform.up, dudDirection));
        }

        // Resets rotation so the splash is not oriented by the spin applied in Start.
        splashEffect.transform.rotation = Quaternion.identity;

        foreach (ParticleEmitter particleEmitter in splashEffect.GetComponentsInChildren<ParticleEmitter>())
        {
            particleEmitter.ClearParticles();
            // Emitters get the unit direction of the force, or zero when no force exists.
            particleEmitter.worldVelocity = forceVector != null ? forceVector.Value / forceValue : Vector3.zero;
            particleEmitter.Emit();
        }

        Destroy(gameObject, destroyAfterSeconds);
        rigidbody.velocity = Vector3.zero;

        hasExploded = true;
    }

    void Deactivate()
    {
        Destroy(gameObject);
    }
}
