/*
 * Runs the sequence of days. Each day is built from DayManagerData, its events are hooked here,
 * and the world, object and player speeds are scaled by the day number. When a day ends, the next
 * one is created and a chain of effects plays, each step started by an animation-end event or by a
 * millisecond countdown in Update. The static flags isOnMiceTime, isTransitioning and
 * isGetMiceTimeBonus are shared with other code. Update advances these countdowns and then the
 * current day.
 */
using System;

using UnityEngine;

using Obnotia;
using Obnotia.Utils;
using Obnotia.Data;
using Obnotia.Renlavio;

namespace EGenerator{
	public class LevelManager{
		/// <summary>
		/// First day of the run: the world checkpoint when Game.useCheckPoint is set, otherwise
		/// MIN_LEVEL.
		/// </summary>
		public static int INI_LEVEL = 1;
		public static int MAX_DAYS = 10;
		private static int MIN_LEVEL = 1;
		/// <summary>
		/// Vertical bounds of the walking lane, used to clamp wave movers.
		/// </summary>
		public const int WAY_YAXIS_START = 260;
		public const int WAY_YAXIS_END = 600;
		
		private const int TIME_TO_STOP_MICE=11500;
		public static bool isOnMiceTime=false;
		public static bool isTransitioning=false;
		public static bool isGetMiceTimeBonus=false;
		
		/// <summary>
		/// The last day-change line chosen, fed back into SelectVoiceFromOption.
		/// </summary>
		private int current_voice_change_day=-1;
		
		private int mNumDay;
		private Day mCurrentDay;
		private int mTimeSection;
		private int firstTaskSection4;
		
		/// <summary>
		/// Countdowns in ms; Update advances each one only while its effect or flag is active and
		/// resets it to 0 after it fires.
		/// </summary>
		private int mTimeEndTransitionDelay;
		private int mTimeDelayMessageDay;
		private int mTimeDelayMessageDayBadger;
		private int mTimeDelayMessageMiceTimeBonus;
		private int mTimeElapseMessageDay;
		private int mTimeElapseMessageBitten;
		private int mTimeElapseMiceTime;
		private int mTimeElapseMiceTimeBonus;
		private bool mIsWaitingEndTransitionDelay;
		private bool mIsWaitingDayMessageBadger=false;
		private bool mIsWaitingDayMessage=false;
		
		private Effect mFxDay;
		private Effect mFxBitten;
		private Effect mFxAni;
		private Effect mFxMiceTime;
		private Effect mFxMiceTimeBonus;
		
		private UnityEngine.Object mMeshFxDay;
		/// <summary>
		/// Effect meshes are read from Breakable's static fields when the manager is created.
		/// </summary>
		private UnityEngine.Object mMeshFxBitten=Breakable.meshFxBitten;
		private UnityEngine.Object mMeshFxAni=Breakable.meshFxDayTrans;
		private UnityEngine.Object mMeshFxMiceTime=Breakable.meshFxMiceTime;
		private UnityEngine.Object mMeshFxMiceTimeBonus=Breakable.meshFxMiceTimeBonus;
		
		private static float FX_X;
		private static float FX_Y;
		private static float FX_ANI_X;
		private static float FX_ANI_Y;
		
		public LevelManager(){
			if(Game.useCheckPoint){
				LevelManager.INI_LEVEL=Game.instance.world.getDayCheckPoint();
			}
			else{
				LevelManager.INI_LEVEL=MIN_LEVEL;
			}
			mNumDay=LevelManager.INI_LEVEL;
			CreateDay(mNumDay);
		}
		
		public int GetNumDay(){
			return mNumDay;
		}
		
