/*
 * Serializable holder pairing an icon sprite with a URL string.
 */
using System;
using UnityEngine;
[Serializable]
public class GameInfo
{
    public Sprite GameIcon;
    public string GameURL;
    public GameInfo()
    { }
}
