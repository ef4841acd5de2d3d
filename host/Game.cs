// The host's part of Unity: it starts the game on a save folder and plays a player's commands, one a
// line (README: the start), frame by frame, and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Game
{
    private readonly TextWriter output;

    private Game(TextWriter output)
    {
        this.output = output;
    }

    /// <summary>
    /// Starts from nothing: the save folder, the random seed, the scenes, then scene 0.
    /// </summary>
    public static Game Start(string saveDir, int seed, TextWriter output)
    {
        Engine.Reset();
        Application.IsQuitRequested = false;
        if (saveDir != null)
        {
            Application.persistentDataPath = Path.GetFullPath(saveDir);
        }
        UnityEngine.Random.InitState(seed);
        Scenes.Register(Path.Combine(AppContext.BaseDirectory, "data"));
        Engine.LoadScene(0);
        return new Game(output);
    }

    public void Execute(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#"))
        {
            return;
        }
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "click":
                Click(arg, words.Length > 2 ? words[2] : null);
                Engine.Step();
                break;
            case "down":
            case "up":
            case "enter":
            case "exit":
                Pointer(words[0], arg, words);
                Engine.Step();
                break;
            case "key":
                Input.SetKey(ParseKey(arg), true);
                Engine.Step();
                Input.SetKey(ParseKey(arg), false);
                Engine.Step();
                break;
            case "keydown":
            case "keyup":
                Input.SetKey(ParseKey(arg), words[0] == "keydown");
                Engine.Step();
                break;
            case "wait":
                Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                break;
            case "repeat":
                int times = int.Parse(arg);
                string[] commands = line.Substring(line.IndexOf(arg, "repeat".Length) + arg.Length).Split(';');
                for (int i = 0; i < times && !Application.IsQuitRequested; i++)
                {
                    foreach (string command in commands)
                    {
                        Execute(command);
                    }
                }
                break;
            case "show":
                Show();
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.Error.WriteLine("host: unknown command '" + words[0] + "'");
                break;
        }
    }

    /// <summary>The type or one of its base types has that name.</summary>
    private static bool IsA(Type t, string name)
    {
        for (; t != null; t = t.BaseType)
        {
            if (t.Name == name)
            {
                return true;
            }
        }
        return false;
    }

    private static KeyCode ParseKey(string name)
    {
        return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
    }

    /// <summary>
    /// Taps the first active, interactable button whose click calls Type.Method (with that
    /// argument, when one is given), or, for a plain NAME, the button on the object of that name.
    /// </summary>
    private void Click(string handler, string argument)
    {
        if (handler == null)
        {
            Console.Error.WriteLine("host: click takes Type.Method or a button's name");
            return;
        }
        int dot = handler.LastIndexOf('.');
        string type = dot < 0 ? null : handler.Substring(0, dot);
        string method = handler.Substring(dot + 1);
        foreach (GameObject go in Engine.ActiveObjects())
        {
            Button button = go.GetComponent<Button>();
            if (button == null || !button.enabled || !button.interactable || !Visible(go) || !Interactable(go))
            {
                continue;
            }
            if (type == null && go.name == handler)
            {
                button.onClick.Invoke();
                return;
            }
            foreach (var call in button.onClick.persistentCalls)
            {
                if (call.target != null && IsA(call.target.GetType(), type) && call.methodName == method
                    && (argument == null || string.Equals(Convert.ToString(call.argument, CultureInfo.InvariantCulture), argument, StringComparison.OrdinalIgnoreCase)))
                {
                    button.onClick.Invoke();
                    return;
                }
            }
        }
        Console.Error.WriteLine("host: no active button calls " + handler + (argument == null ? "" : " " + argument));
    }

    /// <summary>
    /// A finger on the named object: the event goes to the nearest object up the tree that handles
    /// it, as Unity's event system sends it. Optional X and Y move the finger first.
    /// </summary>
    private void Pointer(string kind, string name, string[] words)
    {
        if (words.Length > 2)
        {
            float x = float.Parse(words[2], CultureInfo.InvariantCulture);
            float y = words.Length > 3 ? float.Parse(words[3], CultureInfo.InvariantCulture) : Input.mousePosition.y;
            Input.mousePosition = new Vector3(x, y, 0f);
        }
        GameObject target = Engine.ActiveObjects().FirstOrDefault(go => go.name == name);
        if (target == null)
        {
            Console.Error.WriteLine("host: no active object named " + name);
            return;
        }
        PointerEventData data = new PointerEventData { pointerId = 0, position = Input.mousePosition };
        for (Transform t = target.transform; t != null; t = t.parent)
        {
            bool handled = false;
            foreach (Component c in t.gameObject.GetComponents<Component>())
            {
                if (c is Behaviour b && !b.enabled)
                {
                    continue;
                }
                if (kind == "down" && c is IPointerDownHandler down)
                {
                    down.OnPointerDown(data);
                    handled = true;
                }
                else if (kind == "up" && c is IPointerUpHandler up)
                {
                    up.OnPointerUp(data);
                    handled = true;
                }
                else if (kind == "enter" && c is IPointerEnterHandler enter)
                {
                    enter.OnPointerEnter(data);
                    handled = true;
                }
                else if (kind == "exit" && c is IPointerExitHandler exit)
                {
                    exit.OnPointerExit(data);
                    handled = true;
                }
            }
            if (handled)
            {
                return;
            }
        }
    }

    /// <summary>
    /// The screen: the loaded scenes, then every active text with its object's name, every active
    /// image with a sprite (and its fill when not full), every active slider's value.
    /// </summary>
    private void Show()
    {
        output.WriteLine("scenes: " + string.Join(", ", Engine.LoadedScenes().Select(s => s.name)));
        foreach (GameObject go in Engine.ActiveObjects())
        {
            if (!Visible(go))
            {
                continue;
            }
            foreach (Component c in go.GetComponents<Component>())
            {
                if (c is Behaviour b && !b.enabled)
                {
                    continue;
                }
                if (c is TMP_Text tmp && !string.IsNullOrEmpty(tmp.text))
                {
                    output.WriteLine(go.name + ": " + tmp.text.Replace("\n", " | "));
                }
                else if (c is Text text && !string.IsNullOrEmpty(text.text))
                {
                    output.WriteLine(go.name + ": " + text.text.Replace("\n", " | "));
                }
                else if (c is SpriteRenderer sprite && sprite.sprite != null && sprite.enabled)
                {
                    output.WriteLine(go.name + ": [" + sprite.sprite.name + "]");
                }
                else if (c is Image image && image.sprite != null)
                {
                    output.WriteLine(go.name + ": [" + image.sprite.name + "]" + (image.fillAmount < 1f ? " " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "")
                        + (image.material != null ? " {" + image.material.name + "}" : ""));
                }
                else if (c is Slider slider)
                {
                    output.WriteLine(go.name + ": <" + slider.value.ToString("0.00", CultureInfo.InvariantCulture) + ">");
                }
            }
        }
    }

    /// <summary>
    /// Not under a canvas group that takes no input or lets touches through.
    /// </summary>
    private static bool Interactable(GameObject go)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            if (group != null && (!group.interactable || !group.blocksRaycasts))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Not under a disabled canvas or a transparent group, and a UI object's centre on the
    /// 1280-wide screen (the menu's panels slide in and out sideways).
    /// </summary>
    private static bool Visible(GameObject go)
    {
        if (go.transform is RectTransform && Mathf.Abs(go.transform.position.x) >= 640f)
        {
            return false;
        }
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            Canvas canvas = t.GetComponent<Canvas>();
            if (canvas != null && !canvas.enabled)
            {
                return false;
            }
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            if (group != null && group.alpha <= 0f)
            {
                return false;
            }
        }
        return true;
    }
}
