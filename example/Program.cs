// The start: a console host that plays the game's scenes (built in code by Scenes.cs) from typed commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            Console.WriteLine("> " + line);
            Execute(line);
        }
        EngineHost.Quit();
    }

    /// <summary>
    /// Sets the player settings, registers the build list and loads scene 0, which then runs for a second,
    /// as a player sees the menu before the first tap: the balance download comes in meanwhile.
    /// </summary>
    public static void Start()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Application.identifier = "com.example.game";
        Application.version = "1.0";
        Scenes.Register();
        SceneManager.LoadScene(0);
        EngineHost.Run(1f);
    }

    public static void Execute(string line)
    {
        Run(Split(line));
    }

    static void Run(List<string> words)
    {
        string command = words[0];
        GameObject target = null;
        if (new[] { "send", "move", "turn", "show" }.Contains(command))
        {
            if (words.Count < 2 || (target = FindObject(words[1], command != "show")) == null)
            {
                Console.WriteLine("No object named " + (words.Count < 2 ? "(none)" : words[1]));
                return;
            }
        }
        switch (command)
        {
            case "load":
                SceneManager.LoadScene(words[1]);
                EngineHost.Step();
                break;
            case "wait":
                EngineHost.Run(float.Parse(words[1]));
                break;
            case "send":
                if (words.Count > 3)
                    target.SendMessage(words[2], Argument(words[3]));
                else
                    target.SendMessage(words[2]);
                EngineHost.Step();
                break;
            case "key":
                KeyCode key;
                if (!Enum.TryParse(words[1], true, out key))
                {
                    Console.WriteLine("No key the game reads is named " + words[1]);
                    break;
                }
                EngineHost.PressKey(key);
                EngineHost.Step();
                EngineHost.Step();
                EngineHost.Step();
                break;
            case "move":
                target.transform.position = new Vector3(float.Parse(words[2]), float.Parse(words[3]), float.Parse(words[4]));
                EngineHost.Step();
                break;
            case "turn":
                target.transform.rotation = Quaternion.Euler(words.Count > 3 ? float.Parse(words[3]) : 0f, float.Parse(words[2]), 0f);
                EngineHost.Step();
                break;
            case "gui":
                string label = string.Join(" ", words.Skip(1));
                if (words.Count == 1)
                    Console.WriteLine("GUI buttons: " + string.Join(" | ", EngineHost.GuiLabels));
                else if (!EngineHost.GuiLabels.Contains(label))
                    Console.WriteLine("No GUI button " + label);
                else
                {
                    EngineHost.Click(label);
                    EngineHost.Step();
                }
                break;
            case "show":
                Show(target);
                break;
            case "prefs":
                PlayerPrefs.Save();
                string file = System.IO.Path.Combine(Application.persistentDataPath, "playerprefs.txt");
                Console.WriteLine(System.IO.File.Exists(file) ? System.IO.File.ReadAllText(file).TrimEnd() : "(no prefs)");
                break;
            default:
                Console.WriteLine("Unknown command: " + command);
                break;
        }
    }

    static List<string> Split(string line)
    {
        var words = new List<string>();
        foreach (string part in System.Text.RegularExpressions.Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Value))
            words.Add(part.Trim('"'));
        return words;
    }

    static object Argument(string word)
    {
        int i;
        float f;
        if (int.TryParse(word, out i))
            return i;
        if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
            return f;
        return word;
    }

    /// <summary>
    /// The active object of that name; for show also an inactive one (of a scene, never a prefab).
    /// </summary>
    public static GameObject FindObject(string name, bool activeOnly)
    {
        GameObject found = GameObject.Find(name);
        if (found != null || activeOnly)
            return found;
        Transform any = Resources.FindObjectsOfTypeAll<Transform>().FirstOrDefault(t => t.name == name && t.gameObject.scene.isLoaded);
        return any != null ? any.gameObject : null;
    }

    static void Show(GameObject target)
    {
        Console.WriteLine("{0} ({1}) position {2}", target.name, target.activeInHierarchy ? "active" : target.activeSelf ? "inactive (parent off)" : "inactive", target.transform.position);
        foreach (Component component in target.GetComponents<Component>())
        {
            var fields = new List<string>();
            for (Type type = component.GetType(); type != null && !(type.Namespace ?? "").StartsWith("UnityEngine"); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField), false))
                        fields.Add(field.Name + "=" + Format(field.GetValue(component)));
                }
            }
            if (component is UnityEngine.UI.Text)
                fields.Add("text=" + ((UnityEngine.UI.Text)component).text);
            Transform transform = component as Transform;
            if (transform != null && (transform.eulerAngles != Vector3.zero || transform.localScale != Vector3.one))
            {
                fields.Add("rotation=" + transform.eulerAngles);
                fields.Add("scale=" + transform.localScale);
            }
            if (component is Rigidbody)
                fields.Add("velocity=" + ((Rigidbody)component).velocity);
            if (component is UnityEngine.UI.Image && !((UnityEngine.UI.Image)component).color.Equals(Color.white))
                fields.Add("color=" + ((UnityEngine.UI.Image)component).color);
            if (component is UnityEngine.UI.Image && ((UnityEngine.UI.Image)component).sprite)
                fields.Add("sprite=" + Format(((UnityEngine.UI.Image)component).sprite));
            if (component is Animator)
                fields.Add("speed=" + ((Animator)component).speed);
            if (component is UnityEngine.UI.Slider)
                fields.Add("value=" + ((UnityEngine.UI.Slider)component).value);
            if (component is Behaviour)
                fields.Add("enabled=" + ((Behaviour)component).enabled);
            if (fields.Count > 0)
                Console.WriteLine("  {0}: {1}", component.GetType().Name, string.Join(", ", fields));
        }
    }

    static string Format(object value)
    {
        if (value is UnityEngine.Object)
            return (UnityEngine.Object)value ? ((UnityEngine.Object)value).name : "null";
        if (value is string || value == null)
            return value == null ? "null" : "\"" + value + "\"";
        if (value is IEnumerable)
            return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Format)) + "]";
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
