/*
 * Shows a full-screen credits image over a stretched background, with an image button in the
 * top-left corner that loads the menu scene.
 */
using UnityEngine;

public class ShowCredit : MonoBehaviour {
	public Texture2D credit;
	public Texture2D background;
	public Texture2D backImage;
	Rect backInset;
	
	// Use this for initialization
	void Start () {
		backInset = new Rect(0.0f, 0.0f, Screen.width, Screen.height);
	}
	
	void OnGUI() {
		// Rebuilt on every GUI pass so the drawn area follows the current screen size.
		backInset = new Rect(0.0f, 0.0f, Screen.width, Screen.height);
		GUI.DrawTexture(backInset, background, ScaleMode.StretchToFill);
		GUI.DrawTexture(backInset, credit, ScaleMode.ScaleToFit);
		Rect window = new Rect(0,0,100,100);
		GUI.Window(0, window, windowFunc, "", GUIStyle.none);
	}
	void windowFunc(int id) {
		if (GUILayout.Button (backImage, GUILayout.Height (100))) {
			Application.LoadLevel("menu");			
		}		
	}
}
