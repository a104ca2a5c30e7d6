using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example's scenes through the stand-in, as the program joins them, from a clean engine.
/// </summary>
public abstract class GameTest {
    protected readonly List<string> Lines = new List<string>();

    protected GameTest() {
        Engine.Reset();
        UnityEngine.Random.InitState(11);
        Scenes.Register();
    }

    protected void Run(float aSeconds) {
        Program.Run(aSeconds);
        Lines.AddRange(Engine.TakeReport());
        Assert.DoesNotContain(Lines, l => l.StartsWith("exception"));
    }

    protected void Do(string aCommand, float aSeconds = 1) {
        Assert.True(Program.Command(aCommand, aSeconds));
        Lines.AddRange(Engine.TakeReport());
    }

    protected void LoadMenu() {
        SceneManager.LoadScene("Menu");
        Run(0.1f);
    }

    protected void StartRound() {
        LoadMenu();
        Do("play");
        Run(1.1f);
    }

    protected static GameObject Controller => GameObject.FindGameObjectWithTag("GameController");

    protected static T Get<T>() => Controller.GetComponent<T>();

    protected static string Text(string aName) => Engine.Objects<UnityEngine.UI.Text>().First(t => t.gameObject.name == aName).text;

    /// <summary>The answers of the group that is still coming.</summary>
    protected static List<Enemy> Answers() =>
        Engine.Objects<Enemy>().Where(e => !e.GetComponentInParent<EnemyParent>()._fadeCalled).ToList();

    static float Angle(Component aPart) => Program.AngleOf(aPart.transform.position);

    /// <summary>Turns the player with the arrow keys to face a right or a wrong answer, then waits until they meet.</summary>
    protected EnemyParent Meet(bool aRight) {
        Enemy target = Answers().First(e => e.isRightAnswer() == aRight);
        float turn = (Angle(target.GetComponentInChildren<Collider2D>()) - Angle(Object.FindObjectOfType<Player>()) + 540) % 360 - 180;
        Do(turn > 0 ? "left" : "right", System.Math.Abs(turn) / Get<PlayerMoviment>().turnSpeed);
        return WaitUntilGone(target.GetComponentInParent<EnemyParent>());
    }

    /// <summary>Runs frames until the group fades, met or passed.</summary>
    protected EnemyParent WaitUntilGone(EnemyParent aGroup) {
        for (int i = 0; i < 400 && !aGroup._fadeCalled; i++) {
            Run(Program.FrameTime);
        }
        Assert.True(aGroup._fadeCalled);
        return aGroup;
    }
}
