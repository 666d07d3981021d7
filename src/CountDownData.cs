/// <summary>
/// A countdown timer that falls from a maximum toward a minimum of zero as Update receives elapsed
/// time. It tracks the remaining fraction and latches an over flag when the minimum is reached.
/// </summary>
public class CountDownData
{
    public float m_curTime;
    public float m_minTime;
    public float m_maxTime;
    public float m_timePercent;
    public bool m_timeOver;
    public bool m_timeStop;

    public CountDownData()
    { }

    public CountDownData(float maxTime)
    {
        m_maxTime = maxTime;
        m_curTime = m_maxTime;
        m_minTime = 0.0f;
        m_timePercent = m_curTime / m_maxTime;
        m_timeOver = false;
        m_timeStop = false;
    }

    public void Update(float deltaTime)
    {
        if (m_timeStop)
            return;

        if (m_timeOver)
            return;

        m_curTime -= deltaTime;
        // With a max of 10, after 2.5 seconds the remaining time is 7.5 and the percent is 0.75.
        // The last step can push both below zero.
        m_timePercent = m_curTime / m_maxTime;

        if (m_curTime <= m_minTime)
        {
            // Once set, this flag makes every later Update return without changing anything.
            m_timeOver = true;
        }
    }
}
