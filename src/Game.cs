using UnityEngine;

public class Game {

  /// <summary>
  /// Health is kept between 0 and this value.
  /// </summary>
  public const int MAX_HEALTH = 4;
  public static bool firstGreenMouse = true;
  public static bool firstPinkMouse = true;
  public static bool firstJackal = true;
  public static bool firstEagle = true;
  public static bool firstSleep = true;
  public static bool firstHungry = true;
  public static bool firstCatched = true;
  public static bool onlyPinkMice = true;

  /// <summary>
  /// This is read from settings once per Game construction. Restart only displays it and does not
  /// reset it.
  /// </summary>
  public static int currentLife;
  public static bool haveCheckPoint;
  public static bool useCheckPoint;

  public static string idLeaderboard;

  public static bool soundEnabled = true;
  public static bool captionsEnabled = true;
  public static bool rightControls = true;
  public static bool showIntro = true;
  public static bool uncensored = true;
  public static bool showTutorial = true;

  /// <summary>
  /// Debug mode
  /// </summary>
  public const bool debug = false;
  /// <summary>
  /// Class singleton instance
  /// </summary>
  public static Game instance;
  /// <summary>
  /// This holds the last bite-mouse voice that ShowMessage reported as new. It starts at -1.
  /// </summary>
  public static int current_voice_bite_mouse = -1;
  
  public bool playerBittenBySnake = false;
  /// <summary>
  /// Reference to game view
  /// </summary>
  public View view;
  /// <summary>
  /// Reference to game world
  /// </summary>
  public World world;
  /// <summary>
  /// Reference to the Game Factory
  /// </summary>
  public Factory factory; 
  /// <summary>
  /// Reference to the player object
  /// </summary>
  public Player player;
  /// <summary>
  /// This returns null after Free.
  /// </summary>
  public EffectManager fxManager() {return m_effectManager;}
  /// <summary>
  /// Game entities actives in the game
  /// </summary>
  private System.Collections.ArrayList m_entities;
  public System.Collections.ArrayList entities {
    get {
      return m_entities;
    }
  }
  /// <summary>
  /// Settings from game
  /// </summary>
  public Obnotia.Data.XmlData settings;
  /// <summary>
  /// Paused game flag
  /// </summary>
  private bool m_paused;
  /// <summary>
  /// Game ccharacter health
  /// </summary>
  private int m_health;
  /// <summary>
  /// Game actual points
  /// </summary>
  private int m_points;
  public System.Collections.ArrayList GetMousesList() {return m_mousesList;}
  /// <summary>
  /// Mouses list on game
  /// </summary>
  private System.Collections.ArrayList m_mousesList;
  public EGenerator.LevelManager GetLevelManager() { return m_levelManager;}
  /// <summary>
  /// Reference to effect manager
  /// </summary>
  private EffectManager m_effectManager;
  /// <summary>
  /// Reference to level manager
  /// </summary>
  private EGenerator.LevelManager m_levelManager;
  /// <summary>
  /// Pause this game (public function for external eventos)
  /// </summary>
  public bool paused {
    set {
      m_paused = value;
      // Unpausing while the player sleeps leaves the world paused. OnPlayerAwake resumes the world
      // later.
      if(m_paused || !player.isSleeping) {
        world.Pause(m_paused);
      }
      if(m_paused) {
        player.GetClip().animation.Stop();
      }
      else {
        player.GetClip().animation.Play();
      }
      // Animations of all listed entities follow the pause state. Effects are not included.
      for (int i = m_entities.Count - 1; i >= 0; --i) {
        Entity entity = (Entity)m_entities[i];
        if (m_paused) {
          entity.GetClip().animation.Stop();
        }
        else {
          entity.GetClip().animation.Play();
        }
      }
    }
    get {
       return m_paused;
    }
  }
  private Finger m_finger;
  private Finger m_fingerAnthill;
  private Finger m_fingerThorn;

