using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays one-shot sounds, and looping sounds each under its own key, so that one loop can be
/// stopped while the others go on.
/// </summary>
public class SoundPlayer : MonoBehaviour
{
	public static SoundPlayer Instance;

	AudioSource source;
	Dictionary<string, AudioSource> loops = new Dictionary<string, AudioSource> ();

	void Awake ()
	{
		Instance = this;
		source = gameObject.AddComponent<AudioSource> ();
	}

	public void PlaySound (AudioClip clip)
	{
		source.PlayOneShot (clip);
	}

	public void PlayLoopSound (AudioClip clip, float delay = 0f, string key = "")
	{
		// A new loop under a key replaces the one playing under it.
		StopLoopSound (key);
		if (!loops.ContainsKey (key))
			loops [key] = gameObject.AddComponent<AudioSource> ();
		loops [key].clip = clip;
		loops [key].loop = true;
		loops [key].PlayDelayed (delay);
	}

	public void StopLoopSound (string key)
	{
		if (loops.ContainsKey (key))
			loops [key].Stop ();
	}
}
