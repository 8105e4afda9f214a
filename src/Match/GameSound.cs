/*
 * Plays match audio through three per-instance sound managers (effects, cheer songs and
 * commentary) and forwards background music to a static hook registered from outside. Initialize
 * creates the three managers, loads their clips and sets each one's volume before any other
 * instance call. The play methods skip playback when the matching GameSetting volume is zero.
 * Cheer and commentary clips requested by file path are loaded on first use, cached by path, and
 * then played through the slot keyed by the enum's Max value. Destroy drops the managers; the BGM
 * hook is static and shared by every instance.
 */
using UnityEngine;
using System.Collections.Generic;

//-----------------------------------------------------------------------	
// Module Name : GameSound
// Module desc : 게임사운드
//-----------------------------------------------------------------------	
namespace Match
{
	public class GameSound
	{
		// *------------------------------------------------------------------
		// * Constructor & Destructor
		// *------------------------------------------------------------------		
		public GameSound()
		{

		}

		// *------------------------------------------------------------------
		// * SoundManager
		// *------------------------------------------------------------------
		protected SoundPlayer sndPlayer { get; set; }
		protected SoundCheer sndCheer { get; set; }
		protected SoundCommentary sndCommentary { get; set; }
		/// <summary>
		/// Only the effect manager is checked, so this stays true if sndPlayer exists even when
		/// sndCheer or sndCommentary are null.
		/// </summary>
		protected bool isValid
		{
			get
			{
				if (sndPlayer == null)
					return false;
				return true;
			}
		}

		// *------------------------------------------------------------------
		// * Member variables
		// *------------------------------------------------------------------
		// 응원가 재생중
		public bool isPlayingCheer { get { return sndCheer.IsPlaying(CheerSoundType.Max); } }
		// 해설 재생중
		public bool isPlayingCommentary { get { return sndCommentary.IsPlaying(CommentarySoundType.Max); } }

		// *------------------------------------------------------------------
		// * Declare delegate
		// *------------------------------------------------------------------
		protected delegate void dgOnSound();

		// *------------------------------------------------------------------
		// * Initialize
		// *------------------------------------------------------------------
		/// <summary>
		/// SoundGame 초기화 
		/// </summary>
		public void Initialize()
		{
			// Each group's volume is table value × setting × 0.01. For example, a table value of 1
			// with a setting of 80 gives 0.8.
			sndPlayer = new SoundPlayer();
			sndPlayer.Initialize(null);
			sndPlayer.SetVolume(SoundGroupTBL.GetData(SoundGroupType.Effect) * GameSetting.fVolume_EFFECT * .01f);

			sndCheer = new SoundCheer();
			sndCheer.Initialize(null);
			sndCheer.SetVolume(SoundGroupTBL.GetData(SoundGroupType.Cheer) * GameSetting.fVolume_CHEERSONG * .01f);

			sndCommentary = new SoundCommentary();
			sndCommentary.Initialize(null);
			sndCommentary.SetVolume(SoundGroupTBL.GetData(SoundGroupType.Commentary) * GameSetting.fVolume_COMMENTARY * .01f);
		}

		// *------------------------------------------------------------------
		// * Destroy
		// *------------------------------------------------------------------
		public void Destroy()
		{
			// This only clears the three references; the nested Destroy methods that unload cached
			// clips are not called from here. Afterwards isValid is false, so PlaySound and
			// StopSound return early.
			sndPlayer = null;
			sndCheer = null;
			sndCommentary = null;
		}

		// *------------------------------------------------------------------
		// * Update
		// *------------------------------------------------------------------
		public void Update()
		{

		}

		// *------------------------------------------------------------------
		// * GameSound Pause 시 
		// *------------------------------------------------------------------
		public void Pause()
		{
			// These calls and UnPause have no null checks, so they need Initialize to have run and
			// Destroy not to have run since.
			sndPlayer.Pause();
			sndCheer.Pause();
			sndCommentary.Pause();
		}

		// *------------------------------------------------------------------
		// * GameSound UnPause 시
		// *------------------------------------------------------------------
		public void UnPause()
		{
			sndPlayer.UnPause();
			sndCheer.UnPause();
			sndCommentary.UnPause();

			// Volumes are reapplied after resuming, using the same formula as Initialize, so
			// setting changes made while paused take effect.
			sndPlayer.SetVolume(SoundGroupTBL.GetData(SoundGroupType.Effect) * GameSetting.fVolume_EFFECT * .01f);
			sndCheer.SetVolume(SoundGroupTBL.GetData(SoundGroupType.Cheer) * GameSetting.fVolume_CHEERSONG * .01f);
			sndCommentary.SetVolume(SoundGroupTBL.GetData(SoundGroupType.Commentary) * GameSetting.fVolume_COMMENTARY * .01f);
 		}

		// *------------------------------------------------------------------
		// * 이펙트 사운드 재생 
		// *------------------------------------------------------------------
		public void PlaySound(EffectSoundType sndType)
		{
			if (!isValid)
				return;

			// Only an exact zero volume skips playback; the slot for sndType must already have
			// been registered by SoundPlayer.Initialize.
			if( GameSetting.fVolume_EFFECT != 0f )
				sndPlayer.Play(sndType, true, 0, 0);
		}

