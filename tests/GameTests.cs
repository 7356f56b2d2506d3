/*
 * Drives the game scene by feeding script lines to the host, then checks scene objects, printed
 * lines and the game singletons. xUnit builds a new instance for each test, so each test starts
 * from the SceneTest constructor: prefs are deleted and the host is started again. Most tests
 * enter play through the Start helper. Timed checks depend on the sum of the wait lines before
 * them.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class GameTests : SceneTest
{
	static DD_Game Game => DD_Game.Instance;

	/// <summary>
	/// Shared menu path: the coin flag picks which play button is clicked, and the control name is
	/// appended to the ManagementControl line. Touch and Cardboard runs differ only in that step.
	/// </summary>
	void Start (bool withCoin, string control = "Touch")
	{
		Run ("click right", "click play", withCoin ? "click play3dcoin" : "click play3d", "wait 0.3", "ManagementControl.typeManagementControl " + control, "click start");
	}

	/// <summary>
	/// Compares each axis with xUnit's precision of 3 decimal places, so small float differences in
	/// tween targets do not fail the check.
	/// </summary>
	static void Near (Vector3 expected, Vector3 actual)
	{
		for (int i = 0; i < 3; i++)
			Assert.Equal (expected [i], actual [i], 3);
	}

	[Fact]
	public void Play3DCoinLoadsTheGameWithThePickAndTheFlag ()
	{
		Run ("click right", "click play", "click play3dcoin", "wait 0.3");
		Assert.Equal (ScreenOrientation.LandscapeLeft, Screen.orientation);
		Assert.Contains ("loading: Loading.", printed);
		Assert.Contains ("scene game", printed);
		Assert.Equal (1, Init.I.index);
		Assert.True (Init.I.isModeWithCoin);
		Assert.True (Init.I);
	}

	[Fact]
	public void PatternSelectWrapsAndPlayOpensThePattern ()
	{
		// Left once, then right twice, leaves pattern1 showing. The two lefts before play end on
		// the texture named pattern 2, which only holds if the picker wraps.
		Run ("click play", "click play3d", "wait 0.3", "click left", "click right", "click right", "click controls");
		Assert.True (Object ("pattern1").activeSelf);
		Assert.True (Object ("control select").activeSelf);
		Run ("click left", "click left", "click play");
		Assert.True (Object ("game").activeSelf);
		Assert.False (Object ("select").activeSelf);
		Assert.Equal ("pattern 2", Get<Renderer> ("player").material.mainTexture.name);
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void StartWithCoinsOpensInitsPickAndSpawnsTheCoins ()
	{
		Start (true);
		Assert.False (Object ("select").activeSelf);
		Assert.True (Object ("game").activeSelf);
		Assert.Equal ("pattern 1", Get<Renderer> ("player").material.mainTexture.name);
		Assert.DoesNotContain (Engine.objects, g => g.name == "init");
		Assert.Equal (2, Engine.objects.Count (g => g.name == "coin spawner(Clone)"));
		Assert.True (Object ("super coins").activeSelf);
		Assert.True (Object ("timer").activeSelf);
	}

	[Fact]
	public void UnderTouchTheGameStartsAtOnce ()
	{
		Start (false);
		Run ("wait 0.1");
		Assert.Equal (GameState.Starded, Game.gameState);
		Assert.Contains ("loop fly", printed);
	}

	[Fact]
	public void UnderCardboardLookingAwayRestartsTheWait ()
	{
		Start (false, "Cardboard");
		// The timer runs for 2 s and is disabled, then is enabled again. The state is still
		// Selected 2.9 s later and has started by 3.1 s, so disabling threw the first 2 s away.
		Run ("DD_Game.EnebleTimer", "wait 2", "DD_Game.DisableTimer", "wait 1", "DD_Game.EnebleTimer", "wait 2.9");
		Assert.Equal (GameState.Selected, Game.gameState);
		Assert.Contains ("banner hidden", printed);
		Run ("wait 0.2");
		Assert.Equal (GameState.Starded, Game.gameState);
		Assert.False (Object ("cardboard").activeSelf);
		Assert.True (Object ("move").activeSelf);
		Assert.Contains ("loop fly", printed);
	}

	[Fact]
	public void PhasesEscalateAndStopAtTheLastIndex ()
	{
		Start (false);
		// Phase 1 is reached by 5.2 s, flames appear by 15.2 s, and phase 5 by 30.2 s. A further
		// 10 s must leave the phase at 5.
		Run ("wait 5.2");
		Assert.Equal (1, Game.gamePhase);
		Assert.True (Object ("smoke").activeSelf);
		// Takes the three lines printed right after "camera shakes", so their order is checked and
		// not just their presence.
		Assert.Equal (new [] { "sound explosion", "stop fly", "loop shake" }, printed.SkipWhile (p => p != "camera shakes").Skip (1).Take (3));
		Run ("wait 10");
		Assert.Contains ("loop panic", printed);
		Assert.True (Object ("flames").activeSelf);
		Run ("wait 15");
		Assert.Equal (5, Game.gamePhase);
		Assert.False (Object ("touch").activeSelf);
		Assert.True (Object ("black background").activeSelf);
		Assert.Contains ("sound crash", printed);
		Assert.Contains ("stop panic", printed);
		Run ("wait 10");
		Assert.Equal (5, Game.gamePhase);
	}

	[Fact]
	public void CountdownEndsTheCoinRoundUnderCardboard ()
	{
		Start (true, "Cardboard");
		Run ("DD_Game.EnebleTimer", "wait 1");
		// Reads 00:59 one second after the timer starts, so the round counts down from 60 s. The
		// next 59.2 s carries it past zero.
		Assert.Equal ("00:59", Get<UILabel> ("time").text);
		Run ("wait 59.2");
		Assert.True (Object ("end game").activeSelf);
		Assert.False (Object ("joystick").activeSelf);
		Assert.True (Get<TweenAlpha> ("game over").enabled);
		// Ending the round freezes time and pays 10, and the same 10 appears in the reward label.
		Assert.Equal (0f, Time.timeScale);
		Assert.Equal (10, RewardedVideoController.Instance.currency);
		Assert.Equal ("You got: 10", Get<UILabel> ("reward").text);
		// Only the latest banner line counts, so an earlier "banner hidden" cannot satisfy it.
		Assert.Equal ("banner shown", printed.Last (p => p.StartsWith ("banner")));
		Assert.False (Object ("touch").activeSelf);
		Assert.Equal (TypeOfManagementControl.None, ManagementControl.Instance.typeManagementControl);
	}

	[Fact]
	public void WithoutCoinsTheCountdownEndsNothing ()
	{
		Start (false);
		// 61 s is past the 60 s countdown, yet without coins the state stays started and no end
		// screen shows.
		Run ("wait 61");
		Assert.Equal (GameState.Starded, Game.gameState);
		Assert.False (Object ("end game").activeSelf);
	}

	[Fact]
	public void ACoinPaysOneAndComesBackAfterItsDelay ()
	{
		Start (true);
		// The coin pays 1 within 1.2 s of the shot. With no second click, currency is still 1 at
		// 3.0 s and reaches 2 by 3.6 s.
		Run ("look 45 90", "click fire", "wait 1.2");
		Assert.Equal (1, RewardedVideoController.Instance.currency);
		Assert.Equal ("You got: 1", Get<UILabel> ("reward").text);
		Run ("wait 1.8");
		Assert.Equal (1, RewardedVideoController.Instance.currency);
		Run ("wait 0.6");
		Assert.Equal (2, RewardedVideoController.Instance.currency);
	}

	[Fact]
	public void ASuperCoinPaysFive ()
	{
		Start (true);
		Run ("look 0 0", "click fire", "wait 1.2");
		Assert.Equal (5, RewardedVideoController.Instance.currency);
	}

	[Fact]
	public void WebPullToABuildingFliesWithoutGravityAndLeavesAWeb ()
	{
		Start (false);
		Run ("look 0 0", "click fire", "wait 0.5");
		FirstPersonController controller = Get<FirstPersonController> ("player");
		// Pulling to a building zeroes both gravity and move; the road pull below keeps 2 and 3.
		Assert.Equal ((0f, 0f), (controller.gravity, controller.move));
		Near (new Vector3 (0f, 1.6f, 17f), Get<TweenPosition> ("player").to);
		Assert.False (Spider.I.Net.toGround);
		Assert.True (Object ("net").activeSelf);
		// The spawned web faces -z, opposite the +z direction of the pull. The net is hidden by
		// 1.1 s and the web is removed by 1.6 s.
		Near (new Vector3 (0f, 0f, -1f), Engine.objects.Single (g => g.name == "web(Clone)").transform.forward);
		Run ("wait 0.6");
		Assert.False (Object ("net").activeSelf);
		Run ("wait 0.5");
		Assert.DoesNotContain (Engine.objects, g => g.name == "web(Clone)");
	}

	[Fact]
	public void WebPullToTheRoadKeepsGravityAndAMissChangesNothing ()
	{
		Start (false);
		// Firing straight down prints no "show net", and the test treats that as a miss that
		// changes nothing.
		Run ("look -90 0", "click fire", "wait 0.1");
		Assert.DoesNotContain ("show net", printed);
		Run ("look 45 90", "click fire", "wait 0.1");
		FirstPersonController controller = Get<FirstPersonController> ("player");
		Assert.Equal ((2f, 3f), (controller.gravity, controller.move));
		Near (new Vector3 (1.6f, 0.75f, 0f), Get<TweenPosition> ("player").to);
		Assert.True (Spider.I.Net.toGround);
		Assert.DoesNotContain (Engine.objects, g => g.name == "web(Clone)");
	}

	[Fact]
	public void TheWebCatchesABanditForTheReward ()
	{
		Start (false);
		// Catching a bandit removes it and pays 10.
		Run ("look 0 -90", "click fire", "wait 0.1");
		Assert.Contains ("sound bandit caught", printed);
		Assert.DoesNotContain (Engine.objects, g => g.name == "bandit");
		Assert.Equal (10, RewardedVideoController.Instance.currency);
	}

	[Fact]
	public void BackLoadsTheShootingMode ()
	{
		Start (false);
		// Back resets the control type to None, hides touch and loads "game 1", whose picker opens
		// on item0.
		Run ("click back", "wait 0.1");
		Assert.Equal (TypeOfManagementControl.None, ManagementControl.Instance.typeManagementControl);
		Assert.Contains ("hide touch", printed);
		Assert.Equal ("scene game 1", printed.Last (p => p.StartsWith ("scene")));
		Assert.True (Object ("item0").activeSelf);
	}
}
