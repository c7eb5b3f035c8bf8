/*
 * Tests the main menu against captures kept in the Progress object, which lives on across scene
 * changes. It also covers hover and press animations, the star's clip, a delayed sound, a random
 * pool and the screen mode. Character reads the MainMenu component again on each call, so it sees
 * the menu loaded most recently. Count counts printed lines equal to a given text.
 */
using System.Linq;
using System.Text.RegularExpressions;
using DragonBones;
using UnityEngine;
using Xunit;

public class MenuTests
{
    static MainMenu.MenuCharacter Character(int index) => GameObject.Find("MainMenu Script").GetComponent<MainMenu>().menuCharacters[index];

    /// <summary>
    /// The escaped text is anchored at both ends per line, with an optional carriage return, so
    /// lines that merely contain it are not counted.
    /// </summary>
    static int Count(string line) => Regex.Matches(Play.Printed, "^" + Regex.Escape(line) + "\r?$", RegexOptions.Multiline).Count;

    [Fact]
    public void MenuShowsCapturesFromTheProgressObject()
    {
        Play.Start(1, "wait 0.1");
        Progress progress = Progress.progress;
        Assert.True(progress);
        Assert.Null(GameObject.Find("UnoSelection"));

        // Capturing character 1 shows Dos's prize and happy clips, along with the hover pairs
        // Salto/Lamida and Excitacion/Molestia.
        Play.Capture(1);
        Play.Type("call ChangeScene 0", "wait 0.1");
        Assert.Same(progress, Progress.progress);
        Assert.NotNull(GameObject.Find("DosPrize"));
        Assert.Null(GameObject.Find("UnoPrize"));
        Assert.Equal("DosFeliz", Play.Clip("Dos"));
        Assert.Equal("DosSelectFeliz", Character(1).selectionCharaterShow.animation.lastAnimationName);
        Assert.Equal(new[] { "Salto", "Lamida", "Excitacion", "Molestia" },
            new[] { Character(1).resetAnimacion0.OnMouse, Character(1).resetAnimacion0.ExitMouse, Character(1).resetAnimacion1.OnMouse, Character(1).resetAnimacion1.ExitMouse });
        Assert.Null(GameObject.Find("SpecialLevel"));

        // On the next menu visit, Dos is back to normal clips and the Hola/Chao pair.
        Play.Type("call ChangeScene 0", "wait 0.1");
        Assert.Equal("DosNormal", Play.Clip("Dos"));
        Assert.Equal("DosSelectNormal", Character(1).selectionCharaterShow.animation.lastAnimationName);
        Assert.Equal(new[] { "Hola", "Chao" }, new[] { Character(1).resetAnimacion0.OnMouse, Character(1).resetAnimacion0.ExitMouse });

        // With characters 1 and 2 both captured, SpecialLevel shows, playing Brillo, and
        // BeforeLevel2 moves.
        Play.Capture(2);
        Play.Type("call ChangeScene 0", "wait 0.1");
        Assert.Equal("Brillo", Play.Clip("SpecialLevel"));
        Assert.Equal(new Vector3(-132, -108, 0), GameObject.Find("BeforeLevel2").transform.localPosition);
    }

    [Fact]
    public void HoverAndPressPlayTheFactoryArmature()
    {
        // "point UnoHello" hovers the object, and a bare "point" leaves it: Hola plays on enter,
        // Chao on exit.
        Play.Start(1, "wait 0.1", "point UnoHello");
        Assert.NotNull(GameObject.Find("UnoHello").GetComponent<UnityArmatureComponent>());
        Assert.Equal("Hola", Play.Clip("UnoHello"));
        Play.Type("point");
        Assert.Equal("Chao", Play.Clip("UnoHello"));

        // Pressing while hovering still ends on Chao, opens UnoPanel and hides UnoTitle.
        Play.Type("point UnoHello", "click UnoHello");
        Assert.Equal("Chao", Play.Clip("UnoHello"));
        Assert.NotNull(GameObject.Find("UnoPanel"));
        Assert.Null(GameObject.Find("UnoTitle"));
    }

    [Fact]
    public void StarLoopsItsClipFromTheStart()
    {
        Play.Start(1, "wait 0.1");
        // Exactly one such line shows the clip is started once.
        Assert.Equal(1, Count("Star plays Brillo, times -1"));
    }

    [Fact]
    public void ClickPlaysTheSoundLater()
    {
        // No sound after 1.4 seconds, then one after 1.6 seconds. Each of the two later clicks
        // gets its own delayed sound, making three.
        Play.Start(1, "wait 0.1", "click Song", "wait 1.4");
        Assert.Equal(0, Count("Song plays its sound"));
        Play.Type("wait 0.2", "click Song", "click Song", "wait 1.6");
        Assert.Equal(3, Count("Song plays its sound"));
    }

    [Fact]
    public void PoolShowsOneRandomEntry()
    {
        Play.Start(3, "wait 0.1");
        string[] pool = { "Pool0", "Pool1", "Pool2" };
        // GameObject.Find returns only active objects, so exactly one pool entry is shown.
        Assert.Single(pool, name => GameObject.Find(name));
        string[] shown = Enumerable.Range(0, 12).Select(i =>
        {
            Play.Type("call NewRandomObject");
            return Assert.Single(pool, name => GameObject.Find(name));
        }).Distinct().ToArray();
        // Across twelve redraws, all three entries appear.
        Assert.Equal(3, shown.Length);
    }

    [Fact]
    public void MenuHalvesTheScreenAndLevelsKeepItWindowed()
    {
        Play.Start(1, "wait 0.1");
        // The menu runs at 960x540 fullscreen. After a second in a level, the screen is 1280x720
        // windowed, printed once.
        Assert.Equal((960, 540, true), (Screen.width, Screen.height, Screen.fullScreen));
        Play.Type("call ChangeScene 1", "wait 1");
        Assert.Equal((1280, 720, false), (Screen.width, Screen.height, Screen.fullScreen));
        Assert.Equal(1, Count("Screen 1280x720 windowed"));
    }
}
