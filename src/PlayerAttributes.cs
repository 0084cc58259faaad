/*
 * Holds one player's settings, edited in the Inspector: a name, the text shown while locked, its
 * object, three stats from 0 to 100, and unlock rules.
 */
using UnityEngine;

[System.Serializable]
public class PlayerAttributes{
    public string Name;

    [Tooltip("Text to display when this Player is locked.")]
    [Multiline]
    public string Info;

    public GameObject PlayerObject;

    [Range(0, 100)]
    public int Speed;

    [Range(0, 100)]
    public int Handling;

    [Range(0, 100)]
    public int Acceleration;

    public bool Locked;

    [Tooltip("Enter Level Number which must be unlocked to get this Player.")]
    public int LevelRequired;

}
