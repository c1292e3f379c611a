/*
 * Keeps the scrolling speeds of the background and of the ground objects, and hands out level
 * settings read by Load. Load must run before any World is built, because the constructor copies
 * the static base speeds and the background layer's rate divides by maxX. The factor methods
 * rescale those base speeds, and Pause stops the background and makes the objects' speed read as
 * 0.
 */
using UnityEngine;
using Obnotia.Data;

/// <summary>
/// The desert: speed of the ground and the objects on it, and the days' rules
/// </summary>
public class World {
  /// <summary>
  /// Width of the game in game pixels
  /// </summary>
  public static int maxX;

  private const string CLIP_BACKGROUND = "world/pf_hb_lvl01_daylight_background";
  private const float DEPTH_BACKGROUND = 1000;

  private static float SPEED_WORLD;
  private static float SPEED_OBJECTS;
  private static float FACTOR_INCREMENT;
  private static float FACTOR_INCREMENT_PLAYER;
  private static float MAXIMUM_SPEED_FACTOR;
  private static float MINIMUM_WORLD_SPEED_TO_RUN;
  private static int DAY_CHECK_POINT;
  private static int DAY_CAPTION_TUTORIAL;
  private static string MICE_TASK;

  private GameObject m_backgroundClip;
  private Layer m_background;
  private bool m_paused;
  private float m_speedWorld;
  private float m_speedObjects;

  public static void Load(XmlData settings) {
    // Game width for a 640-high game, truncated to an int: a 960x640 screen gives 960, and a
    // 2048x1536 screen gives 853.
    maxX = (int)(640f * Screen.width / Screen.height);
    SPEED_WORLD = settings.getDataFloat("world", "speedWorld");
    SPEED_OBJECTS = settings.getDataFloat("world", "speedObjects");
    FACTOR_INCREMENT = settings.getDataFloat("world", "factorIncrement");
    FACTOR_INCREMENT_PLAYER = settings.getDataFloat("world", "factorIncrementPlayer");
    MAXIMUM_SPEED_FACTOR = settings.getDataFloat("world", "maximumSpeedFactor");
    MINIMUM_WORLD_SPEED_TO_RUN = settings.getDataFloat("world", "minimumWorldSpeedToRun");
    DAY_CHECK_POINT = settings.getDataInt("world", "dayCheckPoint");
    DAY_CAPTION_TUTORIAL = settings.getDataInt("world", "dayCaptionTutorial");
    MICE_TASK = settings.getDataString("world", "miceTask", true);
  }

  public World(Factory factory) {
    // Per-instance copies, so the factor methods scale from the loaded base values rather than
    // from each other.
    m_speedWorld = SPEED_WORLD;
    m_speedObjects = SPEED_OBJECTS;
    m_backgroundClip = factory.GetClip(CLIP_BACKGROUND, new Vector3(0, 0, DEPTH_BACKGROUND));
    restartBackgroundAnimation();
  }
  /// <summary>
  /// Scroll the background again from its start at the current speed
  /// </summary>
  public void restartBackgroundAnimation() {
    // A new Layer starts the scroll over; with a world speed of 0.3 and a maxX of 960, its rate is
    // 0.0003125.
    m_background = new Layer(m_speedWorld / maxX, DEPTH_BACKGROUND, m_backgroundClip);
  }

  public void Pause(bool pause) {
    m_paused = pause;
  }

  public void Update(int dt) {
    if(!m_paused) {
      m_background.Update(dt);
    }
  }

  public float GetSpeedWorld() {
    return m_speedWorld;
  }
  /// <summary>
  /// Speed of the objects on the ground in pixels per ms, 0 while paused
  /// </summary>
  public float GetSpeedObjects() {
    // Thorn adds this times dt to its x while the player is caught, so pausing keeps the vine
    // still.
    return m_paused ? 0 : m_speedObjects;
  }

  public void UpdateSpeedWorldByFactor(float factor) {
    // Not cumulative: with a base of 0.3, a factor of 1.5 gives 0.45 however many times it is
    // called.
    m_speedWorld = SPEED_WORLD * factor;
  }

  public void UpdateSpeedObjectsBaseByFactor(float factor) {
    m_speedObjects = SPEED_OBJECTS * factor;
  }

  public float getFactorIncrement() { return FACTOR_INCREMENT; }
  public float getFactorIncrementPlayer() { return FACTOR_INCREMENT_PLAYER; }
  public float getMaximumSpeedFactor() { return MAXIMUM_SPEED_FACTOR; }
  public float getMinimumWorldSpeedToRun() { return MINIMUM_WORLD_SPEED_TO_RUN; }
  public int getDayCheckPoint() { return DAY_CHECK_POINT; }
  public int getDayCaptionTutorial() { return DAY_CAPTION_TUTORIAL; }
  public string getMiceTask() { return MICE_TASK; }
}
