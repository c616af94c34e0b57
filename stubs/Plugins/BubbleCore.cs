// Replacement of the bubble-shooter core that the fragment sits on and does not hold (own code, written
// from the fragment's calls): only the members it uses. See README.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>The level being played; stars is what the level just played earned.</summary>
public class mainscript : MonoBehaviour
{
    public static mainscript Instance;
    public int stars;
    void Awake() { Instance = this; }
}

/// <summary>The sound player: its clips, its mixer and the AudioSource on its object.</summary>
public class SoundBase : MonoBehaviour
{
    public static SoundBase Instance;
    public AudioClip hit;
    public AudioClip click;
    public AudioMixer mixer;
    void Awake() { Instance = this; }
}

/// <summary>One level on the map.</summary>
public class MapLevel : MonoBehaviour { }

/// <summary>The level map: its levels are the MapLevels under it.</summary>
public class LevelsMap : MonoBehaviour
{
    public static LevelsMap _instance;
    void Awake() { _instance = this; }

    public List<MapLevel> GetMapLevels()
    {
        var levels = new List<MapLevel>();
        for (int i = 0; i < transform.childCount; i++)
        {
            MapLevel level = transform.GetChild(i).GetComponent<MapLevel>();
            if (level) levels.Add(level);
        }
        return levels;
    }

    /// <summary>Level 1 is always open; level n opens once level n-1 has stars.</summary>
    public static bool IsLevelLocked(int number)
        => number > 1 && PlayerPrefs.GetInt(string.Format("Level.{0:000}.StarsCount", number - 1), 0) == 0;
}

/// <summary>A window's open and close animation; CloseMenu closes it.</summary>
public class AnimationManager : MonoBehaviour
{
    public void CloseMenu() { gameObject.SetActive(false); }
}

namespace InitScriptName
{
    /// <summary>The game's settings; DateOfExit is when the game was last left ("" before that).</summary>
    public class InitScript : MonoBehaviour
    {
        public static bool sound = true;
        public static bool music = true;
        public static string DateOfExit => PlayerPrefs.GetString("DateOfExit");

        void OnApplicationPause(bool pause)
        {
            if (pause) SaveExit();
        }
        void OnApplicationQuit() { SaveExit(); }
        void SaveExit() { PlayerPrefs.SetString("DateOfExit", DateTime.Now.ToString()); PlayerPrefs.Save(); }
    }
}
