/*
 * Plays a scripted opening in which a walking figure and a column of animals cross from the left
 * before normal play starts. The constructor creates nine animated entities and adds them to the
 * caller's entity list, so Game.Update updates them and frees them once they are flagged. Each
 * update adds dt to a timer and does nothing until it passes INTRO_TIME. After that it plays the
 * intro sound once and moves every animal right, giving six of them recurring smoke puffs. When
 * animal 0 reaches Player.MIN_X, it flags everything for deletion, puts the player there, clears
 * Game.showIntro and asks the level manager to create its effects.
 */
using UnityEngine;
public class Intro {
  /// <summary>
  /// Delay in accumulated dt before anything moves; with dt 16, the 63rd update (1008 &gt; 1000) is
  /// the first that moves.
  /// </summary>
  private const int INTRO_TIME = 1000;
  private View m_view;
  private Entity[] m_animals; 
  /// <summary>
  /// Slot k holds the smoke entity for animal k+2 (animals 2 to 7); slots stay null until that
  /// animal first puffs.
  /// </summary>
  private Entity[] m_smoke;
  /// <summary>
  /// Per-slot timers in the same units as dt, paired index for index with m_smoke.
  /// </summary>
  private int[] m_tempo;
  private int m_iniTempo;
  /// <summary>
  /// Makes the intro sound play only on the first update past the delay.
  /// </summary>
  private bool m_isPlayingSFX;

