/*
 * One spot where a rabbit can stand, grouping optional obstacle, shelter, support and fill-place
 * objects. SetDefault and ActivateRabbitPosition switch these on or off, skipping any left
 * unassigned. iUseCurenPos is the occupancy flag that EnvironManager sets to 1 when placing a
 * rabbit and clears to 0 on level reset.
 */
using UnityEngine;

public class RabbitPosition : MonoBehaviour {

    public HidingObstacle m_HidingObstacle;

    public GameObject m_Shelter;

    public GameObject m_Support;

    public GameObject m_FillPlace;

    public GameObject m_PositionMarker;

    public int iUseCurenPos;

    // Use this for initialization
    void Start ()
    {
        // The marker is hidden, but EnvironManager still reads its position to spawn rabbits.
        if (m_PositionMarker != null)
        {
            m_PositionMarker.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void SetDefault()
    {
        if (m_HidingObstacle != null)
        {
            m_HidingObstacle.DisableObstacle();
        }

        if (m_FillPlace != null)
        {
            m_FillPlace.SetActive(true);
        }

        if (m_Shelter != null)
        {
            m_Shelter.SetActive(false);
        }


        if (m_Support != null)
        {
            m_Support.SetActive(false);
        }
    }

    /// <summary>
    /// Both flags are compared to 1; any other value takes the hide or deactivate branch.
    /// </summary>
    public void ActivateRabbitPosition(int iUseHidingObstacle, int iUseShelter)
    {
        if (iUseHidingObstacle == 1)
        {
            if (m_HidingObstacle != null)
            {
                m_HidingObstacle.ActiveObstacle();
            }
        }
        else
        {
            if (m_HidingObstacle != null)
            {
                m_HidingObstacle.HideObstacle();
            }
        }

        if (m_FillPlace != null)
        {
            m_FillPlace.SetActive(false);
        }

        if (m_Support != null)
        {
            m_Support.SetActive(true);
        }

        if (iUseShelter == 1)
        {
            if (m_Shelter != null)
            {
                m_Shelter.SetActive(true);
            }
        }
        else
        {
            if (m_Shelter != null)
            {
                m_Shelter.SetActive(false);
            }
        }
    }
}