		private void OnEndDay(System.Object sender, EventArgs evt){
			// mNumDay keeps counting past MAX_DAYS, but the day data and speeds use a day capped
			// at MAX_DAYS: mNumDay 12 replays day 10, and CreateFx finds no banner for it.
			mNumDay++;
			Stats.checkDaysSurvived();
			int day=mNumDay;
			if(day>MAX_DAYS){
				day=MAX_DAYS;
			}
			GUIGame.instance.showMiceTimeCounter(false);
			CreateDay(day);
			CreateFx();
		}
		
		public void CreateDay(int day){
			// A transition is flagged for each day after the first, up to MAX_DAYS; Update clears
			// it at the end of the effect chain.
			if(day>MIN_LEVEL && mNumDay<=MAX_DAYS){
				isTransitioning=true;
			}
			// The old day is freed before its replacement is built and its events are hooked.
			if(mCurrentDay!=null){
				mCurrentDay.Free();
				mCurrentDay=null;
			}
			
			mCurrentDay = new Day(DayManagerData.instance.GetDay(day));
			mCurrentDay.OnChangeTask+= new EventHandler(this.OnChangeTask);
			mCurrentDay.OnChangeSection += new EventHandler(this.OnChangeSection);
	        mCurrentDay.OnEndDay += new EventHandler(this.OnEndDay);
			mCurrentDay.OnCreateObject += new EventHandler(this.OnCreateObject);
			mCurrentDay.Start();
			
			
			// Speed grows linearly with the day and is capped, e.g. an increment of 0.1 gives 1.3
			// on day 4; the player factor below has no cap, but day never exceeds MAX_DAYS.
			float factor=1f+(day-1)*Game.instance.world.getFactorIncrement();
			if(factor>Game.instance.world.getMaximumSpeedFactor()){
				factor=Game.instance.world.getMaximumSpeedFactor();
			}
			Game.instance.world.UpdateSpeedWorldByFactor(factor);
			Game.instance.world.UpdateSpeedObjectsBaseByFactor(factor);
			
			float factorPlayer=1f+(day-1)*Game.instance.world.getFactorIncrementPlayer();
			Game.instance.player.setPlayerFactorSpeed(factorPlayer);
			Game.instance.player.forceGoToStateWalking();
						
		}
		
		public void CreateFx(){
			mMeshFxDay=null;
			// Only days 1 to 10 have a day banner; any other mNumDay leaves it null, and no
			// transition effect plays.
			switch(mNumDay) {
				case 1: mMeshFxDay=Breakable.meshFxDay1; break;
				case 2: mMeshFxDay=Breakable.meshFxDay2;
						break;
				case 3: mMeshFxDay=Breakable.meshFxDay3;
						break;
				case 4: mMeshFxDay=Breakable.meshFxDay4;
						break;
				case 5: mMeshFxDay=Breakable.meshFxDay5;
								break;
				case 6: mMeshFxDay=Breakable.meshFxDay6;
								break;
				case 7: mMeshFxDay=Breakable.meshFxDay7;
								break;
				case 8: mMeshFxDay=Breakable.meshFxDay8;
								break;
				case 9: mMeshFxDay=Breakable.meshFxDay9;
								break;
				case 10: mMeshFxDay=Breakable.meshFxDay10;
								break;
				default:
						break;				
			}
			
			if(mMeshFxDay!=null){
				// No transition is shown once life is below zero or hunger time has run out.
				if(Game.currentLife<0 || Game.instance.player.getCurrentHungryTime()<=0){
					return;
				}
				// Day 1 plays the intro animation, whose end shows the banner; later days first
				// play the closing bitten effect, which leads to OnEndBitten.
				if(mNumDay==1){
					mFxAni=Game.instance.fxManager().AddEffect(FX_ANI_X, FX_ANI_Y, "appear", mMeshFxAni, false, 1.0f);
					mFxAni.OnEndAnimation+= new System.EventHandler(this.OnEndFirstEffectAni);
					
					//Reset ANIMALS RUN achievement
					Stats.doAnimalsRun();
				}else{
					mFxBitten=Game.instance.fxManager().AddEffect(FX_ANI_X, FX_ANI_Y, "close", mMeshFxBitten, false, 1.0f);
					mFxBitten.OnEndAnimation+= new System.EventHandler(this.OnEndBitten);
					//hide life buttons
					UIRoot.instance.hidden=true;
				}
			}
		}
		
