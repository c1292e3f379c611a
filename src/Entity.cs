using UnityEngine;
/// <summary>
/// Class for control a entity in the world
/// </summary>
public class Entity {
  /// <summary>
  /// Entity wait for deletion
  /// </summary>
  public bool isAwaitingDeletion;
  /// <summary>
  /// Entity position
  /// </summary>
  public Vector3 position;
  /// <summary>
  /// Clip for game
  /// </summary>
  protected GameObject m_clip;
  /// <summary>
  /// View object for game
  /// </summary>
  protected View m_view;
  /// <summary>
  /// Entity position X
  /// </summary>
  protected float m_x;
  /// <summary>
  /// Entity position Y
  /// </summary>
  protected float m_y;
  /// <summary>
  /// Entity position Z
  /// </summary>
  protected float m_z;
  /// <summary>
  /// Entity speed in X
  /// </summary>
  protected float m_speedX;
  /// <summary>
  /// Entity speed in Y
  /// </summary>
  protected float m_speedY;
  /// <summary>
  /// Transform from object of game
  /// </summary>
  protected Transform m_transform;
  /// <summary>
  /// This controls whether the view's Locate runs in the constructor and on every Update.
  /// </summary>
  public bool locate = true;
  public int id = -1;
  /// <summary>
  /// Classe constructor
  /// </summary>
  /// <param name="clip">Object clip</param>
  /// <param name="view">Reference to the view object</param>
  /// <param name="position">Initial position for entity</param>
  public Entity(GameObject clip, View view, Vector3 position, bool locate = true) {
    m_clip = clip;
    m_view = view;
    m_x = position.x;
    m_y = position.y;
    m_z = position.z;
    m_speedX = 0f;
    m_speedY = 0f;
    isAwaitingDeletion = false;
    // The transform is taken once here. SetClip does not refresh it, so position writes still go
    // to the first clip.
    m_transform = m_clip.transform;
    // position starts at zero. The constructor argument only fills m_x, m_y and m_z.
    this.position = new Vector3();
    this.locate = locate;
    if(locate) {
      // All fields are set before Locate runs, so the view sees a complete entity.
      m_view.Locate(this);
    }
  }
  /// <summary>
  /// Get posotion in X
  /// </summary>
  public float GetX() {
    return m_x;
  }
  /// <summary>
  /// Set posotion in X
  /// </summary>
  public void SetX(float x) {
    m_x = x;
  }
  /// <summary>
  /// Get posotion in Y
  /// </summary>
  public float GetY() {
    return m_y;
  }
  /// <summary>
  /// Set posotion in Y
  /// </summary>
  public void SetY(float y) {
    m_y = y;
  }
  /// <summary>
  /// Get posotion in Z
  /// </summary>
  public float GetZ() {
    return m_z;
  }
  /// <summary>
  /// Set posotion in Z
  /// </summary>
  public void SetZ(float z) {
    m_z = z;
  }
  /// <summary>
  /// Get object clip
  /// </summary>
  public GameObject GetClip() {
    return m_clip;
  }
  /// <summary>
  /// Set object clip
  /// </summary>
  public void SetClip(GameObject clip) {
    m_clip = clip;
  }
  /// <summary>
  /// Set object position
  /// </summary>
  public void SetTransformPos(Vector3 pos) {
    m_transform.position = pos;
  }
  /// <summary>
  /// Method for update clip position
  /// </summary>
  /// <param name="x">Position in X</param>
  /// <param name="y">Position in Y</param>
  /// <param name="z">Position in Z</param>
  public void UpdateClipPosition(float x, float y, float z) {
    position.x = x;
    position.y = y;
    position.z = z;
    // This writes straight to the transform without calling the view.
    m_transform.position = position;
  }
  /// <summary>
  /// Update entity
  /// </summary>
  /// <param name="dt">Delta time</param>
  public virtual void Update(int dt) {
    if(locate) {
      m_view.Locate(this);
    }
    // position is copied to the transform every frame, after any Locate call.
    m_transform.position = position;
  }
  /// <summary>
  /// Method to destroy entity in memory
  /// </summary>
  public virtual void Free() {
    // This only releases the clip. The fields keep their values.
    Factory.RemoveClip(m_clip);
  }
}
