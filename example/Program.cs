/*
 * Drives the game from console commands: Main registers the scene builders, loads "Splash", then
 * reads lines of a command word and optional seconds until input ends or the game asks to quit.
 * Each command steps the engine in fixed frames, by holding a key, pressing and releasing an
 * on-screen pad, or calling a button's click handler and running one frame. After each command
 * Print shows a changed scene name, the engine's reported lines, each visible text whose content
 * changed, and the live answers with their angles around the centre.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds the scenes, runs the frames that each typed command needs and
/// prints what the screen would show and the speakers play.
/// </summary>
public static class Program {

    /// <summary>
    /// Seconds of game time per frame; Run divides by it, so 1 second is 20 frames.
    /// </summary>
    public const float FrameTime = 0.05f;

    /// <summary>
    /// The last content printed for each Text, keyed by reference, so Print repeats a text only
    /// when it changes.
    /// </summary>
    static readonly Dictionary<Text, string> _shownTexts = new Dictionary<Text, string>(ReferenceEqualityComparer.Instance);
    static string _shownScene;

    public static void Main() {
        // Invariant culture keeps number formatting in texts and the parsing below the same on
        // every machine.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        SceneManager.LoadScene("Splash");
        Print();

        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null) {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) {
                continue;
            }
            // The second word is the duration; a missing or unparsable one gives 1, so "left 0.5"
            // holds left for half a second and "left x" for a whole one.
            float seconds = words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float s) ? s : 1;
            Console.WriteLine("> " + line.Trim());
            // An unknown word prints the command list; Print still runs afterwards.
            if (!Command(words[0], seconds)) {
                Console.WriteLine("commands: wait S, left S, right S, pad-left S, pad-right S, next, previous, play, mute, close, quit");
            }
            Print();
        }
    }

    /// <summary>Runs frames of FrameTime for the given seconds.</summary>
    public static void Run(float aSeconds) {
        // Rounds to the nearest whole frame with a floor of one, so "wait 0" still runs a frame
        // and 0.07 s gives round(1.4) = 1 frame.
        for (int i = 0; i < Math.Max(1, (int)Math.Round(aSeconds / FrameTime)); i++) {
            Engine.Step(FrameTime);
        }
    }

    /// <summary>Carries out one command; false when it is unknown.</summary>
    public static bool Command(string aCommand, float aSeconds) {
        // Looked up before the switch, so it may be null where the scene has no StageController;
        // Press then reports the button as absent.
        StageController stages = UnityEngine.Object.FindObjectOfType<StageController>();
        switch (aCommand) {
            case "wait": Run(aSeconds); return true;
            case "left": HoldKey(KeyCode.LeftArrow, aSeconds); return true;
            case "right": HoldKey(KeyCode.RightArrow, aSeconds); return true;
            case "pad-left": HoldPad("PadLeft", aSeconds); return true;
            case "pad-right": HoldPad("PadRight", aSeconds); return true;
            case "next": Press(stages, a => a.SetStageSelection(true)); return true;
            case "previous": Press(stages, a => a.SetStageSelection(false)); return true;
            case "play": Press(stages, a => a.PlayLevel()); return true;
            case "mute": Press(UnityEngine.Object.FindObjectOfType<SoundTools>(), a => a.Mute()); return true;
            // FindGameObjectWithTag finds only active objects, so "close" works only while the
            // tutorial is shown.
            case "close": Press(GameObject.FindGameObjectWithTag("Tutorial"), a => a.GetComponent<ButtonTools>().DesactivateObj()); return true;
            case "quit": Press(GameObject.FindGameObjectWithTag("GameController"), a => a.GetComponent<ButtonTools>().ExitApplication()); return true;
        }
        return false;
    }

    /// <summary>A button's click: its handler, then one frame.</summary>
    static void Press<T>(T aButtonOwner, Action<T> aClick) where T : UnityEngine.Object {
        // Uses UnityEngine.Object's bool conversion, so a destroyed owner counts as absent, like
        // null.
        if (!aButtonOwner) {
            Console.WriteLine("(that button is not on the screen)");
            return;
        }
        aClick(aButtonOwner);
        // One frame lets the click's effects run before Print reads the screen.
        Run(FrameTime);
    }

    static void HoldKey(KeyCode aKey, float aSeconds) {
        Input.SetKey(aKey, true);
        Run(aSeconds);
        Input.SetKey(aKey, false);
    }

    static void HoldPad(string aPad, float aSeconds) {
        // Pads are found by object name among the scene's EventTrigger objects.
        GameObject pad = Engine.Objects<EventTrigger>().FirstOrDefault(t => t.gameObject.name == aPad)?.gameObject;
        if (!pad) {
            Console.WriteLine("(that button is not on the screen)");
            return;
        }
        ExecuteEvents.Execute(pad, new PointerEventData(EventSystem.current), ExecuteEvents.pointerDownHandler);
        Run(aSeconds);
        // The pad may be gone after the frames, for example after a scene change, so the release
        // is sent only if it still exists.
        if (pad) {
            ExecuteEvents.Execute(pad, new PointerEventData(EventSystem.current), ExecuteEvents.pointerUpHandler);
        }
    }

    /// <summary>The angle of a point around the centre, in whole degrees from 0 to 359.</summary>
    public static int AngleOf(Vector3 aPosition) {
        // Atan2 gives -180..180 degrees; adding 360 and taking the remainder maps it to 0..359, so
        // a point at (0, -3) gives -90 + 360 = 270, and 359.6 rounds to 360 and wraps to 0.
        return ((int)Math.Round(Math.Atan2(aPosition.y, aPosition.x) * 180 / Math.PI) + 360) % 360;
    }

    /// <summary>Prints the reported lines, each visible text that changed, and the answers of a round.</summary>
    static void Print() {
        if (Engine.sceneName != _shownScene) {
            _shownScene = Engine.sceneName;
            Console.WriteLine("scene: " + _shownScene);
        }
        foreach (string line in Engine.TakeReport()) {
            Console.WriteLine("  " + line);
        }
        // Texts under an Enemy slot are left out here because the answers line below reports them
        // with their angles.
        foreach (Text text in Engine.Objects<Text>().Where(t => t.isActiveAndEnabled && t.transform.parent?.GetComponent<Enemy>() == null)) {
            if (!_shownTexts.TryGetValue(text, out string shown) || shown != text.text) {
                _shownTexts[text] = text.text;
                Console.WriteLine("  [" + text.gameObject.name + "] " + text.text);
            }
        }
        // Groups whose fade has been called are skipped, so only answers still in play are listed.
        List<Enemy> answers = Engine.Objects<Enemy>().Where(a => !a.GetComponentInParent<EnemyParent>()._fadeCalled).ToList();
        Player player = UnityEngine.Object.FindObjectOfType<Player>();
        if (answers.Count > 0 && player) {
            // Each answer's text with the angle of its collider's object; the answer whose angle
            // matches the player's is the one the player meets.
            Console.WriteLine("  answers: " + string.Join(", ", answers.Select(a => a.GetComponentInChildren<Text>().text + " at " + AngleOf(a.GetComponentInChildren<Collider2D>().transform.position) + "°"))
                + " | player at " + AngleOf(player.transform.position) + "°");
        }
    }
}