  public void showFinger(float x, float y) {
    m_finger.SetX(x);
    m_finger.SetY(y);
  }

  public void hideFinger() {
    // Hiding only moves the finger to (-500, -500). The entity stays alive for the next show.
    m_finger.SetX(-500f);
    m_finger.SetY(-500f);
  }

  public void showFingerAnthill(float x, float y) {
    m_fingerAnthill.SetX(x);
    m_fingerAnthill.SetY(y);
  }

  public void hideFingerAnthill() {
    m_fingerAnthill.SetX(-500f);
    m_fingerAnthill.SetY(-500f);
    // This finger is freed on the next Update. Nothing in Game recreates it.
    m_fingerAnthill.isAwaitingDeletion = true;
  }

  public void showFingerThorn(float x, float y) {
    m_fingerThorn.SetX(x);
    m_fingerThorn.SetY(y);
  }

  public void hideFingerThorn() {
    m_fingerThorn.SetX(-500f);
    m_fingerThorn.SetY(-500f);
    m_fingerThorn.isAwaitingDeletion = true;
  }
  /// <summary>
  /// Intro of the level
  /// </summary>
  private Intro m_intro;
  /// <summary>
  /// Class constructor
  /// </summary>
  /// <param name="gameFactory">Class factory from the game</param>
  /// <param name="gameSettings">XmlData with characters info</param>
  public Game(Factory gameFactory, Obnotia.Data.XmlData gameSettings) {
    // This is set first because ShowIntro, called below, builds an Intro that reads
    // Game.instance.view.
    instance = this;
    factory = gameFactory;
    settings = gameSettings;
    playerBittenBySnake = false;
    currentLife = gameSettings.getDataInt("world", "MaxLifes");

    // Load Packages
    World.Load( settings );
    Player.Load( settings );
    Cobra.Load( settings );
    Bees.Load( settings );
    Mouse.Load( settings );
    Breakable.Load( settings );
    Scorpion.Load( settings );
    ScorpionBoss.Load( settings );
    Eagle.Load( settings );
    Jackal.Load( settings );
    EGenerator.EntitiesObjects.Initialize( settings );
    // Object initialization
    view = new View(Screen.width, Screen.height);
    world = new World(factory);
    m_entities = new System.Collections.ArrayList();
    m_mousesList = new System.Collections.ArrayList();
    m_effectManager = new EffectManager(view);
    // The player starts 500 units left of INIT_X.
    player = (Player)factory.Create(Factory.ID_PLAYER, Player.INIT_X - 500, Player.INIT_Y);
    // Fingers start hidden at (-500, -500) with depth 900. They sit in m_entities so Update
    // relocates them, and deleteActors skips them.
    m_finger = new Finger(Breakable.meshFinger, view, new Vector3(-500, -500, 900));
    m_fingerAnthill = new Finger(Breakable.meshFinger, view, new Vector3(-500, -500, 900));
    m_fingerThorn = new Finger(Breakable.meshFinger, view, new Vector3(-500, -500, 900));
    m_entities.Add(m_finger);
    m_entities.Add(m_fingerAnthill);
    m_entities.Add(m_fingerThorn);

    // In tutorial mode ShowIntro is not called, so m_levelManager and m_intro stay null. ShowIntro
    // must run before the game is unpaused, because Update dereferences both.
    if(showTutorial) {
      m_paused = true;
      world.Pause(true); 
    }
    else {
      ShowIntro();
    }
  }

  /// <summary>
  /// Shows the intro function
  /// </summary>
  public void ShowIntro() {
    if(showIntro) {
      UIRoot.instance.hidden = true;
      m_intro = new Intro(view, m_entities);   
    }
    else {
      UIRoot.instance.hidden = false;
    }
    // This runs before Restart, which clears m_paused.
    world.Pause(false);
    Restart();
    EGenerator.TaskManagerData.initialize(settings);
    EGenerator.DayManagerData.initialize(settings);
    m_levelManager = new EGenerator.LevelManager();
  }


