using UnityEngine;

/// <summary>
/// Class for efects in game
/// </summary>
public class Effect {
  /// <summary>
  /// Depth for the track
  /// </summary>
  public static int DEPTH = 100;
  /// <summary>
  /// Effect wait for deletion
  /// </summary>
  public bool isAwaitingDeletion;
  /// <summary>
  /// Entity to represent effect in the game
  /// </summary>
  public Entity entity;
  /// <summary>
  /// Animation for effect
  /// </summary>
  public string animation;
  /// <summary>
  /// Effect mesh
  /// </summary>
  public Object mesh;
  /// <summary>
  /// Reference for the view
  /// </summary>
  private View m_view;
  /// <summary>
  /// Class construtor
  /// </summary>
  /// <param name="x">Position X</param>
  /// <param name="y">Position Y</param>
  /// <param name="view">View object for the game</param>
  /// <param name="animation">Animation for the effect</param>
  /// <param name="mesh">Effect mesh</param>
  public Effect(float x, float y, View view, string animation, Object mesh, bool locate = true, float scale = 1) {
    this.animation = animation;
    this.mesh = mesh;
    m_view = view;
    // The effect always starts at depth DEPTH (100). SetPosition also falls back to this depth.
    Vector3 position = new Vector3(x, y, Effect.DEPTH);
    Quaternion rotation = Quaternion.identity;
    // With locate true, the Entity constructor hands the new entity to m_view.Locate before this
    // constructor continues.
    entity = new Entity((GameObject)Object.Instantiate(this.mesh, position, rotation), m_view, position, locate);
    // The Entity constructor starts position at zero and may run Locate. This line forces z back
    // to DEPTH afterwards.
    entity.position.z = Effect.DEPTH;
    entity.GetClip().transform.rotation = rotation;
    entity.GetClip().animation.Play(animation);
    // The same factor is used for X and Y, and Z stays at 1. For example, scale 2 gives a
    // localScale of (2, 2, 1).
    Scale(scale, scale, 1);
  }
  /// <summary>
  /// Event triggred when animation ends
  /// </summary>
  public event System.EventHandler OnEndAnimation;
  /// <summary>
  /// Function to set rotation to effect
  /// </summary>
  /// <param name="angle">Angle of rotation</param>
  /// <param name="axisX">Spin in axis X</param>
  /// <param name="axisY">Spin in axis Y</param>
  /// <param name="axisZ">Spin in axis Z</param>
  public void Rotation(float angle, int axisX = 0, int axisY = 0, int axisZ = 0) {
    // Unity's AngleAxis takes degrees. For example, Rotation(90, 0, 0, 1) turns the clip 90
    // degrees around Z. This replaces any earlier rotation instead of adding to it.
    entity.GetClip().transform.rotation = Quaternion.AngleAxis(angle, new Vector3(axisX, axisY, axisZ));
  }
  /// <summary>
  /// Method to Scale effect
  /// </summary>
  /// <param name="axisX">Scale in axis X</param>
  /// <param name="axisY">Scale in axis Y</param>
  /// <param name="axisZ">Scale in axis Z</param>
  public void Scale(float axisX = 1, float axisY = 1, float axisZ = 1) {
    // This sets an absolute scale and does not multiply the current one. Calling it with no
    // arguments restores (1, 1, 1).
    entity.GetClip().transform.localScale = new Vector3(axisX, axisY, axisZ);
  }
  /// <summary>
  /// Method for set effect position
  /// </summary>
  /// <param name="x">Position X</param>
  /// <param name="y">Position Y</param>
  /// <param name="z">Position Z</param>
  public void SetPosition(float x, float y, float z = 0) {
    float depth = Effect.DEPTH;
    // A z of 0 means "use DEPTH", so depth 0 cannot be set here. For example, SetPosition(10, 20)
    // places the clip at z = 100.
    if(z != 0) {
      depth = z;
    }
    entity.UpdateClipPosition(x, y, depth);
  }
  /// <summary>
  /// Update state of the effect
  /// </summary>
  /// <param name="dt">Delta time</param>
  public void Update(int dt) {
    // Only located effects are repositioned each frame, and they use LocateNoSwap.
    if(entity.locate) {
      m_view.LocateNoSwap(entity);
    }
    // When the animation has stopped, the effect flags itself. EffectManager frees flagged effects
    // before updating them, so through the manager this runs once.
    if (!entity.GetClip().animation.IsPlaying(animation)) {
      isAwaitingDeletion = true;
      if (OnEndAnimation != null) {
        OnEndAnimation(this, null);
      }
    }
  }
  /// <summary>
  /// Method called when class will be deleted
  /// </summary>
  public void Free() {
    // After Free the entity is null. Any later Update, Rotation, Scale or SetPosition call would
    // throw.
    entity.Free();
    entity = null;
  }
}
/// <summary>
/// Class to manage effect for game
/// </summary>
public class EffectManager {
  /// <summary>
  /// Reference to game view
  /// </summary>
  private View m_view;
  /// <summary>
  /// List of actual efects in the game
  /// </summary>
  private System.Collections.ArrayList m_effects;
  /// <summary>
  /// Class contructor
  /// </summary>
  public EffectManager(View view) {
    m_view = view;
    m_effects = new System.Collections.ArrayList();
  }
  /// <summary>
  /// Method to add effect to game
  /// </summary>
  /// <param name="x">Positon X</param>
  /// <param name="y">Position Y</param>
  /// <param name="animation">Animation for effect</param>
  /// <param name="mesh">Effect mesh</param>
  public Effect AddEffect(float x, float y, string animation, Object mesh, bool locate = true, float scale = 1) {
    Effect effect = new Effect(x, y, m_view, animation, mesh, locate, scale);
    m_effects.Add(effect);
    return effect;
  }
  /// <summary>
  /// Method to update manager
  /// </summary>
  /// <param name="dt">Delta time</param>
  public void Update(int dt) {
    // The loop runs backwards so RemoveAt does not shift entries that are still to be visited.
    for (int i = m_effects.Count - 1; i >= 0; --i) {
      Effect effect = (Effect)m_effects[i];
      if (effect.isAwaitingDeletion) {
        // The effect is taken out of the list before it is freed, so the list never holds a freed
        // effect.
        m_effects.RemoveAt(i);
        effect.Free();
      }
      else {
        effect.Update(dt);
      }
    }
  }
  /// <summary>
  /// Method for Release manager from memory
  /// </summary>
  public void Free() {
    for (int i = m_effects.Count - 1; i >= 0; --i) {
      Effect effect = (Effect)m_effects[i];
      m_effects.RemoveAt(i);
      effect.Free();
    }
    // After this the manager cannot be used again. AddEffect or Update would throw on the null
    // list.
    m_effects = null;
  }
}
