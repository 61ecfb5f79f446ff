/*
 * Runs a breakable door obstacle that can be opened for a while and worn down by hits.
 * OpenObstacle sets the open state and turns off the collider. Update then counts five seconds
 * down and calls CloseObstacle, which turns the collider back on unless the obstacle is disabled.
 * HitObstacle lowers iLife only while idle and calls RebuildObstacle, which shows the door part
 * whose index equals iLife. At zero life the obstacle stays disabled until Restore resets it.
 */
using UnityEngine;

public class HidingObstacle : MonoBehaviour
{
    public HidingObstacleType CurentObstacleType;
    public GameObject LeftDoor;
    public GameObject RightDoor;
    public int           iLife;
    public GameObject[] LeftDoorPart;
    public GameObject[] RightDoorPart;

    private GameObject m_EffectManager;

    private HidingObstacleState en_HidingObstacleState;

    private float fTimeOpened;

    /// <summary>
    /// Acts as a flag: 1 after DisableObstacle and 0 after ActiveObstacle; while it is 1,
    /// OpenObstacle refuses and CloseObstacle leaves the collider off.
    /// </summary>
    private int ObstacleDisable;

    private int iNumDoorPart;

	// Use this for initialization
	void Start ()
    {
        en_HidingObstacleState = HidingObstacleState.OBSTACLE_IDLE;
        fTimeOpened = 5f;

        ObstacleDisable = 0;

        // RightDoorPart is indexed with this same count, so it must be at least as long as
        // LeftDoorPart.
        iNumDoorPart = LeftDoorPart.Length;
        m_EffectManager = GameObject.Find("EffectManager");
    }
	
	// Update is called once per frame
	void Update ()
    {
        switch (en_HidingObstacleState)
        {
            case HidingObstacleState.OBSTACLE_IDLE:
                {               
                    break;
                }
            case HidingObstacleState.OBSTACLE_OPEN:
                {
                    fTimeOpened -= Time.deltaTime;

                    if (fTimeOpened < 0)
                    {
                        fTimeOpened = 5f;
                        en_HidingObstacleState = HidingObstacleState.OBSTACLE_IDLE;

                        CloseObstacle();
                    }
                    break;
                }
           default:
                {
                    break;
                }
        }
	}

    public void Restore()
    {
        ShowObstacle();
        iNumDoorPart = LeftDoorPart.Length;
        // Life starts at the highest part index: with four parts iLife becomes 3, so part 3 is
        // shown, and three hits of 1 bring it to 0.
        iLife = iNumDoorPart - 1;
        RebuildObstacle();
        ActiveObstacle();
        collider.enabled = true;
    }


    /// <summary>
    /// Returns 1 when the doors open, or 0 when refused because the obstacle is disabled or is a
    /// fence.
    /// </summary>
    public int OpenObstacle()
    {
        if (ObstacleDisable == 1)
        {
            return 0;
        }

        if (CurentObstacleType == HidingObstacleType.OBSTACLE_FENCE)
        {
            return 0;
        }

        // The collider stays off while the doors are open; CloseObstacle turns it back on when the
        // timer runs out.
        collider.enabled = false;
        fTimeOpened = 5f;
        en_HidingObstacleState = HidingObstacleState.OBSTACLE_OPEN;

        if (LeftDoor != null)
        {
            LeftDoor.animation.Play("Door_Left_Open_01");
        }

        if (RightDoor != null)
        {
            RightDoor.animation.Play("Door_Right_Open_01");
        }

        return 1;
    }

    public void CloseObstacle()
    {
        if (LeftDoor != null)
        {
            LeftDoor.animation.Play("Door_Left_Close_01");
        }

        if (RightDoor != null)
        {
            RightDoor.animation.Play("Door_Right_Close_01");
        }

        if (ObstacleDisable == 0)
        {
            collider.enabled = true;
        }
    }

    public void ActiveObstacle()
    {
        collider.enabled = true;
        ObstacleDisable = 0;
    }

    public void DisableObstacle()
    {
        ObstacleDisable = 1;
        collider.enabled = false;
    }

    public void HideObstacle()
    {
        if (LeftDoor != null)
        {
            LeftDoor.SetActive(false);
        }

        if (RightDoor != null)
        {
            RightDoor.SetActive(false);
        }
    }

    public void ShowObstacle()
    {
        if (LeftDoor != null)
        {
            LeftDoor.SetActive(true);
        }

        if (RightDoor != null)
        {
            RightDoor.SetActive(true);
        }
    }

    public void HitObstacle(int iDamage, Vector3 HitPosVector)
    {
        // Hits count only while idle, so an open door takes no damage.
        if (en_HidingObstacleState == HidingObstacleState.OBSTACLE_IDLE)
        {
            m_EffectManager.GetComponent<EffectManager>().InitEffect(EnumEffectType.HIT_TO_WOOD_DOOR, HitPosVector);
            iLife -= iDamage;

            // Clamping makes larger damage land exactly on 0: iLife 1 and damage 3 gives 0, which
            // disables the obstacle.
            if (iLife < 0)
                iLife = 0;

            if (iLife == 0)
            {
                DisableObstacle();
                SoundManager.instance.PlaySound(enumSoundType.SOUND_TAP_TO_WOOD_DESTROY);
            }
            else
                SoundManager.instance.PlaySound(enumSoundType.SOUND_TAP_TO_WOOD);
            RebuildObstacle();
        }
    }

    public void RebuildObstacle()
    {
        for (int iPartLoop = 0; iPartLoop < iNumDoorPart; iPartLoop++)
        {
            // If iLife is outside 0 to iNumDoorPart-1, every part is hidden.
            if (iPartLoop != iLife)
            {
                if (LeftDoor != null)
                {
                    LeftDoorPart[iPartLoop].SetActive(false);
                }
                if (RightDoor != null)
                {
                    RightDoorPart[iPartLoop].SetActive(false);
                }
            }
            else
            {
                if (LeftDoor != null)
                {
                    LeftDoorPart[iPartLoop].SetActive(true);
                }
                if (RightDoor != null)
                {
                    RightDoorPart[iPartLoop].SetActive(true);
                }
            }
        }
    }
}
