using System;

/// <summary>
/// A moment in whole seconds since the Unix epoch.
/// </summary>
public class TimeStamp
{
    public long m_seconds;

    public TimeStamp() : this(DateTimeOffset.UtcNow.ToUnixTimeSeconds())
    {
    }

    public TimeStamp(long seconds)
    {
        m_seconds = seconds;
    }

    /// <summary>
    /// Seconds from now to this moment.
    /// </summary>
    public int SecondsLeft { get { return this - new TimeStamp(); } }

    public static int operator -(TimeStamp a, TimeStamp b)
    {
        return (int)(a.m_seconds - b.m_seconds);
    }
}
