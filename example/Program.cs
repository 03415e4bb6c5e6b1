// The engine's part, as a stand-in for Unity: lays out the scene, runs the frames and turns typed
// lines, each naming the object touched (such as Card3 or girl2/Button_3), into touches.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main (string[] args)
	{
		// A single argument is ignored, so both sides keep the defaults 320 and 480 unless a width
		// and a height are both given.
		Screen.width = args.Length > 1 ? int.Parse (args [0]) : 320;
		Screen.height = args.Length > 1 ? int.Parse (args [1]) : 480;
		Load ();
		// At 60 frames a second, 0.1 seconds is 6 frames, and the first frame runs every script's
		// Start; the deal printed below is read only after MainGame.Start has set each CardNum.
		Run (0.1f);
		Rect rect = Camera.main.rect;
		Console.WriteLine ($"screen {Screen.width}x{Screen.height}, camera rect x {rect.x:0.###} y {rect.y:0.###} width {rect.width:0.###} height {rect.height:0.###}");
		Console.WriteLine ("deal: " + string.Join (" ", Enumerable.Range (0, 12).Select (i => GameObject.Find ("Card" + i).GetComponent<CardScript> ().CardNum)));
		string line;
		while ((line = Console.ReadLine ()) != null) {
			// A null answer means a touch was set for the next frame. The 2 seconds (120 frames)
			// let the tweens and the pairing in MainGame finish before the state is printed.
			string answer = Touch (line.Trim ());
			if (answer == null) {
				Run (2);
				answer = State ();
			}
			Console.WriteLine (answer);
		}
	}

	// The scene that Unity would load: the game screen, on which the camera starts, and the gallery.
	public static void Load ()
	{
		GameObject.Clear ();
		// The camera starts at y 1000, the height of the Game root, which puts the game screen in
		// view; z -10 is set just below.
		GameObject camera = Make ("Main Camera", 0, 1000);
		camera.transform.position = new Vector3 (0, 1000, -10);
		camera.AddComponent<Camera> ();
		camera.AddComponent<CameraScript> ();
		Make ("MainGame", 0, 0).AddComponent<MainGame> ();
		Make ("se00", 0, 0).AddComponent<AudioSource> ();
		Make ("se06", 0, 0).AddComponent<AudioSource> ();
		Make ("Fade", 0, 0).AddComponent<Renderer> ();
		GameObject game = Make ("Game", 0, 1000);
		for (int i = 0; i < 12; i++) {
			// x = i % 4 * 70 - 105 gives columns -105, -35, 35 and 105, and y = 1100 - i / 4 * 90
			// gives rows 1100, 1010 and 920; for example, Card5 sits at (-35, 1010).
			GameObject card = Make ("Card" + i, i % 4 * 70 - 105, 1100 - i / 4 * 90, game, 60, 80);
			card.AddComponent<exSpriteAnimation> ().SetFrame ("Card_Set", 0);
			card.AddComponent<CardScript> ();
		}
		Make ("GalleryJump", 0, 860, game, 80, 30).AddComponent<GalleryJumpButton> ();
		GameObject select = Make ("GallerySelect", 0, 0);
		for (int g = 0; g < 4; g++) {
			GameObject girl = Make ("girl" + g, 0, 120 - g * 80, select);
			for (int b = 1; b <= 3; b++)
				Make ("Button_" + b, b * 80 - 160, 120 - g * 80, girl, 60, 60).AddComponent<GalleryButtonScript> ();
		}
		for (int n = 1; n <= 4; n++) {
			// The pictures wait at y -1000, away from both screens, until a gallery button moves
			// them.
			Make ("girl" + n + "_small", 0, -1000).AddComponent<exSpriteAnimation> ();
			Make ("girl" + n + "_big", 0, -1000).AddComponent<exSpriteAnimation> ();
		}
	}

	static GameObject Make (string name, float x, float y, GameObject parent = null, float width = 0, float height = 0)
	{
		GameObject made = new GameObject (name);
		made.transform.position = new Vector3 (x, y, 0);
		made.transform.parent = parent == null ? null : parent.transform;
		// Only objects given a width get a Collider2D, so only the cards, the jump button and the
		// gallery buttons can be hit.
		if (width > 0)
			made.AddComponent<Collider2D> ().size = new Vector3 (width, height, 0);
		return made;
	}

	// Sets a touch where the object shows on the screen; an answer instead where there is none.
	public static string Touch (string name)
	{
		GameObject touched = GameObject.Find (name);
		if (touched == null)
			return "no object " + name;
		Vector3 at = touched.transform.position, camera = Camera.main.transform.position;
		// This maps world to screen, the reverse of Camera.ScreenToWorldPoint. Card0 at (-105,
		// 1100) with the camera at (0, 1000) on a 320x480 screen gives (55, 340).
		Input.mousePosition = new Vector3 (at.x - camera.x + Screen.width / 2f, at.y - camera.y + Screen.height / 2f, 0);
		// Only the object's centre is tested, not its collider. The mouse position is set even
		// when the object is off the screen, but no touch is made.
		if (Math.Abs (at.x - camera.x) > Screen.width / 2f || Math.Abs (at.y - camera.y) > Screen.height / 2f)
			return name + " is not on the screen";
		// GameObject.Frame clears this after one frame, so each touch is seen by a single Update.
		Input.mouseDown = true;
		return null;
	}

	public static void Run (float seconds)
	{
		// The number of frames is seconds times 60, rounded: 0.1 gives 6 and 2 gives 120.
		for (int frame = 0; frame < Math.Round (seconds * 60); frame++)
			GameObject.Frame (1 / 60f);
	}

	static string State ()
	{
		MainGame main = GameObject.Find ("MainGame").GetComponent<MainGame> ();
		string state = $"life {main.life}, taps {(main.TapFlg ? "on" : "off")}, screen {main.Mode}\ncards (x removed):";
		for (int i = 0; i < 12; i++) {
			GameObject card = GameObject.Find ("Card" + i);
			// A card counts as removed only when its x rotation is exactly 90, the target of its
			// flip tween.
			state += $" {card.GetComponent<exSpriteAnimation> ().frame}{(card.transform.eulerAngles.x == 90 ? "x" : "")}";
		}
		state += $"\nsounds: se00 {GameObject.Find ("se00").GetComponent<AudioSource> ().plays}, se06 {GameObject.Find ("se06").GetComponent<AudioSource> ().plays}";
		// Girl stays null until a gallery button has chosen a picture, so this line appears only
		// after that.
		if (main.Girl != null)
			state += $"\npicture: {main.Girl.name} {main.Girl.transform.position} frame {main.Girl.GetComponent<exSpriteAnimation> ().frame}, {main.Girl_Osawari.name} {main.Girl_Osawari.transform.position}, pose {main.GirlState}";
		return state + $"\njump scale {GameObject.Find ("GalleryJump").transform.localScale.x:0.##}";
	}
}
