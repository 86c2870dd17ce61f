/*
 * Cross-fades from sky1 to the map's sky2 by driving sky2's material "_Alpha" each frame. Entering
 * battle fades from 0 to 1 and then hides sky1; leaving fades from 1 to 0 and then hides sky2.
 * Update turns the component off when the fade ends.
 */
using UnityEngine;

public class SkyBoxManager : SingletonComponent<SkyBoxManager>
{
	GameObject m_Go1 = null;
	GameObject m_Go2 = null;
	Material m_Mat = null;
	bool m_bIn = false;
	float m_fVal = 0;
	float m_Speed = 0;

	public void InBattle( bool bVal, float speed )
	{
		// A repeated call with the same state is ignored. The state is stored before the map
		// check, so with no map shown the call is recorded but no fade starts.
		if ( m_bIn == bVal )
			return;
		
		m_Speed = speed;
		m_bIn = bVal;

		if (m_Go1 == null)
			m_Go1 = GameObject.Find("sky1");
		if (Singleton<TcgMapManager>.GetInstance().m_showTcgMap == null)
			return;

		m_Go2 = Singleton<TcgMapManager>.GetInstance().m_showTcgMap.m_rootGameObjects["sky2"];
		m_Mat = m_Go2.GetComponent<MeshRenderer>().material;

		enabled = true;
		if(m_bIn)
		{
			m_Go1.SetActive(true);
			m_Go2.SetActive(true);
			m_fVal = 0;
		}
		else
		{
			m_Go1.SetActive(true);
			m_Go2.SetActive(true);
            m_fVal = 1;
		}
	}
	
	public void Update()
	{
		if ( m_bIn ){
			// The speed is per second; a speed of 2 finishes the fade in 0.5 seconds.
			m_fVal += m_Speed * Time.deltaTime;
            if (m_fVal > 1)
			{
                m_fVal = 1;
				enabled = false;
				m_Go1.SetActive(false);
			}
            if ( m_Mat )
                m_Mat.SetFloat("_Alpha", m_fVal);
		}else{
            m_fVal -= m_Speed * Time.deltaTime;
            if (m_fVal < 0)
			{
				m_fVal = 0;
				m_Go2.SetActive(false);
				enabled = false;
			}
			if ( m_Mat )
				m_Mat.SetFloat("_Alpha", m_fVal);
		}
	}

    public void ShowSky1()
    {
        if (m_Go1 != null)
        {
            m_Go1.SetActive(true);
        }
    }

    public void HideSky1()
    {
    }
}
