/*
 * Two serializable structs with identical fields hold per-mode tuning values (enemy sizing and
 * speed, rotation, turn speed, pitch, colours) for editing in the inspector.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct NormalMode
{
    public float enemyResizeSpeed;
    public float enemyMaxSpeed;

    public float gameRotationSpeed;
    public float playerTurnSpeed;
    /// <summary>
    /// Range only limits the inspector slider to -2 to 2; values set from code are not clamped.
    /// </summary>
    [Range(-2, 2)]
    public float levelSoundPitch;

    public List<Color> colorsArr;
}

[System.Serializable]
public struct UltraMode
{
    public float enemyResizeSpeed;
    public float enemyMaxSpeed;

    public float gameRotationSpeed;
    public float playerTurnSpeed;
    [Range(-2, 2)]
    public float levelSoundPitch;

    public List<Color> colorsArr;
}
