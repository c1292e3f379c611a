/*
 * Marker entity that the view locates at a fixed depth of 900, ignoring its own z, each update.
 */
using UnityEngine;

public class Finger : Entity {
  public Finger(Object obj, View view, Vector3 position) : base((GameObject)Object.Instantiate(obj, position, Quaternion.identity), view, position) {
  }
  public override void Update(int dt) {
    m_view.LocateWithFixedZ(this, 900);
    m_transform.position = position;
  }
}
