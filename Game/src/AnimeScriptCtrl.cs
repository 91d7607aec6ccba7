/*
 * Holds small actions that work on shared GlobalValues state: toggling tutorial props, playing or
 * stopping audio through the global AudioPlayer, freezing movement, advancing the level, starting
 * power-up timers and changing scene. Start reads the level cap from the scene object pool, and
 * addLevel compares against that cap, so Start must run before addLevel.
 */
using UnityEngine;

[System.Serializable]
public class AnimeScriptCtrl : MonoBehaviour {
    public GameObject marsh;
    public GameObject rock;
    public bool playToggle;
    public int levelMax;
    public bool isAddLevelOnce;
    
    /// <summary>
    /// Each call swaps between showing marsh and showing rock. The call does nothing when marsh is
    /// unassigned, but rock must be set whenever marsh is.
    /// </summary>
    public virtual void tutorialToggle() {
        if (marsh != null) {
            if (!playToggle) {
                playToggle = true;
                marsh.SetActive(true);
                rock.SetActive(false);
            } else {
                playToggle = false;
                marsh.SetActive(false);
                rock.SetActive(true);
            }
        }
    }
    
    /// <summary>
    /// music is a key resolved through FindGlobalValues; plays once on the sound channel.
    /// </summary>
    public virtual void audioPlay(string music) {
        string m = GlobalFuncs.FindGlobalValues(music);
        GlobalValues.audioPlayerObj.GetComponent<AudioPlayer>().playAudio(GlobalValues.AUDIO_SND_INDEX, m, false);
    }
    
    public virtual void audioBGMPlayNoLoop(string music) {
        string m = GlobalFuncs.FindGlobalValues(music);
        GlobalValues.audioPlayerObj.GetComponent<AudioPlayer>().playAudio(GlobalValues.AUDIO_BGM_INDEX, m, false);
    }
    public virtual void audioStop(int c) => GlobalValues.audioPlayerObj.GetComponent<AudioPlayer>().stopAudio(c);
    
    public virtual void changeScene(string scene) {
        // Resets the MC marsh state to 0 before leaving. While isTutorial is set, the scene
        // argument is ignored and the tutorial scene loads instead.
        GlobalFuncs.SwitchMCMarsh(0);
        GlobalValues.changeTime++;
        if (!GlobalValues.isTutorial) {
            Application.LoadLevel(scene);
        } else {
            GlobalValues.isNowInTutorial = true;
            Application.LoadLevel("tutorial");
        }
    }
    
    public virtual void allStop() {
        GlobalValues.isMCStop = true;
        // An object named "change direction" freezes only the MC and lets the background keep
        // moving.
        if (transform.name != "change direction") {
            GlobalValues.isBgStop = true;
        }
    }
    
    public virtual void allNotStop() {
        GlobalValues.isMCStop = false;
        GlobalValues.isBgStop = false;
    }
    public virtual void Start() {
        if (GlobalValues.sceneObjPoolTra != null) {
            levelMax = GlobalValues.sceneObjPoolTra.childCount;
        }
    }
    
    public virtual void addLevel() {
        // Runs at most once per component instance. With levelMax 3, a level of 2 becomes 3, while
        // at level 3 the level stays and TutorialTimeCount(5f) is called instead.
        if (!isAddLevelOnce) {
            isAddLevelOnce = true;
            if (GlobalValues.level < levelMax) {
                GlobalValues.level++;
            } else {
                GlobalFuncs.TutorialTimeCount(5f);
            }
        }
    }
    public virtual void startGoldAfro() => GlobalValues.GoldAfroTimeSliderObj.GetComponent<GoldAfroTimeSlider>().startCount();
    public virtual void startBigAfro() => GlobalValues.noDieTimeSliderObj.GetComponent<NoDieTimeSlider>().startCount();
}
