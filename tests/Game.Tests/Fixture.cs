using System;
using System.Linq;
using System.Reflection;
using TabTale.Plugins.PSDK;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The shared test fixture: a fresh engine, plug-ins and game statics for each test, the start's two
/// scenes registered, and small steps the tests share.
/// </summary>
public static class Fixture
{
    /// The initial value of every settable static of the game and the plug-ins, read before any test runs.
    static readonly (FieldInfo field, object value)[] initialStatics =
        new[] { typeof(Game).Assembly, typeof(PSDKMgr).Assembly }.SelectMany(a => a.GetTypes())
            .Where(t => !t.ContainsGenericParameters)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly)
            .Select(f => (f, f.GetValue(null))).ToArray();

    /// A fresh world: engine reset with an empty prefs folder, every static of the game and the plug-ins
    /// back to its initial value (as a new process would have it), the start's scenes registered.
    public static void Fresh(string dataFolder = null)
    {
        Host.Reset(true);
        if (dataFolder != null) Host.PersistentDataPath = dataFolder;
        Host.Muted = true;
        foreach (var (field, value) in initialStatics)
            field.SetValue(null, value is Array array ? array.Clone() : value);
        PsdkStandIn.ResetForTest();
        Unibiller.ResetForTest();
        Prime31.EtceteraAndroidManager.ResetForTest();
        Scenes.Register();
    }

    /// Starts the game as the start does and runs frames until the main menu is up.
    public static void Boot(string dataFolder = null)
    {
        Fresh(dataFolder);
        Application.LoadLevel("First Scene");
        for (int frame = 0; frame < 600 && !(MainMenuScreenHandler.isMainMenuLoaded && Application.loadedLevelName == "Main Menu"); frame++)
            Host.Frame();
        Host.RunFrames(3);
    }

    /// Presses an NGUI button (or anything with an OnClick) found by name or path.
    public static void Click(string name)
    {
        var target = GameObject.Find(name);
        Assert.True(target != null, "no object " + name);
        Click(target);
    }

    public static void Click(GameObject target) => target.SendMessage("OnClick");

    /// Names of the analytics events logged so far (timed starts and plain events; ends as "end:" + name).
    public static string[] Events() => PsdkStandIn.LoggedEvents.Select(e => (e.ended ? "end:" : "") + e.name).ToArray();

    public static void NoErrors() => Assert.Equal(new string[0], Host.Errors.ToArray());
}
