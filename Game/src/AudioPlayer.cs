/*
 * Keeps a single persistent audio player that survives scene loads. It plays named clips through
 * an array of audio sources picked by index. The clips come from tempPool, indexed by clip name at
 * Awake, and callers pass a source index and a clip name.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AudioPlayer : MyMonoBehaviour {

	public Dictionary<string, AudioClip> audioClipDic;

	[System.NonSerialized]
	public static AudioPlayer instance;
	public AudioSource[] audioCtrl;
	public AudioClip[] tempPool;

	public AudioPlayer() {
		 audioClipDic = new Dictionary<string, AudioClip>();
	}
	
	/// <summary>
	/// A duplicate destroys its own object, but the rest of Awake still runs on it.
	/// </summary>
	public override void Awake () {
		if (instance == null)
			instance = this;
		else
			Destroy(this.gameObject);
		DontDestroyOnLoad(this.gameObject);
		// Clip names are the keys, so two pooled clips with the same name make Add throw.
		for(var i=0;i<tempPool.Length;i++)
			audioClipDic.Add(tempPool[i].name,tempPool[i]);
	}

	public override void Start(){
	}

	/// <summary>
	/// An unknown name throws KeyNotFoundException before the source changes.
	/// </summary>
	public virtual void playAudio(int audioIndex,string audioStr,bool isLoop){
		audioCtrl[audioIndex].clip = audioClipDic[audioStr];
		audioCtrl[audioIndex].loop = isLoop;
		audioCtrl[audioIndex].Play();
	}

	public virtual void playAudio(int audioIndex){
		audioCtrl[audioIndex].Play();
	}

	public virtual void stopAudio(int audioIndex){
		audioCtrl[audioIndex].Stop();
	}
	
	public virtual void setVolume(int audioIndex,float volume){
		audioCtrl[audioIndex].volume = volume;
	}

	public virtual void setMuteAll(bool isMute){
		for(var i=0;i<audioCtrl.Length;i++)
			audioCtrl[i].mute = isMute;
	}

	public virtual void setPitch(int audioIndex,float pitch){
		audioCtrl[audioIndex].pitch = pitch;
	}
}
