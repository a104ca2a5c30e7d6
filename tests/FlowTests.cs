using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

public class FlowTests : GameTest {

    [Fact]
    public void TheSplashFadesIntoTheMenuAndTheTutorialOutlivesIt() {
        SceneManager.LoadScene("Splash");
        // At 2.5 s the splash is still up and loading; by 4 s the menu has loaded, so the switch
        // falls between the two.
        Run(2.5f);
        Assert.Equal("Splash", Engine.sceneName);
        Assert.Equal("Loading.", Text("Loading"));
        Assert.True(Get<Fade>().isLoadingALevel);
        Assert.NotNull(Object.FindObjectOfType<Animator>().GetComponentInParent<Canvas>());

        Run(1.5f);
        Assert.Equal("Menu", Engine.sceneName);
        Assert.Equal("Sum", Text("StageName"));
        // The object tagged Tutorial is still present in the menu after the splash scene is gone.
        // The close command then removes it.
        Assert.True(GameObject.FindGameObjectWithTag("Tutorial"));

        Do("close");
        Assert.False(GameObject.FindGameObjectWithTag("Tutorial"));
    }

    [Fact]
    public void TheWheelShowsLockedStagesAndKeepsThemClosed() {
        LoadMenu();
        Do("previous");
        // From the first stage, stepping back only plays the locked sound.
        Assert.Contains("sound: locked", Lines);

        Do("next");
        Do("next");
        Do("next");
        Run(0.5f);
        // Three steps on, the stage is locked, and its name line gives the unlock condition
        // instead: a score of 2 at Minus.
        Assert.Equal("do <color=#67FF5AFF>2</color> at <i>Minus</i> to unlock.", Text("StageName"));
        Assert.Equal("locked", Text("PlayText"));
        Assert.Equal(240, Get<StageController>()._playLevelButton.transform.eulerAngles.z, 2);

        // The report is cleared, so the check below shows that pressing play on a locked stage
        // gives only the locked sound. The menu animator stays in its Menu state.
        Lines.Clear();
        Do("play");
        Run(1.5f);
        Assert.Equal(new[] { "sound: locked" }, Lines.ToArray());
        Assert.Equal("Menu", Object.FindObjectOfType<MenuFront>().GetComponent<Animator>().stateName);
    }

    [Fact]
    public void TheSceneTransitionCountShowsAnAdAfterAFewPlays() {
        LoadMenu();
        // Forcing the bother panel with a bare object as its prefab shows the pop-up being put
        // under the canvas on the first play, with no ad yet.
        Get<BotherPlayer>()._callBotherPanel = true;
        Get<BotherPlayer>()._botherPopUpPrefab = new GameObject("BotherPopUp");
        Do("play");
        Run(1.1f);
        Assert.Contains(Engine.Objects<Transform>(), t => t.gameObject.name == "BotherPopUp" && t.parent == Object.FindObjectOfType<Canvas>().transform);
        Assert.DoesNotContain(Lines, l => l.StartsWith("ad:"));

        // Two more menu loads add scene transitions, so the next play reaches the count that shows
        // an ad.
        LoadMenu();
        LoadMenu();
        // A pointer-down on the second steering button leaves it held into the ad.
        ExecuteEvents.Execute(Get<PlayerMoviment>().eventObjs[1], new PointerEventData(null), ExecuteEvents.pointerDownHandler);
        Do("play");
        Run(1.1f);

        Assert.Contains("ad: default", Lines);
        // The ad's end releases the steering buttons.
        float angle = Get<PlayerMoviment>().player.transform.localRotation.eulerAngles.z;
        Run(0.5f);
        Assert.Equal(angle, Get<PlayerMoviment>().player.transform.localRotation.eulerAngles.z, 2);
    }

    [Fact]
    public void SteeringTurnsThePlayerBothWays() {
        LoadMenu();
        Transform pivot = Get<PlayerMoviment>().player.transform;

        // Both steps imply 50 degrees a second: left for 0.5 s gives 25, and right for 0.2 s takes
        // 10 off, leaving 15.
        Do("pad-left", 0.5f);
        Assert.Equal(25, pivot.localRotation.eulerAngles.z, 1);
        Do("right", 0.2f);
        Assert.Equal(15, pivot.localRotation.eulerAngles.z, 1);
    }

    [Fact]
    public void MuteSilencesTheGameAndSwapsTheButtonPicture() {
        LoadMenu();
        Do("mute");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("sound off", Get<SoundTools>().soundButton.GetComponent<UnityEngine.UI.Image>().sprite.name);
        Do("next");
        // With the game muted, sounds are still reported, but they are marked as muted.
        Assert.Contains("sound: next (muted)", Lines);

        Do("mute");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("sound on", Get<SoundTools>().soundButton.GetComponent<UnityEngine.UI.Image>().sprite.name);
    }

    [Fact]
    public void TheCameraZoomsOutAndBackToItsStartNotTheOrigin() {
        StartRound();
        // Camera z stays negative here, so nearest starts at -100 to collect the largest z and
        // farthest starts at 0 to collect the smallest. The zoom must swing between -10 and -12
        // and never come nearer than -10.
        float nearest = -100, farthest = 0;
        for (int i = 0; i < 120; i++) {
            Run(Program.FrameTime);
            nearest = System.Math.Max(nearest, Camera.main.transform.position.z);
            farthest = System.Math.Min(farthest, Camera.main.transform.position.z);
        }
        Assert.Equal(-10, nearest, 3);
        Assert.Equal(-12, farthest, 3);
    }

    [Fact]
    public void AMovingObjectIsDestroyedOnceItStops() {
        GameObject mover = new GameObject("Mover");
        MoveTo moveTo = mover.AddComponent<MoveTo>();
        moveTo._targetPosition = new Vector3(3, 4, 0);
        moveTo._speed = 5;
        mover.AddComponent<DestroyIfStop>()._checkRate = 0.25f;

        // The target is 5 units away at 5 units a second, so the mover arrives at 1 s. At 0.9 s it
        // is still moving. By 1.3 s, a check every 0.25 s has found it stopped and destroyed it.
        Run(0.9f);
        Assert.True(moveTo.GetMovingState());
        Assert.True(mover);
        Run(0.4f);
        Assert.False(mover);
    }

    [Fact]
    public void QuitEndsTheRun() {
        LoadMenu();
        Do("quit");
        Assert.True(Application.quitRequested);
    }
}
