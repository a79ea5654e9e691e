// The scene builders: what the game's scenes hold, made with the game's own classes.
using UnityEngine;

public static partial class Scenes
{
    public static void Register()
    {
        Host.RegisterScene("MenusScene", BuildMenus);
        Host.RegisterScene("WelviRa 1", BuildCity);
        Host.RegisterScene("House", BuildHouse);
        Host.RegisterScene("Office", BuildOffice);
        Host.RegisterScene("Bank", BuildBank);
        Host.RegisterScene("BarDance", BuildBarDance);
        Host.RegisterScene("BarDrink", BuildBarDrink);
        Host.RegisterScene("BarEat", BuildBarEat);
        Host.RegisterScene("GroceryStore", BuildGroceryStore);
        Host.RegisterScene("Drive", BuildDrive);
    }
}
