using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Blends from one colour of its list to the next, looping. The list comes from the ColorSetter on
/// the same object.
/// </summary>
public class ColorChanger : MonoBehaviour {

    public Color _currentColor;
    [Tooltip("Colours blended per second")]
    public float _changeSpeed;

    private List<Color> _colorsArr;
    private int _colorIndex;
    private float _blend;

    void Start() {
        UpdateColorsArr(GetComponent<ColorSetter>().GetColorsArr());
    }

    void Update() {
        _blend += _changeSpeed * Time.deltaTime;
        if (_blend >= 1) {
            _blend -= 1;
            _colorIndex = (_colorIndex + 1) % _colorsArr.Count;
        }
        _currentColor = Color.Lerp(_colorsArr[_colorIndex], _colorsArr[(_colorIndex + 1) % _colorsArr.Count], _blend);
    }

    /// <summary>
    /// Starts again from the first colour of the new list.
    /// </summary>
    public void UpdateColorsArr(List<Color> colorsArr) {
        _colorsArr = colorsArr;
        _colorIndex = 0;
        _blend = 0;
        _currentColor = _colorsArr[0];
    }
}
