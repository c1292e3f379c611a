/*
 * A bee swarm actor that starts in the flying state and scrolls with the ground through
 * Actor.Update. While flying it plays a buzz sound every BUZZ_TIME ms and restarts its fly
 * animation whenever it stops. gotoDissapearState switches to the disappear animation, and once
 * that has finished the swarm marks itself for deletion. Load must run first so that BUZZ_TIME
 * holds the interval read from the settings.
 */
using UnityEngine;
using Obnotia.Data;

/// <summary>
/// The bees that buzz around a beehouse until it is broken
/// </summary>
public class Bees : Actor {
  public static Object mesh;

  private const string CLIP = "fx/pf_hb_fx_bees";
  private const string ANIM_FLY = "hb_bees_fly";
  private const string ANIM_DISSAPEAR = "hb_bees_dissapear";
  private const int ST_FLY = 1;
  private const int ST_DISSAPEAR = 2;

  private static int BUZZ_TIME;
  private int m_timerBuzz;

  public Bees(Object obj, View view, Vector3 position) : base((GameObject)Object.Instantiate(obj, position, Quaternion.identity), view, position) {
    GotoState(ST_FLY);
  }

  public static void Load(XmlData settings) {
    mesh = Resources.Load(CLIP);
    BUZZ_TIME = settings.getDataInt("bees", "buzzTime");
  }

  public void gotoDissapearState() {
    GotoState(ST_DISSAPEAR);
  }

  public override void GotoState(int state) {
    m_state = state;
    m_clip.animation.Play(state == ST_FLY ? ANIM_FLY : ANIM_DISSAPEAR);
  }

  public override void Update(int dt) {
    if(m_state == ST_FLY) {
      m_timerBuzz -= dt;
      // m_timerBuzz starts at 0, so the first update buzzes at once. With BUZZ_TIME 500 and dt 33,
      // the timer reaches 500 - 16 * 33 = -28 on the 16th update, and the next buzz comes then.
      if(m_timerBuzz <= 0) {
        m_timerBuzz = BUZZ_TIME;
        GUIGame.instance.playFx(GUIGame.FX_CODE_BEE_BZZ);
      }
      // Replaying the fly animation when it stops keeps the swarm animating for as long as it
      // flies.
      if(!m_clip.animation.IsPlaying(ANIM_FLY)) {
        m_clip.animation.Play(ANIM_FLY);
      }
    }
    else if(!m_clip.animation.IsPlaying(ANIM_DISSAPEAR)) {
      // GotoState has already started the disappear animation, so this marks the swarm for
      // deletion only once that clip is no longer playing.
      isAwaitingDeletion = true;
    }
    // A swarm that has scrolled past x -100 is deleted whatever its state.
    if(m_x < -100) {
      isAwaitingDeletion = true;
    }
    base.Update(dt);
  }
}
