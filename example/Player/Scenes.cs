// The scene builders: what the game's scenes hold, made with the game's own classes.
using UnityEngine;

public static partial class Scenes
{
    public static void Register()
    {
        Host.RegisterScene("MenusScene", BuildMenus);
        Host.RegisterScene("WelviRa 1", BuildCity);
    }
}
