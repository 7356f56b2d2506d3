/*
 * Drives the shooting mode, which the host shows right after it starts with no menu clicks. The
 * tests check the level picker, tap shots and scoring, the charge and drain of the two super
 * buttons, score saved into currency, and SoundPlayer's keyed loops.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShootingModeTests : SceneTest
{
	static BROGameScript Game => BROGameScript.Instance;

	[Fact]
	public void LeftAndRightWrapBothWaysAndSaveThePick ()
	{
		// Left from item0 wraps to item2, and the pick is stored under "level"; right wraps back
		// to 0.
		Run ("click left");
		Assert.True (Object ("item2").activeSelf);
		Assert.False (Object ("item0").activeSelf);
		// Self-assigning the path runs its setter before the saved level is read back.
		PlayerPrefs.path = PlayerPrefs.path;
		Assert.Equal (2, PlayerPrefs.GetInt ("level"));
		Run ("click right");
		Assert.True (Object ("item0").activeSelf);
		Assert.Equal (0, PlayerPrefs.GetInt ("level"));
	}

	[Fact]
	public void PlayShowsThePickedLevel ()
	{
		Run ("click right", "click play");
		Assert.False (Object ("select").activeSelf);
		Assert.True (Object ("game").activeSelf);
		Assert.True (Object ("level1").activeSelf);
		Assert.False (Object ("level0").activeSelf);
		Assert.Same (Get<WebShoot> ("level1"), Game.currentShoot);
	}

	[Fact]
	public void TapPlaysSoundsShootsAndScores ()
	{
		// Each tap prints a shot and a splash, adds one web under bullets0 and scores 1. Both webs
		// are gone 1.1 s after play.
		Run ("click play", "click tap", "click tap", "wait 0.1");
		Assert.Equal (2, printed.Count (p => p == "sound shot"));
		Assert.Equal (2, printed.Count (p => p == "sound web splash"));
		Assert.Equal (2, Engine.objects.Count (g => g.name == "web(Clone)" && g.transform.parent.name == "bullets0"));
		Assert.Equal ("2", Get<UILabel> ("score").text);
		Run ("wait 1");
		Assert.DoesNotContain (Engine.objects, g => g.name == "web(Clone)");
	}

	[Fact]
	public void TapWindowChargesThenDrains ()
	{
		// 0.5 s after one tap, the hand sprite is on, lightning is full and acid is a third full.
		// By 1.1 s the hand is off and lightning's collider is disabled. By 4.0 s lightning has
		// drained to 0.
		Run ("click play", "click tap", "wait 0.5");
		Assert.Equal ("hand on 0", Get<UI2DSprite> ("level0").sprite2D.name);
		Assert.Equal (1f, Get<UI2DSprite> ("lightning").fillAmount, 2);
		Assert.Equal (1f / 3f, Get<UI2DSprite> ("acid").fillAmount, 2);
		Run ("wait 0.6");
		Assert.Equal ("hand off 0", Get<UI2DSprite> ("level0").sprite2D.name);
		Assert.False (Get<BoxCollider> ("lightning").enabled);
		Run ("wait 2.9");
		Assert.Equal (0f, Get<UI2DSprite> ("lightning").fillAmount);
	}

	[Fact]
	public void SuperModeRunsForMaxSuperTimeThenRestores ()
	{
		// A charged lightning click swaps the bullet prefab, starts the loop and overlay, and sets
		// the rate to 2. Three taps take the label from 1 to 4, and acid cannot be clicked while
		// the mode runs.
		Run ("click play", "click tap", "wait 0.6", "click lightning", "click tap", "click tap", "click tap", "wait 0.1");
		Assert.Equal ("lightning web", Game.currentShoot.bulletPrefab.name);
		Assert.Contains ("loop lightning loop", printed);
		Assert.True (Object ("lightning overlay").activeSelf);
		Assert.Equal (2f, Game.currentRate);
		Assert.Equal ("4", Get<UILabel> ("score").text);
		Assert.False (Get<UIButton> ("acid").isEnabled);
		Run ("wait 5");
		Assert.Equal ("web", Game.currentShoot.bulletPrefab.name);
		Assert.Contains ("stop lightning loop", printed);
		Assert.False (Object ("lightning overlay").activeSelf);
		Assert.Equal (1f, Game.currentRate);
		// Once normal mode is back, one more tap leaves the float score at 5.75, not at a whole
		// number.
		Run ("click tap");
		Assert.Equal (5.75f, Game.currentScore);
	}

	[Fact]
	public void SuperButtonTakesAClickOnlyWhenFullAndNoModeRuns ()
	{
		// Clicking lightning 0.3 s after a tap, before it is full, is refused. Later, acid is full
		// but refused while the lightning mode runs.
		Run ("click play", "click tap", "wait 0.3", "click lightning");
		Assert.Contains ("lightning takes no click", printed);
		Run ("click tap", "wait 0.6", "click lightning", "click tap", "wait 0.9", "click tap", "wait 0.6");
		Assert.Equal (1f, Get<UI2DSprite> ("acid").fillAmount);
		Run ("click acid");
		Assert.Contains ("acid takes no click", printed);
		Assert.Equal ("lightning web", Game.currentShoot.bulletPrefab.name);
	}

	[Fact]
	public void SaveRecordsAddsTheScoreToTheSavedCurrency ()
	{
		// Three taps score 3, and each of the two saves adds it to currency, giving 6. Host.Start
		// reloads the same value.
		Run ("click play", "click tap", "click tap", "click tap", "click save", "click save");
		Assert.Equal (6, RewardedVideoController.Instance.currency);
		Host.Start ();
		Assert.Equal (6, RewardedVideoController.Instance.currency);
	}

	[Fact]
	public void ANewLoopReplacesOnlyTheLoopUnderItsKey ()
	{
		// Playing c under key k stops a, the loop under k, but not b, which has no key.
		// StopLoopSound with the empty string then stops b and leaves c playing.
		SoundPlayer player = SoundPlayer.Instance;
		player.PlayLoopSound (new AudioClip ("a"), 0f, "k");
		player.PlayLoopSound (new AudioClip ("b"));
		player.PlayLoopSound (new AudioClip ("c"), 0f, "k");
		Assert.Contains ("stop a", printed);
		Assert.DoesNotContain ("stop b", printed);
		player.StopLoopSound (string.Empty);
		Assert.Contains ("stop b", printed);
		Assert.DoesNotContain ("stop c", printed);
	}
}
