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

    /// Sets instance fields (private or inherited ones too) as the inspector would: field and value, then any more pairs; returns target.
    public static T Set<T>(T target, string field, object value, params object[] moreFieldsAndValues)
    {
        Field(target, field).SetValue(target, value);
        for (int i = 0; i < moreFieldsAndValues.Length; i += 2)
            Field(target, (string)moreFieldsAndValues[i]).SetValue(target, moreFieldsAndValues[i + 1]);
        return target;
    }

    /// Reads an instance field (private or inherited too).
    public static object Get(object target, string field) => Field(target, field).GetValue(target);

    static FieldInfo Field(object target, string name)
    {
        for (var t = target.GetType(); t != null; t = t.BaseType)
            if (t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) is FieldInfo f) return f;
        throw new ArgumentException("no field " + name + " on " + target.GetType());
    }

    /// A child with a UILabel.
    public static UILabel Label(string name, GameObject parent) => Scenes.Obj(name, parent).AddComponent<UILabel>();

    /// A popup on go with its opening tween (scale from `from` to one over duration), as the popup prefabs have it.
    public static T PopupWithTween<T>(GameObject go, float duration, Vector3 from) where T : Popup
    {
        var popup = go.AddComponent<T>();
        var tween = go.AddComponent<TweenScale>();
        (tween.from, tween.duration) = (from, duration);
        return Set(popup, "_transitionTween", tween);
    }

    /// From the main menu: Play, then the booth map's slide-in for this long.
    public static void OpenBoothMap(float seconds = 2)
    {
        Click("Play Button");
        Host.Advance(seconds);
    }

    /// The booth of that game type on the booth map.
    public static BoothItem Booth(GameType type) => UnityEngine.Object.FindObjectsOfType<BoothItem>().First(b => b.gameType == type);

    /// Runs frames until the named scene is up (at most 120), then `frames` more.
    public static void WaitForScene(string name, int frames)
    {
        for (int i = 0; i < 120 && Application.loadedLevelName != name; i++) Host.Frame();
        Host.RunFrames(frames);
    }
}
