using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from cleared saved data and scene "Scene" freshly loaded, as the start loads it;
// what the game prints (audio, ads, leaderboard, log) is kept in output.
public abstract class Play
{
    /// <summary>
    /// Console output is routed here for every test.
    /// </summary>
    protected readonly StringWriter output = new StringWriter();

    protected Play()
    {
        // Also removes objects kept across loads, so nothing leaks from the last test.
        foreach (var g in Engine.scene.ToArray()) Object.Destroy(g);
        PlayerPrefs.DeleteAll();
        // Static counters outlive scene loads, so they are reset by hand.
        Game.count = 0;
        ADS.countGame = 2;
        // Fixed seed makes obstacle placement repeat run to run.
        Random.InitState(1);
        System.Console.SetOut(output);
        Example.Load();
    }

    protected static Menu menu => Object.FindObjectOfType<Menu>();
    protected static Player player => Object.FindObjectOfType<Player>();
    protected static SaveOrLoad saved => Object.FindObjectOfType<SaveOrLoad>();
    protected static GameObject Named(string name) => Engine.scene.First(g => g.name == name);

    protected static void Frame() => Engine.Run(1 / 60f);

    // The first obstacle placed in the shaft, waiting up to 10 s for it.
    protected static GameObject FirstObstacle()
    {
        // 600 frames at 60 per second is 10 s.
        for (int frame = 0; frame < 600 && Objects.main.Obstacle.Count == 0; frame++) Frame();
        return Objects.main.Obstacle[0];
    }

    // Opens the upgrades panel and taps the skill, as a player does in play.
    protected static void UseSkill(int skill)
    {
        menu.UpGradesTap();
        menu.SkillTap(skill);
    }

    protected static void Restart()
    {
        menu.Restart();
        // The reloaded scene starts on the next frame.
        Frame();
    }

    protected static void Die()
    {
        player._health = 0;
        // Zero health is acted on only in the next frame.
        Frame();
    }

    /// <summary>
    /// Drag this large holds the body in place, as if stuck.
    /// </summary>
    protected static void Freeze(Player p) => p.GetComponent<Rigidbody2D>().drag = 1e9f;
}
