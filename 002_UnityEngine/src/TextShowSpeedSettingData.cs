/*
 * Asset that maps each system language to a text show speed scale, default 1. Odin's serialized
 * base class lets the dictionary be saved.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;

public class TextShowSpeedSettingData : SerializedScriptableObject
{
    public Dictionary<SystemLanguage, SettingForLanguage> settingz;
}

[System.Serializable]
public class SettingForLanguage {
    public float textShowSpeedScale = 1;
}
