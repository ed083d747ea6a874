/*
 * Declares int-backed enums marked Serializable, so fields of these types can be stored and edited
 * as named options in the Unity Inspector; the stored value is the integer, so renumbering or
 * reordering members changes what saved settings mean.
 */
using System;
using UnityEngine;
 
[Serializable]
public enum TweakMode34 : int
{
    Basic,
    Complex,
}
 
[Serializable]
public enum HDRBloomMode : int
{
    Auto,
    On,
    Off,
}
 
 
[Serializable]
public enum BloomScreenBlendMode : int
{
    Screen = 0,
    Add = 1,
}
 
[Serializable]
public enum LensflareStyle34 : int
{
    Ghosting = 0,
    Anamorphic = 1,
    Combined = 2,
}
 
[Serializable]
public enum SunShaftsResolution : int
{
    Low = 0,
    Normal = 1,
    High = 2,
}
 
[Serializable]
public enum ShaftsScreenBlendMode : int
{
    Screen = 0,
    Add = 1,
} 
 
/// <summary>
/// Values start at 2 rather than 0, so casting 0 or 1 to this type gives a value with no named
/// member.
/// </summary>
[Serializable]
public enum DofResolution : int
{
    High = 2,
    Medium = 3,
    Low = 4,
}
 
[Serializable]
public enum DofBlurriness : int
{
    Low = 1,
    High = 2,
    VeryHigh = 4,
}
 
[Serializable]
public enum Dof34QualitySetting : int
{
    OnlyBackground = 1,
    BackgroundAndForeground = 2,
}
 
 
/// <summary>
/// The values are bit flags: Background (0x1) OR Foreground (0x2) equals 0x3, so
/// BackgroundAndForeground is the union of the other two.
/// </summary>
[Serializable]
public enum BokehDestination : int
{
    Background = 0x1,
    Foreground = 0x2,
    BackgroundAndForeground = 0x3,
}
 
[Serializable]
public enum ColorCorrectionMode : int
{
    Simple = 0,
    Advanced = 1,
}
 
[Serializable]
public enum AAMode : int
    {
        FXAA2 = 0,
        FXAA3Console = 1,
        FXAA1PresetA = 2,
        FXAA1PresetB = 3,
        NFAA = 4,
        SSAA = 5,
        DLAA = 6,
}
 
 
[Serializable]
public enum EdgeDetectMode : int
{
    TriangleDepthNormals = 0,
    RobertsCrossDepthNormals = 1,
    SobelDepth = 2,
    SobelDepthThin = 3,
    TriangleLuminance = 4,
}
