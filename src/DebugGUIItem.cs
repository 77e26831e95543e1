using UnityEngine;

/// <summary>
/// One entry of a debug menu node: a label, or a bool, int or float tweaker with its value and
/// bounds. DebugGUINode clamps the values it reads from the window.
/// </summary>
public class DebugGUIItem
{
    public enum ItemType
    {
        LABEL,
        BOOLEAN,
        INT,
        FLOAT,
    }

    public DebugGUIItem(string label)
    {
        Label = label;
        Type = ItemType.LABEL;
    }

    public DebugGUIItem(string label, bool value)
    {
        Label = label;
        Type = ItemType.BOOLEAN;
        BoolValue = value;
    }

    public DebugGUIItem(string label, int value, int min, int max)
    {
        Label = label;
        Type = ItemType.INT;
        IntValue = value;
        IntMin = min;
        IntMax = max;
    }

    public DebugGUIItem(string label, float value, float min, float max)
    {
        Label = label;
        Type = ItemType.FLOAT;
        FloatValue = value;
        FloatMin = min;
        FloatMax = max;
    }

    public string Label { get; private set; }
    public ItemType Type { get; private set; }
    public bool BoolValue { get; set; }
    public int IntValue { get; set; }
    public float FloatValue { get; set; }
    public int IntMin { get; private set; }
    public int IntMax { get; private set; }
    public float FloatMin { get; private set; }
    public float FloatMax { get; private set; }
}
