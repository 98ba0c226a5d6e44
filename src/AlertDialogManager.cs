using UnityEngine;

/// <summary>
/// The alert dialog prefab (SubMenus/AlertDialog) shows these; set them before instantiating it.
/// </summary>
public class AlertDialogManager : MonoBehaviour {
	public static string descriptionText;
	public static bool enableCloseButton;
}
