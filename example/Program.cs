// The host's part: starts the app at its first scene and passes the user's taps and typing and
// the Android side's messages to the scripts, one command a line, one frame after each.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Run reads one command per line, drops anything after a '#', and runs each through Command inside
/// Engine.Call, so a failing command prints its exception and the run goes on to the next frame.
/// Command takes a verb, an object path and a value. It finds the object by its path, then drives
/// its UI component, a script field, a message or the engine clock. The loop ends at the end of
/// input or once Application.Quit sets Engine.quit.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Run(Console.In);
    }

    public static void Run(TextReader input)
    {
        // Reset goes first because it also empties Engine.Scenes; Register then refills it, so Run
        // can be called again on fresh state.
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene("SplashScreen");
        // LoadScene only marks the scene as pending, so this frame builds the splash scene and
        // runs its Awake, OnEnable, Start and Update before any command is read.
        Engine.Frame();
        string line;
        while (!Engine.quit && (line = input.ReadLine()) != null)
        {
            line = line.Split('#')[0].Trim();
            if (line == "")
                continue;
            Engine.Call(() => Command(line));
            Engine.Frame();
        }
    }

    static void Command(string line)
    {
        string verb = line.Split(' ')[0];
        // send and set split into at most four parts and the rest into three, so the final value
        // may hold spaces: "type Bday_Input Ann Lee" gives type, Bday_Input and "Ann Lee".
        string[] word = line.Split(' ', verb == "send" || verb == "set" ? 4 : 3);
        // The value is the final part; with only a path, as in "click Next", it is the path itself
        // and goes unused.
        string last = word.Length > 1 ? word[word.Length - 1] : "";
        switch (verb)
        {
            case "click":
                Click(Find(word[1]));
                break;
            case "type":
                InputField field = Find(word[1]).GetComponent<InputField>();
                field.text = word.Length > 2 ? last : "";
                field.onEndEdit.Invoke(field.text);
                break;
            case "pick":
                Find(word[1]).GetComponent<Dropdown>().value = int.Parse(last);
                break;
            case "scroll":
                Find(word[1]).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, float.Parse(last, CultureInfo.InvariantCulture));
                break;
            case "key":
                // Frame clears keyDown at its end, so Input.GetKeyDown sees the key only during
                // the Update of the frame that follows this command.
                Engine.keyDown = Enum.Parse<KeyCode>(last);
                break;
            case "send":
                Find(word[1]).SendMessage(word[2], word.Length > 3 ? last : "");
                break;
            case "set":
                Set(Find(word[1]), word[2], word.Length > 3 ? last : "");
                break;
            case "load":
                SceneManager.LoadScene(last);
                break;
            case "wait":
                // Frames are 20 ms of game time, so "wait 1" runs 50 frames, and Run adds one more
                // after it.
                Engine.Wait(float.Parse(last, CultureInfo.InvariantCulture));
                break;
            case "show":
                foreach (GameObject root in Engine.Roots)
                    Show(root.transform, "");
                break;
            default:
                Console.WriteLine("unknown command " + verb);
                break;
        }
    }

    static GameObject Find(string path)
    {
        // GameObject.Find gives null when nothing matches; the throw turns that into a "no object"
        // message, which Engine.Call prints.
        return GameObject.Find(path) ?? throw new ArgumentException("no object " + path);
    }

    // A tap selects the object; a Button runs onClick, a Toggle flips. Inactive or locked: nothing.
    static void Click(GameObject target)
    {
        Selectable selectable = target.GetComponent<Selectable>();
        if (!target.activeInHierarchy || !selectable.interactable)
            return;
        EventSystem.current.currentSelectedGameObject = target;
        if (selectable is Button button)
            button.onClick.Invoke();
        if (selectable is Toggle toggle)
            toggle.isOn = !toggle.isOn;
    }

    // A public field of a script, as the inspector or another part of the app sets it.
    static void Set(GameObject target, string name, string value)
    {
        MonoBehaviour script = target.GetComponents<MonoBehaviour>().First(s => s.GetType().GetField(name) != null);
        FieldInfo field = script.GetType().GetField(name);
        // A string[] field takes a comma list, with "a,b" giving two items; other types go through
        // Convert.ChangeType, so "3" sets an int field to 3 and "true" sets a bool.
        field.SetValue(script, field.FieldType == typeof(string[]) ? value.Split(',') : Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
    }

    static void Show(Transform t, string indent)
    {
        if (!t.gameObject.activeSelf)
            return;
        string state = "";
        foreach (Component c in t.gameObject.GetComponents<Component>())
        {
            // Each component adds its own fragment; a RectTransform adds one only for a non-zero
            // y, so an object that was never scrolled prints no y.
            state += c switch
            {
                Text text => $" text \"{text.text}\"",
                Image image => " sprite " + (image.sprite == null ? "none" : image.sprite.name),
                InputField input => $" input \"{input.text}\"",
                Dropdown dropdown => $" option \"{dropdown.options[dropdown.value].text}\"",
                Toggle toggle => (toggle.isOn ? " on" : " off") + (toggle.interactable ? "" : " locked"),
                RectTransform rect when rect.anchoredPosition.y != 0 => $" y {rect.anchoredPosition.y}",
                _ => ""
            };
        }
        Console.WriteLine(indent + t.gameObject.name + state);
        for (int i = 0; i < t.GetChildCount(); i++)
            Show(t.GetChild(i), indent + "  ");
    }
}
