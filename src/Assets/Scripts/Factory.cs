/*
 * Creates game entities from numeric ids and drives the game loop. Start reads config values from
 * GUIMenu.gameData into Game's static settings and builds the static Game, which Update then
 * advances each frame by elapsed milliseconds. Create maps an id to an entity type, sets up
 * companion entities such as holes and bees, stamps the id and registers the entity with
 * Game.instance. ParseEnemyName gives short labels for the same ids, and the debug log methods
 * write to optional panels.
 */
using UnityEngine;
using System;
using System.Diagnostics;
using Obnotia.Data;
using Obnotia.Unity;
using Obnotia.Utils;

public class Factory: MonoBehaviour {

	/// <summary>
	/// Shared across instances; Update advances it only when it is not null.
	/// </summary>
	public static Game game;
	
	public static bool debugPanels = false;
	
	public static Panel panelLevelLog;
	public static Panel panelObjectsLog;
	
	/// <summary>
	/// Each new Factory clears the static game, so nothing updates until Start builds a new Game.
	/// </summary>
	public Factory() {
		game = null;
	}
	
	/// <summary>
	/// These ids are static fields, not constants, so they cannot serve as switch labels; Create
	/// and ParseEnemyName compare them with if/else chains instead.
	/// </summary>
	public static int ID_EMPTY				= 314;
	public static int ID_COBRA				= 101;
	public static int ID_SNAKE				= 102;
	public static int ID_SCORPION_1			= 103;
	public static int ID_SCORPION_2			= 104;
	public static int ID_SCORPION_3			= 105;
	public static int ID_SCORPION_4			= 106;
	public static int ID_SCORPION_5			= 107;
	public static int ID_SCORPION_6			= 108;
	public static int ID_SCORPION_7			= 109;
	public static int ID_SCORPION_8			= 110;
	public static int ID_EAGLE				= 201;
	public static int ID_JACKAL				= 202;
	public static int ID_ANTHILL			= 301;
	public static int ID_BEEHOUSE			= 302;
	public static int ID_ROCK_A				= 303;
	public static int ID_THORN_A			= 305;
	public static int ID_ROCK_BALL_1		= 309;
	public static int ID_ROCK_BALL_2		= 310;
	public static int ID_ROCK_BALL_3		= 311;
	public static int ID_SNAKE_BOSS_1		= 315;
	public static int ID_SCORPION_BOSS_1	= 316;
	public static int ID_SNAKE_BOSS_2		= 317;
	public static int ID_SCORPION_BOSS_2	= 318;
	public static int ID_SNAKE_BOSS_3		= 319;
	public static int ID_SCORPION_BOSS_3	= 320;
	public static int ID_WARNING			= 401;
	public static int ID_PLAYER				= 500;

	/// <summary>
	/// Any exception during load or instantiation is logged with the resource name and null is
	/// returned, so callers must check the result.
	/// </summary>
	public GameObject GetClip( string resourceName, Vector3 position ) {
	
		try {
			return (GameObject) Instantiate( Resources.Load( resourceName ), position, Quaternion.identity );
		
		} catch (Exception e) {
			Platform.Error("GetClip: " + resourceName + "\n" + e);
			return null;
		}
		
	}
	
	public static void RemoveClip( GameObject clip ) {
		Destroy(clip);
	}
	
