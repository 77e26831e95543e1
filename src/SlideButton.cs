using UnityEngine;

/// <summary>
/// A switch knob that sits at one of two local positions; an accepted tap moves it to the other
/// one before its end delegate runs.
/// </summary>
public class SlideButton : Button
{
    private Vector3 m_startPos;
    private Vector3 m_endPos;
    private bool m_isAtEnd;

    /// <summary>
    /// The knob keeps the position the caller gave it; it counts as at the end when it is nearer
    /// to end than to start.
    /// </summary>
    public void InitializePos(Vector3 start, Vector3 end)
    {
        m_startPos = start;
        m_endPos = end;
        Vector3 pos = transform.localPosition;
        m_isAtEnd = _SqrDistance(pos, end) < _SqrDistance(pos, start);
    }

    private static float _SqrDistance(Vector3 a, Vector3 b)
    {
        Vector3 d = a - b;
        return d.x * d.x + d.y * d.y + d.z * d.z;
    }

    protected override void _OnRelease()
    {
        m_isAtEnd = !m_isAtEnd;
        transform.localPosition = m_isAtEnd ? m_endPos : m_startPos;
        base._OnRelease();
    }
}
