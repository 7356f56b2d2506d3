/*
 * Exposes a scene-surviving component statically, carrying an index and a mode flag.
 */
using UnityEngine;

public class Init : MonoBehaviour
{
	public static Init I;
	public int index;
	public bool isModeWithCoin;

	private void Start ()
	{
		I = this;
		DontDestroyOnLoad (this);
	}

	private void Update ()
	{
	}
}