	/// <summary>
	/// Returns null for ID_EMPTY, ID_WARNING, unknown ids, and eagle or jackal requests while one
	/// already exists. Every other result is registered with Game.instance before it is returned.
	/// </summary>
	public Entity Create(int id, int x, int y) {
		
		Entity entity = null;
		View view = Game.instance.view;
		Vector3 position = new Vector3( x, y, 0 );
		
		// The player is returned straight away: it gets no id and is not passed to addEntity here.
		if (id == ID_PLAYER) {
			
			entity = new Player( view, this, position );
			return entity;
			 
		} else if (id == ID_EMPTY) {

			return null;
			 
		} else if (id == ID_COBRA) {
			
			entity = new Cobra( Cobra.CLIP, view, this, position, EGenerator.EntitiesObjects.GetParams( id ) );
			
		} else if (id == ID_SNAKE) {
			
			entity = new Cobra( Cobra.CLIP_SNAKE, view, this, position, EGenerator.EntitiesObjects.GetParams( id ) );
			
		} else if (id == ID_SNAKE_BOSS_1 || id == ID_SNAKE_BOSS_2 || id == ID_SNAKE_BOSS_3) {
			
			entity = new Cobra( Cobra.CLIP_SNAKE_BOSS, view, this, position, EGenerator.EntitiesObjects.GetParams( id ) );
			
		} else if (id == ID_SCORPION_1 || id == ID_SCORPION_2 || id == ID_SCORPION_3 || id == ID_SCORPION_4 ||
				   id == ID_SCORPION_5 || id == ID_SCORPION_6 || id == ID_SCORPION_7 || id == ID_SCORPION_8) {
			
			entity = new Scorpion( view, this, position, EGenerator.EntitiesObjects.GetParams( id ) );
			
		} else if (id == ID_SCORPION_BOSS_1 || id == ID_SCORPION_BOSS_2 || id == ID_SCORPION_BOSS_3) {
			
			entity = new ScorpionBoss( view, this, position, EGenerator.EntitiesObjects.GetParams( id ) );
			
		} else if (id == ID_EAGLE) {
			
			// The given x and y are ignored. Create(ID_EAGLE, 50, 80) always spawns at (-200,
			// 250).
			position.x = -200;
			position.y = 250;
			// Only one eagle at a time; a second request leaves entity null and ends in the
			// warning below.
			if (Eagle.instance == null) {
				entity = new Eagle( view, this, position, EGenerator.EntitiesObjects.GetParams( id ) );
			}
			
		} else if (id == ID_JACKAL) {
			
			position.x = -200;
			position.y = 260;
			if (Jackal.instance == null) {
				entity = new Jackal( view, this, position, EGenerator.EntitiesObjects.GetParams( id ) );
			}
			
		} else if (id == ID_ANTHILL) {
			
			entity = new Breakable( Breakable.meshAnthill, Breakable.TYPE_ANTHILL, view, position, EGenerator.EntitiesObjects.GetParams( id ) );
			
			// Vector3 is a struct, so the anthill keeps its original position and only the hole
			// sits 5 units lower. The hole is added before the anthill, which is added at the end.
			position.y -= 5;
			Game.instance.addEntity( new Breakable( Breakable.meshHole, Breakable.TYPE_HOLE, view, position, null ) );
			
		} else if (id == ID_BEEHOUSE) {
			
			entity = new Breakable( Breakable.meshBeehouse, Breakable.TYPE_BEEHOUSE, view, position, EGenerator.EntitiesObjects.GetParams( id ) );
			
			// The bees share the beehouse position, are linked to it through setBees and are
			// registered as their own entity.
			Bees bees = new Bees( Bees.mesh, view, position );
			((Breakable)entity).setBees( bees );
			Game.instance.addEntity( bees );
			
		} else if (id == ID_ROCK_A) {
			
			// Unlike the other breakables, this rock gets null params instead of a lookup by id.
			entity = new Breakable( Breakable.meshRockA, Breakable.TYPE_ROCK_A, view, position, null );
		
		} else if (id == ID_THORN_A) {
		
			entity = new Thorn( Breakable.meshThornTramp, view, position, EGenerator.EntitiesObjects.GetParams( id ) );
			
		} else if (id == ID_ROCK_BALL_1 || id == ID_ROCK_BALL_2 || id == ID_ROCK_BALL_3) {
			
			entity = new RockBall( Breakable.meshRockRoll, view, position, EGenerator.EntitiesObjects.GetParams( id ) );

		} else if (id == ID_WARNING) {
			// Shows an alert effect centred at half of World.maxX and half the screen height. No
			// entity is made, and the method returns without logging a warning.
			Game.instance.fxManager().AddEffect(0.5f*World.maxX,0.5f*Screen.height,"hb_bigalert", Breakable.meshFxBigAlert,true, 1);
			return null;
		}
		
		// Reached for unknown ids and for blocked eagle or jackal requests.
		if (entity == null) {
			Platform.Warn("Entity <" + id.ToString() + "> was not created.");
			return null;
		}
		entity.id = id;
		Game.instance.addEntity( entity );
		
		return entity;
		
	}
	
