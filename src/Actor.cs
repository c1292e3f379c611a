using UnityEngine;
using Obnotia.Math;

/// <summary>
/// An entity of the game that collides: the player, the animals and the obstacles
/// </summary>
public class Actor : Entity {
  /// <summary>
  /// Current state, -1 before the first one
  /// </summary>
  protected int m_state = -1;
  /// <summary>
  /// Collision limits around the position
  /// </summary>
  protected int m_collMinX;
  protected int m_collMaxX;
  protected int m_collMaxY;
  protected int m_collMinY;
  /// <summary>
  /// Points given when the player bites it
  /// </summary>
  public int points;
  /// <summary>
  /// Health taken from the player when it hits him
  /// </summary>
  public int damage;
  /// <summary>
  /// Collision box in game coordinates
  /// </summary>
  public Rectangle hitBox;

  public Actor(GameObject clip, View view, Vector3 position) : base(clip, view, position) {
    hitBox = new Rectangle(0, 0, 0, 0);
  }
  /// <summary>
  /// Change the state of the actor
  /// </summary>
  public virtual void GotoState(int state) {
    m_state = state;
  }
  /// <summary>
  /// Check if two actors collide
  /// </summary>
  public bool HitTest(Actor actor) {
    return hitBox.Intersects(actor.hitBox);
  }
  /// <summary>
  /// Replace the clip with a new one made from a mesh, at the same place
  /// </summary>
  public void ChangeMesh(Object mesh) {
    GameObject clip = (GameObject)Object.Instantiate(mesh, m_transform.position, m_transform.rotation);
    Factory.RemoveClip(m_clip);
    m_clip = clip;
    m_transform = clip.transform;
  }
  /// <summary>
  /// Move with the ground, update the collision box and the clip
  /// </summary>
  public override void Update(int dt) {
    m_x -= Game.instance.world.GetSpeedObjects() * dt;
    hitBox.SetLimits(m_x + m_collMinX, m_y - m_collMaxY, m_x + m_collMaxX, m_y - m_collMinY);
    base.Update(dt);
  }
}
