/*
 * Tests the hex-tile level through typed commands (click, wait, call), checking tile tints and
 * blocked flags, the entity's route fields and the armature clip shown. Each test begins with
 * Play.Start or Play.Level, which start the program from a seed before any other command.
 * Play.Level waits 1.1 seconds into the level before returning, so clicks count. The start tests
 * wait less, so their clicks fall in the level's first moments.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    [Fact]
    public void LevelStartTintsSixTilesPlaysStandingAndIgnoresEarlyClicks()
    {
        // Only 0.1 seconds pass in the level, so the click below comes before the 1.1 seconds that
        // Play.Level waits.
        Play.Start(1, "wait 0.1", "call ChangeScene 1", "wait 0.1");
        Ground[] tinted = Play.Tinted;
        // The start tints six tiles, all blocked, and never the centre tile 3,3.
        Assert.Equal(6, tinted.Length);
        Assert.All(tinted, g => Assert.True(g.blocked));
        Assert.DoesNotContain(Play.Tile("3,3"), tinted);
        Assert.Equal("UnoStanding", Play.Clip("Uno"));
        // A route is already chosen before any click.
        Assert.NotEmpty(Entity.entity.selectedBestWay);

        // This early click must leave the count at six and set no target point.
        Play.Type("click " + Play.Around(2)[0].name);
        Assert.Equal(6, Play.Tinted.Length);
        Assert.False(Entity.entity.wayAvailablePoint);
    }

    [Fact]
    public void StartRerollsTakenTiles()
    {
        // If a seed's random picks collided or hit the centre, that seed would end with fewer than
        // six tints or a blocked 3,3.
        for (int seed = 0; seed < 40; seed++)
        {
            Play.Start(seed, "wait 0.1", "call ChangeScene 1");
            Assert.Equal(6, Play.Tinted.Length);
            Assert.False(Play.Tile("3,3").blocked);
        }
    }

    [Fact]
    public void ClickBlocksTileAndEntityWalksToNeighbour()
    {
        Play.Level(1, 0);
        Ground clicked = Play.Around(2)[0];
        Play.Type("click " + clicked.name);
        Assert.True(clicked.blocked);
        // The clicked tile becomes the seventh tinted tile.
        Assert.Equal(7, Play.Tinted.Length);
        Transform target = Entity.entity.wayAvailablePoint;
        Assert.Contains(target.GetComponent<Ground>(), Play.Around(1));
        // The walk clip is one of the three directional clips, chosen by the step's direction.
        Assert.Contains(Play.Clip("Uno"), new[] { "UnoLadoDerecha", "UnoAbajoIzquierda", "UnoArribaIzquierda" });

        // While it walks, a click changes nothing.
        Play.Type("click " + Play.Around(2).Last().name);
        Assert.Equal(7, Play.Tinted.Length);

        // One step takes less than 0.6 seconds. After it, the entity stands on the target and the
        // clip returns to standing.
        Play.Type("wait 0.6");
        Assert.Equal(target.position, Entity.entity.transform.position);
        Assert.True(target.GetComponent<Ground>().inEntity);
        Assert.Equal("UnoStanding", Play.Clip("Uno"));

        // A click on a tinted tile or on the entity's own tile changes nothing.
        Play.Type("click " + clicked.name, "click " + target.name);
        Assert.Equal(7, Play.Tinted.Length);
        Assert.False(Entity.entity.wayAvailablePoint);
    }

    /// <summary>
    /// Each row is a neighbour's offset from the centre. Side neighbours use LadoDerecha, lower
    /// ones AbajoIzquierda and upper ones ArribaIzquierda. The facing sign sets the armature's x
    /// scale: (1, 0) gives 0.7, and (-1, 0) gives -0.7.
    /// </summary>
    [Theory]
    [InlineData(-1, 0, "LadoDerecha", -1)]
    [InlineData(1, 0, "LadoDerecha", 1)]
    [InlineData(-0.5f, -0.866f, "AbajoIzquierda", 1)]
    [InlineData(0.5f, -0.866f, "AbajoIzquierda", -1)]
    [InlineData(-0.5f, 0.866f, "ArribaIzquierda", 1)]
    [InlineData(0.5f, 0.866f, "ArribaIzquierda", -1)]
    public void DirectionChoosesClipAndFacing(float x, float y, string clip, int facing)
    {
        Play.Level(1, 0);
        // The target is set directly to the tile within 0.1 of (x, y), bypassing a click.
        Entity.entity.wayAvailablePoint = Entity.entity.allGrounds.First(g => Vector3.Distance(g.transform.position, new Vector3(x, y)) < 0.1f).transform;
        Entity.entity.DetermineAngle();
        Assert.Equal("Uno" + clip, Play.Clip("Uno"));
        Assert.Equal(facing * 0.7f, Entity.entity.armature.transform.localScale.x);
    }

    [Fact]
    public void BlockingTheRouteSearchesANewOne()
    {
        Play.Level(0, 0);
        // The first tile of the route that is left to walk.
        Ground NextOnRoute() => Entity.entity.selectedBestWay.Skip(Entity.entity.numberOfWay).Select(t => t.GetComponent<Ground>()).First(g => !g.inEntity);
        Ground onRoute = NextOnRoute();
        Play.Type("click " + onRoute.name);
        // Blocking a tile on the route prints this line and picks a route without it, with a new
        // target set.
        Assert.Contains("Way Blocked!, Searching New Way", Play.Printed);
        Assert.DoesNotContain(onRoute.transform, Entity.entity.selectedBestWay);
        Assert.True(Entity.entity.wayAvailablePoint);

        // Off the board's centre too, each route found steps away from the entity.
        Play.Type("wait 0.6");
        onRoute = NextOnRoute();
        Play.Type("click " + onRoute.name);
        Vector3 at = Entity.entity.transform.position;
        Assert.NotEqual(new Vector3(0, 0), at);
        // Every non-empty candidate route must lead outward: its second point is farther from the
        // entity than its first.
        foreach (var way in new[] { Entity.entity.bestWayList0, Entity.entity.bestWayList1, Entity.entity.bestWayList2, Entity.entity.bestWayList3, Entity.entity.bestWayList4, Entity.entity.bestWayList5 }.Where(w => w.Count > 0))
        {
            Assert.True(Vector3.Distance(way[1].position, at) > Vector3.Distance(way[0].position, at), way[0].name + " to " + way[1].name);
        }
    }

    [Fact]
    public void EntityEscapesThroughTheRing()
    {
        Play.Level(1, 0);
        // Each click blocks the free tile farthest from the entity, so no wall forms near it. The
        // loop stops once gameOver is set, or after 20 clicks.
        for (int click = 0; click < 20 && !Entity.entity.gameOver; click++)
        {
            Ground far = Entity.entity.allGrounds.Where(g => !g.blocked && !g.inEntity)
                .OrderBy(g => Vector3.Distance(g.transform.position, Entity.entity.transform.position)).Last();
            Play.Type("click " + far.name, "wait 0.6");
        }
        Assert.True(Entity.entity.gameOver);
        Play.Type("wait 0.6");
        // Around(0) is the free tile under the entity, which must be an edge tile tagged Finish
        // Grounds.
        Assert.Equal("Finish Grounds", Play.Around(0)[0].tag);
        Assert.Equal("Fuera", Play.Clip("Uno"));
        // The GameOver object is absent here and appears within two more seconds.
        Assert.Null(GameObject.Find("GameOver"));
        Play.Type("wait 2");
        Assert.NotNull(GameObject.Find("GameOver"));

        int tinted = Play.Tinted.Length;
        Play.Type("click " + Play.Around(2)[0].name);
        Assert.Equal(tinted, Play.Tinted.Length);
    }

    [Fact]
    public void WalledInEntityShakesAndWandersInside()
    {
        Play.Level(1, 0);
        // Around(2) is the free ring two steps out. All but its first tile are blocked directly,
        // and the click closes the ring.
        Ground[] wall = Play.Around(2);
        foreach (Ground ground in wall.Skip(1))
        {
            ground.blocked = true;
        }
        Play.Type("click " + wall[0].name, "wait 0.6");
        Assert.True(Entity.entity.confinement);
        Assert.Equal("UnoShake", Play.Clip("Uno"));
        // Within 1.1 of the centre means the entity stays inside the ring.
        Assert.True(Vector3.Distance(Entity.entity.transform.position, new Vector3(0, 0)) < 1.1f);
    }

    [Fact]
    public void EntityWithNoFreeNeighbourIsCaptured()
    {
        Play.Start(1, "wait 0.1");
        // Capture(1) enters ChangeScene 2 and blocks every free neighbour. Only index 1 of
        // entitiesCaptured becomes true.
        Play.Capture(1);
        Assert.Contains("No way available!", Play.Printed);
        Assert.NotNull(GameObject.Find("Captured"));
        Assert.Equal(new[] { false, true, false }, Progress.progress.entitiesCaptured);
    }

    [Fact]
    public void ButtonsReloadAndChangeScene()
    {
        // Character 2 is build index 3, and ReloadScene keeps that index.
        Play.Level(1, 2);
        Assert.Equal(2, Entity.entity.characterNumber);
        Entity first = Entity.entity;
        Play.Type("click " + Play.Around(2)[0].name, "call ReloadScene");
        Assert.NotSame(first, Entity.entity);
        Assert.Equal(3, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        // The reload brings back six tints, so the earlier click's tint does not survive it.
        Assert.Equal(6, Play.Tinted.Length);

        Play.Type("call ChangeScene 0");
        Assert.NotNull(GameObject.Find("MainMenu Script"));
        // Scene 0 is the menu, with no entity left.
        Assert.False(Entity.entity);
    }
}
