using System;

/// <summary>
/// One activity of the events list.
/// </summary>
public class UDAct
{
    public string m_name;
    //1 新, 2 热, 3 限时, 4 回归
    public int m_mark;
    public DateTime m_startDate;
    public DateTime m_endDate;
}
