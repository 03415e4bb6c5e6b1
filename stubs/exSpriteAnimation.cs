// Stand-in for ex2D's sprite animation, a paid asset that no registry serves: it keeps the clip
// and frame shown, and whether it plays.
using UnityEngine;

public class exSpriteAnimation : MonoBehaviour
{
	public string clip;
	public int frame;
	public bool playing = true;

	public void SetFrame (string clip, int frame)
	{
		this.clip = clip;
		this.frame = frame;
	}

	public void Pause ()
	{
		playing = false;
	}
}
