// The scenes, built in code as Unity would load them from the editor: objects, components and the
// values set in the Inspector. Art and sounds are blank placeholders that carry only a name.
using System;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Each builder is registered with Engine and runs inside Engine.Frame while a load is pending;
/// during that run Print is silent and Wake returns at once, so no Awake or Start reaches these
/// objects until the same frame carries on after building.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Sets the length of every array that Each builds: the item slots, the hand sprites, the
	/// levels, the patterns and their textures, each three long.
	/// </summary>
	const int Characters = 3;
	/// <summary>
	/// Mode i sits at index i + 1 in prefabsForWebShoot and itemSound, behind the plain "web" and
	/// "shot" entries at 0. It sits at index i in prefabForScreenAnim, superModes and superButtons.
	/// </summary>
	static readonly string[] modes = { "lightning", "acid", "fire" };

	/// <summary>
	/// SetActive (true) on a new object returns at once, because activeSelf starts true. An
	/// inactive object hides its children too, since activeInHierarchy walks up the parents.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, bool active = true)
	{
		var g = new GameObject (name);
		// A null parent makes a root object. A later scene load kills every root that is not kept,
		// and its children go with it.
		g.transform.parent = parent?.transform;
		g.SetActive (active);
		return g;
	}

	static T Add<T> (string name, GameObject parent = null, bool active = true) where T : Component =>
		Make (name, parent, active).AddComponent<T> ();

	/// <summary>
	/// The handlers run in the order given. The collider is a solid 1×1×1 box at the button's
	/// position, so it also takes part in Physics.Raycast and in the trigger checks.
	/// </summary>
	static GameObject Button (string name, GameObject parent, params Action[] onClick)
	{
		UIButton button = Add<UIButton> (name, parent);
		button.onClick.AddRange (onClick);
		button.gameObject.AddComponent<BoxCollider> ();
		return button.gameObject;
	}

	/// <summary>
	/// Calls make with 0, 1 and 2 in that order, so the names end in 0 to 2.
	/// </summary>
	static T[] Each<T> (Func<int, T> make) => Enumerable.Range (0, Characters).Select (make).ToArray ();

	/// <summary>
	/// Both scenes build these at the root, so a scene load kills them and makes new ones whose
	/// Awake sets each static Instance again. The loading label stays hidden until
	/// LoadingScreen.LabelUpdate shows it.
	/// </summary>
	static void Services ()
	{
		Add<SoundPlayer> ("sound player");
		Add<RewardedVideoController> ("currency");
		LoadingScreen loading = Add<LoadingScreen> ("loading screen");
		loading.loadingLabel = Add<UILabel> ("loading", loading.gameObject, false);
	}

	/// <summary>"game 1": the character select and the shooting mode.</summary>
	public static void Shooting ()
	{
		// The prefabs root is inactive, so the templates under it never wake or update.
		// NGUITools.AddChild copies keep each template's own activeSelf of true and show under
		// their new parent.
		GameObject select = Make ("select"), game = Make ("game"), prefabs = Make ("prefabs", null, false);
		BROSelectScript selectScript = Add<BROSelectScript> ("select script");
		BROGameScript gameScript = Add<BROGameScript> ("game script");
		selectScript.selectContainer = select;
		selectScript.gameContainer = game;
		selectScript.initer = Make ("init");
		selectScript.initer.AddComponent<Init> ();
		selectScript.items = Each (i => Make ("item" + i, select, false));
		gameScript.shoothandOn = Each (i => new Sprite ("hand on " + i));
		gameScript.shoothandOff = Each (i => new Sprite ("hand off " + i));
		// Builds four bullet templates: "web", "lightning web", "acid web" and "fire web".
		gameScript.prefabsForWebShoot = new [] { "web" }.Concat (modes.Select (m => m + " web")).Select (n => Add<Bullet> (n, prefabs).gameObject).ToArray ();
		gameScript.itemSound = new [] { "shot" }.Concat (modes.Select (m => m + " loop")).Select (n => new AudioClip (n)).ToArray ();
		gameScript.webScreenSound = new AudioClip ("web splash");
		// The overlays start hidden under game, one per mode in modes order.
		gameScript.prefabForScreenAnim = modes.Select (m => Add<UI2DSpriteAnimation> (m + " overlay", game, false).gameObject).ToArray ();
		gameScript.scorelabel = Add<UILabel> ("score", game);
		gameScript.maxSuperTime = 5f;
		// A tap runs PressButton first, then DefaultWebShoot.
		Button ("tap", game, gameScript.PressButton, gameScript.DefaultWebShoot);
		Action[] superModes = { gameScript.LightingWebShoot, gameScript.AcidWebShoot, gameScript.FireWebShoot };
		// maxTime and maxRate grow with the index: lightning gets 0.5 and 2, acid 1.5 and 3, fire
		// 2.5 and 4.
		gameScript.superButtons = Enumerable.Range (0, modes.Length).Select (i => {
			GameObject button = Button (modes [i], game, superModes [i]);
			button.AddComponent<UI2DSprite> ();
			ButtonsScript charge = button.AddComponent<ButtonsScript> ();
			charge.index = i;
			charge.maxTime = 0.5f + i;
			charge.maxRate = 2f + i;
			return charge;
		}).ToArray ();
		// Each hand starts hidden with its own bullets container as a child, so the container
		// shows only with its hand. Every hand fires the plain "web" template at index 0.
		gameScript.levels = Each (i => {
			UI2DSprite hand = Add<UI2DSprite> ("level" + i, game, false);
			WebShoot shoot = hand.gameObject.AddComponent<WebShoot> ();
			shoot.spawnConteiners = new [] { Make ("bullets" + i, hand.gameObject).transform };
			shoot.bulletPrefab = gameScript.prefabsForWebShoot [0];
			return hand.gameObject;
		});
		Button ("left", select, selectScript.SwitchLeft);
		Button ("right", select, selectScript.SwitchRight);
		Button ("play", select, selectScript.Load);
		Button ("play3d", game, selectScript.Load3D);
		Button ("play3dcoin", game, selectScript.Load3DCoin);
		Button ("save", game, gameScript.SaveRecords);
		Services ();
	}

	/// <summary>"game": the 3D game. The UI stands far below the world, out of the web's reach.</summary>
	public static void Game ()
	{
		// A second, separate prefabs root for this scene, inactive like the first.
		GameObject ui = Make ("ui"), prefabs = Make ("prefabs", null, false);
		// Buttons under ui have solid boxes at world y -1000. A ray from the camera at y 1.6 would
		// need over 1000 units to reach one, against the MaxDistance of 30 set below.
		ui.transform.localPosition = new Vector3 (0f, -1000f, 0f);
		GameObject select = Make ("select", ui, false), game = Make ("game", ui), touch = Make ("touch", game);
		DD_Select selectScript = Add<DD_Select> ("pattern select");
		selectScript.selectContainer = select;
		selectScript.gameContainer = game;
		selectScript.endGameContainer = Make ("end game", ui);
		selectScript.controlContainer = Make ("control select", ui, false);
		selectScript.joystik = Make ("joystick", touch);
		// Only pattern0 starts shown.
		selectScript.selectItems = Each (i => Make ("pattern" + i, select, i == 0));
		selectScript.gameOverLabel = Add<TweenAlpha> ("game over", selectScript.endGameContainer);
		// A disabled tween gets no Update, so the game-over fade waits until something plays it.
		selectScript.gameOverLabel.enabled = false;

		ManagementControl control = Add<ManagementControl> ("management control");
		control.typeManagementControl = TypeOfManagementControl.Touch;
		control.touchCanvas = touch;
		control.cardboardCanvas = Make ("cardboard", game);
		control.cardboardMoveButton = Make ("move", game, false);

		// The player's box, 2 high at y 1, spans y 0 to 2 and so stands on the road's top face at
		// y 0.
		GameObject player = Make ("player");
		player.tag = "Player";
		player.transform.localPosition = new Vector3 (0f, 1f, 0f);
		player.AddComponent<BoxCollider> ().size = new Vector3 (1f, 2f, 1f);
		TweenPosition pull = player.AddComponent<TweenPosition> ();
		// Disabled until the pull starts; when the tween reaches its end, onFinished calls
		// spider.EndTween.
		pull.enabled = false;
		player.AddComponent<FirstPersonController> ();
		Spider spider = player.AddComponent<Spider> ();
		spider.anim = player.AddComponent<Animator> ();
		pull.onFinished.Add (spider.EndTween);
		// Sits at world (0, 1.6, 0) as a child of the player. The MainCamera tag is what
		// Camera.main looks for.
		Camera camera = Add<Camera> ("camera", player);
		camera.tag = "MainCamera";
		camera.transform.localPosition = new Vector3 (0f, 0.6f, 0f);
		spider.From = Make ("hand", player).transform;
		spider.Net = Add<SpiderNet> ("net", null, false);
		spider.webPrefab = Make ("web", prefabs);
		// -1 has every bit set, so as a layer mask it matches objects on any layer.
		spider.layer = -1;
		spider.MaxDistance = 30f;
		spider.NetSound = new AudioClip ("web shot");
		spider.Bandit = new AudioClip ("bandit caught");
		// The building spans x -10 to 10, y 0 to 10 and z 19 to 21. A camera looking straight
		// ahead along +z from (0, 1.6, 0) meets its face at z 19, inside the MaxDistance of 30.
		Solid ("building", "Building", new Vector3 (0f, 5f, 20f), new Vector3 (20f, 10f, 2f));
		// A 100 by 100 slab whose top face is at y 0.
		Solid ("road", "Road", new Vector3 (0f, -0.5f, 0f), new Vector3 (100f, 1f, 100f));
		// The bandit is a solid box 5 units left of the player, tagged Bandit, that can be caught.
		Solid ("bandit", "Bandit", new Vector3 (-5f, 1.5f, 0f), new Vector3 (1f, 2f, 1f)).AddComponent<Bandit> ();

		DD_Game gameScript = Add<DD_Game> ("game script");
		gameScript.player = player;
		gameScript.Select = select;
		gameScript.Game = game;
		// The pattern texture is shown through a Renderer on the player itself.
		gameScript.currentGameItem = player.AddComponent<Renderer> ();
		gameScript.gameItems = Each (i => new Texture ("pattern " + i));
		gameScript.timeNewPhase = new [] { 5f, 10f, 15f, 20f, 25f, 30f };
		gameScript.effects1 = Make ("smoke", null, false);
		gameScript.effects2 = Make ("flames", null, false);
		gameScript.cameraShake = camera.gameObject.AddComponent<CameraShake> ();
		gameScript.shakePorperties1 = new CameraShake.Properties { strength = 0.3f, duration = 1f };
		gameScript.shakePorperties2 = new CameraShake.Properties { strength = 0.5f, duration = 2f };
		gameScript.airplaneFlySound = new AudioClip ("fly");
		gameScript.airplaneShakeSound = new AudioClip ("shake");
		gameScript.panicScreamSound = new AudioClip ("scream");
		gameScript.panicScreamLoopSound = new AudioClip ("panic");
		gameScript.explosionSound = new AudioClip ("explosion");
		gameScript.crashSound = new AudioClip ("crash");
		gameScript.lastPhaseBlackBackground = Make ("black background", ui, false);
		// spawn0 stands at (1.6, 0.5, 0) and spawn1 at (-10, 0.5, 10).
		gameScript.spawnPositions = new [] { new Vector3 (1.6f, 0.5f, 0f), new Vector3 (-10f, 0.5f, 10f) }.Select ((p, i) => {
			GameObject spawn = Make ("spawn" + i);
			spawn.transform.localPosition = p;
			return spawn.transform;
		}).ToArray ();
		gameScript.pickUpConteiner = Make ("coins");
		// The template is the spawner, not the coin. Its item field points to the sibling coin
		// outside its hierarchy, so Instantiate leaves that field on the original coin template.
		gameScript.coinPrefab = Spawner ("coin spawner", prefabs, Coin ("coin", prefabs, false));
		gameScript.superCoinConteiner = Make ("super coins", null, false);
		// The container starts hidden, so this spawner gets no Awake or Start, and spawns no coin,
		// until the container shows. Its coin then appears at (0, 1.6, 17).
		Spawner ("super coin spawner", gameScript.superCoinConteiner, Coin ("super coin", prefabs, true)).transform.localPosition = new Vector3 (0f, 1.6f, 17f);
		gameScript.timer = Make ("timer", game, false);
		gameScript.timerLabel = Add<UILabel> ("time", gameScript.timer);
		gameScript.baseReward = 10;
		gameScript.scoreLabel = Add<UILabel> ("reward", selectScript.endGameContainer);
		gameScript.timeToStart = 3f;
		gameScript.timeToGameOver = 60f;

		Button ("left", select, selectScript.SwitchLeft);
		Button ("right", select, selectScript.SwitchRight);
		Button ("controls", select, selectScript.ShowSelectControls);
		Button ("play", select, selectScript.LoadGame);
		Button ("start", select, gameScript.startGame);
		Button ("fire", touch, spider.Fire);
		Button ("back", ui, gameScript.BackToSelect);
		// Ads exist only in the 3D scene.
		Add<AdMob> ("ads");
		Services ();
	}

	static GameObject Solid (string name, string tag, Vector3 position, Vector3 size)
	{
		GameObject solid = Make (name);
		solid.tag = tag;
		solid.transform.localPosition = position;
		solid.AddComponent<BoxCollider> ().size = size;
		return solid;
	}

	static GameObject Coin (string name, GameObject parent, bool isSuperCoin)
	{
		GameObject coin = Make (name, parent);
		coin.AddComponent<PickUpItem> ().isSuperCoin = isSuperCoin;
		// A trigger box is skipped by Physics.Raycast and sends OnTriggerEnter when another box
		// overlaps it.
		coin.AddComponent<BoxCollider> ().isTrigger = true;
		return coin;
	}

	static GameObject Spawner (string name, GameObject parent, GameObject item)
	{
		PickUpItemsSpawn spawner = Add<PickUpItemsSpawn> (name, parent);
		spawner.item = item;
		return spawner.gameObject;
	}
}
