using UnityEngine;

/// <summary>
/// The web line between the player's hand and the point it hit.
/// </summary>
public class SpiderNet : MonoBehaviour
{
	public Vector3 to;
	public bool toGround;

	public void Set (bool isShown)
	{
		gameObject.SetActive (isShown);
	}
}
