using UnityEngine;

public class Bandit : MonoBehaviour
{
	/// <summary>
	/// The bandit is caught and leaves the scene.
	/// </summary>
	public void Catch ()
	{
		Destroy (gameObject);
	}
}
