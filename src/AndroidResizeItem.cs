/*
 * Pairs a target GameObject with the list of changes the manager applies to that object's
 * transform.
 */
using System;
using UnityEngine;

[Serializable]
public class AndroidResizeItem : UnityEngine.MonoBehaviour
{
    [SerializeField] GameObject m_game_object;
    [SerializeField] AndroidResizeChange[] m_change_list;

    public virtual GameObject gett_game_object()
    {
        return m_game_object;
    }

    /// <summary>
    /// The manager skips the whole item with a warning if this list or the target object is null.
    /// </summary>
    public virtual AndroidResizeChange[] gett_change_list()
    {
        return m_change_list;
    }

    public virtual void camera_transition_point()
    {
    }

    public virtual void more_games_button_transition_point()
    {
    }

    public virtual void level_up_transition_points()
    {
    }
}
