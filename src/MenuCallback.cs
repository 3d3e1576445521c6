using UnityEngine;

/// <summary>
/// A menu item's action: the menu calls ReceiveMenuCallback when the item is picked.
/// </summary>
public abstract class MenuCallback : MonoBehaviour {

	public abstract void ReceiveMenuCallback(params string[] info);
}
