/*
 * Runs the 2D shooting mode: Open shows one level object and takes its WebShoot, and each
 * DefaultWebShoot fires it and adds the current multiplier to a float score that Update writes to
 * the label every frame. The three super modes swap the bullet prefab, start a looping sound, show
 * one screen animation, raise the multiplier and disable the super buttons. TimerSuperShoot ends a
 * super mode after maxSuperTime seconds and puts back the default prefab, multiplier and fill
 * rate. PressButton starts a one-second window in which Timer shows the "on" hand sprite and lets
 * the ButtonsScript fills grow. isBlocked and currentRate are read by ButtonsScript, and Open must
 * run before any shot because it sets currentShoot.
 */
using UnityEngine;

public class BROGameScript : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake; ButtonsScript and BROSelectScript reach this component through it.
	/// </summary>
	public static BROGameScript Instance;



	public GameObject[] levels;
	public GameObject activeLevel;
	public int itemIndex = 0;
	public GameObject[] laser;
	int state = 0, stateBall = 0;
	[Header("Options")]
	public GameObject ball, webScreen;
	[Header("Sounds")]
	public AudioClip[] itemSound;
	public AudioClip webScreenSound;
	/// <summary>
	/// Points added per shot: 1 normally, 1.25, 1.5 or 2 in the lightning, acid and fire modes, and
	/// back to 1 when TimerSuperShoot ends a mode.
	/// </summary>
	float multipl = 1.0f;
	[Header("Price")]
	public int[] levelValue;
	/// <summary>
	/// Kept as a float so fractional multipliers add up; the label and SaveRecords truncate it,
	/// e.g. three lightning shots give 3.75, shown as 3.
	/// </summary>
	public float currentScore = 0;
	public UILabel scorelabel;
	[Header("ShootHand")]
	public Sprite[] shoothandOn;
	public Sprite[] shoothandOff;
	public WebShoot currentShoot;
	[Header("SuperMode")]
	public ButtonsScript[] superButtons;
	public bool isClick = false, isBlocked = false;
	bool isSuper = false;
	public GameObject[] prefabsForWebShoot;
	public GameObject[] prefabForScreenAnim;
	public GameObject screenAnim;
	public float maxSuperTime = 0.0f;
	/// <summary>
	/// Multiplies how fast ButtonsScript fills grow; a clicked button sets it to its maxRate, and
	/// it resets to 1 when a super mode ends.
	/// </summary>
	public float currentRate = 1.0f;
	public AudioClip superSound;

	void Awake ()
	{
		Instance = this;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;


	}

	// Use this for initialization
	void Start ()
	{
		isBlocked = false;

	}
	
	// Update is called once per frame
	void Update ()
	{
		scorelabel.text = ((int)currentScore).ToString();
		Timer ();
		TimerSuperShoot ();

	}

	/// <summary>
	/// Sets isBlocked and isSuper to the same value and switches the UIButton and collider of every
	/// super button to the opposite.
	/// </summary>
	void BlockingButtons (bool isBlockButton)
	{
		isBlocked = isBlockButton;
		isSuper = isBlockButton;
		Debug.Log (isBlocked);

		foreach (ButtonsScript superButton in superButtons) {
			superButton.gameObject.GetComponent<UIButton> ().isEnabled = !isBlockButton;
			superButton.gameObject.GetComponent<BoxCollider> ().enabled = !isBlockButton;
		}

	}
	/// <summary>
	/// During a super mode currentShoot still holds the super prefab, so this shot fires it and
	/// scores the raised multiplier.
	/// </summary>
	public void DefaultWebShoot ()
	{
		
		WebShoot (0);
		currentScore += multipl;
	}

	/// <summary>
	/// Uses itemSound[1], prefab 1 and screen 0, and resetting superTimer gives the mode a full
	/// maxSuperTime.
	/// </summary>
	public void LightingWebShoot ()
	{
		
        foreach (ButtonsScript superButton in superButtons)
        {
            superButton.gameObject.GetComponent<UIButton>().isEnabled = false;
            superButton.gameObject.GetComponent<BoxCollider>().enabled = false;

        }
		currentShoot.bulletPrefab = prefabsForWebShoot [1];
		superTimer = 0f;
		multipl = 1.25f;
		// Overwrites the inspector value of superSound, so the loop always comes from itemSound.
		superSound = itemSound [1];
		SoundPlayer.Instance.PlayLoopSound (superSound, 0.0f, string.Empty);
		EnabledScreen (0);

		isSuper = true;
		isBlocked = true;
	}

	/// <summary>
	/// Same steps as the lightning mode with index 2, screen 1 and multiplier 1.5.
	/// </summary>
	public void AcidWebShoot ()
	{
		
        foreach (ButtonsScript superButton in superButtons)
        {
            superButton.gameObject.GetComponent<UIButton>().isEnabled = false;
            superButton.gameObject.GetComponent<BoxCollider>().enabled = false;

        }
		currentShoot.bulletPrefab = prefabsForWebShoot [2];
		superTimer = 0f;
		superSound = itemSound [2];
		SoundPlayer.Instance.PlayLoopSound (superSound, 0.0f, string.Empty);
		multipl = 1.5f;
		EnabledScreen (1);

		isSuper = true;
		isBlocked = true;
	}

	/// <summary>
	/// Same steps with index 3, screen 2 and multiplier 2.
	/// </summary>
	public void FireWebShoot ()
	{
        foreach (ButtonsScript superButton in superButtons)
        {
            superButton.gameObject.GetComponent<UIButton>().isEnabled = false;
            superButton.gameObject.GetComponent<BoxCollider>().enabled = false;

        }
		superSound = itemSound [3];
		currentShoot.bulletPrefab = prefabsForWebShoot [3];
		SoundPlayer.Instance.PlayLoopSound (superSound, 0.0f, string.Empty);
		superTimer = 0f;
		multipl = 2.0f;
		EnabledScreen (2);
		isSuper = true;
		isBlocked = true;
	}

	public void SaveRecords()
	{
		RewardedVideoController.Instance.AddCurrency((int)currentScore, -1);
	}

	/// <summary>
	/// A missing item sound is skipped, but webScreenSound plays on every shot.
	/// </summary>
	public void WebShoot (int indexShoot)
	{
		if (itemSound [indexShoot] != null)
			SoundPlayer.Instance.PlaySound (itemSound [indexShoot]);
		SoundPlayer.Instance.PlaySound (webScreenSound);
		currentShoot.Shoot ();

	}

	/// <summary>
	/// timer counts seconds since the last PressButton; superTimer counts seconds of the running
	/// super mode.
	/// </summary>
	float timer = 0.0f, superTimer = 0.0f;

	/// <summary>
	/// Does nothing until the first PressButton. Then, for example, pressing at 0 s shows the "on"
	/// sprite and lets fills grow until 1.0 s; after that it sets the "off" sprite and stops the
	/// fills on every frame until the next press resets timer.
	/// </summary>
	void Timer ()
	{
		if (isClick) {
			timer += Time.deltaTime;
			if (timer >= 1.0f) {
				// Indexed by itemIndex, so both sprite arrays need an entry for each level that
				// can be opened.
				levels [itemIndex].GetComponent<UI2DSprite> ().sprite2D = shoothandOff [itemIndex];
				foreach (ButtonsScript superButton in superButtons)
					superButton.isEnabled = false;
			} else {
				levels [itemIndex].GetComponent<UI2DSprite> ().sprite2D = shoothandOn [itemIndex];
				foreach (ButtonsScript superButton in superButtons)
					superButton.isEnabled = true;
			}
		} else
			return;


	}

	public void PressButton ()
	{
		isClick = true;
		timer = 0.0f;
	}

	/// <summary>
	/// For example, with maxSuperTime 5, fire mode started at 0 s scores 2 per shot until 5 s. Then
	/// one frame restores prefab 0, hides the overlays, stops the loop, unblocks and re-enables the
	/// buttons and resets rate and multiplier.
	/// </summary>
	void TimerSuperShoot ()
	{
		if (isSuper) {
			superTimer += Time.deltaTime;
			if (superTimer >= maxSuperTime) {
				currentShoot.bulletPrefab = prefabsForWebShoot [0];
				DisabledScreen ();
				SoundPlayer.Instance.StopLoopSound (string.Empty);
				isBlocked = false;

				foreach (ButtonsScript superButton in superButtons) {
					superButton.gameObject.GetComponent<UIButton>().isEnabled = true;
					superButton.gameObject.GetComponent<BoxCollider>().enabled = true;

				}
				currentRate = 1f;
				multipl = 1.0f;
				isSuper = false;
			}
		} else
			return;
	}

	void DisabledScreen ()
	{
		screenAnim = null;

		foreach (GameObject anim in prefabForScreenAnim) {
			anim.SetActive (false);
		}

	}

	/// <summary>
	/// Hides every overlay first so only the chosen one shows, and ResetToBeginning restarts its
	/// animation from frame one.
	/// </summary>
	void EnabledScreen (int screenIndex)
	{
		DisabledScreen ();
		screenAnim = prefabForScreenAnim [screenIndex];
		screenAnim.GetComponent<UI2DSpriteAnimation> ().ResetToBeginning ();
		screenAnim.SetActive (true);

	}

	/// <summary>
	/// Resets timeScale to 1 so a paused game runs again; the previous activeLevel is not
	/// deactivated here.
	/// </summary>
	public void Open (int levelIndex)
	{
		itemIndex = levelIndex;
		Time.timeScale = 1.0f;
		activeLevel = levels [levelIndex];
		activeLevel.SetActive (true);
		currentShoot = levels [itemIndex].GetComponent<WebShoot> ();

	}

}
