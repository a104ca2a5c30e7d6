/*
 * Plays rounds from the menu. StartRound presses play and waits out the transition. Meet steers
 * the player into a right or wrong answer, and WaitUntilGone lets a group pass unmet. The tests
 * check how each outcome changes the score texts, reported sounds, speeds, colours and saved best
 * score, and what ultra mode and game over set. The last test calls GameDinamic directly to trace
 * group sizes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : GameTest {

    [Fact]
    public void PlayStartsARoundOfTheChosenStage() {
        StartRound();

        string expression = Text("Expression");
        // A Sum round starts with single digit plus single digit.
        Assert.Matches(@"^\d\+\d$", expression);
        Assert.Equal("Score: 0", Text("Score"));
        Assert.Equal("Sum", Text("RoundStage"));
        Assert.Contains("sound: music: sum", Lines);
        Assert.Equal(150, Get<PlayerMoviment>().turnSpeed);

        var answers = Answers();
        // Three answers come per group. An answer is right exactly when its text equals the
        // evaluated expression, and at least one is right.
        Assert.Equal(3, answers.Count);
        Assert.All(answers, a => Assert.Equal(a.isRightAnswer(), a.GetComponentInChildren<UnityEngine.UI.Text>().text == MathExpressions.Evaluate(expression).ToString()));
        Assert.Contains(answers, a => a.isRightAnswer());
        // The clone's list holds its own answers, and each shape's collider takes the image's size.
        EnemyParent group = answers[0].GetComponentInParent<EnemyParent>();
        Assert.All(group._enemiesArr, e => Assert.Same(group.transform, e.transform.parent));
        Assert.Equal(2.4f, answers[0].GetComponentInChildren<BoxCollider2D>().size.x);
    }

    [Fact]
    public void MeetingTheRightAnswerScoresAndBringsTheNextGroup() {
        StartRound();
        string first = Text("Expression");
        EnemyParent firstGroup = Answers()[0].GetComponentInParent<EnemyParent>();
        Enemy met = Answers().First(e => e.isRightAnswer());

        Meet(true);

        // The met right answer's images turn green but keep their own alpha.
        Assert.All(met.GetComponentsInChildren<UnityEngine.UI.Image>(), i => Assert.Equal(new Color(0, 1, 0, i.color.a), i.color));
        Assert.Equal("Score: 1", Text("Score"));
        Assert.Contains("sound: right", Lines);
        // Meeting the right answer brings a new group with a new expression. Two seconds later,
        // every answer of the first group is destroyed.
        Assert.NotSame(firstGroup, Answers()[0].GetComponentInParent<EnemyParent>());
        Assert.Contains(Answers(), a => a.GetComponentInChildren<UnityEngine.UI.Text>().text == MathExpressions.Evaluate(Text("Expression")).ToString() && a.isRightAnswer());
        Run(2);
        Assert.All(firstGroup._enemiesArr, e => Assert.False(e));
    }

    [Fact]
    public void AGroupNobodyMeetsIsJumpedAndTheNextComesFaster() {
        StartRound();
        float speed = Get<EnemyControl>()._enemyResizeSpeed;
        WaitUntilGone(Answers()[0].GetComponentInParent<EnemyParent>());

        Assert.Contains("sound: jump", Lines);
        Assert.Equal("Score: 0", Text("Score"));
        // Letting one group pass raises _enemyResizeSpeed by 0.015 in all, written as 0.005 plus
        // 0.01, to four decimals.
        Assert.Equal(speed + 0.005f + 0.01f, Get<EnemyControl>()._enemyResizeSpeed, 4);
        Assert.False(Answers()[0].GetComponentInParent<EnemyParent>()._fadeCalled);
    }

    [Fact]
    public void AWrongAnswerEndsTheRoundKeepsTheBestAndFadesBackToTheMenu() {
        StartRound();
        Meet(true);
        Enemy met = Answers().First(e => !e.isRightAnswer());
        EnemyParent group = Meet(false);

        Assert.All(met.GetComponentsInChildren<UnityEngine.UI.Image>(), i => Assert.Equal(new Color(1, 0, 0, i.color.a), i.color));
        Assert.Contains("sound: wrong", Lines);
        // After one right answer and a wrong one, the game-over panel shows 1 as both score and
        // best. The best is saved under SumHighestScore, the camera zoom stops, and the met group
        // stops resizing.
        Assert.True(Get<GameDinamic>()._gameOverPanel.activeSelf);
        Assert.Equal("1", Text("GameOverScore"));
        Assert.Equal("1", Text("HighestScore"));
        Assert.Contains("3</color> for <i>ultra  mode</i>", Text("NextLevelWarning"));
        Assert.Equal(1, PlayerPrefs.GetInt("SumHighestScore"));
        Assert.False(Get<CameraControl>()._zoomEffectOn);
        Assert.False(group.GetComponent<ResizeByTime>()._canResize);

        // About 4.5 s after the wrong answer the game is back in the menu, where the stage's best
        // reads 1.
        Run(4.5f);
        Assert.Equal("Menu", Engine.sceneName);
        Assert.Equal("1", Text("StageBest"));
        // One point in Sum unlocks Minus.
        Do("next");
        Assert.Equal("Minus", Text("StageName"));
        Assert.Equal("play", Text("PlayText"));
    }

    [Fact]
    public void ReachingTheUltraTriggerAppliesTheUltraValues() {
        StartRound();
        // Three right answers reach the ultra trigger. The extra 1.1 s lets the switch take effect
        // before the checks.
        for (int i = 0; i < 3; i++) {
            Meet(true);
        }
        Run(1.1f);

        Assert.Contains("sound: ultra mode (pitch 1.25)", Lines);
        Assert.Equal(220, Get<PlayerMoviment>().turnSpeed);
        Assert.Equal(40, Get<PlayerMoviment>().rotateGameObj.GetComponent<Rotate>().turnSpeed);
        Assert.Equal(1.25f, Camera.main.GetComponent<AudioSource>().pitch);
        // The ultra colours, magenta to cyan, all with full blue, reach the camera.
        Assert.Equal(1, Camera.main.backgroundColor.b, 3);
        Assert.Equal(StageController._currentStage._ultraMode.colorsArr, Object.FindObjectOfType<MenuFront>()._backgroundColorChanger.GetComponent<ColorSetter>()._colorsArr);
        // In ultra mode the maximum resize speed becomes 0.36.
        Assert.Equal(0.36f, Get<EnemyControl>()._maxResizeSpeed, 4);
    }

    [Fact]
    public void GroupsGrowByOneAnswerEveryFewGroupsUpToTheLargestShape() {
        LoadMenu();
        GameDinamic dinamic = Get<GameDinamic>();
        int[] counts = new int[9];
        for (int i = 0; i < counts.Length; i++) {
            dinamic.IncreaseEnemies();
            counts[i] = dinamic.GetNumberOfEnemies();
        }

        // Nine calls give sizes of 3, 3, 4, 4, 5, 5, 6, 6, 6: a group grows by one every second
        // call and stops at 6, and the shape index ends at 3.
        Assert.Equal(new[] { 3, 3, 4, 4, 5, 5, 6, 6, 6 }, counts);
        Assert.Equal(3, dinamic.GetCurrentForm());
    }
}
