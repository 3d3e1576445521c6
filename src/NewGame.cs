/*
 * Loads the Forest scene whenever the menu callback fires, ignoring any info.
 */
using UnityEngine;

public class NewGame : MenuCallback {
		
	public override void ReceiveMenuCallback(params string[] info)
	{
		Application.LoadLevel("Forest");
	}
}