  /// <summary>
  /// Every clip is instantiated at the same spawn point, but each Entity gets its own negative
  /// start x and its own y, and locate=true lets the view place it.
  /// </summary>
  public Intro(View view, System.Collections.ArrayList entities) {
    m_view = view;
    m_animals = new Entity[9];
    for(int i = 0; i < 9; ++i) {    
      switch(i) {
        case 0:
          m_animals[0] = new Entity((GameObject)Object.Instantiate(Player.getMeshWalk(), new Vector3(20, 340*Game.instance.view.worldFactor, 0), Quaternion.identity), view, new Vector3(-250, Player.INIT_Y, 0),true);
          m_animals[0].GetClip().animation.Play("hb_walk");
          break;
        case 1:
          m_animals[1] = new Entity((GameObject)Object.Instantiate(Eagle.getMesh(), new Vector3(20, 340*Game.instance.view.worldFactor, 0), Quaternion.identity), view, new Vector3(-150, 200, 0),true);
          m_animals[1].GetClip().animation.Play("hb_enemy_eagle_fly");
          break;
        case 2:
          m_animals[2] = new Entity((GameObject)Object.Instantiate(Jackal.getMeshRun(), new Vector3(20, 340*Game.instance.view.worldFactor, 0), Quaternion.identity), view, new Vector3(-170, 250, 0),true);
          m_animals[2].GetClip().animation.Play("hb_enemy_coyote_run");
          break;
        case 3:
          m_animals[3] = new Entity((GameObject)Object.Instantiate(Mouse.meshLife, new Vector3(20, 340*Game.instance.view.worldFactor, 0), Quaternion.identity), view, new Vector3(-150, 320, 0),true);
          m_animals[3].GetClip().animation.Play("hb_mouse_run");
          break;
        case 4:
          m_animals[4] = new Entity((GameObject)Object.Instantiate(Mouse.meshTime, new Vector3(20, 340*Game.instance.view.worldFactor, 0), Quaternion.identity), view, new Vector3(-150, 350, 0),true);
          m_animals[4].GetClip().animation.Play("hb_mouse_run");
          break;
        case 5:
          m_animals[5] = new Entity((GameObject)Object.Instantiate(Cobra.meshCobraIntro, new Vector3(20, 340*Game.instance.view.worldFactor, 0), Quaternion.identity), view, new Vector3(-150, 400, 0),true);
          m_animals[5].GetClip().animation.Play("hb_cobra_cutscene");
          break;
        case 6:
          m_animals[6] = new Entity((GameObject)Object.Instantiate(Jackal.getMeshRun(), new Vector3(20, 340*Game.instance.view.worldFactor, 0), Quaternion.identity), view, new Vector3(-170, 480, 0),true);
          m_animals[6].GetClip().animation.Play("hb_enemy_coyote_run");
          break;
        case 7:
          m_animals[7] = new Entity((GameObject)Object.Instantiate(Cobra.meshSnakeIntro, new Vector3(20, 340*Game.instance.view.worldFactor, 0), Quaternion.identity), view, new Vector3(-150, 500, 0),true); 
          m_animals[7].GetClip().animation.Play("hb_snake_cutscene");
          break;
        case 8:
          m_animals[8] = new Entity((GameObject)Object.Instantiate(Eagle.getMesh(), new Vector3(20, 340*Game.instance.view.worldFactor, 0), Quaternion.identity), view, new Vector3(-150, 600, 0),true);
          m_animals[8].GetClip().animation.Play("hb_enemy_eagle_fly");
          break;
      }
    }
    // Once in the shared list, Game.Update updates each animal and frees it after its
    // isAwaitingDeletion flag is set.
    foreach (Entity entity in m_animals) {
      entities.Add(entity);
    }
    m_smoke = new Entity[6];
    m_tempo = new int[6];
  }
  public void update(int dt) {
    m_iniTempo = m_iniTempo + dt;
    if(m_iniTempo <= INTRO_TIME) {
      return;
    }
    if(!m_isPlayingSFX) {
      m_isPlayingSFX = true;
      GUIGame.instance.playFx(GUIGame.FX_CODE_INTRO);
    }
    // Animals 1 and 8 move without smoke, at twice and 1.1 times mouse speed.
    m_animals[1].SetX(m_animals[1].GetX() + Mouse.SPEED * dt * 2);
    updateAnimalAndFx(m_animals[2], ref m_smoke[0], ref m_tempo[0], dt, 1.5f);
    updateAnimalAndFx(m_animals[3], ref m_smoke[1], ref m_tempo[1], dt, 1.2f);
    updateAnimalAndFx(m_animals[4], ref m_smoke[2], ref m_tempo[2], dt, 1.9f);
    updateAnimalAndFx(m_animals[5], ref m_smoke[3], ref m_tempo[3], dt, 1.7f);
    updateAnimalAndFx(m_animals[6], ref m_smoke[4], ref m_tempo[4], dt, 1.8f);
    updateAnimalAndFx(m_animals[7], ref m_smoke[5], ref m_tempo[5], dt, 1.6f);
    m_animals[8].SetX(m_animals[8].GetX() + Mouse.SPEED * dt * 1.1f);
    // Only animal 0 uses player speed, at a fifth of it, and its arrival is what ends the intro.
    m_animals[0].SetX(m_animals[0].GetX() + Player.SPEED_X * dt * 0.2f);
    if(m_animals[0].GetX() >= Player.MIN_X) {
      m_animals[0].SetX(-500);
      foreach (Entity entity in m_animals) {
        entity.isAwaitingDeletion = true;
      }
      foreach (Entity entity in m_smoke) {
        entity.isAwaitingDeletion = true;
      }
      // Clearing showIntro switches Game.Update from this intro branch to normal play on the next
      // frame.
      Game.instance.player.SetX(Player.MIN_X); 
      Game.instance.player.Update(dt);
      Game.showIntro=false;
      UIRoot.instance.hidden = false;
      Game.instance.GetLevelManager().CreateFx();
    }
  }
  /// <summary>
  /// Moves the animal by Mouse.SPEED * dt * speedFactor and puffs smoke each time the timer reaches
  /// 750 * speedFactor; e.g. factor 1.5 with dt 16 fires after 71 updates (1136 ≥ 1125). The timer
  /// restarts at 0, dropping any overshoot. The first puff creates the entity at the clip's
  /// position through the ref into m_smoke, and later puffs move it there and replay "hb_fx_smoke".
  /// </summary>
  public void updateAnimalAndFx(Entity animal, ref Entity fx, ref int tempo, int dt, float speedFactor) {
    animal.SetX(animal.GetX() + Mouse.SPEED * dt * speedFactor);
    tempo = tempo + dt;
      if(tempo >= 750 * speedFactor) {
        tempo = 0;
        if(fx == null) {
          Vector3 smokepos = animal.GetClip().transform.position;
          fx = new Entity((GameObject)Object.Instantiate(Breakable.meshFxHbSmoke, smokepos, Quaternion.identity), m_view,  smokepos);
        }
        else {
          fx.UpdateClipPosition(animal.GetClip().transform.position.x, animal.GetClip().transform.position.y, animal.GetClip().transform.position.z); 
          fx.GetClip().animation.Play("hb_fx_smoke");
        }
      }
  }
}
