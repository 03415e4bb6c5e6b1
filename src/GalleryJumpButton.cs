/*
 * Button that pulses its scale. When tapped through MainGame's selection, it plays se00 and fades
 * to the GallerySelect mode.
 */
using UnityEngine;

public class GalleryJumpButton : MonoBehaviour
{
	GameObject MainGame;
	
	// Use this for initialization
	void Start ()
	{
		MainGame = GameObject.Find ("MainGame");
		// Starts the pulse loop; nothing here stops it.
		FuwaFuwa(0);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (gameObject == MainGame.gameObject.GetComponent<MainGame> ().selectedGameobject) {
			MainGame.gameObject.GetComponent<MainGame> ().selectedGameobject = null;
			MainGame.GetComponent<MainGame> ().Mode_Fade ("GallerySelect");
			MainGame.gameObject.GetComponent<MainGame> ().SEPlay (GameObject.Find ("se00"));
		}
	}
	
	/// <summary>
	/// Step 0 grows to 1.2 over 0.5 s and passes 1 to the callback. Step 1 shrinks back to 1 and
	/// passes 0, so the two steps alternate every second.
	/// </summary>
	void FuwaFuwa (int num) {
		switch (num) {
		case 0:
			iTween.ScaleTo (gameObject, iTween.Hash (
                "easetype", "easeInOutCubic",
                "x", 1.2f,
                "y", 1.2f,
                "time", 0.5f,
                "onComplete", "FuwaFuwa",
                "oncompletetarget", gameObject,
                "oncompleteparams", 1)
			);
			break;
		case 1:
			iTween.ScaleTo (gameObject, iTween.Hash (
                "easetype", "easeInOutCubic",
                "x", 1,
                "y", 1,
                "time", 0.5f,
                "onComplete", "FuwaFuwa",
                "oncompletetarget", gameObject,
                "oncompleteparams", 0)
			);
			break;
		}
	}
}
