/*
 * Shoots a web from the screen centre. Fire only sets a flag and starts the animation and sound;
 * the next FixedUpdate does the raycast. A building, terrain or road hit moves the object toward
 * the hit point with the tween and shows the net. A bandit hit catches it and adds currency.
 * EndTween stops the flight and hides the net.
 */
using UnityEngine;

public class Spider : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it points at the last Spider to wake.
	/// </summary>
	public static Spider I;
	Camera cam;
	UnityStandardAssets.Characters.FirstPerson.FirstPersonController FPC;
	TweenPosition tween;
	bool fire, fly;
	public AudioClip NetSound, Bandit;
	public float MaxDistance;
	public SpiderNet Net;
	public Transform From;
	public Animator anim;
	public GameObject webPrefab;
	public LayerMask layer;
	Vector3 from, to;

	void Awake()
	{
		I = this;
	}

	void Start()
	{
		cam = GetComponentInChildren<Camera>();
		tween = GetComponent<TweenPosition>();
		FPC = GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>();
	}

	public void Fire()
	{
		fire = true;
		anim.SetTrigger("Fire");
		SoundPlayer.Instance.PlaySound(NetSound);

	}

	void FixedUpdate()
	{
		if (fly)
		{
			// The net leads the tween by 0.1: at factor 0.5 it is 60% of the way; Lerp clamps at
			// 1.
			Net.transform.position = Vector3.Lerp(from, to, tween.tweenFactor + 0.1f);
		}

		if (fire)
		{
			fire = false;
			Ray ray = cam.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0f));
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, MaxDistance, layer))
			{
				if (hit.transform.tag == "Building" || hit.transform.tag == "Terrain" || hit.transform.tag == "Road")
				{
					fly = true;
					tween.from = transform.position;
					tween.to = hit.point + hit.normal * 2f;
					FPC.SetGravity(0f);
					FPC.SetMove(0f);
					Net.toGround = false;
					if (hit.transform.tag == "Terrain" || hit.transform.tag == "Road") {
						// Ground hits stop closer to the surface and keep some gravity and
						// movement, unlike buildings.
						tween.to = hit.point + hit.normal * 0.75f;
						FPC.SetGravity(2f);
						FPC.SetMove(3f);
						Net.toGround = true;
					}
					tween.enabled = true;

					tween.ResetToBeginning();
					tween.PlayForward();
					if (hit.transform.tag == "Building")
					{
						GameObject web = Instantiate(webPrefab, hit.point + hit.normal * 0.1f, Quaternion.LookRotation(hit.normal));
						Destroy(web, tween.duration + 0.5f);
					}

					from = From.position;
					to = hit.point;
					Net.to = hit.point;
					Net.Set(true);
				} else if (hit.transform.tag == "Bandit")
				{
					SoundPlayer.Instance.PlaySound(Bandit);
					hit.collider.GetComponent<Bandit>().Catch();
					RewardedVideoController.Instance.AddCurrency(DD_Game.Instance.baseReward, DD_Game.Instance.gameItemIndex);
					Net.to = hit.point;
					Net.Set(true);
				}
			}
		}
	}

	public void EndTween()
	{
		fly = false;
		Net.Set(false);
	}
}
