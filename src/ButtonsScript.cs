/*
 * Drives one super-mode button as a radial fill. While isEnabled is true the fill grows by
 * currentRate/maxTime per second, and the button can be clicked only when full and no super mode
 * has set isBlocked. When disabled it drains over three seconds. A click sets the game's
 * currentRate to maxRate and empties the fill.
 */
using UnityEngine;

public class ButtonsScript : MonoBehaviour
{
	public bool isEnabled = false;
    public int index;

    public float maxTime, maxRate;
	// Use this for initialization
	void Start ()
	{
		GetComponent<UI2DSprite> ().fillAmount = 0.0f;
		isEnabled = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		ButtonBehavior ();
	}

	void OnClick ()
	{
		BROGameScript.Instance.currentRate = maxRate;
		GetComponent<UI2DSprite> ().fillAmount = 0.0f;

	}

	public void ButtonBehavior ()
	{
		if (isEnabled) {
			
			if (GetComponent<UI2DSprite> ().fillAmount < 1.0f) {
				// For example, maxTime 4 and currentRate 1 fill the sprite in 4 s; a rate of 2
				// halves that.
				GetComponent<UI2DSprite> ().fillAmount += BROGameScript.Instance.currentRate * (Time.deltaTime / maxTime);
				GetComponent<BoxCollider> ().enabled = false;
				GetComponent<UIButton> ().isEnabled = false;
			} else if (GetComponent<UI2DSprite> ().fillAmount >= 0.95f && (BROGameScript.Instance.isBlocked == false)) {
				GetComponent<BoxCollider> ().enabled = true;
				GetComponent<UIButton> ().isEnabled = true;
			}
		} else {
			GetComponent<BoxCollider> ().enabled = false;
			// Drains a third of the fill per second.
			GetComponent<UI2DSprite> ().fillAmount -= Time.deltaTime / 3.0f;
		}
	}



}
