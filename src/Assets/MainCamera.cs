/*
 * Shakes the camera after DoShake by jittering position and rotation around the pose captured at
 * that call, with intensity dropping by ShakeDecay each frame. When it reaches zero, the camera
 * snaps back to the pose stored in Start, not the one captured by DoShake.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour
{

    public float MyShakeIntensity = 0.1f;
    public float ShakeDecay = 0.01f;


    public bool Shaking;
    float ShakeIntensity;

    Vector3 OriginalPos;
    Quaternion OriginalRot;

    Vector3 MyPos;
    Quaternion MyRot;

    // Use this for initialization
    void Start()
    {
        Shaking = false;
        MyPos = transform.position;
        MyRot = transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        if (Shaking)
        {
            if (ShakeIntensity > 0)
            {
                transform.position = OriginalPos + UnityEngine.Random.insideUnitSphere * ShakeIntensity;
                transform.rotation = new Quaternion(OriginalRot.x + UnityEngine.Random.Range(-ShakeIntensity, ShakeIntensity) * .2f,
                    OriginalRot.y + UnityEngine.Random.Range(-ShakeIntensity, ShakeIntensity) * .2f,
                    OriginalRot.z + UnityEngine.Random.Range(-ShakeIntensity, ShakeIntensity) * .2f,
                    OriginalRot.w + UnityEngine.Random.Range(-ShakeIntensity, ShakeIntensity) * .2f);

                // With the defaults 0.1 and 0.01, the shake lasts about 10 frames, independent of
                // frame time.
                ShakeIntensity -= ShakeDecay;
            }
            else
            {
                transform.position = MyPos;
                transform.rotation = MyRot;
                Shaking = false;
            }
        }
    }

    public void DoShake()
    {
        OriginalPos = transform.position;
        OriginalRot = transform.rotation;

        ShakeIntensity = MyShakeIntensity;
        Shaking = true;
    }
}
