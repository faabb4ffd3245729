/*
 * Serializable enums naming Android screen-size presets, and choosing whether local position or
 * local scale changes.
 */
using UnityEngine;
	
[System.Serializable]
public enum AndroidAspectRatio{
	/// <summary>
	/// Trailing ratios are width divided by height, e.g. 480/800 = .6.
	/// </summary>
	NexusOne_480x800, //.6 ratio.
	Droid_480x854, //.562
	TegraTablet_600x1024,// .5859375
	HTCLegend_320x480,//.666667
	Xoom_800x1280,//.625
	ODroid_768x1366,
}
	
[System.Serializable]
public enum ChangeType{
	LocalPosition,
	LocalScale,
}
