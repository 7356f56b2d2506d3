using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour
{
	public static LoadingScreen Instance;
	public UILabel loadingLabel;

	void Awake ()
	{
		Instance = this;
	}

	/// <summary>
	/// Shows the loading label and keeps its dots moving. The waits are real-time, so it runs
	/// while time is paused, until the next scene replaces it.
	/// </summary>
	public IEnumerator LabelUpdate ()
	{
		loadingLabel.gameObject.SetActive (true);
		for (int dots = 1; ; dots = dots % 3 + 1) {
			loadingLabel.text = "Loading" + new string ('.', dots);
			yield return new WaitForSecondsRealtime (0.3f);
		}
	}
}
