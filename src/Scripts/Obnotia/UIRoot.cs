using UnityEngine;
using Obnotia.Renlavio;

// The root of a scene's UI: every DisplayObject hangs from it.
public class UIRoot : MonoBehaviour
{
	public static UIRoot instance;
	public static UIManager firstManager;

	// Hides all UI, which then takes no touches.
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
