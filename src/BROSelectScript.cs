/*
 * Level picker for the BRO mode: SwitchLeft and SwitchRight cycle through items with wraparound,
 * keep only the current one active and save its index under the PlayerPrefs key "level". Load
 * opens that index in BROGameScript (except indices 3 and 5) and swaps to the game container.
 * Load3D and Load3DCoin instead store the index and a coin flag on the Init component of initer,
 * turn the screen to landscape and load the "game" scene asynchronously.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BROSelectScript : MonoBehaviour
{
    public static BROSelectScript Instance;

    public GameObject selectContainer, gameContainer, initer;
    public GameObject[] items;
    int itemIndex = 0;
    int maxIndex;
    int prevIndex;

    void Awake()
    {
        Instance = this;
        // Last valid index, so items must not be empty.
        this.maxIndex = this.items.Length - 1;
        this.items[0].SetActive(true);
    }

    void Start()
    {
        this.ShowSelect();
        Screen.orientation = ScreenOrientation.Portrait;
        Screen.autorotateToPortrait = true;
    }
    /// <summary>
    /// Wraps from the first item to the last, e.g. with six items index 0 becomes 5; the previous
    /// item is hidden before the new one is shown.
    /// </summary>
    public void SwitchLeft()
    {
        this.prevIndex = this.itemIndex;
        if (this.itemIndex == 0)
        {
            this.itemIndex = this.maxIndex;
        }
        else
        {
            this.itemIndex--;
        }
        this.items[this.prevIndex].SetActive(false);
        this.items[this.itemIndex].SetActive(true);
        PlayerPrefs.SetInt("level", this.itemIndex);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Wraps from the last item back to 0.
    /// </summary>
    public void SwitchRight()
    {
        this.prevIndex = this.itemIndex;
        if (this.itemIndex == this.maxIndex)
        {
            this.itemIndex = 0;
        }
        else
        {
            this.itemIndex++;
        }
        this.items[this.prevIndex].SetActive(false);
        this.items[this.itemIndex].SetActive(true);
        PlayerPrefs.SetInt("level", this.itemIndex);
        PlayerPrefs.Save();
    }
    public void ShowSelect()
    {
        this.selectContainer.SetActive(true);
        this.gameContainer.SetActive(false);
    }

    public void CloseSelect()
    {
        this.selectContainer.SetActive(false);
        this.gameContainer.SetActive(true);
    }

    /// <summary>
    /// For indices 3 and 5 Open is skipped, but the select screen still closes and the game
    /// container is shown.
    /// </summary>
    public void Load()
    {
        if (itemIndex != 3 && itemIndex != 5)
            BROGameScript.Instance.Open(this.itemIndex);

        this.CloseSelect();
    }

	/// <summary>
	/// The coroutine waits 0.1 s before doing anything, so index and isModeWithCoin are set on Init
	/// before the scene load begins.
	/// </summary>
	public void Load3D ()
	{
		StartCoroutine (LoadNewLevel ());
		initer.GetComponent<Init>().index = this.itemIndex;   
        initer.GetComponent<Init>().isModeWithCoin = false;

    }

    public void Load3DCoin()
    {
        StartCoroutine(LoadNewLevel());
        initer.GetComponent<Init>().index = this.itemIndex;
        initer.GetComponent<Init>().isModeWithCoin = true;

    }

    /// <summary>
    /// The pauses use real time, so they still run when timeScale is 0; the async load is awaited
    /// only if a LoadingScreen exists.
    /// </summary>
    IEnumerator LoadNewLevel()
    {
        Debug.Log("co");

        yield return new WaitForSecondsRealtime(0.1f);
        Screen.orientation = ScreenOrientation.LandscapeLeft;

        yield return new WaitForSecondsRealtime(0.1f);
        AsyncOperation async = Application.LoadLevelAsync("game");

        if (LoadingScreen.Instance)        {
            StartCoroutine(LoadingScreen.Instance.LabelUpdate());
            yield return async;
        }
    }
}
