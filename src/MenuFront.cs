using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menu's object: starts the game animation and colours the background.
/// </summary>
public class MenuFront : MonoBehaviour {

    public ColorChanger _backgroundColorChanger;

    /// <summary>
    /// The "StartGame" state sets up the round when it ends.
    /// </summary>
    public void StartGame() {
        GetComponent<Animator>().Play("StartGame");
    }

    public void SetCameraColor(List<Color> colors) {
        _backgroundColorChanger.GetComponent<ColorSetter>().UpdateColorChanger(colors);
    }
}
