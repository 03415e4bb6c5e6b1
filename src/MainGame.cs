using UnityEngine;

public class MainGame : MonoBehaviour
{
	public int[] CardOpen;
	public GameObject selectedGameobject, Girl, Girl_Osawari;
	public int OpenWaitCount, OpenCount, life = 3, GirlState;
	public bool TapFlg = true;
	// The screen the camera shows or fades to, a root object's name.
	public string Mode = "Game";
	CardScript[] cards;

	// Deals the faces 1 to n/2 twice each; frame 0 of Card_Set is the back.
	void Start ()
	{
		cards = FindObjectsOfType<CardScript> ();
		CardOpen = new int [cards.Length];
		for (int i = 0; i < cards.Length; i++) {
			cards [i].CardHaichi = i;
			cards [i].CardNum = i / 2 + 1;
		}
		for (int i = cards.Length - 1; i > 0; i--) {
			int j = Random.Range (0, i + 1), face = cards [i].CardNum;
			cards [i].CardNum = cards [j].CardNum;
			cards [j].CardNum = face;
		}
	}

	void Update ()
	{
		if (TapFlg && Input.GetMouseButtonDown (0)) {
			Collider2D hit = Physics2D.OverlapPoint (Camera.main.ScreenToWorldPoint (Input.mousePosition));
			selectedGameobject = hit == null ? null : hit.gameObject;
		}
		if (OpenCount != 2)
			return;
		CardScript first = null, second = null;
		foreach (CardScript card in cards) {
			if (CardOpen [card.CardHaichi] == 1) {
				if (first == null)
					first = card;
				else
					second = card;
			}
		}
		if (first.CardNum == second.CardNum) {
			first.CardDestroyNEXT (0);
			second.CardDestroyNEXT (0);
		} else {
			life--;
			first.CardCloseNEXT (0);
			second.CardClose2 (0);
		}
		OpenCount = 0;
		OpenWaitCount = 0;
	}

	public void SEPlay (GameObject se)
	{
		se.GetComponent<AudioSource> ().Play ();
	}

	// Shows the chosen pair's picture, 0 the small one and 1 the big one, in the pose GirlState.
	public void GallerySet (int num)
	{
		GameObject picture = num == 0 ? Girl : Girl_Osawari;
		picture.GetComponent<exSpriteAnimation> ().SetFrame (picture.name, GirlState);
	}

	public void Mode_Fade (string mode)
	{
		Mode = mode;
		FadeNEXT (0);
	}

	// Fades the overlay in, moves the camera to the screen Mode while it is black, fades it out.
	void FadeNEXT (int num)
	{
		switch (num) {
		case 0:
			TapFlg = false;
			iTween.FadeTo (GameObject.Find ("Fade"), iTween.Hash (
				"alpha", 1,
				"time", 0.25f,
				"onComplete", "FadeNEXT",
				"oncompletetarget", gameObject,
				"oncompleteparams", num + 1)
			);
			break;
		case 1:
			Transform camera = Camera.main.transform;
			Vector3 screen = GameObject.Find (Mode).transform.position;
			camera.position = new Vector3 (screen.x, screen.y, camera.position.z);
			iTween.FadeTo (GameObject.Find ("Fade"), iTween.Hash (
				"alpha", 0,
				"time", 0.25f,
				"onComplete", "FadeNEXT",
				"oncompletetarget", gameObject,
				"oncompleteparams", num + 1)
			);
			break;
		case 2:
			TapFlg = true;
			break;
		}
	}
}
