using UnityEngine;

public enum TypeOfManagementControl
{
	None,
	Touch,
	Cardboard
}

/// <summary>
/// Which control the 3D game runs under, with the canvases of each.
/// </summary>
public class ManagementControl : MonoBehaviour
{
	public static ManagementControl Instance;
	public TypeOfManagementControl typeManagementControl;
	public GameObject cardboardCanvas, cardboardMoveButton, touchCanvas;

	void Awake ()
	{
		Instance = this;
	}

	public void LoadNone ()
	{
		typeManagementControl = TypeOfManagementControl.None;
		cardboardCanvas.SetActive (false);
		cardboardMoveButton.SetActive (false);
	}
}
