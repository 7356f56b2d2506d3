// Stand-ins for outside code that is not here: the ad service (AdMob), the camera-shake plug-in
// (CameraShake) and Unity's Standard Assets first-person controller. Plain, on the Unity stand-in.
using UnityEngine;

/// <summary>No ads are fetched: the banner calls only print.</summary>
public class AdMob : MonoBehaviour
{
	public static AdMob Instance;

	void Awake () => Instance = this;

	public void ShowNormalBanner () => Engine.Print ("banner shown");

	public void HideNormalBanner () => Engine.Print ("banner hidden");
}

/// <summary>Shakes its transform about where it stood, with a strength, for a duration.</summary>
public class CameraShake : MonoBehaviour
{
	[System.Serializable]
	public class Properties
	{
		public float strength = 0.2f, duration = 0.5f;
	}

	public Properties defaultProperties = new Properties ();
	static readonly System.Random random = new System.Random ();
	Properties shake;
	Vector3 origin;
	float timeLeft;

	public void StartShake () => StartShake (defaultProperties);

	public void StartShake (Properties properties)
	{
		if (timeLeft <= 0f)
			origin = transform.localPosition;
		shake = properties;
		timeLeft = properties.duration;
		Engine.Print (name + " shakes");
	}

	void Update ()
	{
		if (timeLeft <= 0f)
			return;
		timeLeft -= Time.deltaTime;
		transform.localPosition = timeLeft <= 0f ? origin : origin + new Vector3 (Offset (), Offset (), Offset ()) * shake.strength;
	}

	static float Offset () => (float)random.NextDouble () * 2f - 1f;
}

namespace UnityStandardAssets.Characters.FirstPerson
{
	/// <summary>Keeps what the web pull sets; it moves nothing itself.</summary>
	public class FirstPersonController : MonoBehaviour
	{
		public float gravity, move;

		public void SetGravity (float value) => gravity = value;

		public void SetMove (float value) => move = value;
	}
}
