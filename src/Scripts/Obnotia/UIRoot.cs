using UnityEngine;
using Obnotia.Renlavio;

// The root of a scene's UI: every DisplayObject hangs from it.
public class UIRoot : MonoBehaviour
{
	public static UIRoot instance;
	public static UIManager firstManager;

	// Hides all sprites, which then take no touches; texts stay.
	public bool hidden;
	// Buttons play no touchDownSound.
	public bool mute;
	public int layer;

	void Awake()
	{
		instance = this;
		firstManager = null;
	}
}
