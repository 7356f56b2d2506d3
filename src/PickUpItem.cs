using UnityEngine;

public class PickUpItem : MonoBehaviour
{
	DD_Game GS;
	
	public bool isSuperCoin;
	
	public PickUpItemsSpawn ItemSpawn;
	
	Camera mainCamera;
	
    // Start is called before the first frame update
    void Start()
    {
		GS = DD_Game.Instance;
		mainCamera = Camera.main;
    }

    // Update is called once per frame
    void Update()
    {
		if (GS.isStart) 
		{
		}
    }
	void OnTriggerEnter(Collider col)
	{
		// Only colliders tagged Player collect the item.
		if (col.CompareTag("Player"))
			PickItem();
	}
	
	void PickItem()
	{
		if (isSuperCoin)
			GS.AddScore(5);
		else	
			GS.AddScore(1);
		
		// Destroy takes effect after this frame, so the spawner call below still runs.
		Destroy(gameObject);
		
		ItemSpawn.UnSpawnItem();
	}
}