		private void OnEndBitten(System.Object sender, EventArgs e){
			// With the screen closed, the background restarts, the actors are cleared and the day
			// message shows; Update reopens the screen after 1500 ms.
			mFxBitten=Game.instance.fxManager().AddEffect(FX_ANI_X, FX_ANI_Y, "stand close", mMeshFxBitten, false, 1.0f);
			Game.instance.world.restartBackgroundAnimation();
			Game.instance.deleteActors();
			GUIGame.instance.ShowMessageDay();
		}
		
		/// <summary>
		/// At the end of the reopening, the life buttons return and Update waits 1000 ms before
		/// showing the banner.
		/// </summary>
		private void OnEndFirstEffect(System.Object sender, EventArgs e){
			UIRoot.instance.hidden=false;
			mIsWaitingDayMessage=true;
		}
		
		private void OnEndFirstEffectAni(System.Object sender, EventArgs e){
			OnEndFirstEffectAction();
		}
		
		/// <summary>
		/// Shows the day banner on both paths. mFxAni is set by the day-1 intro, so on that path
		/// the intro sound, one of six chatter sounds picked by GetRandom(0, 6), and the standing
		/// intro play.
		/// </summary>
		private void OnEndFirstEffectAction(){
			mFxDay=Game.instance.fxManager().AddEffect(FX_X, FX_Y, "appear", mMeshFxDay, false, 1.0f);
	        mFxDay.OnEndAnimation+= new System.EventHandler(this.OnEndFxAppear);
			if(mFxAni!=null){
				GUIGame.instance.playFx(GUIGame.FX_CODE_INTRO_ECO);//day change multiple
				int rand=Common.GetRandom(0,6);
				if(rand==0) GUIGame.instance.playFx(GUIGame.FX_CODE_NOTHING_CANT_STOP);//chatter1
				else if(rand==1) GUIGame.instance.playFx(GUIGame.FX_CODE_MUST_CHILL);
				else if(rand==2) GUIGame.instance.playFx(GUIGame.FX_CODE_RUN_OVER_3);//chatter3
				else if(rand==3) GUIGame.instance.playFx(GUIGame.FX_CODE_RUN_OVER_8);//chatter4
				else if(rand==4) GUIGame.instance.playFx(GUIGame.FX_CODE_RUN_OVER_10);//chatter5
				else GUIGame.instance.playFx(GUIGame.FX_CODE_DOESNT_GIVE_S);//screech
				
				mFxAni=Game.instance.fxManager().AddEffect(FX_ANI_X, FX_ANI_Y, "stand", mMeshFxAni, false, 1.0f);
			}
			
			// Starts the 1000 ms wait before the day-change line.
			mIsWaitingDayMessageBadger=true;
		}
		
		private void OnEndFxAppear(System.Object sender, EventArgs e){
			mFxDay=Game.instance.fxManager().AddEffect(FX_X, FX_Y, "stand", mMeshFxDay, false, 1.0f);
		}
		
		private void OnChangeSection(System.Object sender, EventArgs evt){
			// Section 2 lifts the pink-only mouse restriction; section 4 starts mice time with its
			// banner and voice, and resets the counter to 0 out of Stats.miceDaySection4Total.
			if(mCurrentDay.GetSection()==2){
				Game.onlyPinkMice=false;
			}
			if(mCurrentDay.GetSection()==4){
				mFxMiceTime=Game.instance.fxManager().AddEffect(0, 0, "micetime_appear", mMeshFxMiceTime, false, 1.0f);
				mFxMiceTime.OnEndAnimation+= new System.EventHandler(this.OnEndMiceTime);
				Game.instance.player.SelectVoice(Player.VOICE_EAT_EAT_EAT_MICETIME);//play mice time voice
				GUIGame.instance.ShowMessage(Game.instance.player.selectedVoiceText, Game.instance.player.selectedVoiceIndex, Game.instance.player.selectedVoiceTime, true, false);
				mTimeSection=0;
				isOnMiceTime=true;
				GUIGame.instance.SetMouseTimeCurrent(0);
				GUIGame.instance.SetMouseTimeTotal(Stats.miceDaySection4Total);
			}
		}
		
