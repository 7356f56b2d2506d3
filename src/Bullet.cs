using UnityEngine;

/// <summary>
/// A web shot. At state 1 it flies off up its container and removes itself after lifeTime.
/// </summary>
public class Bullet : MonoBehaviour
{
	public int state = 0;
	public float speed = 10.0f, lifeTime = 1.0f;

	void Update ()
	{
		if (state != 1)
			return;
		transform.localPosition += new Vector3 (0, speed * Time.deltaTime, 0);
		lifeTime -= Time.deltaTime;
		if (lifeTime <= 0)
			Destroy (gameObject);
	}
}
