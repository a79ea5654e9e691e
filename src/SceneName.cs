// The order matters: GTTSceneManager loads scenePaths[(int)scene - 1], the indoor scenes are 2..8
// (PlayerPositionHandler picks one at random) and all of them come before drive.
public enum SceneName
{
    none,
    main,
    House,
    Office,
    Bank,
    BarDance,
    BarDrink,
    BarEat,
    GroceryStore,
    drive
}
