using UnityEngine;

/// <summary>
/// A timed retry: after Init(interval in ms, tries) each Update returns true when a try is due, at once and then
/// once every interval; result is false for each of the tries and true once they are spent, which ends the work.
/// Before Init (or after the end) Update returns false.
/// </summary>
public class TTSWork
{
    private int m_iInterval;
    private int m_iTimes;
    private int m_iCount;
    private float m_fNext;
    private bool m_bWorking = false;

    public void Init(int interval, int times)
    {
        m_iInterval = interval;
        m_iTimes = times;
        m_iCount = 0;
        m_fNext = Time.realtimeSinceStartup;
        m_bWorking = true;
    }

    public bool Update(out bool result)
    {
        result = false;
        if (!m_bWorking || Time.realtimeSinceStartup < m_fNext)
        {
            return false;
        }
        m_fNext = Time.realtimeSinceStartup + m_iInterval / 1000f;
        result = ++m_iCount > m_iTimes;
        m_bWorking = !result;
        return true;
    }
}
