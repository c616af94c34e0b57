/*
 * Drives a mute toggle. OnEnable sets the mixer's soundVolume and the On and Off icons from the
 * saved Music value. SoundSetting flips both audio sources, the InitScript flags and the icons,
 * then saves and reapplies the mixer level. The first child of this object is taken as the Off
 * icon.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class SoundMgr : MonoBehaviour {

    public GameObject On;

    private void OnEnable()
    {
        GameObject Off = transform.GetChild(0).gameObject;
        // A missing Music key reads as 0, so the muted state is shown; -80 is the mixer's decibel
        // floor.
        if (PlayerPrefs.GetFloat("Music") == 0)
        {
            SoundBase.Instance.mixer.SetFloat("soundVolume",-80);
            Off.SetActive(true);
            On.SetActive(false);
        }
        else
        {
            SoundBase.Instance.mixer.SetFloat("soundVolume", 1);
            Off.SetActive(false);
            On.SetActive(true);
        }
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update () {
	
	}

    public void SoundSetting(GameObject Off)
    {
       
        // An inactive Off icon means sound is currently on, so this branch mutes it.
        if (Off.activeSelf == false)
        {
            SoundBase.Instance.GetComponent<AudioSource>().volume = 0;

            InitScriptName.InitScript.sound = false;
            GameObject.Find("Music").GetComponent<AudioSource>().volume = 0;
            InitScriptName.InitScript.music = false;
            Off.SetActive(true);
            On.SetActive(false);
        }
        else
        {
            SoundBase.Instance.GetComponent<AudioSource>().volume = 1;
            InitScriptName.InitScript.sound = true;
            GameObject.Find("Music").GetComponent<AudioSource>().volume = 1;
            InitScriptName.InitScript.music = true;
            Off.SetActive(false);
            On.SetActive(true);
        }

        PlayerPrefs.SetFloat("Music", GameObject.Find("Music").GetComponent<AudioSource>().volume);
        // Sound is stored as the int of the volume, 0 or 1, and is read back below to set the
        // mixer.
        PlayerPrefs.SetInt("Sound", (int)SoundBase.Instance.GetComponent<AudioSource>().volume);

        //音效设置
        PlayerPrefs.Save();

        if(PlayerPrefs.GetInt("Sound") == 0)
        {
            SoundBase.Instance.mixer.SetFloat("soundVolume", -80);
        }
        else
        {
            SoundBase.Instance.mixer.SetFloat("soundVolume", 1);
        }
    }
}
