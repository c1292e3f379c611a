/*
 * Runs a rolling rock obstacle that first shows an alert effect near the right edge, at 0.83 of
 * World.maxX. While an alert exists, Update only plays the warning sound; after 1500 dt from
 * construction the alert is removed and the rock starts rolling left with a small jitter. It
 * breaks when touched the configured number of times or when it meets a player who can take
 * damage. Destroy releases the player from the caught state, shows the break effect and sometimes
 * a caption, and reports the hit when the player was struck.
 */
using System;
using UnityEngine;
using Obnotia.Action;
using Obnotia.Utils;



public class RockBall : Actor {

		public static UnityEngine.Object mesh;

		private float m_speed = 0.16f;
		private float m_baseX, m_baseY;

		private TouchControl m_touch;
		private int m_maxTouch = 1;
		
		private int m_timerRollingSFX = 500;
		private int m_timerWarningSFX = 500;
		
		private Effect m_fxAlert;
		private int m_timeElapse = 0;

		// construtor

		public RockBall (UnityEngine.Object obj, View view, Vector3 position, EGenerator.ParamsObject parameters) : base ((GameObject)(UnityEngine.Object.Instantiate (obj, position, Quaternion.identity)), view, position)
		{
				// The shared collision array holds left, right, up and down offsets in that order
				// and is cloned before reading.
				int[] coll = (int[])(Breakable.ROCK_BALL_COLL.Clone ());
				m_collMinX = coll[0];
				m_collMaxX = coll[1];
				m_collMaxY = coll[2];
				m_collMinY = coll[3];

				m_baseX = m_x;
				m_baseY = m_y;

				m_touch = new TouchControl (200, 2000);
				
				m_speed = parameters.SpeedRun;
				// The spawn parameters set speed and damage; Life is the number of touches needed
				// to break the rock.
				m_maxTouch = parameters.Life;
				damage = parameters.Damage;
				
				m_fxAlert = Game.instance.fxManager().AddEffect(0.83f * World.maxX, m_y - 25, "fx_alert_apear", Breakable.meshFxAlert, true);
				m_fxAlert.OnEndAnimation += OnEndFxAppear;
		}

		/// <summary>
		/// Static, so the no-repeat memory is shared by all rocks.
		/// </summary>
		public static int current_voice_appear_rock = -1;
		public static int current_voice_destroy_rock = -1;

		// first animation
		private void OnEndFxAppear(object sender, EventArgs arg)
		{
			// Replaces the appear effect with the standing alert; the elapsed timer keeps counting
			// from construction.
			m_fxAlert = Game.instance.fxManager().AddEffect(0.83f * World.maxX, m_y - 25, "fx_alert_stand", Breakable.meshFxAlert, true);
			
			if (Common.GetRandom(0,3) == 0)
			{
					// lamenta do tombo
				int[] options = new int[]{Player.VOICE_WATCH_ROCKS_6, Player.VOICE_WATCH_ROCKS_7};
					
					int randomValue = Game.instance.player.SelectVoiceFromOption(options, current_voice_appear_rock);
					
					Game.instance.player.SelectVoice(randomValue);
					
					bool allowedToWriteMessage = GUIGame.instance.ShowMessage (Game.instance.player.selectedVoiceText, Game.instance.player.selectedVoiceIndex, Game.instance.player.selectedVoiceTime, false);
				
					// caso ele consiga colocar a mensagem, atualiza a variavel global para nao repetir... caso ainda esteja ocupada e esse foi sorteado, sorteia outro no proximo...
					if(allowedToWriteMessage)
					{
						current_voice_appear_rock = randomValue;
					}
			}
		}
		
		// update
		public override void Update (int dt)
		{
				m_touch.Update (dt);
		
			
			
				if (m_fxAlert != null) // Animacao do Alerta em cima
				{
						// fx alert
						m_timerWarningSFX += dt;
			
						// The timer starts at 500, so the warning sound plays on the first Update
						// and then every 500 dt.
						if(m_timerWarningSFX >= 500)
						{
							m_timerWarningSFX = 0;
							GUIGame.instance.playFx (GUIGame.FX_CODE_STONES_WARNING);
						}
						
						m_timeElapse += dt;
						// Returning here also skips base.Update for the whole alert phase.
						if (m_timeElapse > 1500)
						{
								m_fxAlert.isAwaitingDeletion = true;
								m_fxAlert = null;
						}
						return;
				}
				else
				{ // Pedra em movimento...
				
						// Random.Next excludes its upper bound, so x and y jitter between 2 below
						// and exactly the base: base 300 gives 298, 299 or 300.
						m_baseX -= m_speed * dt;
						m_x = Common.random.Next((int)m_baseX - 2, (int)m_baseX + 1);
						m_y = Common.random.Next((int)m_baseY - 2, (int)m_baseY + 1);
		
						// verifica se atacou
						if (m_touch.OnHit(m_clip) && m_touch.NumTouch != 0 && m_touch.NumTouch == m_maxTouch)
						{
								Destroy ();
						}
		
						// hit player
						else if (Game.instance.player.CanRecievedDamage () && Game.instance.player.HitTest (this))
						{
								Destroy (true);
						}
		
		
						// The world scroll is added after the hit tests, so it moves the rock from
						// the next frame on.
						m_baseX -= Game.instance.world.GetSpeedObjects () * dt;
		
						if (m_x < - 100)
						{
								isAwaitingDeletion = true;
						}
						
						
						
						// som de rolar pedra
						
						m_timerRollingSFX += dt;
						
						// Rolling sound every 500 dt, first on the first rolling frame.
						if(m_timerRollingSFX >= 500)
						{
							m_timerRollingSFX = 0;
							GUIGame.instance.playFx (GUIGame.FX_CODE_ROLLING_STONES);
						}

					}
				
					base.Update (dt);
				
		}

		/// <summary>
		/// Also releases the player from vines via OnCatched(false) and moves the anthill finger
		/// off screen at (-500, -500).
		/// </summary>
		public void Destroy (bool hitPlayer = false)
		{
				isAwaitingDeletion = true;

				Game.instance.player.OnCatched (false);
				Game.instance.showFingerAnthill(-500, -500);
				
				Effect effect = Game.instance.fxManager ().AddEffect (m_x, m_y + 10, "fx_break_rock", Breakable.meshFxRock, true);
				effect.Rotation (270, 1, 0, 0);
				
				
				if (Common.GetRandom(0,2) == 0)
				{
					// lamenta do tombo
					int[] options = new int[]{Player.VOICE_OH_MY_GOSH, Player.VOICE_STRIKE_ROCK, Player.VOICE_BUSTS_THOSE_ROCKS };
					
					int randomValue = Game.instance.player.SelectVoiceFromOption(options, current_voice_destroy_rock);
					
					Game.instance.player.SelectVoice(randomValue);
					
					bool allowedToWriteMessage = GUIGame.instance.ShowMessage (Game.instance.player.selectedVoiceText, Game.instance.player.selectedVoiceIndex, Game.instance.player.selectedVoiceTime, false, false);
				
					// caso ele consiga colocar a mensagem, atualiza a variavel global para nao repetir... caso ainda esteja ocupada e esse foi sorteado, sorteia outro no proximo...
					if(allowedToWriteMessage)
					{
						current_voice_destroy_rock = randomValue;
					}
				}
				
				// lamenta colisao
				if (hitPlayer)
				{
						Game.instance.OnPlayerHitEnemy(this);
				}
		}
}
