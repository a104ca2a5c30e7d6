/*
 * Builds small scenes by hand: each test adds components to new GameObjects and sets their fields
 * directly, then runs the clock. It checks transforms, colours, scene names or the engine's report
 * lines. Ads count as not ready until a test calls Advertisement.Initialize("test", true), so the
 * ad tests first run without it and check that nothing was shown. Keys are pressed through
 * Input.SetKey in Hold, and GUI.Click presses a GUI button by its label.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The parts that the example's scenes use little or not at all, put on objects as a scene would
/// hold them.
/// </summary>
public class PartsTests : GameTest {

    /// <summary>
    /// Each shown ad adds one report line starting with "ad:", so the count of these lines is the
    /// count of ads.
    /// </summary>
    List<string> Ads() => Lines.Where(l => l.StartsWith("ad:")).ToList();

    /// <summary>
    /// Only r, g and b are compared, to three decimals; alpha is ignored.
    /// </summary>
    static void AssertColor(Color aExpected, Color aActual) {
        Assert.Equal(aExpected.r, aActual.r, 3);
        Assert.Equal(aExpected.g, aActual.g, 3);
        Assert.Equal(aExpected.b, aActual.b, 3);
    }

    /// <summary>The local turn about z, from -180 to 180 degrees.</summary>
    static float SignedZ(Transform aTransform) => (aTransform.localRotation.eulerAngles.z + 180) % 360 - 180;

    /// <summary>
    /// The key stays down for every frame of the run and is released only afterward.
    /// </summary>
    void Hold(KeyCode aKey, float aSeconds) {
        Input.SetKey(aKey, true);
        Run(aSeconds);
        Input.SetKey(aKey, false);
    }

    [Fact]
    public void TheAdButtonWaitsForAdsAndAClickShowsOne() {
        new GameObject("AdButton").AddComponent<UnityAdsButton>();
        Run(0.1f);
        // Before ads are initialized, the button shows only its waiting label.
        Assert.Contains("button: Waiting...", Lines);
        Assert.DoesNotContain("button: Show Ad", Lines);

        Advertisement.Initialize("test", true);
        Run(0.1f);
        Assert.Contains("button: Show Ad", Lines);
        Assert.Empty(Ads());

        // The button is found by its "Show Ad" label; one click gives exactly one ad.
        GUI.Click("Show Ad");
        Run(0.2f);
        Assert.Single(Ads());
    }

    [Fact]
    public void ShowAdOnStartShowsOneAdOnceAdsAreReady() {
        new GameObject("Intro").AddComponent<ShowAdOnStart>();
        Run(0.5f);
        // Nothing is shown while ads are not ready. Once they are, exactly one ad plays.
        Assert.Empty(Ads());

        Advertisement.Initialize("test", true);
        Run(0.5f);
        Assert.Equal(new[] { "ad: default" }, Ads());
    }

    [Fact]
    public void ShowAdWaitsOnceForAReadyAdAndInitiateWithAdShowsOneAtOnce() {
        // A minimal controller: PlayerMoviment steers the controller itself and has no steering
        // buttons, and AdManager points back at the same object.
        GameObject controller = new GameObject("GameController");
        controller.AddComponent<Fade>();
        PlayerMoviment moviment = controller.AddComponent<PlayerMoviment>();
        moviment.player = controller;
        moviment.eventObjs = new GameObject[0];
        AdManager adManager = controller.AddComponent<AdManager>();
        adManager._gameController = controller;

        // Two requests made before ads are ready still yield a single ad once ads become ready.
        adManager.ShowAd();
        adManager.ShowAd();
        Run(0.5f);
        Assert.Empty(Ads());

        Advertisement.Initialize("test", true);
        Run(0.5f);
        Assert.Single(Ads());
        Assert.False(AdManager._playingAd);

        // The report is taken without running a frame, so InitiateWithAd must show its ad within
        // the call itself.
        adManager.InitiateWithAd();
        Lines.AddRange(Engine.TakeReport());
        Assert.Equal(2, Ads().Count);
    }

    [Fact]
    public void ButtonToolsLoadScenesAndOpenLinks() {
        ButtonTools tools = new GameObject("Buttons").AddComponent<ButtonTools>();
        tools.LoadScene("Menu");
        Run(0.1f);
        // Loading a scene destroys the tools object, so the next steps use the ButtonTools on the
        // Menu scene's controller.
        Assert.False(tools);
        Assert.Equal("Menu", Engine.sceneName);

        tools = Get<ButtonTools>();
        tools.StartCoroutine(tools.LoadSceneByTime("Splash", 1));
        // LoadSceneByTime waits one second: at 0.9 s the scene is still Menu, and by 1.1 s it is
        // Splash.
        Run(0.9f);
        Assert.Equal("Menu", Engine.sceneName);
        Run(0.2f);
        Assert.Equal("Splash", Engine.sceneName);

        Get<ButtonTools>().OpenUrl("https://example.org/more-games");
        Run(0.05f);
        Assert.Contains("link: https://example.org/more-games", Lines);
    }

    [Fact]
    public void TheWorldFlipsEveryStepAndANestedRotationTakesTheOffset() {
        // The outer Rotate has no turnSpeed set, yet it turns at this stage's 20 degrees a second.
        StageController._currentStage = new Stage { _gameRotationSpeed = 20 };
        GameObject world = new GameObject("World");
        Rotate outer = world.AddComponent<Rotate>();
        RandomRotate randomRotate = world.AddComponent<RandomRotate>();
        randomRotate._constantRotationStep = 1;
        GameObject ring = new GameObject("Ring");
        ring.transform.SetParent(world.transform, false);
        Rotate inner = ring.AddComponent<Rotate>();
        inner._hasSpeedOffset = true;
        inner.turnSpeed = 5;

        outer.Initialize();
        inner.Initialize();
        randomRotate.Initialize();
        // The ring is set turning right, against the world's first step to the left.
        inner.RotateRight(true);

        // Left for a second, right for the next, left again; the ring turns right at 20 + 20, or 20 - 20
        // while the world turns right, so it keeps turning right at 20 in the world.
        float[] worldAngles = { 20, 0, 20 }, ringAngles = { -40, -40, -80 };
        for (int i = 0; i < 3; i++) {
            Run(1);
            Assert.Equal(worldAngles[i], SignedZ(world.transform), 2);
            Assert.Equal(ringAngles[i], SignedZ(ring.transform), 2);
        }
    }

    [Fact]
    public void TheMenuMusicNeverRepeatsTheLastSong() {
        for (int i = 0; i < 5; i++) {
            LoadMenu();
        }
        // Five menu loads must report five songs, and no song may follow itself.
        List<string> songs = Lines.Where(l => l.StartsWith("sound: menu music")).ToList();
        Assert.Equal(5, songs.Count);
        for (int i = 1; i < songs.Count; i++) {
            Assert.NotEqual(songs[i - 1], songs[i]);
        }
    }

    [Fact]
    public void TheBackgroundBlendsTowardTheLockedColoursOrTheStagesOwn() {
        LoadMenu();
        StageController stages = Get<StageController>();

        // Next goes to a locked stage, so the background blends between the locked colours.
        // Previous returns to the first stage's own pair.
        Do("next");
        Run(0.95f);
        AssertColor(Color.Lerp(stages._lockedStageColors[0], stages._lockedStageColors[1], 0.5f), Camera.main.backgroundColor);

        Do("previous");
        Run(0.95f);
        List<Color> own = stages._stagesArr[0]._colorsArr;
        AssertColor(Color.Lerp(own[0], own[1], 0.5f), Camera.main.backgroundColor);
    }

    [Fact]
    public void CameraZoom2MovesTheCameraBackAsTheReferenceShrinks() {
        Transform reference = new GameObject("Reference").transform;
        GameObject cameraGo = new GameObject("Camera");
        cameraGo.transform.position = new Vector3(1, 2, -10);
        CameraZoom2 zoom = new GameObject("Zoom").AddComponent<CameraZoom2>();
        zoom._scaleReference = reference;
        zoom._cameraTransform = cameraGo.transform;
        zoom._rate = 5;
        // A first short run lets the zoom start while the reference is still at scale 1.
        Run(0.05f);

        reference.localScale = new Vector3(0.6f, 0.6f, 1);
        Run(0.05f);
        // After the scale drops to 0.6, the camera must stand at z -12, with x and y at 0 instead
        // of its start of 1 and 2.
        Assert.Equal(new Vector3(0, 0, -12), cameraGo.transform.position);
    }

    [Fact]
    public void CameraZoomerSwingsZByMagOverThePeriod() {
        CameraZoomer zoomer = new GameObject("Zoomer").AddComponent<CameraZoomer>();
        zoomer.period = 2;
        zoomer.mag = 1.5f;
        zoomer.transform.position = new Vector3(0, 2, -10);
        Run(0.05f);

        // Z swings about its start of -10: up 1.5 to -8.5 one second on, then down 1.5 to -11.5
        // two seconds later. Peak to trough takes the 2 s period, so a full cycle takes 4 s.
        Run(1);
        Assert.Equal(new Vector3(0, 2, -8.5f), zoomer.transform.position);
        Run(2);
        Assert.Equal(new Vector3(0, 2, -11.5f), zoomer.transform.position);
    }

    [Fact]
    public void CopiesTakeTheReferencesScaleByTheRateAndItsWorldRotation() {
        GameObject parent = new GameObject("Parent");
        parent.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 10));
        Transform target = new GameObject("Target").transform;
        target.SetParent(parent.transform, false);
        target.localRotation = Quaternion.Euler(new Vector3(0, 0, 20));
        target.localScale = new Vector3(2, 4, 1);
        GameObject copy = new GameObject("Copy");
        CopyScale copyScale = copy.AddComponent<CopyScale>();
        copyScale._reference = target;
        copyScale._rate = 0.5f;
        copy.AddComponent<CopyRotation>()._target = target;
        Run(0.05f);

        // Scale (2, 4, 1) times the 0.5 rate gives (1, 2, 0.5). The copied rotation is the
        // target's world turn, 10 + 20 = 30, not its local 20.
        Assert.Equal(new Vector3(1, 2, 0.5f), copy.transform.localScale);
        Assert.Equal(30, copy.transform.eulerAngles.z, 3);
    }

    [Fact]
    public void CopyColorFollowsTheImageUntilStopped() {
        Image source = new GameObject("Source").AddComponent<Image>();
        source.color = Color.red;
        Image image = new GameObject("Copy").AddComponent<Image>();
        image.gameObject.AddComponent<CopyColor>()._parentImg = source;
        // CopyColor on a camera sets its background colour rather than an image colour.
        Camera camera = new GameObject("Camera").AddComponent<Camera>();
        camera.gameObject.AddComponent<CopyColor>()._parentImg = source;
        Run(0.05f);
        Assert.Equal(Color.red, image.color);
        Assert.Equal(Color.red, camera.backgroundColor);

        // Stopping the image's copy leaves the camera's copy running, so only the camera follows
        // the change to green.
        image.GetComponent<CopyColor>().StopCopy();
        source.color = Color.green;
        Run(0.05f);
        Assert.Equal(Color.red, image.color);
        Assert.Equal(Color.green, camera.backgroundColor);
    }

    [Fact]
    public void SmothRotationTurnsAtItsRateAndStopsOnTheTarget() {
        SmothRotation smooth = new GameObject("Dial").AddComponent<SmothRotation>();
        smooth.turningRate = 90;
        smooth.SetBlendedEulerAngles(new Vector3(0, 0, 45));
        // At 90 degrees a second, 0.25 s covers half of the 45 degrees. By 0.75 s the dial has
        // reached 45 and does not overshoot.
        Run(0.25f);
        Assert.Equal(22.5f, smooth.transform.eulerAngles.z, 2);
        Run(0.5f);
        Assert.Equal(45, smooth.transform.eulerAngles.z, 3);

        // Once the target is reached, a rotation set from outside is left alone and not pulled
        // back.
        smooth.transform.rotation = Quaternion.identity;
        Run(0.1f);
        Assert.Equal(Quaternion.identity, smooth.transform.rotation);
    }

    [Fact]
    public void TheArrowKeysMoveAlongTheForwardAxisAndTurn() {
        GameObject mover = new GameObject("Mover");
        // A 90-degree turn about y points the forward axis along +x.
        mover.transform.localRotation = Quaternion.Euler(new Vector3(0, 90, 0));
        mover.AddComponent<TransformFunctions>();
        Hold(KeyCode.UpArrow, 0.5f);
        Hold(KeyCode.DownArrow, 0.2f);
        // Forward for 0.5 s and back for 0.2 s nets 0.3 s, and 3 units implies 10 units a second.
        Assert.Equal(new Vector3(3, 0, 0), mover.transform.position);

        mover.transform.localRotation = Quaternion.identity;
        Hold(KeyCode.LeftArrow, 0.4f);
        // Left for 0.4 s turns z to -20, seen as 340; right for 0.2 s turns back 10, to 350. Both
        // imply 50 degrees a second.
        Assert.Equal(340, mover.transform.eulerAngles.z, 2);
        Hold(KeyCode.RightArrow, 0.2f);
        Assert.Equal(350, mover.transform.eulerAngles.z, 2);
    }

    [Fact]
    public void DestroyOnContactRemovesTheOtherCollidersParent() {
        GameObject hazard = new GameObject("Hazard");
        hazard.AddComponent<BoxCollider2D>();
        hazard.AddComponent<DestroyOnContact>();
        GameObject shape = new GameObject("Shape");
        GameObject edge = new GameObject("Edge");
        edge.transform.SetParent(shape.transform, false);
        edge.AddComponent<BoxCollider2D>();
        // At x 5 the colliders do not touch and the shape survives. At 0.5 they overlap, and the
        // edge's parent is destroyed while the hazard stays.
        shape.transform.position = new Vector3(5, 0, 0);
        Run(0.1f);
        Assert.True(shape);

        shape.transform.position = new Vector3(0.5f, 0, 0);
        Run(0.1f);
        Assert.False(shape);
        Assert.True(hazard);
    }

    [Fact]
    public void EnteringTheOnOffStateHidesTheObject() {
        GameObject banner = new GameObject("Banner");
        Animator animator = banner.AddComponent<Animator>();
        // Show lasts one second and then moves to Off, whose OnOffBehaviour hides the object. The
        // object is active at 0.5 s and inactive by 1.1 s.
        animator.AddState("Show", 1, "Off");
        animator.AddState("Off", 1, null, new OnOffBehaviour());
        Run(0.5f);
        Assert.True(banner.activeSelf);
        Run(0.6f);
        Assert.False(banner.activeSelf);
    }
}
