/*
 * Holds one configured change: which transform property to set, the vector to set it to, and how
 * many seconds to wait first.
 */
using System;
using UnityEngine;

[Serializable]
public class AndroidResizeChange : UnityEngine.MonoBehaviour
{
    [SerializeField] ChangeType m_change_type;
    [SerializeField] Vector3 m_change_values;
    [SerializeField] float m_start_later_seconds;

    public virtual ChangeType gett_change_type()
    {
        return m_change_type;
    }

    public virtual Vector3 gett_change_values()
    {
        return m_change_values;
    }

    /// <summary>
    /// A zero or negative delay makes the manager apply the change without waiting.
    /// </summary>
    public virtual float gett_start_later()
    {
        return m_start_later_seconds;
    }
}
