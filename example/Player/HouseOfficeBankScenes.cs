// The house, office and bank scenes.
using UnityEngine;

public static partial class Scenes
{
    public static void BuildHouse() { }
    public static void BuildOffice() { }
    public static void BuildBank() { }
}
