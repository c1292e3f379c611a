using UnityEngine;

/// <summary>
/// Places the entities of the game on the screen
/// </summary>
public class View {
  /// <summary>
  /// Screen pixels for each pixel of the 640 pixels high game
  /// </summary>
  public float worldFactor;
  private float m_height;

  public View(int width, int height) {
    m_height = height;
    worldFactor = height / 640f;
  }
  /// <summary>
  /// Set the entity position from its game position (y grows downward), deeper when higher
  /// </summary>
  public void Locate(Entity entity) {
    LocateWithFixedZ(entity, entity.GetY());
  }
  /// <summary>
  /// Set the entity position, keeping its depth
  /// </summary>
  public void LocateNoSwap(Entity entity) {
    LocateWithFixedZ(entity, entity.position.z);
  }

  public void LocateWithFixedZ(Entity entity, float z) {
    entity.position.x = entity.GetX() * worldFactor;
    entity.position.y = m_height - entity.GetY() * worldFactor;
    entity.position.z = z;
  }
}
