using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the player's own commands from no saved settings, and gives back what they printed.</summary>
public abstract class PlayerTest
{
    readonly StringWriter output = new StringWriter();
    bool started;

    protected PlayerTest()
    {
        PlayerPrefs.DeleteAll();
        Console.SetOut(output);
    }

    /// <summary>Starts the player on the first call, then runs the commands.</summary>
    protected string Run(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        if (!started)
        {
            started = true;
            Program.Start();
        }
        foreach (var command in commands)
            Program.Do(command);
        return output.ToString();
    }

    /// <summary>Opens mission n from the level list (unlocked first) and starts it.</summary>
    protected string StartMission(int n)
    {
        PlayerPrefs.SetInt("Level_" + n, 2);
        return Run("click Play", "click Level" + n, "click MissionStart");
    }

    /// <summary>The first object of that name, shown or hidden.</summary>
    protected static GameObject Any(string name) => Engine.Objects.First(o => o.name == name);

    protected static bool Shown(string name) => GameObject.Find(name);

    protected static string Text(string name) => Any(name).GetComponent<Text>().text;

    protected static string Rotation(string name) => Any(name).transform.eulerAngles.ToString();

    protected static Vector3 At(string name) => Any(name).transform.position;
}
