using System;
using UnityEngine;
using Xunit;

public class DebugMenuTest : GameTest
{
    /// <summary>
    /// Opens the window at the root node (the tree is static and outlives a test) and walks to
    /// "tweaker tests".
    /// </summary>
    private static void _OpenTweakers()
    {
        DebugManager.SetCurrent(null);
        EngineHost.ClickGui("Open Debug");
        // The root gets its child nodes in the pass after the one that makes it.
        Frames(1);
        EngineHost.ClickGui("application");
        EngineHost.ClickGui("gameConfig");
        EngineHost.ClickGui("tweaker tests");
    }

    /// <summary>
    /// The tweaker node's stored values, read back through refs as DebugManager reads them.
    /// </summary>
    private static DebugGUINode Tweakers
    {
        get { return DebugManager.RootNode.ChildrenNodes[0].ChildrenNodes[0].ChildrenNodes.Find(n => n.Name == "tweaker tests"); }
    }

    private static bool BoolValue
    {
        get { bool value = false; Tweakers.AddBoolTweaker("bool test", ref value); return value; }
    }

    private static int IntValue
    {
        get { int value = 0; Tweakers.AddIntTweaker("int test", ref value, 0, 0); return value; }
    }

    [Fact]
    public void OpensWalksTheNodesAndChangesTheTweakers()
    {
        Boot();
        _OpenTweakers();
        bool before = BoolValue;
        EngineHost.ClickGui(before ? "True" : "False");
        Assert.Contains("GUI label \"label test\"", EngineHost.Show());
        Assert.Equal(!before, BoolValue);
        EngineHost.ClickGui(before ? "False" : "True");
        Assert.Equal(before, BoolValue);
        EngineHost.TypeGui("int test", "500");
        Assert.Equal(500, IntValue);

        EngineHost.ClickGui("Back");
        EngineHost.ClickGui("other test");
        EngineHost.ClickGui("Back");
        EngineHost.ClickGui("Back");
        EngineHost.ClickGui("Back");
        // At the root: its child, and no Back.
        Assert.Throws<ArgumentException>(() => EngineHost.ClickGui("Back"));
        EngineHost.ClickGui("application");
        EngineHost.ClickGui("Close Debug");
        EngineHost.ClickGui("Open Debug");
    }

    [Fact]
    public void IntAndFloatTweakersHoldTheirBounds()
    {
        _OpenTweakers();

        EngineHost.TypeGui("int test", "5000");
        Assert.Equal(1000, IntValue);
        EngineHost.TypeGui("int test", "5");
        Assert.Equal(10, IntValue);
        float value = 0f;
        EngineHost.TypeGui("float test", "900");
        Tweakers.AddFloatTweaker("float test", ref value, 0f, 0f);
        Assert.Equal(150f, value);
        EngineHost.TypeGui("float test", "0.5");
        Tweakers.AddFloatTweaker("float test", ref value, 0f, 0f);
        Assert.Equal(1f, value);
    }
}
