/*
 * Runs the 3D scene. Start pauses time, and startGame reads the pattern index and coin mode from
 * Init.I, opens the pattern and, in coin mode, spawns coins and shows the timer. Open sets the
 * Selected state; Update then waits timeToStart seconds of looking in Cardboard mode, or no time
 * otherwise, before StartGame switches to Started. From then on CheckGamePhase steps through
 * timeNewPhase thresholds and PhaseEffects plays each phase's shake, objects and sounds. A
 * countdown from timeToGameOver runs while isStart is set, and in coin mode reaching zero calls
 * GameOver, which pauses time, shows the end screen and pays baseReward.
 */
using UnityEngine;
using System.Collections;

public class DD_Game : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake; DD_Select calls Open and ShowGameOver goes the other way through
    /// DD_Select.Instance.
    /// </summary>
    public static DD_Game Instance;

    [Header("[Main Settings]")]
    public GameState gameState;
    public GameObject player;
    public GameObject Select;
    public GameObject Game;
    public bool isStart = false;

    [Header("[Game Items]")]
    public Renderer currentGameItem;
    public int gameItemIndex;
    public Texture[] gameItems;

    [Header("[Game Effects]")]
    public int gamePhase = 0;
    public float gameTime = 0;
    public float[] timeNewPhase;
    public TweenPosition horizontalTweenPos, verticalTweenPos;
    public GameObject effects1, effects2;
    public CameraShake cameraShake;
    public CameraShake.Properties shakePorperties1, shakePorperties2;
    public AudioClip airplaneFlySound, airplaneShakeSound, panicScreamSound, panicScreamLoopSound, explosionSound, crashSound;
    public GameObject lastPhaseBlackBackground;

    [Header("[Pick Up Items]")]
    public Transform[] spawnPositions;
    public GameObject pickUpConteiner, coinPrefab, superCoinConteiner;


    [Header("[Time Settings]")]
    public UILabel timerLabel;
    public float timeToGameOver;
    /// <summary>
    /// Remaining seconds of the countdown; it only decreases while isStart is true.
    /// </summary>
    float timeInSeconds;

    int seconds, minutes;
    public GameObject timer;


    [Header("[Reward]")]
    public int baseReward;
    public UILabel scoreLabel;
    int score = 0;

    [Header("[Cardboard]")]
    public bool isLook = false;
    public float timeToStart;
    float timeLeftToStart;
    // Use this for initialization
    void Awake()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Screen.autorotateToLandscapeLeft = true;

        Instance = this;

        UnityEngine.Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Start ()
    {
        // With timeScale 0, deltaTime is 0, so the start wait, phases and countdown stay frozen
        // until Open sets it back to 1.
        Time.timeScale = 0.0f;
        timeInSeconds = timeToGameOver;

        if (AdMob.Instance)
        {
            AdMob.Instance.ShowNormalBanner();
        }

    }

    /// <summary>
    /// Open runs with Init.I.index before the Init object is destroyed; the coin branch then reads
    /// Init.I.isModeWithCoin.
    /// </summary>
    public void startGame ()
    {
        Select.SetActive(false);
        Game.SetActive(true);
        Open(Init.I.index);
        Destroy(Init.I.gameObject);
        isStart = true;
        if(Init.I.isModeWithCoin == true)
        {
            
            SpawnPickUpItems();
            superCoinConteiner.SetActive(true);
            timer.SetActive(true);
        }
        


    }
	
	// Update is called once per frame
	void Update ()
	{
        if (gameState == GameState.Selected)
        {
            // Looking away resets the wait, so the gaze must be unbroken, e.g. with timeToStart 3,
            // looking for 2 s then away starts again from 3. In touch mode the wait is 0, so
            // StartGame runs on the first frame.
            if (timeLeftToStart > 0.0f)
            {
                if (isLook)
                    timeLeftToStart -= Time.deltaTime;
                else
                    timeLeftToStart = timeToStart;
            }
            else
            {
                // StartGame changes the state to Started, so this runs only once per Open.
                StartGame();
            }
        }
        else if (gameState == GameState.Starded)
        {
            CheckGamePhase();

        }
        if(isStart == true)
        {
           
            // Outside coin mode the countdown stops at or below zero without ending the game, and
            // the label keeps showing the remaining time.
            if (timeInSeconds > 0)
            {
                timeInSeconds -= Time.deltaTime;
            }
            else if (Init.I.isModeWithCoin == true)

            {
                GameOver();
            }
            UpdateTime();
        }

	}

   /// <summary>
   /// Adds one coin per spawn point as a child of pickUpConteiner and copies that point's world
   /// position and rotation.
   /// </summary>
   public void SpawnPickUpItems()
    {
        for (int i = 0; i < spawnPositions.Length; i++)
        {
            GameObject tempCoin = NGUITools.AddChild(pickUpConteiner, coinPrefab);

            tempCoin.transform.position = spawnPositions[i].position;
            tempCoin.transform.rotation = spawnPositions[i].rotation;
        }
    }

    /// <summary>
    /// Открыть игру с конкретным узором
    /// </summary>
    /// <param name="index">индекс узора из массива игровых узоров gameItems</param>
    public void Open(int index)
    {
        

        gameItemIndex = index;
        currentGameItem.material.mainTexture = gameItems[gameItemIndex];

        gameState = GameState.Selected;
        // Cardboard waits timeToStart seconds of gaze with the banner hidden; any other control
        // type starts on the next frame.
        if (ManagementControl.Instance.typeManagementControl == TypeOfManagementControl.Cardboard)
        {
            if (AdMob.Instance)
                AdMob.Instance.HideNormalBanner();
            timeLeftToStart = timeToStart;
        }
        else
            timeLeftToStart = 0;
        Time.timeScale = 1.0f;
    }

    /// <summary>
    /// Начать игру
    /// </summary>
    public void StartGame()
    {
        if (ManagementControl.Instance.typeManagementControl == TypeOfManagementControl.Cardboard)
        {
            ManagementControl.Instance.cardboardCanvas.SetActive(false);
            ManagementControl.Instance.cardboardMoveButton.SetActive(true);        }
        gameState = GameState.Starded;
        SoundPlayer.Instance.PlayLoopSound(airplaneFlySound);
    }

    /// <summary>
    /// Закончить игру
    /// </summary>
    public void GameOver()
    {
        // Ended stops CheckGamePhase, and clearing isStart stops the countdown, so GameOver is not
        // called again each frame after time runs out.
        gameState = GameState.Ended;
        if (ManagementControl.Instance.typeManagementControl == TypeOfManagementControl.Cardboard)
        {
            if (AdMob.Instance)
                AdMob.Instance.ShowNormalBanner();
            ManagementControl.Instance.touchCanvas.SetActive(false);
            ManagementControl.Instance.LoadNone();
        }
        SoundPlayer.Instance.StopLoopSound(string.Empty);
        DD_Select.Instance.ShowGameOver();

        Time.timeScale = 0f;
        isStart = false;

        AddScore(baseReward);
    }

    /// <summary>
    /// Moves up at most one phase per frame and stops at the last index of timeNewPhase. For
    /// example, with thresholds {2, 6, ...}, phase 1 fires just after 2 s and phase 2 just after 6
    /// s. Reaching phase 5 needs at least six entries.
    /// </summary>
    void CheckGamePhase()
    {
        gameTime += Time.deltaTime;
        if (gameTime > timeNewPhase[gamePhase] && gamePhase < timeNewPhase.Length - 1)
        {
            gamePhase++;
            PhaseEffects();
        }
    }

    void UpdateTime()
    {
        // For example, 125.7 s gives minutes 2 and seconds 5, shown as "02:05".
        seconds = (int)(timeInSeconds % 60);
        minutes = (int)(timeInSeconds / 60);
        timerLabel.text = string.Format("{0:00}:{1:00}", minutes, seconds);
    }

    public void EnebleTimer ()
    {
        isLook = true;
    }
    public void DisableTimer()
    {
        isLook = false;
    }
    /// <summary>
    /// Эфекты в зависимости от фазы игры
    /// </summary>
    public void PhaseEffects()
    {
       
            if (gamePhase == 1)
            {
                effects1.SetActive(true);
                cameraShake.StartShake(shakePorperties1);
                SoundPlayer.Instance.PlaySound(explosionSound);
                SoundPlayer.Instance.StopLoopSound(string.Empty);
                SoundPlayer.Instance.PlayLoopSound(airplaneShakeSound);
            }
            else if (gamePhase == 2)
            {
                cameraShake.StartShake();
                SoundPlayer.Instance.PlaySound(panicScreamSound);
                // The "panicScream" key lets phase 5 stop this loop separately from the default
                // loop.
                SoundPlayer.Instance.PlayLoopSound(panicScreamLoopSound, 0f, "panicScream");
            }
            else if (gamePhase == 3)
            {
                effects2.SetActive(true);
                cameraShake.StartShake(shakePorperties2);
                SoundPlayer.Instance.PlaySound(explosionSound);
            }
            else if (gamePhase == 4)
            {
                cameraShake.StartShake();
                SoundPlayer.Instance.PlaySound(panicScreamSound);
            }
            else if (gamePhase == 5)
            {
                // Phase 5 ends the flight: it hides the touch controls, shows the black background
                // and stops both looping sounds.
                if (ManagementControl.Instance.typeManagementControl == TypeOfManagementControl.Touch)
                {
                    ManagementControl.Instance.touchCanvas.SetActive(false);
                }
                lastPhaseBlackBackground.SetActive(true);
                SoundPlayer.Instance.PlaySound(crashSound);
                SoundPlayer.Instance.StopLoopSound(string.Empty);
                SoundPlayer.Instance.StopLoopSound("panicScream");
            }
        
    }

    /// <summary>
    /// Credits the value through RewardedVideoController and adds it to the running total shown as
    /// "You got: N".
    /// </summary>
    public void AddScore (int value)
    {

        RewardedVideoController.Instance.AddCurrency(value, -1);
        score += value;
        scoreLabel.text = "You got: " + score;
    }

    /// <summary>
    /// Clears the control mode and touch UI before loading the "game 1" scene.
    /// </summary>
    public void BackToSelect ()
    {
        ManagementControl.Instance.LoadNone();
        ManagementControl.Instance.touchCanvas.SetActive(false);
        StartCoroutine(LoadNewLevel("game 1"));
    }

    IEnumerator LoadNewLevel(string levelName)
    {
        // The load is awaited only when a LoadingScreen exists; otherwise the coroutine ends while
        // loading continues.
        UnityEngine.AsyncOperation async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(levelName);

        if (LoadingScreen.Instance)
        {
            StartCoroutine(LoadingScreen.Instance.LabelUpdate());
            yield return async;
        }
    }
}
