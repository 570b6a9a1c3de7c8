// Stand-in for the Unity engine's values, settings and device calls: what the device would do
// is printed, one line each.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holds the values, settings and device calls the scripts use, in reduced form: where a device
    /// would act, as with the screen resolution, quitting, the clipboard, animation or Android
    /// calls, a line is printed instead.
    /// </summary>
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public static Vector3 zero => new Vector3();
    }

    public struct Rect
    {
        /// <summary>
        /// Ignores all four arguments and keeps no position or size, unlike Unity's Rect.
        /// </summary>
        public Rect(float x, float y, float width, float height)
        {
        }
    }

    public struct Resolution
    {
        public int width, height;
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public class HideInInspector : Attribute
    {
    }

    public static class Mathf
    {
        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02, the 20 ms that the engine's Frame adds, whereas Unity's value changes
        /// from frame to frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("log: " + message);
        }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keyDown == key;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
        // The stand-in device's resolution.
        public static Resolution currentResolution;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Console.WriteLine($"screen resolution {width}x{height}");
        }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static bool HasKey(string key)
        {
            return ints.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return ints.GetValueOrDefault(key);
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Console.WriteLine("quit");
            Engine.quit = true;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("open url " + url);
        }

        public static void LoadLevelAsync(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
        }
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer
        {
            set { Console.WriteLine("clipboard: " + value); }
        }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips;
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;

        public void Play(string stateName)
        {
            Console.WriteLine($"animator {gameObject.name} play {stateName}");
        }
    }

    public class Texture2D : Object
    {
        public int width, height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public bool LoadImage(byte[] data)
        {
            // Reports success for any non-empty data without decoding it, so width and height stay
            // as constructed; Unity's LoadImage decodes PNG or JPG data and resizes the texture.
            return data.Length > 0;
        }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite();
        }
    }

    // The app's native Android side: a call is printed with its class, method and arguments.
    public class AndroidJavaObject
    {
        readonly string name;

        public AndroidJavaObject(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject(fieldName);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Console.WriteLine($"android {this}.{methodName}({string.Join(", ", args)})");
        }
    }
}
