/*
 * Holds a textured clip whose main texture offset scrolls along x by speed × dt on every Update.
 * The offset keeps growing even while the renderer is off, and it is only written to the material
 * while the renderer is enabled.
 */
using UnityEngine;

public class Layer
{
	protected GameObject m_clip;
	
	private float m_x, m_y;
	private Vector2 m_textureOffset;
	private double m_textureSpeed;

	public Layer(double speed, float depth, GameObject clip)
	{
		m_textureOffset = new Vector2(0,0);
		m_textureSpeed = speed;
        m_clip = clip;
	}

	public float GetX() { return m_x; }
	public void  SetX(float x) { m_x = x; }
	public float GetY() { return m_y; }
	public void SetY(float y) { m_y = y; }

	public void Update(int dt)
    {
		// No wrap is applied, so the offset keeps growing for as long as Update runs.
		m_textureOffset.x += (float) (m_textureSpeed * dt);
		if(m_clip.gameObject.renderer.enabled)
			m_clip.gameObject.renderer.material.SetTextureOffset("_MainTex",m_textureOffset);
    }
		
	public void enableRenderer(bool val)
	{
		m_clip.renderer.enabled = val;
	}
	
	public void changeColor(Color c)
	{
		if(m_clip.gameObject.renderer.enabled)
			m_clip.gameObject.renderer.material.SetColor("_Color",c);
	}
	
	/// <summary>
	/// Removes the old clip through Factory and instantiates the new one; the scroll offset reaches
	/// the new material on the next Update.
	/// </summary>
	public void ChangeMesh(UnityEngine.Object newMesh, Vector3 position)
	{
		Factory.RemoveClip(m_clip);
		m_clip = (GameObject) GameObject.Instantiate(newMesh, position, Quaternion.identity);
	}
}
