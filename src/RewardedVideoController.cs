using UnityEngine;

/// <summary>
/// Keeps the currency that both game modes pay rewards into, saved in PlayerPrefs.
/// </summary>
public class RewardedVideoController : MonoBehaviour
{
	public static RewardedVideoController Instance;
	public int currency;

	void Awake ()
	{
		Instance = this;
		currency = PlayerPrefs.GetInt ("currency", 0);
	}

	public void AddCurrency (int amount, int index)
	{
		currency += amount;
		PlayerPrefs.SetInt ("currency", currency);
		PlayerPrefs.Save ();
	}
}