		// *------------------------------------------------------------------
		// * 이펙트 사운드 정지 
		// *------------------------------------------------------------------
		public void StopSound(EffectSoundType sndType)
		{
			if (!isValid)
				return;

			sndPlayer.Stop(sndType);
		}

		// *------------------------------------------------------------------
		// * Cheer 사운드 재생 
		// *------------------------------------------------------------------
		public void PlayCheer(CheerSoundType sndType)
		{
			if (sndCheer == null)
				return;

			// Break runs before the volume check, so it happens even when the cheer volume is zero
			// and nothing new is played.
			sndCheer.Break();

			if( GameSetting.fVolume_CHEERSONG != 0f )
				sndCheer.Play(sndType);
		}

		public void PlayCheer(string cheer)
		{
			if( sndCheer == null )
				return;

			sndCheer.Break();
			if( GameSetting.fVolume_CHEERSONG != 0f)
				sndCheer.PlayCheer(cheer);
		}
		
		// *------------------------------------------------------------------
		// * Cheer 사운드 정지 
		// *------------------------------------------------------------------
		public void StopCheer(float fadeTime = 1f)
		{
			if (sndCheer == null)
				return;

			sndCheer.StopCheer(fadeTime);
		}

		// *------------------------------------------------------------------
		// * Commentary 사운드 재생 
		// *------------------------------------------------------------------
		public void PlayCommentary( string fileName )
		{
			// Unlike the cheer methods, there is no null check on sndCommentary here, so
			// Initialize must have run first.
			if (GameSetting.fVolume_COMMENTARY == 0)
				return;

			sndCommentary.PlayCommentary( fileName );
		}

		// *------------------------------------------------------------------
		// * Cheer Player 의 볼륨값이 바뀌었을 경우 
		// *------------------------------------------------------------------
		public void SetCheerVolume()
		{
			if (sndCheer != null)
				sndCheer.SetVolume(SoundGroupTBL.GetData(SoundGroupType.Cheer) * GameSetting.fVolume_CHEERSONG * .01f);
		}

		// *------------------------------------------------------------------
		// * Commentary Player 의 볼륨값이 바뀌었을 경우 
		// *------------------------------------------------------------------
		public void SetCommentaryVolume()
		{
			if (sndCommentary != null)
				sndCommentary.SetVolume(SoundGroupTBL.GetData(SoundGroupType.Commentary) * GameSetting.fVolume_COMMENTARY * .01f);
			}

		// *------------------------------------------------------------------
		// * Static methods
		// *------------------------------------------------------------------
		static ISoundBGM objBGMSound { get; set; }

		/// <summary>
		/// This replaces any previously registered hook. The static methods below do nothing while
		/// no hook is registered.
		/// </summary>
		public static void RegisterBGMSound(ISoundBGM sBGM)
		{
			objBGMSound = sBGM;
		}

		public static void RemoveBGMSound()
		{
			objBGMSound = null;
		}

		public static void PlayBGMSound(BGMSoundType eType, bool forcePlay = true, float fadeTime = 0, float delayTime = 0)
		{
			if (objBGMSound != null)
				objBGMSound.PlayBGMSound(eType, forcePlay, fadeTime, delayTime);
		}

		public static void StopBGMSound(BGMSoundType eType, float fadeTime = 0)
		{
			if (objBGMSound != null)
				objBGMSound.StopBGMSound(eType, fadeTime);
		}

		public static void StopBGMSound()
		{
			if (objBGMSound != null)
				objBGMSound.StopBGMSound();
		}


		// *------------------------------------------------------------------
		// * SoundEffect
		// *------------------------------------------------------------------
		public class SoundPlayer : TSoundManager<EffectSoundType>
		{
			public SoundPlayer() { }

			//--------------------------------------------------------------------------------
			// Methods
			//--------------------------------------------------------------------------------
			public bool Initialize(GameObject root)
			{
				if (Initialize(root, null) == true)
				{
					// Every value from CallBall up to Max (exclusive) is registered, and
					// Initialize returns true even if the base Initialize fails and nothing is
					// added.
					for (EffectSoundType i = EffectSoundType.CallBall; i < EffectSoundType.Max; i++)
					{
						AddSound(i);
					}
				}

				return true;
			}

			public void Destroy()
			{
				base.Destroy();
			}

			private void AddSound(EffectSoundType type)
			{
				AudioClip clip;
				// If the sound table has no entry or the resource does not load, the type is
				// skipped silently, and later Play or Stop calls for it find no clip. adjustVolume
				// is a percentage; for example 80 becomes 0.8.
				SoundData data = AppSound.GetSound(SoundGroupType.Effect, (int)type);
				if (data == null)
					return;

				clip = Resources.Load<AudioClip>(string.Format(MatchResource.GAME_SOUND_PATH, data.filepath));

				if (clip != null)
				{
					Add(type, clip, data.adjustVolume / 100f, data.loop);
				}
			}
		}

