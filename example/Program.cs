using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// The start: does the engine's part. It loads scene 0, then turns each typed command into the
/// player's mouse or a UI button, and prints the board after each command in a level.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? int.Parse(args[0]) : (int?)null);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Start(int? seed)
    {
        if (seed.HasValue)
        {
            UnityEngine.Random.InitState(seed.Value);
        }
        Scenes.Register();
        Engine.Start(0);
    }

    /// <summary>
    /// click NAME, point [NAME], wait SECONDS, call METHOD [INT].
    /// </summary>
    public static void Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        switch (words.FirstOrDefault())
        {
            case "click" when target:
                Engine.Press(target.transform.position);
                break;
            case "point":
                Engine.Point(target ? target.transform.position : (Vector3?)null);
                break;
            case "wait" when words.Length > 1:
                for (double time = double.Parse(words[1], CultureInfo.InvariantCulture); time > Engine.Step / 2; time -= Engine.Step)
                {
                    Engine.Frame();
                }
                break;
            case "call" when words.Length > 1:
                Call(words[1], words.Skip(2).Select(int.Parse).Cast<object>().ToArray());
                break;
            case null:
                return;
            default:
                Console.WriteLine("Unknown: " + command);
                break;
        }
        if (Entity.entity)
        {
            PrintBoard();
        }
    }

    // A UI button: the public method of that name on the active scene's behaviour that has it.
    static void Call(string method, object[] arguments)
    {
        foreach (MonoBehaviour behaviour in Engine.Behaviours())
        {
            MethodInfo found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public);
            if (found != null && found.GetParameters().Length == arguments.Length)
            {
                found.Invoke(behaviour, arguments);
                Engine.Frame();
                return;
            }
        }
        Console.WriteLine("No button " + method);
    }

    /// <summary>
    /// A text row per tile row, top row first: # a tinted tile, E the entity's tile, . a free one.
    /// </summary>
    static void PrintBoard()
    {
        Vector3 position = Entity.entity.transform.position;
        Ground under = Entity.entity.allGrounds.OrderBy(g => Vector3.Distance(g.transform.position, position)).First();
        for (int row = 0; row <= Scenes.Size + 1; row++)
        {
            StringBuilder text = new StringBuilder((Scenes.Size - row) % 2 != 0 ? " " : "");
            for (int column = 0; column <= Scenes.Size + 1; column++)
            {
                Ground ground = Entity.entity.allGrounds[row * (Scenes.Size + 2) + column];
                text.Append(ground == under ? 'E' : ground.GetComponent<SpriteRenderer>().color.Equals(Color.white) ? '.' : '#').Append(' ');
            }
            Console.WriteLine(text.ToString().TrimEnd());
        }
    }
}
