using UnityEngine;

/// <summary>
/// Keeps one copy of its item under itself. When the item is picked up, a new one comes after
/// delay seconds.
/// </summary>
public class PickUpItemsSpawn : MonoBehaviour
{
	public GameObject item;
	public float delay = 3.0f;
	float timeToSpawn = -1.0f;

	void Start ()
	{
		SpawnItem ();
	}

	void Update ()
	{
		if (timeToSpawn < 0)
			return;
		timeToSpawn -= Time.deltaTime;
		if (timeToSpawn < 0)
			SpawnItem ();
	}

	void SpawnItem ()
	{
		NGUITools.AddChild (gameObject, item).GetComponent<PickUpItem> ().ItemSpawn = this;
	}

	public void UnSpawnItem ()
	{
		timeToSpawn = delay;
	}
}
