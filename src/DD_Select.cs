/*
 * Menu side of the 3D scene: it swaps between the select, game, control and end-game containers
 * and cycles the pattern list with wraparound, keeping one item active. Unlike the BRO picker it
 * does not save the choice. LoadGame shows the game container and passes itemIndex to
 * DD_Game.Open, and DD_Game.GameOver calls ShowGameOver.
 */
using UnityEngine;

public class DD_Select : MonoBehaviour {

    public static DD_Select Instance;

    [Header("[Main Containers]")]
    public GameObject selectContainer;
    public GameObject gameContainer;
    public GameObject endGameContainer;
    public GameObject controlContainer;
    public GameObject joystik;

    [Header("[Select Items]")]
    public int itemIndex;
    public GameObject[] selectItems;
    int maxIndex;
    int prevIndex;

    [Header("[Other]")]
    public TweenAlpha gameOverLabel;

    void Awake()
    {
        Instance = this;
        // Last valid index, so selectItems must not be empty.
        this.maxIndex = this.selectItems.Length - 1;
    }

    // Use this for initialization
    void Start()
    {
        this.ShowSelect();
    }

    #region[Select Items Switch]

    /// <summary>
    /// Переключение влево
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
        // Hiding before showing means a single-item list stays visible, since the previous and new
        // index are the same item.
        this.selectItems[this.prevIndex].SetActive(false);
        this.selectItems[this.itemIndex].SetActive(true);
    }

    /// <summary>
    /// Переключение вправо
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
        this.selectItems[this.prevIndex].SetActive(false);
        this.selectItems[this.itemIndex].SetActive(true);
    }
    #endregion

    #region[Show Containers]
    /// <summary>
    /// controlContainer is not touched here; only ShowSelectControls and ShowGame change it.
    /// </summary>
    public void ShowSelect()
    {
        this.selectContainer.SetActive(true);
        this.gameContainer.SetActive(false);
        this.endGameContainer.SetActive(false);
    }

    public void ShowSelectControls()
    {
        this.controlContainer.SetActive(true);
    }

    /// <summary>
    /// Показать игровой контейнер
    /// </summary>
    public void ShowGame()
    {
        this.gameContainer.SetActive(true);
        this.selectContainer.SetActive(false);
        this.controlContainer.SetActive(false);
    }

    /// <summary>
    /// Also hides the joystick, and enabling the TweenAlpha starts the game-over label fade.
    /// </summary>
    public void ShowGameOver()
    {
        this.endGameContainer.SetActive(true);
        this.joystik.SetActive(false);
        this.gameContainer.SetActive(false);
        gameOverLabel.enabled = true;
    }

    /// <summary>
    /// Загрузка игры с выбранным узором
    /// </summary>

    public void LoadGame()
    {
        // ShowGame runs before Open, and Open also sets timeScale back to 1.
        ShowGame();
        DD_Game.Instance.Open(this.itemIndex);
    }
    #endregion
}