		public class SoundCheer : TSoundManager<CheerSoundType>
		{
			/// <summary>
			/// This caches clips by their raw file path, not the formatted resource path. Clips
			/// loaded by AddSound and by PlayCheer(string) share one key space, and Destroy unloads
			/// them all.
			/// </summary>
			Dictionary<string, AudioClip> dicClip;

			public SoundCheer() { }

			//--------------------------------------------------------------------------------
			// Methods
			//--------------------------------------------------------------------------------
			public bool Initialize(GameObject root)
			{
				dicClip = new Dictionary<string, AudioClip>();

				if (Initialize(root, null) == true)
				{
					// The loop starts at 1, so the enum value 0 is not loaded from the table.
					for(int i=1; i < (int)CheerSoundType.Max; i++)
					{
						AddSound((CheerSoundType)i);
					}

					// Max gets no clip at registration; it is the reusable slot that
					// PlayCheer(string) fills with ApplyClip before each play.
					Add(CheerSoundType.Max, null);
				}

				return true;
			}
			
			public void Destroy()
			{
				base.Destroy();

				foreach (KeyValuePair<string, AudioClip> c in dicClip)
				{
					c.Value.UnloadAudioData();
				}
				dicClip.Clear();
			}

			private void AddSound(CheerSoundType type)
			{
				AudioClip clip = null;
				SoundData data = AppSound.GetSound(SoundGroupType.Cheer, (int)type);
				if (data == null)
					return;

				clip = Resources.Load<AudioClip>(string.Format(MatchResource.GAME_SOUND_PATH, data.filepath));

				if (clip != null)
				{
					// Several cheer types can point at the same file; the check keeps Add from
					// throwing on a duplicate key while each type still gets the clip.
					if( dicClip.ContainsKey(data.filepath) == false )
						dicClip.Add(data.filepath, clip);

					Add(type, clip, data.adjustVolume / 100f, data.loop);
				}
			}

			public void PlayCheer(string filepath)
			{
				AudioClip clip = null;
				if( dicClip.ContainsKey(filepath) == false )
				{
					// Chants load from TEAMCHANT_PATH rather than GAME_SOUND_PATH. A failed load
					// is not cached, so the same path is tried again on the next call.
					clip = Resources.Load<AudioClip>(string.Format(MatchResource.TEAMCHANT_PATH, filepath));
					if (clip != null)
						dicClip.Add(filepath, clip);
				}
				else
				{
					dicClip.TryGetValue(filepath, out clip);
				}

				if (clip != null)
				{
					// The clip replaces whatever the Max slot held, so only one path-requested
					// cheer plays at a time through this slot.
					ApplyClip(CheerSoundType.Max, clip);
					Play(CheerSoundType.Max);
				}
			}

			public void StopCheer(float fadeTime)
			{
				// Stop is called on every slot from 0 to Max-1 and then on Max, so the file-path
				// cheer fades out too, all with the same fadeTime.
				for (int i = 0; i < (int)CheerSoundType.Max; i++)
				{
					Stop((CheerSoundType)i, fadeTime);
				}

				Stop(CheerSoundType.Max,fadeTime);
			}
		}

		public class SoundCommentary : TSoundManager<CommentarySoundType>
		{
			Dictionary<string, AudioClip> dicClip;

			public SoundCommentary() { }

			//--------------------------------------------------------------------------------
			// Methods
			//--------------------------------------------------------------------------------
			public bool Initialize(GameObject root)
			{
				dicClip = new Dictionary<string, AudioClip>();

				if (Initialize(root, null) == true)
				{
					// Commentary has no table-driven slots; only Max is registered, and
					// PlayCommentary swaps clips into it.
					Add(CommentarySoundType.Max, null);
				}

				return true;
			}

			public void Destroy()
			{
				base.Destroy();

				foreach (KeyValuePair<string, AudioClip> c in dicClip)
				{
					c.Value.UnloadAudioData();
				}
				dicClip.Clear();
			}

			public void PlayCommentary(string filepath)
			{
				AudioClip clip = null;
				if (dicClip.ContainsKey(filepath) == false)
				{
					// The clip is cached only if it loads. Paths are formatted with
					// GAME_SOUND_PATH, and unloading happens only in Destroy.
					clip = Resources.Load<AudioClip>(string.Format(MatchResource.GAME_SOUND_PATH, filepath));
					if (clip != null)
						dicClip.Add(filepath, clip);
				}
				else
				{
					dicClip.TryGetValue(filepath, out clip);
				}

				if (clip != null)
				{
					// Each new commentary replaces the clip in the single slot, so any earlier
					// line stops being the active clip.
					ApplyClip(CommentarySoundType.Max, clip);
					Play(CommentarySoundType.Max);
				}
			}

			public void StopCommentary()
			{
				// Only the Max slot exists for commentary, so this stops all commentary.
				Stop(CommentarySoundType.Max);
			}
		}
	}
}
