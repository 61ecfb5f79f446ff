/*
 * When a Bullet-tagged object hits the player, takes a life only while a round is playing, shakes
 * the camera, spawns a hit effect, explodes the bullet and plays one of two hit sounds.
 */
using UnityEngine;

public class PlayerCollider : MonoBehaviour
{
    private GameObject m_EffectManager;

    public MainCamera m_MainCamera;

    // Use this for initialization
    void Start()
    {
        // Looked up by name once; an object named "EffectManager" must exist at start.
        m_EffectManager = GameObject.Find("EffectManager");
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Bullet")
        {
            if (GameParameter.instace.isPlaying)
                GameParameter.instace.iLifePoint--;

            m_MainCamera.DoShake();
            GameParameter.instace.iUpdateHut = 1;
            // The effect is placed one unit further along z than the bullet.
            Vector3 EffectPos = new Vector3(col.gameObject.transform.position.x, col.gameObject.transform.position.y, (col.gameObject.transform.position.z + 1f));
            m_EffectManager.GetComponent<EffectManager>().InitEffect(EnumEffectType.HIT_BOOM, EffectPos);
            // Any Bullet-tagged object must carry a Bullet component.
            col.gameObject.GetComponent<Bullet>().HitBullet();
            enumSoundType curentSoundHitToPlayer = enumSoundType.SOUND_HIT_TO_PLAYER_01;
            curentSoundHitToPlayer += UnityEngine.Random.Range(0, 2);
            SoundManager.instance.PlaySound(curentSoundHitToPlayer);
        }
    }
}
