using System;
using UnityEngine;

/// <summary>
/// The start: does the engine's part for "First Scene" and "Main Menu", runs frames until the main
/// menu is up and prints what it shows. The first argument, if given, is the folder PlayerPrefs live in.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length > 0) Host.PersistentDataPath = args[0];
        Host.Muted = true;
        Scenes.Register();
        bool startedBefore = PlayerPrefs.GetInt("First Boot", 0) == 1;
        Application.LoadLevel("First Scene");
        for (int frame = 0; frame < 600 && !(MainMenuScreenHandler.isMainMenuLoaded && Application.loadedLevelName == "Main Menu"); frame++)
        {
            Host.Frame();
        }
        if (Application.loadedLevelName != "Main Menu")
        {
            Console.WriteLine("The main menu did not come up.");
            return 1;
        }
        Host.Frame();
        Console.WriteLine("Main Menu after " + Time.realtimeSinceStartup.ToString("0.0") + " s; " + (startedBefore ? "settings read from an earlier start" : "first start"));
        Console.WriteLine("Coins: " + MainScreen.instance.totalCoinsLeftText.text);
        // The booths take their art and locks when the booth map first shows: press Play.
        GameObject.Find("Play Button").SendMessage("OnClick");
        Host.Advance(2f);
        Console.WriteLine("Booth map:");
        foreach (GameObject item in BoothSelectionScreen.instance.boothItemGenerationScript.items)
        {
            var booth = item.GetComponent<BoothItem>();
            Console.WriteLine("  " + booth.name + (booth.lockSprite.gameObject.activeSelf ? " (locked)" : "") + (item.activeSelf ? "" : " (hidden)") + " - " + booth.imageSprite.spriteName);
        }
        foreach (var error in Host.Errors) Console.WriteLine("Error: " + error);
        return Host.Errors.Count == 0 ? 0 : 1;
    }
}
