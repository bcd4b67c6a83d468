// Stand-in for UnityEngine's PlayerPrefs, audio, Rigidbody, WaitForSeconds and Inspector attributes.
// PlayerPrefs are kept in the file that PLAYERPREFS_PATH names, by default PlayerPrefs.txt in the
// working directory. Audio makes no sound; it only keeps whether it plays.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// In this stub, SetInt rewrites the whole key=value file on each call and DeleteAll deletes
    /// that file at once. Unity instead keeps changes in memory until PlayerPrefs.Save or quitting.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;

        static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "PlayerPrefs.txt";

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(Path)
                        ? File.ReadAllLines(Path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                }
                return values;
            }
        }

        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            File.WriteAllLines(Path, Values.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll()
        {
            Values.Clear();
            File.Delete(Path);
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class SerializeField : Attribute
    {
    }
}
