/*
 * Builds the Splash and Menu scenes in code and registers each builder with Engine under the name
 * that LoadScene uses. Each builder makes a hidden "Prefabs" root whose children (the fade panel
 * and the answer groups) are templates for components to clone later. Splash holds a loading text,
 * a hidden tutorial and a controller that moves on to Menu behind a fade. Menu puts every gameplay
 * component on one GameController object and wires it by field to the canvas texts, the rotating
 * world with the player and enemy holder, three colour changers and the list of stages. Private
 * fields are set by reflection through Set.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes in code, as the editor's scene files would, from the project's own
/// components with the values a designer would set.
/// </summary>
public static class Scenes {

    /// <summary>Distance of the answer shapes from the centre before the group shrinks.</summary>
    public const float AnswerDistance = 6;
    /// <summary>
    /// Distance of the player from the centre; the player starts at (0, -3), which Program reports
    /// as 270°.
    /// </summary>
    public const float PlayerDistance = 3;

    public static void Register() {
        // Program loads "Splash" first, and the splash controller's _sceneToLoad names "Menu", so
        // these names must stay in step with both.
        Engine.RegisterScene("Splash", BuildSplash);
        Engine.RegisterScene("Menu", BuildMenu);
    }

    static GameObject Make(string aName, Transform aParent = null, float aX = 0, float aY = 0, float aZ = 0) {
        GameObject go = new GameObject(aName);
        if (aParent != null) {
            // Parenting with worldPositionStays false and setting the position afterwards makes
            // the given coordinates local to the parent.
            go.transform.SetParent(aParent, false);
        }
        go.transform.localPosition = new Vector3(aX, aY, aZ);
        return go;
    }

    static Text MakeText(string aName, Transform aParent, string aText = "") {
        Text text = Make(aName, aParent).AddComponent<Text>();
        text.text = aText;
        return text;
    }

    /// <summary>Sets a field as the inspector does, private ones included.</summary>
    static void Set(Component aTarget, string aField, object aValue) {
        // GetField on the component's own type finds its public and private instance fields, but
        // not private fields declared on a base class; a name it cannot find gives null and the
        // SetValue call throws, and a value of the wrong type throws too.
        aTarget.GetType().GetField(aField, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(aTarget, aValue);
    }

    /// <summary>
    /// Reads flat r, g, b triples, so six numbers give two colours; the length must be a multiple
    /// of three, or the last partial triple indexes past the array.
    /// </summary>
    static List<Color> Colors(params float[] aRgb) {
        List<Color> colors = new List<Color>();
        for (int i = 0; i < aRgb.Length; i += 3) {
            colors.Add(new Color(aRgb[i], aRgb[i + 1], aRgb[i + 2]));
        }
        return colors;
    }

    /// <summary>A panel whose single animator state fades the screen and then activates the loaded scene.</summary>
    static GameObject MakeFadePanel(Transform aPrefabs) {
        // Kept under the inactive Prefabs root; Fade.LoadSceneWithFade clones it onto the scene's
        // canvas when a load starts.
        GameObject panel = Make("FadePanel", aPrefabs);
        panel.AddComponent<Image>();
        panel.AddComponent<Animator>().AddState("FadeOut", 1f, null, new FadeBehaviour());
        return panel;
    }

    static void BuildSplash() {
        GameObject prefabs = Make("Prefabs");
        // The root is inactive, so templates under it do not wake or update; only their clones
        // run.
        prefabs.SetActive(false);

        Transform canvas = Make("Canvas").AddComponent<Canvas>().transform;
        Text loading = MakeText("Loading", canvas, "Loading");
        // An endless state, so the loading animation never ends on its own.
        loading.gameObject.AddComponent<Animator>().AddState("Loading", float.PositiveInfinity, null, new TextChanger());

        GameObject tutorial = Make("Tutorial");
        tutorial.tag = "Tutorial";
        tutorial.AddComponent<DontDestroyObj>();
        tutorial.AddComponent<ButtonTools>();
        MakeText("TutorialText", tutorial.transform, "Turn to meet the shape with the right answer before it reaches you.");
        // Hidden until shown, so Program's "close" command cannot find it until then.
        tutorial.SetActive(false);

        GameObject controller = Make("GameController");
        controller.tag = "GameController";
        controller.AddComponent<ButtonTools>();
        // Fade.LoadSceneWithFade calls GetComponent<ButtonTools>(), so this object needs the
        // ButtonTools added above.
        controller.AddComponent<Fade>()._fadePanelPrefab = MakeFadePanel(prefabs.transform);
        LoadSceneAtStart loader = controller.AddComponent<LoadSceneAtStart>();
        loader._sceneToLoad = "Menu";
        // The clip carries only a name and a length of 2 seconds.
        loader._splashAnimation = new AnimationClip { name = "Splash", length = 2f };
        loader._tutorial = tutorial;
    }

    /// <summary>
    /// A group of answers around the centre, one slot every 360 / sides degrees. Each shape meets the
    /// player, who stands PlayerDistance from the centre, only when the player faces it.
    /// </summary>
    static GameObject MakeEnemyPrefab(int aSides, Transform aPrefabs) {
        GameObject group = Make("Enemies" + aSides, aPrefabs);
        EnemyParent enemyParent = group.AddComponent<EnemyParent>();
        enemyParent._enemiesArr = new List<Enemy>();
        group.AddComponent<ResizeByTime>()._resizeLimit = 0.3f;

        for (int i = 0; i < aSides; i++) {
            GameObject slot = Make("Answer" + i, group.transform);
            // Slot i is turned i × 360 / sides degrees about z. With four sides the slots turn 0,
            // 90, 180 and 270 degrees, so the shape at local (0, 6) in slot 1 sits at (-6, 0),
            // which is 180°.
            slot.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, i * 360f / aSides));
            Enemy enemy = slot.AddComponent<Enemy>();
            slot.AddComponent<Image>();
            // _fadeSpeed is private, so it is set through reflection.
            Set(enemy, "_fadeSpeed", 2f);

            // The text sits at the same local point as the shape, which lets Program pair each
            // answer's text with its shape's angle.
            Make("Text", slot.transform, 0, AnswerDistance).AddComponent<Text>().gameObject.AddComponent<MantainRotatePosition>();

            GameObject shape = Make("Shape", slot.transform, 0, AnswerDistance);
            shape.AddComponent<Image>();
            shape.AddComponent<RectTransform>().sizeDelta = new Vector2(2.4f, 2.4f);
            shape.AddComponent<ColliderScaler>();
            // Program reads the angle from this collider's object, so the shape carries the
            // position that counts.
            shape.AddComponent<BoxCollider2D>();
            shape.AddComponent<ColorChangerCopy>();
            // The list order is the slot order, so index i is the answer turned i × 360 / sides
            // degrees.
            enemyParent._enemiesArr.Add(enemy);
        }
        return group;
    }

    static ColorChanger MakeColorChanger(string aName, List<Color> aColors) {
        GameObject go = Make(aName);
        // ColorChanger.Start reads its list from the ColorSetter on the same object, so both
        // components must be on it before the first frame.
        go.AddComponent<ColorSetter>()._colorsArr = aColors;
        ColorChanger changer = go.AddComponent<ColorChanger>();
        // Half a colour per second: blending one colour into the next takes 2 seconds.
        changer._changeSpeed = 0.5f;
        return changer;
    }

    static Stage MakeStage(string aName, string aSignals, string aMusic, int aUltraTrigger, float aSpeed, float aRotation, List<Color> aColors) {
        Stage stage = new Stage();
        stage._stageName = aName;
        // Each character is one operator that MathExpressions may draw, so "+-" gives '+' or '-'
        // between terms.
        stage._signals = aSignals.ToCharArray();
        stage._stageMusic = new AudioClip(aMusic, 60);
        stage._ultraModeScoreTrigger = aUltraTrigger;
        // Normal mode sets the maximum speed to twice the resize speed, so Sum's 0.12 gives 0.24.
        stage._normalMode = new NormalMode { enemyResizeSpeed = aSpeed, enemyMaxSpeed = aSpeed * 2, gameRotationSpeed = aRotation, playerTurnSpeed = 150, levelSoundPitch = 1, colorsArr = aColors };
        // Ultra mode scales the normal values: Sum becomes resize 0.18, maximum 0.36 and rotation
        // 40, with faster turning, a higher pitch and the same two colours in every stage.
        stage._ultraMode = new UltraMode { enemyResizeSpeed = aSpeed * 1.5f, enemyMaxSpeed = aSpeed * 3, gameRotationSpeed = aRotation * 2, playerTurnSpeed = 220, levelSoundPitch = 1.25f, colorsArr = Colors(1, 0, 1, 0, 1, 1) };
        return stage;
    }

    static Stage Locked(Stage aStage, int aPoints, string aStageThatUnlocks) {
        // Marks a stage as locked until the named stage reaches the given points.
        aStage._isLockedStage = true;
        aStage._pointsToUnlock = aPoints;
        aStage._stagesThatUnlocks = aStageThatUnlocks;
        return aStage;
    }

    static void BuildMenu() {
        GameObject prefabs = Make("Prefabs");
        // As in Splash, the inactive root keeps the answer groups and fade panel as templates
        // only.
        prefabs.SetActive(false);

        // The background changer is copied by the camera's ColorChangerCopy and handed to
        // MenuFront; the two enemy changers go to EnemyControl.
        ColorChanger background = MakeColorChanger("Background", Colors(0.1f, 0.1f, 0.3f, 0.2f, 0.1f, 0.4f));
        ColorChanger enemyColor1 = MakeColorChanger("EnemyColor1", Colors(1, 0.5f, 0, 1, 1, 0));
        ColorChanger enemyColor2 = MakeColorChanger("EnemyColor2", Colors(0, 0.5f, 1, 0, 1, 0.5f));

        GameObject cameraGo = Make("Main Camera", null, 0, 0, -10);
        // GameSetter reaches the camera's AudioSource through Camera.main, which needs this tag.
        cameraGo.tag = "MainCamera";
        cameraGo.AddComponent<Camera>();
        cameraGo.AddComponent<AudioSource>();
        cameraGo.AddComponent<ColorChangerCopy>()._toCopy = background;

        GameObject controller = Make("GameController");
        // Program's "quit" finds this object by this tag.
        controller.tag = "GameController";

        // The canvas: the stage wheel, the round's texts, the sound button, the game-over panel and
        // the on-screen steering buttons.
        Transform canvas = Make("Canvas").AddComponent<Canvas>().transform;
        GameObject playButton = Make("PlayButton", canvas);
        playButton.AddComponent<Button>();
        playButton.AddComponent<Image>();
        Text playText = MakeText("PlayText", playButton.transform);
        Text stageNameTxt = MakeText("StageName", canvas);
        Text stageHighestTxt = MakeText("StageBest", canvas);
        Text scoreTxt = MakeText("Score", canvas);
        Text timeTxt = MakeText("Time", canvas);
        Text expressionTxt = MakeText("Expression", canvas);
        Text roundStageTxt = MakeText("RoundStage", canvas);
        GameObject soundButton = Make("SoundButton", canvas);
        soundButton.AddComponent<Image>();

        GameObject gameOverPanel = Make("GameOverPanel", canvas);
        // A 3-second state that plays when GameDinamic.GameOver activates the panel.
        gameOverPanel.AddComponent<Animator>().AddState("GoFadeOut", 3f, null, new GoFadeOut());
        Text nextLevelTxt = MakeText("NextLevelWarning", gameOverPanel.transform);
        Text gameOverScoreTxt = MakeText("GameOverScore", gameOverPanel.transform);
        Text highestTxt = MakeText("HighestScore", gameOverPanel.transform);
        GameObject newRecord = MakeText("NewRecord", gameOverPanel.transform, "new record!").gameObject;
        gameOverPanel.SetActive(false);

        // Added before the pads so their handlers can capture it.
        PlayerMoviment moviment = controller.AddComponent<PlayerMoviment>();
        GameObject padLeft = Make("PadLeft", canvas);
        EventTrigger left = padLeft.AddComponent<EventTrigger>();
        // Pointer down starts turning and pointer up stops it; Program's pad commands send exactly
        // these two events.
        left.onPointerDown = () => moviment.RotateLeft(true);
        left.onPointerUp = () => moviment.RotateLeft(false);
        GameObject padRight = Make("PadRight", canvas);
        EventTrigger right = padRight.AddComponent<EventTrigger>();
        right.onPointerDown = () => moviment.RotateRight(true);
        right.onPointerUp = () => moviment.RotateRight(false);

        // The menu's object, whose animator starts the round when its "StartGame" state ends.
        GameObject menu = Make("Menu");
        MenuFront menuFront = menu.AddComponent<MenuFront>();
        menuFront._backgroundColorChanger = background;
        // _controller is private, so it is set through reflection.
        Set(menu.AddComponent<ControllerCallerAux>(), "_controller", controller);
        Animator menuAnimator = menu.AddComponent<Animator>();
        // The menu state is endless; MenuFront.StartGame switches to the 1-second "StartGame"
        // state, whose behaviours run when it ends.
        menuAnimator.AddState("Menu", float.PositiveInfinity, null, new MenuBehaviour());
        menuAnimator.AddState("StartGame", 1f, null, new CallSceneBehaviour(), new AdBehaviour());

        // The rotating world holds the player, PlayerDistance below the centre, and the answers.
        GameObject world = Make("World");
        Rotate rotate = world.AddComponent<Rotate>();
        rotate.turnSpeedBoost = 60;
        rotate.randomBooster = true;
        rotate._downRandomBoost = 3;
        rotate._upperRandomBoost = 6;
        rotate.boostDuration = 1;
        rotate._gameController = controller;
        RandomRotate randomRotate = world.AddComponent<RandomRotate>();
        randomRotate._randomRotate = true;
        randomRotate._downRandom = 2;
        randomRotate._upperRandom = 5;
        GameObject playerPivot = Make("PlayerPivot", world.transform);
        // The player hangs PlayerDistance below a pivot at the centre, and the pivot is what
        // PlayerMoviment receives, so turning the pivot moves the player on a circle of radius 3.
        GameObject player = Make("Player", playerPivot.transform, 0, -PlayerDistance);
        Player playerScript = player.AddComponent<Player>();
        playerScript._rightSound = new AudioClip("right", 0.5f);
        playerScript._wrongSound = new AudioClip("wrong", 1f);
        playerScript._wrongVoiceSound = new AudioClip("voice: wrong", 1f);
        // The player's box is far smaller than the 2.4-unit answer shapes.
        player.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        // Answer groups are spawned under this holder inside World, so they turn along with the
        // player.
        Transform enemyHolder = Make("EnemyHolder", world.transform).transform;

        moviment.player = playerPivot;
        moviment.rotateGameObj = world;
        moviment.eventObjs = new GameObject[] { padLeft, padRight };

        StageController stages = controller.AddComponent<StageController>();
        stages._rotationSpeed = 360;
        stages._playStageSound = new AudioClip("play", 0.5f);
        stages._nextSound = new AudioClip("next", 0.2f);
        stages._previousSound = new AudioClip("previous", 0.2f);
        stages._lockedStageSound = new AudioClip("locked", 0.3f);
        stages._lockedStageColors = Colors(0.3f, 0.3f, 0.3f, 0.2f, 0.2f, 0.2f);
        stages._playLevelButton = playButton;
        stages._playLevelText = playText;
        stages._menuFront = menuFront;
        stages._stageNameTxt = stageNameTxt;
        stages._stageHighestScoreTxt = stageHighestTxt;
        // The stages follow this list's order: Sum is open, Minus unlocks with 1 point in Sum, and
        // Times with 2 in Minus.
        stages._stagesArr.Add(MakeStage("Sum", "+", "music: sum", 3, 0.12f, 20, Colors(0.1f, 0.3f, 0.1f, 0.1f, 0.4f, 0.3f)));
        stages._stagesArr.Add(Locked(MakeStage("Minus", "+-", "music: minus", 3, 0.15f, 30, Colors(0.3f, 0.1f, 0.1f, 0.4f, 0.2f, 0.1f)), 1, "Sum"));
        stages._stagesArr.Add(Locked(MakeStage("Times", "+-*", "music: times", 5, 0.18f, 40, Colors(0.1f, 0.1f, 0.3f, 0.3f, 0.1f, 0.4f)), 2, "Minus"));

        // Added before ScoreControl, because the GetComponent<GameSetter>() below must find it.
        controller.AddComponent<GameSetter>();
        GameDinamic dinamic = controller.AddComponent<GameDinamic>();
        // GameDinamic starts with 3 answers and adds one each time two groups have passed: the
        // third group holds 4 and the fifth holds 5, up to the 6 that the last prefab holds.
        dinamic._firstNumberOfEnemies = 3;
        dinamic._groupsToIncrease = 2;
        dinamic._gameOverPanel = gameOverPanel;

        EnemyControl enemyControl = controller.AddComponent<EnemyControl>();
        enemyControl._resizeStep = 0.005f;
        enemyControl._jumpQuestionStep = 0.01f;
        // Order matters: GameDinamic caps the count at the last prefab's size and picks the first
        // prefab with enough slots, so 4 answers use "Enemies4" at index 1.
        enemyControl._enemyPrefabs = new GameObject[] { MakeEnemyPrefab(3, prefabs.transform), MakeEnemyPrefab(4, prefabs.transform), MakeEnemyPrefab(5, prefabs.transform), MakeEnemyPrefab(6, prefabs.transform) };
        enemyControl._enemyHolder = enemyHolder;
        enemyControl._enemy1_ColorChanger = enemyColor1;
        enemyControl._enemy2_ColorChanger = enemyColor2;
        enemyControl._jumpQuestionSound = new AudioClip("jump", 0.5f);
        enemyControl._jumpVoiceSound = new AudioClip("voice: too slow", 1f);

        TextControl textControl = controller.AddComponent<TextControl>();
        textControl._expressionText = expressionTxt;
        // Two terms from 1 to 9 with the stage's operators, for example "7-3".
        textControl._numberOfTerms = 2;
        textControl._minValue = 1;
        textControl._maxValue = 9;
        controller.AddComponent<MathExpressions>();

        ScoreControl scoreControl = controller.AddComponent<ScoreControl>();
        scoreControl._scoreText = scoreTxt;
        scoreControl._nextLevelWarning = nextLevelTxt;
        scoreControl._highestScoreText = highestTxt;
        scoreControl._gameOverScoreText = gameOverScoreTxt;
        scoreControl._stageName = roundStageTxt;
        scoreControl._newHighScoreSound = new AudioClip("new record", 1f);
        scoreControl._ultraModeSound = new AudioClip("ultra mode", 1f);
        scoreControl._newRecordWarning = newRecord;
        scoreControl._gameSetterController = controller.GetComponent<GameSetter>();

        Score score = controller.AddComponent<Score>();
        score._timeTxt = timeTxt;
        // timeStepUpdate is private, so it is set through reflection.
        Set(score, "timeStepUpdate", 0.5f);

        SoundTools soundTools = controller.AddComponent<SoundTools>();
        soundTools.soundButton = soundButton;
        soundTools.buttonOn = new Sprite { name = "sound on" };
        soundTools.buttonOff = new Sprite { name = "sound off" };
        soundTools._swapSounds = true;
        Set(soundTools, "_soundsToSwap", new AudioClip[] { new AudioClip("menu music A", 90), new AudioClip("menu music B", 90) });

        CameraControl cameraControl = controller.AddComponent<CameraControl>();
        Set(cameraControl, "_zoomInSpeed", 1f);
        Set(cameraControl, "_zoomOutSpeed", 1f);
        Set(cameraControl, "_zoomOutTurboSpeed", 4f);
        Set(cameraControl, "_zoomInTurboSpeed", 4f);
        // The zoom-out position lies two units behind the camera's starting z of -10.
        Set(cameraControl, "_zoomOutPosition", new Vector3(0, 0, -12));

        AdManager adManager = controller.AddComponent<AdManager>();
        Set(adManager, "timeToCheckAds", 5f);
        Set(adManager, "gameID", "example-game");
        adManager.SetController(controller, false);
        adManager._gameController = controller;

        BotherPlayer botherPlayer = controller.AddComponent<BotherPlayer>();
        botherPlayer._numberOfTransitionToBother = 1;
        botherPlayer._numberOfPlayingTimeToStartsAds = 2;

        // This Fade looks up ButtonTools only when a load starts, so adding ButtonTools on the
        // next line is soon enough.
        controller.AddComponent<Fade>()._fadePanelPrefab = MakeFadePanel(prefabs.transform);
        controller.AddComponent<ButtonTools>();
    }
}
