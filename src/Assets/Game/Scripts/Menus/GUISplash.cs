/*
 * Plays the intro movie, which a tap can cancel, then loads the title screen.
 */
using UnityEngine;

public class GUISplash : MonoBehaviour
{
	private void Start()
	{
		iPhoneUtils.PlayMovie("hb_intro_honey_small.mp4", Color.black, iPhoneMovieControlMode.CancelOnInput);
		Application.LoadLevel("Titlescreen");
	}
}
