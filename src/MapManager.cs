/*
 * Splits the screen width into three equal lanes on Awake and exposes itself as the static
 * instance. It converts screen x positions to 1-based lane numbers, and lane numbers back to their
 * centre x.
 */
using UnityEngine;

public class MapManager : MonoBehaviour {

    private const int NUMBER_OF_LANES = 3;

    private static MapManager s_mapManager = null;
    public static MapManager Instance
    {
        get
        {
            return s_mapManager;
        }
    }

    private float m_laneWidth;

    private void Awake()
    {
        s_mapManager = this;
        SetLanes();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    private void SetLanes()
    {
        m_laneWidth = Screen.width / NUMBER_OF_LANES;      
    }

    public int GetLaneNumber(float ScreenXPos)
    {
        // With lane width 300, x = 450 fails 450 < 300 but passes 450 < 600, giving lane 2; x at
        // or past 900 falls through to -1.
        for(int i = 1; i <= NUMBER_OF_LANES; i++)
        {
            if(ScreenXPos < m_laneWidth * i)
            {
                return i;
            }
        }
        return -1;
    }

    public float GetLaneCenterPos(int laneNumber)
    {
        return m_laneWidth * (laneNumber - 0.5f);
    }

    public void DestroyManager()
    {
        if (gameObject != null)
        {
            Destroy(gameObject);
        }
    }
}
