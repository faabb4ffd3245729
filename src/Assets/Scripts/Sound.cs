/*
 * Plays named sound effects from four Inspector-filled clip lists; Awake stores this instance in
 * State.sound_script, and each play method hands its own list to Play_Clip.
 */
using UnityEngine;

[System.Serializable]
public class Sound : MonoBehaviour {

	public AudioClip[] A_COLLISION_SFX; //Assign in Inspector
	public AudioClip[] A_CHARACTER_SFX; //Assign in Inspector
	public AudioClip[] A_MENU_SFX; //Assign in Inspector
	public AudioClip[] A_HALLOWEEN_SFX; //Assign in Inspector

	public void Awake () {
		State.sound_script = this;
	}

	public void play_collision_sfx (string sfx_name) {
		Play_Clip(A_COLLISION_SFX, sfx_name);
	}

	public void play_character_sfx (string sfx_name) {
		Play_Clip(A_CHARACTER_SFX, sfx_name);
	}

	public void play_menu_sfx (string sfx_name) {
		Play_Clip(A_MENU_SFX, sfx_name);
	}

	public void play_halloween_sfx (string sfx_name) {
		Play_Clip(A_HALLOWEEN_SFX, sfx_name);
	}

	/// <summary>
	/// The first clip with a matching name plays as a one-shot on this object's AudioSource, over
	/// any sound already playing; no match only logs a warning.
	/// </summary>
	void Play_Clip (AudioClip[] clips, string sfx_name) {
		foreach (AudioClip clip in clips) {
			if (clip.name == sfx_name) {
				audio.PlayOneShot(clip);
				return;
			}
		}
		Debug.LogWarning("SOUND: No clip named " + sfx_name);
	}
}