  /// <summary>
  /// Restart the game after final screen or brand new game
  /// </summary>
  public void Restart() {
    // Health, score and first-time flags reset here, but currentLife does not.
    m_health = MAX_HEALTH;
    GUIGame.instance.SetHealth(m_health);
    m_points = 0;
    GUIGame.instance.SetScore(m_points);
    m_paused = false;
    GUIGame.instance.SetLifes(currentLife); 
    Stats.LoadStats();
    firstPinkMouse = true;
    firstGreenMouse = true;
    firstJackal = true;
    firstEagle = true;
    firstSleep = true;
    firstHungry = true;
    firstCatched = true;
    onlyPinkMice = true;
  }
  /// <summary>
  /// This function is called when ther player is hit by a enemy
  /// </summary>
  /// <param name="npc">Reference to the animal in the game</param>
  public void OnPlayerHitEnemy(Actor npc) {
    // All damage from enemies is gated here.
    if(player.CanRecievedDamage()) {
      if (npc is Cobra) {
        playerBittenBySnake = true;
      } else {
        playerBittenBySnake = false;
      }
      // Remove life
      m_health -= npc.damage;
      if(m_health <= 0) {
        // Health is clamped at 0. For example, health 1 hit for damage 3 gives 0, the player
        // sleeps and the world pauses.
        m_health = 0;
        player.OnSleep();
        world.Pause(true);
      }
      GUIGame.instance.SetHealth(m_health);
      // Jump up
      player.OnHit();
    }
  }

  /// <summary>
  /// Screen-edge hits cost 1 and are not gated by CanRecievedDamage.
  /// </summary>
  public void OnPlayerHitLimitScreen() {
    // Remove life
    m_health--;
    if(m_health <= 0) {
      m_health = 0;
      player.OnSleep();
      world.Pause(true);
    }
    GUIGame.instance.SetHealth(m_health);
  }

  public void OnPlayerBiteEnemy(Actor npc) {
    m_points += npc.points;
    GUIGame.instance.SetScore(m_points);
  }
  public void onPlayerBiteBreakable(Breakable npc) {
    m_points += npc.points;
    GUIGame.instance.SetScore(m_points);
  }
  public void onPlayerGetMiceBonus() {
    m_points += 10000;
    GUIGame.instance.SetScore(m_points);
  }
  /// <summary>
  /// This function is called when ther player is hit by a mouse
  /// </summary>
  /// <param name="mouse">Reference to the mouse in the game</param>
  public void OnPlayerBiteMouse(Mouse mouse) {
    bool changeDialog = false;
    // Mouse type life
    if(mouse.type == Mouse.TYPE_LIFE) {
      // Increase 1 life if less than four
      if(m_health < MAX_HEALTH) {
        m_health++;
        GUIGame.instance.SetHealth(m_health);
      }
      // This is also true when health was already at the maximum before the bite.
      if(m_health == MAX_HEALTH) {
        changeDialog = true;
      }
    }
    else {
      // Mouse type time
      float lastTime = player.getCurrentHungryTime();
      player.IncreaseHungryTime(Mouse.BONUS_TIME);
      float currentlyTime = player.getCurrentHungryTime();
      // jump de dialog
      if(lastTime < player.getHungryTime() && currentlyTime > player.getHungryTime()) {
        changeDialog = true;
      }
    }
    if(changeDialog) {
      int[] options = {Player.VOICE_WATCH_OUT, Player.VOICE_LOOK_AT_HIM_GO, Player.VOICE_WHAT_A_CRAZY_F, Player.VOICE_CRAZY_HE_IS};
      // The previous voice is passed in. It is only replaced when the message is new.
      int newSelectedVoice = Game.instance.player.SelectVoiceFromOption(options, Game.current_voice_bite_mouse);
      player.SelectVoice(newSelectedVoice);
      bool isNew =GUIGame.instance.ShowMessage(player.selectedVoiceText, player.selectedVoiceIndex, player.selectedVoiceTime, false, false);
      if(isNew) {
        Game.current_voice_bite_mouse = newSelectedVoice;
      }
    }
    // Increase score
    m_points += Mouse.POINTS;
    GUIGame.instance.SetScore(m_points);
  }

