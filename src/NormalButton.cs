using UnityEngine;

/// <summary>
/// The button of the unit-selection confirm slots; it behaves as Button.
/// </summary>
public class NormalButton : Button
{
}