	/// <summary>
	/// Unknown ids, including ID_PLAYER and ID_WARNING, give an empty string.
	/// </summary>
	public static string ParseEnemyName(int id) {
		if (id == ID_EMPTY) {
			return "EMPTY";
			
		} else if (id == ID_COBRA) {
			return "Cob";
			
		} else if (id == ID_SNAKE) {
			return "Snk";
			
		} else if (id == ID_SCORPION_1) {
			return "Scp1";
			
		} else if (id == ID_SCORPION_2) {
			return "Scp2";
			
		} else if (id == ID_SCORPION_3) {
			return "Scp3";
		
		} else if (id == ID_SCORPION_4) {
			return "Scp4";
		
		} else if (id == ID_SCORPION_5) {
			return "Scp5";
		
		} else if (id == ID_SCORPION_6) {
			return "Scp6";
		
		} else if (id == ID_SCORPION_7) {
			return "Scp7";
		
		} else if (id == ID_SCORPION_8) {
			return "Scp8";
			 
		} else if (id == ID_EAGLE) {
			return "Eag";
			
		} else if (id == ID_JACKAL) {
			return "Jac";
			
		} else if (id == ID_ANTHILL) {
			return "Ant";
			
		} else if (id == ID_BEEHOUSE) {
			return "Bee"; 
			
		} else if (id == ID_ROCK_A) {
			return "RoA";
			
		} else if (id == ID_THORN_A) {
			return "ThA";
			
		} else if (id == ID_ROCK_BALL_1) {
			return "Rba1";
			
		} else if (id == ID_ROCK_BALL_2) {
			return "Rba2";
			
		} else if (id == ID_ROCK_BALL_3) {
			return "Rba3";

		} else if (id == ID_SCORPION_BOSS_1) {
			return "SCBoss1";
			
		} else if (id == ID_SCORPION_BOSS_2) {
			return "SCBoss2";
			
		} else if (id == ID_SCORPION_BOSS_3) {
			return "SCBoss3";
			
		} else if (id == ID_SNAKE_BOSS_1) {
			return "CoBoss1";
			
		} else if (id == ID_SNAKE_BOSS_2) {
			return "CoBoss2";
			
		} else if (id == ID_SNAKE_BOSS_3) {
			return "CoBoss3";
		}
		return string.Empty;
	}
	void Start () {
		XmlData gameData = GUIMenu.gameData;
		// bool.Parse throws if the stored text is not "true" or "false" (any case), which would
		// stop Start before the Game is built.
		Game.showIntro = bool.Parse(gameData.getDataString("config","showIntro", true));
		Game.uncensored = bool.Parse(gameData.getDataString("config","uncensored", true));
		Game.idLeaderboard = gameData.getDataString( "gameCenter", "idLeaderboard", true );
		game = new Game(this,gameData);
	}

	void Update () {
		if (game != null) {
			// Converts the frame time to whole milliseconds, with the fraction dropped: 0.0166 s
			// becomes 16.
			int delta = (int) (1000f * Time.deltaTime);
			game.Update(delta);
		}
	}

    // Compiled only in debug builds.
    [Conditional("DEBUG")]
	public static void LogLevel(string message) {
		// panelLevelLog must be assigned before debugPanels is set to true, because it is written
		// to directly.
		if (debugPanels) {
			panelLevelLog.Write( message );
		}
	}

    // Compiled only in debug builds.
    [Conditional("DEBUG")]
	public static void LogObjects(string message) {

		// Same rule as LogLevel: panelObjectsLog must exist whenever debugPanels is true.
		if (debugPanels) {
			panelObjectsLog.Write( message );
		}
	}
}
