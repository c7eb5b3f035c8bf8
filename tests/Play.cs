using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes as its start does, from typed commands, and keeps what was printed.
/// </summary>
public static class Play
{
    static StringWriter output;

    public static string Printed => output.ToString();

    public static void Start(int seed, params string[] commands)
    {
        output = new StringWriter();
        Console.SetOut(output);
        Program.Start(seed);
        Type(commands);
    }

    public static void Type(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Run(command);
        }
    }

    // A level of character, entered from a new menu.
    public static void Level(int seed, int character)
    {
        Start(seed, "wait 0.1");
        Enter(character);
    }

    // From the menu: the level of character, after its first second.
    static void Enter(int character)
    {
        Type("call ChangeScene " + (character + 1), "wait 1.1");
    }

    // From the menu: enters the level of character and blocks every free neighbour of the entity.
    public static void Capture(int character)
    {
        Enter(character);
        Ground[] neighbours = Around(1);
        foreach (Ground ground in neighbours.Skip(1))
        {
            ground.blocked = true;
        }
        Type("click " + neighbours[0].name, "wait 0.1");
    }

    public static Ground Tile(string name) => GameObject.Find(name).GetComponent<Ground>();

    public static Ground[] Tinted => Entity.entity.allGrounds.Where(g => !g.GetComponent<SpriteRenderer>().color.Equals(Color.white)).ToArray();

    // The free tiles at hex distance steps from the entity.
    public static Ground[] Around(int steps) => Entity.entity.allGrounds
        .Where(g => !g.blocked && Math.Abs(Vector3.Distance(g.transform.position, Entity.entity.transform.position) - steps) < 0.3f * Math.Max(steps, 1)).ToArray();

    public static string Clip(string name) => GameObject.Find(name).GetComponent<DragonBones.UnityArmatureComponent>().animation.lastAnimationName;
}
