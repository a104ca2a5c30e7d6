using System.Collections.Generic;
using UnityEngine;

public class ColorSetter : MonoBehaviour {
    public List<Color> _colorsArr;

    // Start is called before the first frame update
    void Start() {

    }

    public List<Color> GetColorsArr() {
        return _colorsArr;
    }

    /// <summary>
    /// Stores the given list itself, not a copy, and passes it on to ColorChanger.
    /// </summary>
    public void UpdateColorChanger(List<Color> colorsArr) {
        _colorsArr = colorsArr;
        GetComponent<ColorChanger>().UpdateColorsArr(_colorsArr);
    }

    // Update is called once per frame
    void Update() {

    }
}