  /// <summary>
  /// This function is called when ther player is hit by a mouse
  /// </summary>
  /// <param name="type">Type of the mouse in the game</param>
  public void OnPlayerBiteMouseForType(int type) {
    // Mouse type life
    if(type == Mouse.TYPE_LIFE) {
      // Increase 1 life if less than four
      if(m_health < MAX_HEALTH) {
        m_health++;
        GUIGame.instance.SetHealth(m_health);
      }
    }
    else {
      // Mouse type time
      player.IncreaseHungryTime(Mouse.BONUS_TIME);
    }
    // Increase score
    m_points += Mouse.POINTS;
    GUIGame.instance.SetScore(m_points);
  }
  /// <summary>
  /// When the player wake up
  /// </summary>
  public void OnPlayerAwake() {
    Obnotia.Unity.Platform.Warn("OnPlayerAwake");
    // Waking restores full health and resumes the world.
    m_health = MAX_HEALTH;
    GUIGame.instance.SetHealth(m_health);
    world.Pause(false);
  }
  /// <summary>
  /// Add entity to the game
  /// </summary>
  /// <param name="entity">Reference to the entity</param>
  public void addEntity(Entity entity) {
    m_entities.Add(entity);
  }
  /// <summary>
  /// Function to get the player points
  /// </summary>
  public int getPoints() {
    return m_points;
  }
  /// <summary>
  /// Fucntion to update the game
  /// </summary>
  /// <param name="dt">Delta time</param>
  public void Update(int dt) {
    // While paused nothing updates, including effects and the level manager.
    if (m_paused) {
      return;
    }
    // During the intro only the intro and listed entities update. The player, effects, level
    // manager and world wait.
    if(showIntro) {
      m_intro.update(dt);
      for (int i = m_entities.Count - 1; i >= 0; --i) {
        Entity entity = (Entity)m_entities[i];
        if (entity.isAwaitingDeletion) {
          m_entities.RemoveAt(i);
          entity.Free();
        }
        else {
          entity.Update(dt);
        }
      }
      return;
    }
    player.Update(dt);
    // Entities flagged on an earlier frame are removed and freed here before any update.
    for (int i = m_entities.Count - 1; i >= 0; --i) {
      Entity entity = (Entity)m_entities[i];
      if (entity.isAwaitingDeletion) {
        m_entities.RemoveAt(i);
        entity.Free();
      }
      else {
        entity.Update(dt);
      }
    }
    m_effectManager.Update(dt);
    // The level manager is frozen while the player sleeps.
    if(!instance.player.isSleeping) {
      m_levelManager.Update(dt);
    }
    world.Update(dt);
    // Stats are checked after all updates of the frame.
    Stats.checkTotalScore(m_points, m_levelManager.GetNumDay());
  }
  
  /// <summary>
  /// Function to delete Game Object from memory
  /// </summary>
  public void Free() {
    // Effects are freed first, then entities. The player is not freed here.
    m_effectManager.Free();
    m_effectManager = null;
    for (int i = m_entities.Count - 1; i >= 0; --i) {
      Entity entity = (Entity)m_entities[i];
      m_entities.RemoveAt(i);
      entity.Free();
    }
    m_entities = null;
  }

  public void deleteActors() {
    for (int i = m_entities.Count - 1; i >= 0; --i) {
      Entity entity = (Entity)m_entities[i];
      // Fingers survive, so the show and hide methods keep working afterwards.
      if (entity is Finger){
        continue;
      }
      m_entities.RemoveAt(i);
      entity.Free();
    }
  }
}
