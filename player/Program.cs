// The start: a console player that does the host's part. It registers the build list, loads
// Splash and MainMenu, then reads the user's commands from standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.hasQuit && (line = Console.ReadLine()) != null)
            Do(line);
    }

    /// <summary>Loads Splash, runs a frame, loads MainMenu and lets it start.</summary>
    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        Application.LoadLevel(0);
        Step();
        Application.LoadLevel(1);
        Step();
    }

    /// <summary>One frame, and one more where it loaded a scene, so that the new scene has started.</summary>
    static void Step()
    {
        if (Engine.Frame())
            Engine.Frame();
    }

    /// <summary>Runs one command: click, key, tap, slide, wait or look; the rest of the line is its NAME.</summary>
    public static void Do(string line)
    {
        string command = line.Split(' ')[0], name = line.Substring(command.Length).Trim();
        var found = Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy && (command != "click" || o.GetComponent<Button>() != null));
        switch (command)
        {
            case "click" when found:
                var cover = Enumerable.Range(0, found.transform.childCount).Select(i => found.transform.GetChild(i).gameObject)
                    .FirstOrDefault(c => c.activeInHierarchy && c.GetComponent<Button>() != null);
                (cover ?? found).GetComponent<Button>().onClick?.Invoke();
                Step();
                break;
            case "tap" when found:
                Engine.Click(new Vector3(found.transform.position.x, found.transform.position.z, 0));
                Step();
                break;
            case "key" when Enum.TryParse<KeyCode>(name, out var key):
                Engine.PressKey(key);
                Step();
                break;
            case "slide" when float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out var value):
                Engine.Objects.Select(o => o.GetComponent<Slider>()).First(s => s != null).value = value;
                break;
            case "wait" when float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
                for (int i = 0; i < Math.Round(seconds / 0.02) && !Engine.hasQuit; i++)
                    Engine.Frame();
                break;
            case "look":
                Look(name);
                break;
            case "click":
            case "tap":
            case "key":
                Console.WriteLine($"no such active {(command == "key" ? "key" : "object")}: {name}");
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>Prints the scene and each active object (or every object named name, with its subtree).</summary>
    static void Look(string name)
    {
        var sky = RenderSettings.skybox ? ", skybox _Rotation " + RenderSettings.skybox.GetFloat("_Rotation").ToString("0.###", CultureInfo.InvariantCulture) : "";
        Console.WriteLine($"scene {Engine.scene}, timeScale {Time.timeScale.ToString(CultureInfo.InvariantCulture)}{sky}");
        var shown = Engine.Objects.Where(o => name == "" ? o.transform.parent == null && o.activeSelf : o.name == name).ToList();
        shown.ForEach(o => Print(o, 1, name != ""));
        if (shown.Count == 0)
            Console.WriteLine("no such object: " + name);
    }

    static void Print(GameObject o, int depth, bool all)
    {
        var line = new StringBuilder(new string(' ', 2 * depth) + o.name + (o.activeSelf ? "" : " (hidden)"));
        if (o.GetComponent<Text>() is Text text)
            line.Append($" text \"{text.text.Replace("\n", "\\n")}\" {text.color}");
        if (o.GetComponent<Image>() is Image image)
            line.Append($" sprite {image.sprite?.name} {image.color}");
        if (o.GetComponent<MeshRenderer>() is MeshRenderer renderer)
            line.Append(renderer.enabled ? " material " + renderer.material?.name : " off");
        if (o.GetComponent<Camera>() is Camera camera)
            line.Append(" fov " + camera.fieldOfView.ToString(CultureInfo.InvariantCulture));
        if (o.GetComponent<Animator>() is Animator animator && animator.enabled)
            line.Append(" animator on");
        Console.WriteLine($"{line} at {o.transform.position} rot {o.transform.eulerAngles}");
        for (int i = 0; i < o.transform.childCount; i++)
        {
            var child = o.transform.GetChild(i).gameObject;
            if (all || child.activeSelf)
                Print(child, depth + 1, all);
        }
    }
}
