// The scenes, built in code as Unity would load them from the editor: objects, components and the
// values set in the Inspector. Art and sounds are blank placeholders that carry only a name.
using System;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public static class Scenes
{
	const int Characters = 3;
	static readonly string[] modes = { "lightning", "acid", "fire" };

	static GameObject Make (string name, GameObject parent = null, bool active = true)
	{
		var g = new GameObject (name);
		g.transform.parent = parent?.transform;
		g.SetActive (active);
		return g;
	}

	static T Add<T> (string name, GameObject parent = null, bool active = true) where T : Component =>
		Make (name, parent, active).AddComponent<T> ();

	static GameObject Button (string name, GameObject parent, params Action[] onClick)
	{
		UIButton button = Add<UIButton> (name, parent);
		button.onClick.AddRange (onClick);
		button.gameObject.AddComponent<BoxCollider> ();
		return button.gameObject;
	}

	static T[] Each<T> (Func<int, T> make) => Enumerable.Range (0, Characters).Select (make).ToArray ();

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
		gameScript.prefabsForWebShoot = new [] { "web" }.Concat (modes.Select (m => m + " web")).Select (n => Add<Bullet> (n, prefabs).gameObject).ToArray ();
		gameScript.itemSound = new [] { "shot" }.Concat (modes.Select (m => m + " loop")).Select (n => new AudioClip (n)).ToArray ();
		gameScript.webScreenSound = new AudioClip ("web splash");
		gameScript.prefabForScreenAnim = modes.Select (m => Add<UI2DSpriteAnimation> (m + " overlay", game, false).gameObject).ToArray ();
		gameScript.scorelabel = Add<UILabel> ("score", game);
		gameScript.maxSuperTime = 5f;
		Button ("tap", game, gameScript.PressButton, gameScript.DefaultWebShoot);
		Action[] superModes = { gameScript.LightingWebShoot, gameScript.AcidWebShoot, gameScript.FireWebShoot };
		gameScript.superButtons = Enumerable.Range (0, modes.Length).Select (i => {
			GameObject button = Button (modes [i], game, superModes [i]);
			button.AddComponent<UI2DSprite> ();
			ButtonsScript charge = button.AddComponent<ButtonsScript> ();
			charge.index = i;
			charge.maxTime = 0.5f + i;
			charge.maxRate = 2f + i;
			return charge;
		}).ToArray ();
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
		Button ("save", game, gameScript.SaveRecords);
		Services ();
	}

	/// <summary>"game": the 3D game.</summary>
	public static void Game ()
	{
	}
}
