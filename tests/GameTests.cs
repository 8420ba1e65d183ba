/*
 * Plays the example scene under xUnit. Each test class derives from SceneTest, whose constructor
 * resets LevelMaster's lives, score and level and PlaneScript's spawn flag, then builds a fresh
 * Level. That state and Engine's scene are static, so the assembly switches off parallel runs.
 * Tests advance frames with Run, RunUntil and NextJumper, fake contacts with Level.Hit and taps
 * with SendMessage. They then check the scene, the statics and which sounds are playing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays on the example's scene, with the game's static state set as a new game has it.
public abstract class SceneTest
{
    protected readonly Level level;

    protected SceneTest()
    {
        LevelMaster.lives = 3;
        LevelMaster.score = 0;
        LevelMaster.currentLevel = 1;
        // A previous test leaves the flag set to true, so it is cleared here and drops wait for
        // LevelMaster.Start to set it again.
        PlaneScript.isThisTimeToSpawn = false;
        level = new Level();
    }

    protected static bool InScene(GameObject o) => Engine.Objects.Contains(o);
}

public class PlaneTests : SceneTest
{
    [Fact]
    public void DropsAJumperAtEachPointOnceTheLevelStartsAndLeavesAtLeftWall()
    {
        LevelMaster master = Engine.Objects.First(o => o.name == "LevelMaster").GetComponent<LevelMaster>();
        // A disabled script is skipped by Engine, so its Start, which starts the drops, cannot run
        // during these 150 frames.
        master.enabled = false;
        level.Run(15);
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Man(Clone)");
        Assert.Equal(8, level.Plane.transform.position.x);

        master.enabled = true;
        // One frame is enough for the re-enabled LevelMaster to run its Start.
        level.Run(Level.Frame);
        Assert.True(Level.IsPlaying("Plane"));
        foreach (float point in Level.DropPoints)
            Assert.InRange(level.NextJumper().transform.position.x, point - 0.5f, point + 0.05f);
        level.RunUntil(() => level.Plane.transform.position.x <= level.LeftWall.transform.position.x);
        Assert.Equal(5, Engine.Objects.Count(o => o.name == "Man(Clone)"));

        Level.Hit(level.Plane, level.LeftWall);
        // Destroyed objects leave the scene only at the end of a frame, so one frame is run before
        // checking.
        level.Run(Level.Frame);
        Assert.False(InScene(level.Plane));
        Assert.False(Level.IsPlaying("Plane"));
    }
}

public class JumperContactTests : SceneTest
{
    GameObject Land(GameObject on)
    {
        GameObject man = level.NextJumper();
        Level.Hit(man, on);
        return man;
    }

    [Fact]
    public void WithoutParachuteOnTheShipALifeIsLost()
    {
        GameObject man = Land(level.Ship);
        Assert.Equal(2, LevelMaster.lives);
        Assert.Equal(0, LevelMaster.score);
        Assert.True(Level.IsPlaying("Hit"));
        // 1.5 seconds is 15 frames.
        level.Run(1.5f);
        Assert.False(InScene(man));
    }

    [Fact]
    public void TheHelicopterTakesALifeAndIsRemovedASecondLater()
    {
        GameObject man = Land(level.Helicopter);
        // A later contact with the sea must not take a second life from the same jumper.
        Level.Hit(man, level.BottomWall);
        Assert.Equal(2, LevelMaster.lives);
        level.Run(0.5f);
        Assert.True(InScene(level.Helicopter));
        level.Run(1);
        Assert.False(InScene(level.Helicopter));
        Assert.False(InScene(man));
        Assert.False(Level.IsPlaying("Helicopter"));
        Assert.True(Level.IsPlaying("Hit"));
    }

    [Fact]
    public void ABirdGivesALife()
    {
        GameObject man = Land(level.Bird);
        level.Run(2);
        Assert.Equal(4, LevelMaster.lives);
        Assert.True(InScene(man));
        Assert.False(Level.IsPlaying("Birds"));
        Assert.True(Level.IsPlaying("Bonus"));
    }

    [Fact]
    public void TheSeaTakesALifeAndShowsTheShark()
    {
        GameObject man = Land(level.BottomWall);
        Assert.Equal(2, LevelMaster.lives);
        // Child 1 is the Shark, by the order Level adds the children.
        Assert.True(man.transform.GetChild(1).gameObject.activeSelf);
        Assert.True(Level.IsPlaying("Shark"));
        level.Run(1);
        Assert.False(InScene(man));
    }

    [Fact]
    public void AnotherJumperOrThePlaneChangesNothing()
    {
        GameObject man = Land(level.Plane);
        // The second jumper hits the first one.
        Level.Hit(man, level.NextJumper());
        level.Run(2);
        Assert.Equal(3, LevelMaster.lives);
        Assert.Equal(0, LevelMaster.score);
        Assert.True(InScene(man));
        Assert.False(man.GetComponent<Animator>().enabled);
    }
}

public class ParachuteTests : SceneTest
{
    [Fact]
    public void ATapOpensTheParachuteAndTheJumperScoresOnTheShip()
    {
        GameObject man = level.NextJumper();
        man.SendMessage("OnMouseDown");
        Assert.True(man.transform.GetChild(0).gameObject.activeSelf);

        Level.Hit(man, level.Ship);
        Assert.Equal(1, LevelMaster.score);
        Assert.Equal(3, LevelMaster.lives);
        Assert.True(Level.IsPlaying("Bonus"));
        level.Run(0.5f);
        Assert.True(InScene(man));
        level.Run(1);
        Assert.False(InScene(man));
    }
}

public class ShipTests : SceneTest
{
    /// <summary>
    /// With the camera at the origin, size 5 and a 1920 by 1080 screen, screen x 0 maps to (0 - 1)
    /// * 5 * 1920 / 1080 ≈ -8.889, and Screen.width maps to about 8.889.
    /// </summary>
    static float Edge(float screenX) => Camera.main.ScreenToWorldPoint(new Vector2(screenX, 0)).x;

    GameObject RunUntilCopied(string name)
    {
        // RunUntil throws a TimeoutException if no copy appears within 600 frames.
        level.RunUntil(() => Engine.Objects.Any(o => o.name == name));
        return Engine.Objects.First(o => o.name == name);
    }

    [Fact]
    public void AtTheLeftEdgeAShipPutsACopyAtTheRightEdgeAndGoesTenSecondsLater()
    {
        GameObject copy = RunUntilCopied("Ship(Clone)");
        Assert.True(level.Ship.transform.position.x <= Edge(0));
        Assert.Equal(Edge(Screen.width), copy.transform.position.x, 0.001);
        level.Run(9.5f);
        Assert.Equal(2, Engine.Objects.Count(o => o.tag == "Ship"));
        Assert.True(InScene(level.Ship));
        level.Run(1);
        Assert.False(InScene(level.Ship));
        // Instantiate appends "(Clone)" to the source's name, so the copy's own copy carries it
        // twice.
        Assert.Equal(Edge(Screen.width), RunUntilCopied("Ship(Clone)(Clone)").transform.position.x, 0.001);
    }

    [Fact]
    public void FromLevelThreeTheShipIsShrunkAndLoweredBeforeItIsCopied()
    {
        LevelMaster.currentLevel = 3;
        GameObject copy = RunUntilCopied("Ship(Clone)");
        foreach (GameObject ship in new[] { level.Ship, copy })
        {
            // The copy keeps localScale because Instantiate copies the Transform's public fields,
            // while its position comes from the Instantiate argument.
            Assert.Equal(new[] { 0.25f, 0.4f, 0.4f }, new[] { ship.transform.localScale.x, ship.transform.localScale.y, ship.transform.localScale.z });
            Assert.Equal(-3.5f, ship.transform.position.y);
        }
    }
}
