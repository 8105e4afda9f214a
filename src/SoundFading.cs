/*
 * Drives per-frame volume fades on AudioSources. Each request is checked, any fade already running
 * for that source is dropped, and a FadeInfo with a signed slope is queued. Update moves every
 * queued source by slope times frame time. Finished fades are gathered in clearInfos and removed
 * after the loop, so the list is never changed while it is being iterated.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundFading : MonoBehaviour {

	protected List<FadeInfo> fadeInfos = new List<FadeInfo>();
	protected List<FadeInfo> clearInfos = new List<FadeInfo>();

	/// <summary>
	/// A source that is not playing gets the target volume at once and no fade is queued, so
	/// callers see false even though the volume has changed.
	/// </summary>
	public bool IsValid(AudioSource audio, float volume, float speed){
		if( audio == null )return false;
		if( !audio.isPlaying ){
			audio.volume = volume;
			return false;
		}
		if( volume == audio.volume ) return false;
		if( speed <= 0 ) return false;
		return true;
	}

	public bool IsExists(AudioSource audio){
		foreach( FadeInfo info in fadeInfos ){
			if( info.audio == audio ) return true;
		}
		return false;
	}

	/// <summary>
	/// Picks the direction from the current volume: a fade from 0.8 to 0.2 stores slope -0.3, and a
	/// fade upward stores +0.3.
	/// </summary>
	public bool Fading( AudioSource audio, float volume, float speed = 0.3f ){
		if( !IsValid( audio, volume, speed ) )return false;
		Remove (audio);
		if( volume < audio.volume ){
			fadeInfos.Add( new FadeInfo( audio, volume, -speed ) );
		}
		else{
			fadeInfos.Add( new FadeInfo( audio, volume, speed ) );
		}
		return true;
	}

	public bool FadeIn( AudioSource audio, float volume = 1, float speed = 0.3f ){
		if( !IsValid( audio, volume, speed ) )return false;
		if( volume < audio.volume ) return false;

		Remove( audio );
		fadeInfos.Add( new FadeInfo( audio, volume, speed ) );
		return true;
	}

	public bool FadeOut( AudioSource audio, float volume = 0f, float speed = 0.3f ){
		if( !IsValid( audio, volume, speed ) ) return false;
		if( audio.volume < volume ) return false;

		Remove( audio );
		fadeInfos.Add( new FadeInfo( audio, volume, -speed ) );
		return true;
	}

	public bool Remove(AudioSource audio){
		if( 0 < fadeInfos.Count )
			foreach( FadeInfo info in fadeInfos )
				if( info.audio == audio ){
					fadeInfos.Remove( info );
					return true;
				}
		return false;
	}

	public void Clear(){
		fadeInfos.Clear();
		clearInfos.Clear();
	}

	void Update () {
		if( 0 < fadeInfos.Count )
			foreach( FadeInfo info in fadeInfos )
				if( info.Update( Time.deltaTime ) )
					clearInfos.Add( info );

		if( 0 < clearInfos.Count ){
			foreach( FadeInfo info in clearInfos )
				fadeInfos.Remove( info );

			clearInfos.Clear();
		}
	}

	protected class FadeInfo {

		public FadeInfo( AudioSource aud, float val, float slp ) { audio = aud; value = val; slope = slp; }
		
		public AudioSource audio { get; set; }
		public float value { get; set; }
		public float slope { get; set; }
		
		public bool Update( float deltaTime ){
			float v = 0f;
			bool b = false;
			
			// Example: volume 0.5, slope -0.3 and deltaTime 0.1 give 0.47; once a step passes the
			// target it is clamped to the target and true is returned.
			v = audio.volume + slope * deltaTime;
			
			if( 0f < slope ){
				if( value < v ){
					v = value;
					b = true;
				}
			}
			else if( slope < 0f ){
				if( v < value ){
					// A downward step that lands below zero also stops the source.
					if( v < 0f )
						audio.Stop();
					v = value;
					b = true;
				}
			}

			audio.volume = v;
			
			return b;
		}
	}
}
