using UnityEngine;

public class LevelContent : MonoBehaviour
{
    public RabbitPosition[] m_RabbitPositionList;
    public int iNumRabbitPosition;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init()
    {
        iNumRabbitPosition = m_RabbitPositionList.Length;
    }
}