		private void OnEndMiceTime(System.Object sender, EventArgs e){
			mFxMiceTime=Game.instance.fxManager().AddEffect(FX_ANI_X, FX_ANI_Y, "micetime_stand", mMeshFxMiceTime, false, 1.0f);
		}
		
		private void OnEndFxMiceTimeBonus(System.Object sender, EventArgs e){
			mFxMiceTimeBonus=Game.instance.fxManager().AddEffect(FX_ANI_X, FX_ANI_Y, "mt_bonus_stand", mMeshFxMiceTimeBonus, false, 1.0f);
		}
		
		public void Update(int dt){
			if(isGetMiceTimeBonus){
				// Bonus sequence: 700 ms after the flag is raised, the counter hides and the bonus
				// banner appears; when that animation ends, the standing banner replaces it.
				mTimeDelayMessageMiceTimeBonus += dt;
				if(mTimeDelayMessageMiceTimeBonus>=700){
					GUIGame.instance.showMiceTimeCounter(false);
					isGetMiceTimeBonus=false;
					mTimeDelayMessageMiceTimeBonus=0;
					mFxMiceTimeBonus=Game.instance.fxManager().AddEffect(FX_X, FX_Y, "mt_bonus_appear", mMeshFxMiceTimeBonus, false, 1.0f);
					mFxMiceTimeBonus.OnEndAnimation+= new System.EventHandler(this.OnEndFxMiceTimeBonus);
				}
			}
			if(mFxMiceTimeBonus!=null){
				// The 1500 ms runs from the appear effect; whichever effect the field holds at
				// that point, appear or stand, is removed and the disappear effect plays.
				mTimeElapseMiceTimeBonus += dt;
				if(mTimeElapseMiceTimeBonus>=1500){
					mFxMiceTimeBonus.isAwaitingDeletion = true;
					mFxMiceTimeBonus=null;
					Game.instance.fxManager().AddEffect(FX_X, FX_Y, "mt_bonus_disappear", mMeshFxMiceTimeBonus, false, 1.0f);
					mTimeElapseMiceTimeBonus=0;
				}
		
			}
			if(mFxMiceTime!=null){
				mTimeElapseMiceTime += dt;
				// Same pattern for the mice time banner; when it goes, the mice counter is shown.
				if(mTimeElapseMiceTime>=1500){
					mFxMiceTime.isAwaitingDeletion = true;
					mFxMiceTime=null;
					Game.instance.fxManager().AddEffect(FX_X, FX_Y, "micetime_disappear", mMeshFxMiceTime, false, 1.0f);
					GUIGame.instance.showMiceTimeCounter(true);
					mTimeElapseMiceTime=0;
				}
				
			}
			if(mFxDay!=null){
				mTimeElapseMessageDay += dt;
				// The day banner stays 2500 ms, then goes together with any day-1 intro animation.
				if(mTimeElapseMessageDay>=2500){
					mFxDay.isAwaitingDeletion = true;
					mFxDay=null;
					Game.instance.fxManager().AddEffect(FX_X, FX_Y, "disappear", mMeshFxDay, false, 1.0f);
					mTimeElapseMessageDay=0;
					if(mFxAni!=null) {
						mFxAni.isAwaitingDeletion = true;
						mFxAni=null;
					}
				}
			}
			if(mFxBitten!=null){
				mTimeElapseMessageBitten += dt;
				// After 1500 ms closed, the screen reopens and the day message is hidden.
				if(mTimeElapseMessageBitten>=1500){
					mFxBitten.isAwaitingDeletion = true;
					mFxBitten=null;
					Effect fx =Game.instance.fxManager().AddEffect(FX_X, FX_Y, "open", mMeshFxBitten, false, 1.0f);
					GUIGame.instance.HideMessageDay();
					fx.OnEndAnimation+= new System.EventHandler(this.OnEndFirstEffect);
					mTimeElapseMessageBitten=0;
				}
			}
			if(mIsWaitingDayMessage){
				mTimeDelayMessageDay+=dt;
				if(mTimeDelayMessageDay>=1000){
					mIsWaitingDayMessage=false;
					OnEndFirstEffectAction();
					mTimeDelayMessageDay=0;
				}
			}			
			if(mIsWaitingDayMessageBadger){
				mTimeDelayMessageDayBadger+=dt;
				// Clears mice time; from day 2 on, a day-change line is picked from five options,
				// then a 1500 ms wait follows.
				if(mTimeDelayMessageDayBadger>=1000){
					mIsWaitingDayMessageBadger=false;
					isOnMiceTime=false;
					if(mNumDay!=1){
						int[] optionsVoices={Player.VOICE_BEAUTY_ENVIRONMENT, Player.VOICE_LOOK_SWAGGER, Player.VOICE_CRAZY_HE_IS, Player.VOICE_WE_IN_DESERT, Player.VOICE_LOOK_BADGER};
						current_voice_change_day=Game.instance.player.SelectVoiceFromOption(optionsVoices,current_voice_change_day);
						Game.instance.player.SelectVoice(current_voice_change_day);//day change
						GUIGame.instance.ShowMessage(Game.instance.player.selectedVoiceText, Game.instance.player.selectedVoiceIndex, Game.instance.player.selectedVoiceTime, true, false);
					}
					mTimeDelayMessageDayBadger=0;
					mIsWaitingEndTransitionDelay=true;
				}
			}
			if(mIsWaitingEndTransitionDelay){
				mTimeEndTransitionDelay+=dt;
				// Ends the transition; on the world's caption-tutorial day, the captions line
				// plays.
				if(mTimeEndTransitionDelay>=1500){
					mIsWaitingEndTransitionDelay=false;
					mTimeEndTransitionDelay=0;
					isTransitioning=false;
					if(mNumDay==Game.instance.world.getDayCaptionTutorial()){
						Game.instance.player.SelectVoice(Player.VOICE_CAPTIONS_OFF);//tutorial
						GUIGame.instance.ShowMessage(Game.instance.player.selectedVoiceText, Game.instance.player.selectedVoiceIndex, Game.instance.player.selectedVoiceTime, false, true);
					}
				}
			}
			
			// The day itself advances after the transition timers each frame.
			if(mCurrentDay!=null){
				mCurrentDay.Update(dt);
			}
		}
		
		private void OnCreateObject(object sender, EventArgs evt){
			// The day has just queued a spawn; the factory builds its type id at its position.
			ObjectData e = mCurrentDay.GetLastObjectData();
			Game.instance.factory.Create(e.id, e.x, e.y);
		}
		
		private void OnChangeTask(object sender, EventArgs evt){
			//last day. 
			if(mNumDay>=LevelManager.MAX_DAYS && mCurrentDay.GetLastTaskId()!=Game.instance.world.getMiceTask()){
				isOnMiceTime=false;
				GUIGame.instance.showMiceTimeCounter(false);
			}
		}
		
		/// <summary>
		/// Frees the current day, if any, and drops the reference.
		/// </summary>
		public void Free(){
			if(mCurrentDay!=null){
				mCurrentDay.Free();
			}
			mCurrentDay=null;
		}
		
		public Day getCurrentDay(){
			return mCurrentDay;
		}
	}
}
