using UnityEngine;
using Obnotia.Graphics;
using Obnotia.Renlavio;

// A menu screen that fades in from a full-screen texture and fades back before it leaves.
// m_state: 0 fading in, 2 shown and taking touches, 1 asked to leave (fading out, then OnFadeOut once).
public class FadeScreen : MonoBehaviour
{
	const float ALPHA_SPEED = 3f;

	public UIManager uiManager;
	public AudioClip sndClick;

	protected int m_state = 0;

	Sprite m_fade;
	float m_alpha;
	bool m_fadedOut = false;

	protected void Init(string texture)
	{
		m_fade = uiManager.AddSpriteRelativeTopLeft(texture, 0, 0);
		m_fade.SetSize(Screen.width, Screen.height);
		m_alpha = 1f;
		m_fade.color = new Color(1f, 1f, 1f, m_alpha);
		m_state = 0;
	}

	protected virtual void OnFadeOut()
	{
	}

	void Update()
	{
		if(m_fade == null)
			return;

		if(m_state == 0)
		{
			m_alpha -= ALPHA_SPEED * Time.deltaTime;
			if(m_alpha <= 0f)
			{
				m_alpha = 0f;
				m_fade.hidden = true;
				m_state = 2;
			}
		}
		else if(m_state == 1 && !m_fadedOut)
		{
			m_fade.hidden = false;
			m_alpha += ALPHA_SPEED * Time.deltaTime;
			if(m_alpha >= 1f)
			{
				m_alpha = 1f;
				m_fadedOut = true;
				OnFadeOut();
			}
		}
		m_fade.color = new Color(1f, 1f, 1f, m_alpha);
	}
}
