/*
 * Groups resize items under one aspect ratio; the manager compares that ratio, cast to int,
 * against the ratio it detects from the screen.
 */
using System;

[Serializable]
public class AndroidResize : UnityEngine.MonoBehaviour
{
	[UnityEngine.SerializeField] AndroidAspectRatio m_aspect_ratio;
	[UnityEngine.SerializeField] AndroidResizeItem[] m_resize_item_list;

	public virtual AndroidResizeItem[] gett_resize_item_list()
	{
		return m_resize_item_list;
	}

	public virtual int gett_aspect_ratio()
	{
		return (int) m_aspect_ratio;
	}
}
