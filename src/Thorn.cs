/*
 * A vine trap that waits idle until the player touches it while he can take damage, then holds him
 * through OnCatched(true) and starts a countdown. While he is caught, each Update shifts the vine
 * by the objects' speed, plays a rumble every RUMBLE_TIME ms and counts taps through m_touch. Both
 * outcomes pass through ST_DONE first, which releases the player; then enough taps report
 * OnPlayerBiteEnemy, and an expired timer reports OnPlayerHitEnemy.
 */
using UnityEngine;
using Obnotia.Action;

/// <summary>
/// The vine trap: it catches the player, who gets free by tapping it Life times before Cooldown ms pass
/// </summary>
public class Thorn : Actor {
  private const string ANIM_IDLE = "hb_thorn_stand";
  private const string ANIM_CATCH = "hb_thorn_attack";
  private const string ANIM_FX = "hb_fx_thorn";
  private const int ST_IDLE = 1;
  private const int ST_CATCH = 2;
  private const int ST_DONE = 3;
  private const int RUMBLE_TIME = 500;

  private TouchControl m_touch;
  private int m_life;
  private int m_timeToGetOut;
  private int m_timer;
  /// <summary>
  /// Starts at 0, so the rumble plays on the first caught frame and then every RUMBLE_TIME ms.
  /// </summary>
  private int m_timerRumble;

  public Thorn(Object obj, View view, Vector3 position, EGenerator.ParamsObject parameters) : base((GameObject)Object.Instantiate(obj, position, Quaternion.identity), view, position) {
    m_collMinX = Breakable.THORN_A_COLL[0];
    m_collMaxX = Breakable.THORN_A_COLL[1];
    m_collMaxY = Breakable.THORN_A_COLL[2];
    m_collMinY = Breakable.THORN_A_COLL[3];
    m_touch = new TouchControl(200, 2000);
    m_life = parameters.Life;
    m_timeToGetOut = parameters.Cooldown;
    damage = parameters.Damage;
    points = parameters.Points;
    GotoState(ST_IDLE);
  }

  public override void GotoState(int state) {
    m_state = state;
    switch(state) {
      case ST_IDLE:
        m_clip.animation.Play(ANIM_IDLE);
        break;
      case ST_CATCH:
        m_clip.animation.Play(ANIM_CATCH);
        // Reloaded from Cooldown each time the catch starts.
        m_timer = m_timeToGetOut;
        Game.instance.player.OnCatched(true);
        GUIGame.instance.playFx(GUIGame.FX_CODE_VINE_APPEARS);
        if(Breakable.thorn_enable_finger) {
          Game.instance.showFingerThorn(m_x, m_y);
        }
        break;
      case ST_DONE:
        Game.instance.player.OnCatched(false);
        Game.instance.hideFingerThorn();
        break;
    }
  }

  public override void Update(int dt) {
    m_touch.Update(dt);
    // Nothing returns to ST_IDLE, so a vine catches at most once.
    if(m_state == ST_IDLE && Game.instance.player.CanRecievedDamage() && HitTest(Game.instance.player)) {
      GotoState(ST_CATCH);
    }
    else if(m_state == ST_CATCH) {
      // the vine holds the badger where he is: the ground does not carry it away
      m_x += Game.instance.world.GetSpeedObjects() * dt;
      m_timer -= dt;
      m_timerRumble -= dt;
      if(m_timerRumble <= 0) {
        m_timerRumble = RUMBLE_TIME;
        GUIGame.instance.playFx(GUIGame.FX_CODE_VINE_RUMBLE);
      }
      // Taps are tested before the timer, so if the last needed tap lands on the frame the timer
      // runs out, the player still breaks free.
      if(m_touch.OnHit(m_clip) && m_touch.NumTouch >= m_life) {
        // free: the vine breaks
        Stats.checkGetOutThorn();
        GotoState(ST_DONE);
        Game.instance.OnPlayerBiteEnemy(this);
        GUIGame.instance.playFx(GUIGame.FX_CODE_THORN_DESTROY);
        Game.instance.fxManager().AddEffect(m_x, m_y, ANIM_FX, Breakable.meshFxThorn, true);
        isAwaitingDeletion = true;
      }
      else if(m_timer <= 0) {
        Stats.checkDontGetOutThorn();
        GotoState(ST_DONE);
        Game.instance.OnPlayerHitEnemy(this);
      }
    }
    // A vine left behind after a timeout is removed only here, once it has scrolled past the left
    // edge.
    if(m_x < -100) {
      isAwaitingDeletion = true;
    }
    base.Update(dt);
  }
}
