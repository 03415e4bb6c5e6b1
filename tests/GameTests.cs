/*
 * The tests play the game through Program's Load, Touch and Run and check the camera's fit, the
 * deal, card opening, pairing, lives, the fade to the gallery and the gallery buttons. Each test
 * loads the scene again, because Load clears the static world. A touch lasts one frame, and Run
 * then lets the following tweens play out.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's world is static, so every test stays in this one class.
public class GameTests
{
	MainGame main;
	CardScript[] cards;

	/// <summary>
	/// The default screen is landscape, 480x320, unlike Program's 320x480. The 0.1 seconds run each
	/// Start, so the faces are dealt before the cards are read.
	/// </summary>
	void Load (int width = 480, int height = 320)
	{
		Screen.width = width;
		Screen.height = height;
		Program.Load ();
		Program.Run (0.1f);
		main = GameObject.Find ("MainGame").GetComponent<MainGame> ();
		cards = Enumerable.Range (0, 12).Select (i => GameObject.Find ("Card" + i).GetComponent<CardScript> ()).ToArray ();
	}

	/// <summary>
	/// The assertion fails if the object is off the screen. The default 2 seconds let a pair
	/// resolve; 0.1 seconds stops partway.
	/// </summary>
	static void Touch (string name, float seconds = 2)
	{
		Assert.Null (Program.Touch (name));
		Program.Run (seconds);
	}

	static int Plays (string se)
	{
		return GameObject.Find (se).GetComponent<AudioSource> ().plays;
	}

	static int Frame (CardScript card)
	{
		return card.GetComponent<exSpriteAnimation> ().frame;
	}

	// Indices of two cards with the same face, or with different faces.
	int[] Pair (bool same, int from = 0)
	{
		// The range covers indices from + 1 to 11. A matching card always exists because each face
		// appears twice. A different one always exists too, since at most one of the nine or more
		// cards left shares the face.
		int other = Enumerable.Range (from + 1, 11 - from).First (i => (cards [i].CardNum == cards [from].CardNum) == same);
		return new [] { from, other };
	}

	[Fact]
	public void CameraFitsPillarboxAndLetterbox ()
	{
		Load (480, 320);
		Rect rect = Camera.main.rect;
		// These are the numbers of a 2:3 view on a 480x320 screen: width 0.444 = (320 · 2/3) /
		// 480, and x = (1 - 0.444) / 2 = 0.278.
		Assert.Equal (new [] { 0.278f, 0, 0.444f, 1 }, new [] { rect.x, rect.y, rect.width, rect.height }.Select (v => (float)Math.Round (v, 3)));
		Assert.Null (Camera.main.GetComponent<CameraScript> ());
		Load (320, 640);
		rect = Camera.main.rect;
		// On 320x640 the view's height is 480 of 640, which is 0.75, leaving a margin of 0.125
		// above and below.
		Assert.Equal (new [] { 0, 0.125f, 1, 0.75f }, new [] { rect.x, rect.y, rect.width, rect.height });
	}

	[Fact]
	public void JumpButtonPulses ()
	{
		Load ();
		Transform jump = GameObject.Find ("GalleryJump").transform;
		Program.Run (0.45f);
		Assert.Equal (1.2, jump.localScale.x, 0.005);
		Program.Run (0.5f);
		Assert.Equal (1, jump.localScale.y, 0.005);
	}

	[Fact]
	public void DealsEachFaceTwiceOneSlotACard ()
	{
		Load ();
		Assert.Equal (Enumerable.Range (0, 12), cards.Select (c => c.CardHaichi).OrderBy (s => s));
		// Range(2, 12) halved gives 1, 1, 2, 2, … 6, 6, which is every face twice.
		Assert.Equal (Enumerable.Range (2, 12).Select (i => i / 2), cards.Select (c => c.CardNum).OrderBy (n => n));
		Assert.Equal (12, main.CardOpen.Length);
	}

	[Fact]
	public void TappedCardOpensAndSecondTurnsTapsOff ()
	{
		Load ();
		int[] pair = Pair (false);
		Touch ("Card" + pair [0]);
		// Frame 0 is the back, so an open card shows its face number as its frame.
		Assert.Equal (cards [pair [0]].CardNum, Frame (cards [pair [0]]));
		Assert.Equal (1, Plays ("se06"));
		// After only 0.1 seconds, the pair has not yet been resolved and taps are still off.
		Touch ("Card" + pair [1], 0.1f);
		Assert.False (main.TapFlg);
		int third = Enumerable.Range (0, 12).Except (pair).First ();
		Touch ("Card" + third, 0.1f);
		// The third touch is ignored: the card stays on its back and se06 is not played again.
		Assert.Equal (0, Frame (cards [third]));
		Assert.Equal (2, Plays ("se06"));
	}

	[Fact]
	public void WrongPairTurnsBackAndCostsALife ()
	{
		Load ();
		foreach (int i in Pair (false))
			Touch ("Card" + i);
		Assert.All (cards, c => Assert.Equal (0, Frame (c)));
		Assert.Equal (2, main.life);
		Assert.True (main.TapFlg);
	}

	[Fact]
	public void MatchedPairIsFlippedAway ()
	{
		Load ();
		int[] pair = Pair (true);
		foreach (int i in pair)
			Touch ("Card" + i);
		// A rotation of 90 about x leaves the card edge-on, so its collider has no height and
		// touching it again does nothing.
		Assert.All (pair, i => Assert.Equal (90, cards [i].transform.eulerAngles.x));
		Assert.Equal (3, main.life);
		Touch ("Card" + pair [0]);
		Assert.Equal (2, Plays ("se06"));
		Assert.Equal (0, main.OpenWaitCount);
	}

	[Fact]
	public void LastLifeLeavesTapsOff ()
	{
		Load ();
		// Wrong pairs starting from cards 0, 1 and 2 cost all three lives.
		for (int turn = 0; turn < 3; turn++)
			foreach (int i in Pair (false, turn))
				Touch ("Card" + i);
		Assert.Equal (0, main.life);
		Assert.False (main.TapFlg);
		Touch ("Card11");
		Assert.Equal (0, Frame (cards [11]));
		// Six plays, one for each card turned in the three turns; the tap on Card11 adds none.
		Assert.Equal (6, Plays ("se06"));
	}

	[Fact]
	public void GalleryJumpFadesToTheSelectScreen ()
	{
		Load ();
		Renderer fade = GameObject.Find ("Fade").GetComponent<Renderer> ();
		Assert.Null (Program.Touch ("GalleryJump"));
		float darkest = 0;
		bool tapsOff = false;
		// Stepping one frame at a time catches the peak alpha and the taps being off during the
		// fade. 60 frames cover both 0.25-second fades.
		for (int frame = 0; frame < 60; frame++) {
			Program.Run (1 / 60f);
			darkest = Math.Max (darkest, fade.material.color.a);
			tapsOff |= !main.TapFlg;
		}
		Assert.Equal (1, darkest);
		Assert.True (tapsOff);
		Assert.Equal (0, fade.material.color.a);
		Assert.Equal (1, Plays ("se00"));
		Assert.Equal ("GallerySelect", main.Mode);
		// The camera takes GallerySelect's x and y and keeps its z of -10.
		Assert.Equal (new Vector3 (0, 0, -10), Camera.main.transform.position);
		Assert.True (main.TapFlg);
	}

	[Fact]
	public void GalleryButtonShowsItsPictureAndPose ()
	{
		Load ();
		Touch ("GalleryJump");
		// The third button of girl2 sets pose 2 and chooses the girl3 pictures.
		Touch ("girl2/Button_3");
		Assert.Equal (2, Plays ("se00"));
		Assert.Equal (2, main.GirlState);
		Assert.Equal ("girl3_small", main.Girl.name);
		Assert.Equal (new Vector3 (0, 0, 99), main.Girl.transform.position);
		Assert.Equal (2, main.Girl.GetComponent<exSpriteAnimation> ().frame);
		Assert.Equal ("girl3_big", main.Girl_Osawari.name);
		Assert.Equal (new Vector3 (0, -200, 101), main.Girl_Osawari.transform.position);
	}
}
