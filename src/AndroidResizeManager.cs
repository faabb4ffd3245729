/*
 * Picks the resize configuration that matches the device screen and applies it to scene objects.
 * Awake sorts width over height into an aspect-ratio value stored in m_ratio, then passes the
 * default list to execute_resize; bought_ads later reuses that stored ratio with a second list.
 * execute_resize walks resize sets, their items and each item's changes, and starts one
 * change_coroutine per change, which may wait and then sets the target's local position or scale.
 * Null entries at any level are logged with the hierarchy path and skipped.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class AndroidResizeManager : UnityEngine.MonoBehaviour
{
    [SerializeField] AndroidResize[] m_resize_list;
    [SerializeField] AndroidResize[] m_resize_list_bought_ads;
    /// <summary>
    /// This value stays when no ratio below matches, so unrecognised screens use the configuration
    /// for this ratio.
    /// </summary>
    AndroidAspectRatio m_ratio = AndroidAspectRatio.NexusOne_480x800;

    public virtual void Awake()
    {
        float width = UnityEngine.Screen.width;
        float height = UnityEngine.Screen.height;
        // Width over height, so portrait screens give values below 1; a 480x800 screen yields 0.6,
        // which matches 3/5.
        float aspect = width / height;
        // Checks run top to bottom and the first match sets m_ratio; Approximately allows only a
        // tiny tolerance, so a ratio that falls between the listed values reaches the log instead.
        if (UnityEngine.Mathf.Approximately(aspect, (2.0f/3.0f))) m_ratio = AndroidAspectRatio.HTCLegend_320x480;
        else if (UnityEngine.Mathf.Approximately(aspect, (3.0f/5.0f))) m_ratio = AndroidAspectRatio.NexusOne_480x800;
        else if (UnityEngine.Mathf.Approximately(aspect, (9.0f/16.0f)) || UnityEngine.Mathf.Approximately(aspect, (.5620609f))) m_ratio = AndroidAspectRatio.Droid_480x854;
        else if (UnityEngine.Mathf.Approximately(aspect, (.56222546f))) m_ratio = AndroidAspectRatio.ODroid_768x1366;
        else if (UnityEngine.Mathf.Approximately(aspect, (3.0f/5.0f)) || UnityEngine.Mathf.Approximately(aspect, (.5859375f))) m_ratio = AndroidAspectRatio.TegraTablet_600x1024;
        else if (UnityEngine.Mathf.Approximately(aspect, (5.0f/8.0f))) m_ratio = AndroidAspectRatio.Xoom_800x1280;
        else UnityEngine.Debug.Log("No matching aspect ratio found, Resolution: " + width + "x" + height + ", Aspect Ratio: " + aspect + ", Defaulting to 400x800");
        // Runs once at startup with the default list; bought_ads relies on m_ratio having been set
        // here first.
        execute_resize(m_resize_list);
    }

    /// <summary>
    /// Changes set absolute values, so a change in this list replaces what the default list set for
    /// the same property instead of adding to it.
    /// </summary>
    public virtual void bought_ads()
    {
        execute_resize(m_resize_list_bought_ads);
    }

    /// <summary>
    /// Resize sets whose ratio differs from m_ratio are skipped without a warning; only null arrays
    /// and null entries are logged.
    /// </summary>
    void execute_resize(AndroidResize[] a_resize)
    {
        if (a_resize == null)
        {
            UnityEngine.Debug.LogWarning(GetGameObjectPath(gameObject) + " >>> m_resize_list is null");
        }
        else
        {
            foreach (AndroidResize resize in a_resize)
            {
                if (resize != null)
                {
                    if((int) m_ratio == resize.gett_aspect_ratio())
                    {
                        if(resize.gett_resize_item_list() != null)
                        {
                            foreach (AndroidResizeItem item in resize.gett_resize_item_list())
                            {
                                if (item != null)
                                {
                                    if (item.gett_change_list() != null)
                                    {
                                        // Checked once per item before the loop, so a missing
                                        // target skips all of that item's changes.
                                        if (item.gett_game_object() != null)
                                        {
                                            foreach (AndroidResizeChange change in item.gett_change_list())
                                            {
                                                if (change != null)
                                                {
                                                    // Each change gets its own coroutine, so delays run
                                                    // independently; a change with no delay is applied
                                                    // during this call, so zero-delay changes to the
                                                    // same property land in list order and the last one
                                                    // wins.
                                                    StartCoroutine(this.change_coroutine(item.gett_game_object().transform, change));
                                                }
                                                else
                                                {
                                                    UnityEngine.Debug.LogWarning(GetGameObjectPath(item.gameObject) + " >>> change is null");
                                                }
                                            }
                                        }
                                        else
                                        {
                                            UnityEngine.Debug.LogWarning(GetGameObjectPath(item.gameObject) + " >>> m_game_object is null");
                                        }
                                    }
                                    else
                                    {
                                        UnityEngine.Debug.LogWarning(GetGameObjectPath(item.gameObject) + " >>> m_change_list is null");
                                    }
                                }
                                else
                                {
                                    UnityEngine.Debug.LogWarning(GetGameObjectPath(resize.gameObject) + " >>> item is null");
                                }
                            }
                        }
                        else
                        {
                            UnityEngine.Debug.LogWarning(GetGameObjectPath(resize.gameObject) + " >>> m_resize_item_list is null");
                        }
                    }
                }
                else
                {
                    UnityEngine.Debug.LogWarning(GetGameObjectPath(gameObject) + " >>> resize is null");
                }
            }
        }
    }

    /// <summary>
    /// Reads the delay, waits only when it is positive, then copies the stored vector directly onto
    /// the target transform.
    /// </summary>
    IEnumerator change_coroutine(UnityEngine.Transform target_transform, AndroidResizeChange change)
    {
        float delay = change.gett_start_later();
        if (delay > 0)
        {
            yield return new UnityEngine.WaitForSeconds(delay);
        }
        ChangeType type = change.gett_change_type();
        UnityEngine.Vector3 new_value = change.gett_change_values();
        switch (type)
        {
            case ChangeType.LocalPosition:
            {
                target_transform.localPosition = new_value;
                break;
            }
            case ChangeType.LocalScale:
            {
                target_transform.localScale = new_value;
                break;
            }
            default:
            {
                // Any other change type leaves the transform untouched.
                UnityEngine.Debug.LogWarning("No change case found for " + GetGameObjectPath(change.gameObject));
                break;
            }
        }
    }

    /// <summary>
    /// Walks up through the parents, putting a slash and each name in front: an object Btn under UI
    /// under Root gives /Root/UI/Btn.
    /// </summary>
    public static string GetGameObjectPath(UnityEngine.GameObject obj)
    {
        string path = "/" + obj.name;
        while (obj.transform.parent != null)
        {
            obj = obj.transform.parent.gameObject;
            path = "/" + obj.name + path;
        }
        return path;
    }
}
