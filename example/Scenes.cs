/*
 * Builds each scene of the game in code and registers its builder with the engine by build index:
 * Menu under 0, and Level under 1 to 3 for characters 0 to 2. The builders make objects through
 * Make, Clickable and Armature and fill the public fields of the game's components by hand. Level
 * lays out its tiles in the top-row-first order that Program.PrintBoard reads by index, so Size
 * and the loop order must stay in step with it.
 */
using System.Collections.Generic;
using DragonBones;
using UnityEngine;

/// <summary>
/// The build's scenes, made in code: 0 is the menu, 1 to 3 the levels of characters 0 to 2.
/// </summary>
public static class Scenes
{
    public const int GroundLayer = 8;
    public const int Size = 7;
    public static readonly string[] Characters = { "Uno", "Dos", "Tres" };

    public static void Register()
    {
        Engine.Register(0, Menu);
        for (int i = 0; i < Characters.Length; i++)
        {
            // Each pass needs its own copy because the lambda captures the variable itself:
            // capturing i would leave all three builders reading 3 and indexing past the end of
            // Characters.
            int character = i;
            Engine.Register(i + 1, () => Level(character));
        }
    }

    static GameObject Make(string name, float x = 0, float y = 0, bool shown = true)
    {
        GameObject obj = new GameObject(name);
        obj.transform.position = new Vector3(x, y);
        // Hidden objects are skipped by Find and get no Awake when the scene loads, and no hide
        // line prints here because Engine.Log is muted while a scene builds.
        obj.SetActive(shown);
        return obj;
    }

    static GameObject Clickable(string name, float x, float y)
    {
        GameObject obj = Make(name, x, y);
        // The stub collider's radius is 0.5, so a press that falls within 0.5 of the position
        // lands on this object.
        obj.AddComponent<CircleCollider2D>();
        return obj;
    }

    static UnityArmatureComponent Armature(string name, float x = 0, float y = 0, bool shown = true)
    {
        return Make(name, x, y, shown).AddComponent<UnityArmatureComponent>();
    }

    /// <summary>
    /// A 7x7 hex board of tiles "c,r" centred on the origin, its edge tagged "Final Grounds", and a
    /// ring one tile outside tagged "Finish Grounds".
    /// </summary>
    static void Level(int character)
    {
        List<Ground> grounds = new List<Ground>();
        // r runs from 7 down to -1 and c from -1 to 7, giving 81 tiles with the top row first,
        // which is the order PrintBoard reads as row * 9 + column.
        for (int r = Size; r >= -1; r--)
        {
            for (int c = -1; c <= Size; c++)
            {
                // Odd rows shift half a tile to the right and rows are 0.866 (about √3/2) apart,
                // so each neighbour is about 1 away; for example "3,3" gets x = 3 + 0.5 - 3.5 = 0
                // and y = 0.
                GameObject tile = Clickable(c + "," + r, c + (r % 2 != 0 ? 0.5f : 0) - 3.5f, 0.866f * (r - 3));
                tile.layer = GroundLayer;
                bool ring = c < 0 || r < 0 || c == Size || r == Size;
                bool edge = c == 0 || r == 0 || c == Size - 1 || r == Size - 1;
                // The ring test goes first, so "-1,0", which also passes the edge test, is tagged
                // Finish Grounds; only "3,3" becomes Initial Ground.
                tile.tag = ring ? "Finish Grounds" : edge ? "Final Grounds" : c == 3 && r == 3 ? "Initial Ground" : "Untagged";
                tile.AddComponent<SpriteRenderer>();
                Ground ground = tile.AddComponent<Ground>();
                ground.groundLayer = 1 << GroundLayer;
                // Against the 0.5 colliders, a 0.6 circle reaches centres up to 1.1 away: that
                // takes in the six neighbours at about 1, but not the next tiles out at about
                // 1.73.
                ground.radius = 0.6f;
                ground.inEntity = tile.tag == "Initial Ground";
                grounds.Add(ground);
            }
        }

        Entity entity = Make("Entity").AddComponent<Entity>();
        entity.characterName = Characters[character];
        entity.characterNumber = character;
        entity.armature = Armature(Characters[character]);
        entity.groundLayer = 1 << GroundLayer;
        entity.radius = 0.6f;
        entity.speed = 2;
        entity.timeToResetAnim = 0.5f;
        entity.allGrounds = grounds;
        entity.activarUno = new[] { Make("GameOver", shown: false) };
        entity.activarDos = new[] { Make("Captured", shown: false) };

        GameController controller = Make("GameController").AddComponent<GameController>();
        // PrintBoard prints # for any tile whose colour is not white, so a tile in this grey
        // prints as #.
        controller.m_NewColor = new Color(0.4f, 0.4f, 0.4f);
        controller.groundDetection = 1 << GroundLayer;
        controller.number = 6;

        Make("Resolution").AddComponent<Resolution>();
    }

