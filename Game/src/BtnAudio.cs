/*
 * On a press, resolves musicName through FindGlobalValues, stores the result back in musicName,
 * and plays it once on the AUDIO_SND_INDEX3 channel.
 */
using UnityEngine;

[System.Serializable]
public class BtnAudio : MonoBehaviour {
    public string musicName;
    
    public virtual void onBtn() {
        musicName = GlobalFuncs.FindGlobalValues(musicName);
        GlobalValues.audioPlayerObj.GetComponent<AudioPlayer>().playAudio(GlobalValues.AUDIO_SND_INDEX3, musicName, false);
    }
}
