// The dance bar, drink bar, restaurant, grocery store and stunt-drive scenes.
using UnityEngine;

public static partial class Scenes
{
    public static void BuildBarDance() { }
    public static void BuildBarDrink() { }
    public static void BuildBarEat() { }
    public static void BuildGroceryStore() { }
    public static void BuildDrive() { }
}
