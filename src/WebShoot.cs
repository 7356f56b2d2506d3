/*
 * Spawns a bullet prefab under the first spawn container at its local origin with unit scale, then
 * sets the state of the Bullet component found in it to 1.
 */
using UnityEngine;

public class WebShoot : MonoBehaviour
{
    public static BROGameScript gs;
    public GameObject bulletPrefab;
    public Transform[] spawnConteiners;
    public AudioClip shootSound;
    public GameObject newBullet;

    private void Awake()
    {
        gs = BROGameScript.Instance;
    }

    private void Start()
    {

    }

    private void Update()
    {
    
    
    }

    public void Shoot()
    {
        newBullet = Instantiate(this.bulletPrefab);
        // Parenting first makes the following local scale and position relative to the container;
        // an empty array throws here.
        newBullet.transform.parent = this.spawnConteiners[0];
        newBullet.transform.localScale = this.GetNewScale();
        newBullet.transform.localPosition = this.GetNewPosition();
        newBullet.GetComponentInChildren<Bullet>().state = 1;
    }

    Vector3 GetNewScale()
    {
        return new Vector3(1.0f, 1.0f, 1.0f);
    }

    Vector3 GetNewPosition()
    {
        return new Vector3(0, 0, 0);
    }
}