    static ResetAnimation Reset(string name, float x, float y, string[] clips, GameObject show, GameObject hide)
    {
        ResetAnimation reset = Clickable(name, x, y).AddComponent<ResetAnimation>();
        reset.factory = name;
        reset.OnMouse = clips[0];
        reset.ExitMouse = clips[1];
        reset.activarUno = new[] { show };
        reset.desactivarUno = new[] { hide };
        return reset;
    }

    static void Menu()
    {
        GameObject progressPrefab = new GameObject("Progress") { tag = "Progress" };
        Progress progress = progressPrefab.AddComponent<Progress>();
        progress.entitiesCaptured = new bool[Characters.Length];
        progress.entitiesCapturedSpoted = new bool[Characters.Length];
        // Once out of the scene, the prefab gets no Awake or Update, Find cannot see it and loads
        // never destroy it, while Instantiate can still copy it along with its Progress tag.
        Engine.Prefab(progressPrefab);

        MainMenu menu = Make("MainMenu Script").AddComponent<MainMenu>();
        menu.progressPrefab = progressPrefab;
        menu.menuCharacters = new MainMenu.MenuCharacter[Characters.Length];
        for (int i = 0; i < Characters.Length; i++)
        {
            string name = Characters[i];
            // Characters stand 4 apart on x, and each one's Hello and Touch buttons sit 1 apart at
            // y 2, so their 0.5 colliders never overlap.
            float x = 4 * i;
            GameObject panel = Make(name + "Panel", x, -4, false);
            GameObject title = Make(name + "Title", x, -3);
            MainMenu.MenuCharacter character = new MainMenu.MenuCharacter
            {
                charactersName = name,
                charaterShow = Armature(name, x),
                characterShowStates = new[] { name + "Normal", name + "Feliz" },
                selectionCharaterShow = Armature(name + "Selection", x, 1),
                selectionCharaterShowStates = new[] { name + "SelectNormal", name + "SelectFeliz" },
                resets0 = new[] { "Hola", "Chao", "Salto", "Lamida" },
                resets1 = new[] { "Excitacion", "Molestia" },
                prize = Make(name + "Prize", x, -2, false)
            };
            character.resetAnimacion0 = Reset(name + "Hello", x, 2, character.resets0, panel, title);
            character.resetAnimacion1 = Reset(name + "Touch", x + 1, 2, character.resets1, panel, title);
            menu.menuCharacters[i] = character;
        }
        menu.beforeLevel = new[] { Make("BeforeLevel1", 0, 4).transform, Make("BeforeLevel2", 4, 4).transform };

        // It is made without a collider, so Press and Point never land on it.
        GameObject star = Make("SpecialLevel", 8, 4, false);
        StarAnimation special = star.AddComponent<StarAnimation>();
        special.animacionn = star.AddComponent<UnityArmatureComponent>();
        special.OnMouse = "Brillo";
        menu.specialLevel = star;

        GameObject looping = Make("Star", 0, 6);
        StarAnimation1 loop = looping.AddComponent<StarAnimation1>();
        loop.animacionn = looping.AddComponent<UnityArmatureComponent>();
        loop.OnMouse = "Brillo";

        Aleatore aleatore = Make("Aleatore").AddComponent<Aleatore>();
        aleatore.objectPool = new[] { Make("Pool0", shown: false), Make("Pool1", shown: false), Make("Pool2", shown: false) };

        GameObject song = Clickable("Song", -4, 0);
        ActiveTistSong tist = song.AddComponent<ActiveTistSong>();
        tist.Audio = song.AddComponent<AudioSource>();
        tist.TimeSongTist = 1.5f;

        Make("HalfResolution").AddComponent<SetHalfResolution>();
        Make("AnimationCostante").AddComponent<AnimationCostante>();
    }
}
