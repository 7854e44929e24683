using UnityEngine;

/// <summary>
/// The clips AudioManager plays for the hero, pickups, obstacles and ranks. levelClips holds one
/// clip for each XP level.
/// </summary>
[System.Serializable]
public class AudioClipList
{
	public AudioClip[] characterShouts;
	public AudioClip[] characterPerfects;
	public AudioClip[] characterDeaths;
	public AudioClip[] levelClips;

	public AudioClip phuuh;
	public AudioClip woodExplosion;
	public AudioClip buttonClick;
	public AudioClip punch;
	public AudioClip land;
	public AudioClip gong;
}
