using UnityEngine;

/// <summary>
/// The common tap button: a press accepted on touch begin fires its end delegate on release.
/// </summary>
public class TapButton : Button
{
}
