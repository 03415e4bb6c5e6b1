/*
 * Drives one card. It watches MainGame for a tap on itself, then flips open, closed or away with
 * iTween rotations. Each flip is a chain: the tween's onComplete calls the same method with the
 * next step number, and the sprite is swapped while the card is edge-on at 90 degrees. Progress is
 * shared through MainGame's CardOpen slot at this card's CardHaichi index, its TapFlg tap lock and
 * its OpenWaitCount and OpenCount counters.
 */
using UnityEngine;

public class CardScript : MonoBehaviour
{
	//CARDSCRIPT
	public int CardNum, CardHaichi;
	GameObject MainGame;
	bool myCardOpenFLG;
	float CardOpenSpeed = 0.15f;
	/// <summary>
	/// Static, so every card shares one sound object, and each card's Start looks it up again.
	/// </summary>
	static GameObject SE;

	// Use this for initialization
	void Start ()
	{
		GetComponent<exSpriteAnimation> ().Pause ();
		MainGame = GameObject.Find ("MainGame");
		SE = GameObject.Find ("se06");
		myCardOpenFLG = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// A value of 1 marks this slot as fully open, so an open card ignores taps.
		if (MainGame.gameObject.GetComponent<MainGame> ().CardOpen [CardHaichi] == 1)
			return;

		if (gameObject == MainGame.gameObject.GetComponent<MainGame> ().selectedGameobject) {
			// Stops a second tap from restarting the flip while the open chain is still running.
			if (myCardOpenFLG)
				return;

			MainGame.gameObject.GetComponent<MainGame> ().SEPlay (SE);
			MainGame.gameObject.GetComponent<MainGame> ().selectedGameobject = null;
			CardAnimationNEXT (0);
		}
	}

	public void SetCard (string Anim, int num)
	{
		gameObject.GetComponent<exSpriteAnimation> ().SetFrame (Anim, num);
		gameObject.GetComponent<exSpriteAnimation> ().Pause ();
	}

	/// <summary>
	/// Step 0 turns the card edge-on, step 1 shows face CardNum and turns it back, and step 2
	/// records it as open. The card that brings OpenWaitCount to exactly 2 clears TapFlg.
	/// </summary>
	void CardAnimationNEXT (int num)  //OPEN処理
	{
		switch (num) {
		case 0:
			MainGame.gameObject.GetComponent<MainGame> ().OpenWaitCount++;
			if (MainGame.gameObject.GetComponent<MainGame> ().OpenWaitCount == 2) {
				MainGame.gameObject.GetComponent<MainGame> ().TapFlg = false;
			}
			iTween.RotateTo (gameObject, iTween.Hash (
                "Y", 90,
                "time", CardOpenSpeed,
                "easetype", iTween.EaseType.easeOutExpo,
                "onComplete", "CardAnimationNEXT",
                "oncompletetarget", gameObject,
                "oncompleteparams", num + 1)
			);
			// The slot stays 0 while the card moves; only step 2 sets it to 1.
			MainGame.gameObject.GetComponent<MainGame> ().CardOpen [CardHaichi] = 0;
			myCardOpenFLG = true;
			break;
		case 1:
			SetCard ("Card_Set", CardNum);
			iTween.RotateTo (gameObject, iTween.Hash (
                "Y", 0,
                "time", CardOpenSpeed,
                "easetype", iTween.EaseType.easeOutExpo,
                "onComplete", "CardAnimationNEXT",
                "oncompletetarget", gameObject,
                "oncompleteparams", num + 1)
			);
			break;
		case 2:
			MainGame.gameObject.GetComponent<MainGame> ().OpenCount++;
			MainGame.gameObject.GetComponent<MainGame> ().CardOpen [CardHaichi] = 1;
			break;
		}
	}

	/// <summary>
	/// Turns the card face down after a 0.25 s delay and locks taps during the flip. At step 2,
	/// taps return only while life is not 0.
	/// </summary>
	public void CardCloseNEXT (int num)  //CLOSE
	{
		switch (num) {
		case 0:
			iTween.RotateTo (gameObject, iTween.Hash (
                    "delay", 0.25f,
                    "Y", 90,
                    "time", CardOpenSpeed,
                    "easetype", iTween.EaseType.easeOutExpo,
                    "onComplete", "CardCloseNEXT",
                    "oncompletetarget", gameObject,
                    "oncompleteparams", num + 1)
			);
			MainGame.gameObject.GetComponent<MainGame> ().CardOpen [CardHaichi] = 0;
			MainGame.gameObject.GetComponent<MainGame> ().TapFlg = false;
			break;
		case 1:
			SetCard ("Card_Set", 0);
			iTween.RotateTo (gameObject, iTween.Hash (
                    "Y", 0,
                    "time", CardOpenSpeed,
                    "easetype", iTween.EaseType.easeOutExpo,
                    "onComplete", "CardCloseNEXT",
                    "oncompletetarget", gameObject,
                    "oncompleteparams", num + 1)
			);
			break;
		case 2:
			myCardOpenFLG = false;
            if (MainGame.gameObject.GetComponent<MainGame> ().life == 0)
                return;
			MainGame.gameObject.GetComponent<MainGame> ().TapFlg = true;
			break;
		}
	}

	/// <summary>
	/// Runs the same three steps as CardCloseNEXT but calls itself back.
	/// </summary>
	public void CardClose2 (int num)  //CLOSE
	{
		switch (num) {
		case 0:
			iTween.RotateTo (gameObject, iTween.Hash (
                    "delay", 0.25f,
                    "Y", 90,
                    "time", CardOpenSpeed,
                    "easetype", iTween.EaseType.easeOutExpo,
                    "onComplete", "CardClose2",
                    "oncompletetarget", gameObject,
                    "oncompleteparams", num + 1)
			);
			MainGame.gameObject.GetComponent<MainGame> ().CardOpen [CardHaichi] = 0;
			MainGame.gameObject.GetComponent<MainGame> ().TapFlg = false;
			break;
		case 1:
			SetCard ("Card_Set", 0);
			iTween.RotateTo (gameObject, iTween.Hash (
                    "Y", 0,
                    "time", CardOpenSpeed,
                    "easetype", iTween.EaseType.easeOutExpo,
                    "onComplete", "CardClose2",
                    "oncompletetarget", gameObject,
                    "oncompleteparams", num + 1)
			);
			break;
		case 2:
			myCardOpenFLG = false;
            if (MainGame.gameObject.GetComponent<MainGame>().life == 0)
                return;
			MainGame.gameObject.GetComponent<MainGame> ().TapFlg = true;
			break;
		}
	}

	/// <summary>
	/// Turns the card around X to 90 degrees, taking twice the open time, and leaves it edge-on
	/// rather than turning it back. Step 1 re-enables taps whatever life is.
	/// </summary>
	public void CardDestroyNEXT (int num)
	{
		switch (num) {
		case 0:
			iTween.RotateTo (gameObject, iTween.Hash (
                    "X", 90,
                    "time", CardOpenSpeed * 2,
                    "easetype", iTween.EaseType.easeOutExpo,
                    "onComplete", "CardDestroyNEXT",
                    "oncompletetarget", gameObject,
                    "oncompleteparams", num + 1)
			);
			MainGame.gameObject.GetComponent<MainGame> ().CardOpen [CardHaichi] = 0;
			break;
		case 1:
			MainGame.gameObject.GetComponent<MainGame> ().TapFlg = true;
			myCardOpenFLG = false;
			break;
	
		}
	}

}
