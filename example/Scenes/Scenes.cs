// The scenes in build order; each builder lies in the file of its part of the game.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Maps each scene name to its builder; the names must match those the menus and transitions
    /// pass, such as PloufMenu, Credits and PloufTreasuresLevel1.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene("Splash", Splash);
        Host.RegisterScene("MainMenu", MainMenu);
        Host.RegisterScene("Loading", Loading);
        Host.RegisterScene("ThemeMenu", ThemeMenu);
        Host.RegisterScene("MagicMenu", MagicMenu);
        Host.RegisterScene("PloufMenu", PloufMenu);
        Host.RegisterScene("MagicNumber", MagicNumber);
        Host.RegisterScene("MagicJourney", MagicJourney);
        Host.RegisterScene("ChloeSpace", ChloeSpace);
        Host.RegisterScene("PloufTreasures", PloufTreasures);
        // The three level scenes share one builder; each lambda fixes the index, and the name must
        // equal the pins' levelName, PloufTreasuresLevel plus index.
        Host.RegisterScene("PloufTreasuresLevel1", () => PloufTreasuresLevel(1));
        Host.RegisterScene("PloufTreasuresLevel2", () => PloufTreasuresLevel(2));
        Host.RegisterScene("PloufTreasuresLevel3", () => PloufTreasuresLevel(3));
        Host.RegisterScene("PloufMusical", PloufMusical);
        Host.RegisterScene("Credits", Credits);
        Host.RegisterScene("Activities", Activities);
    }
}
