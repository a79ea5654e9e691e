// The menu scene: the managers (made on the first load, then kept by the game), and the pages MenuManager shows.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void BuildMenus()
    {
        // PlayerDataController and GTTSceneManager keep their objects across loads: a later load finds them.
        if (!GameManager.Instance) BuildManagers();
        // The menu canvas is rebuilt on every load of this scene, unlike the managers.
        var canvas = new GameObject("MenuCanvas");
        canvas.AddComponent<Canvas>();
        // The menus array holds the pages in this order: main, level selection, vehicle selection.
        // Only the main page is created active.
        canvas.AddComponent<MenuManager>().menus = new[] { MainMenu(canvas), LevelSelection(canvas), VehicleSelection(canvas) };
    }

    static void BuildManagers()
    {
        var managers = new GameObject("Managers");
        managers.AddComponent<GameManager>();
        var sound = managers.AddComponent<SoundManager>();
        // Add creates a named child of managers and returns the component it added.
        sound.gamePlayEffectsSource = Add<AudioSource>(managers, "Effects");
        sound.listener = Add<AudioListener>(managers, "Listener");
        // Reflection gives every public AudioClip field of SoundManager its own clip named after
        // the field, so a clip field added later is filled with no change here.
        foreach (FieldInfo f in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            f.SetValue(sound, new AudioClip { name = f.Name });
        var ads = managers.AddComponent<AdsManager>();
        ads.overallImg = Add<Image>(managers, "OverallCP");
        ads.categoryImg = Add<Image>(managers, "CategoryCP");
        // The remaining managers are added bare; nothing else is set on them here.
        managers.AddComponent<TapdaqListener>();
        managers.AddComponent<GAManager>();
        managers.AddComponent<StoreManager>();
        managers.AddComponent<SubMenusManager>();
        // The weapons' first stats; the player starts with the pistol (PlayerData.totalEquippedWeapons = 1).
        managers.AddComponent<PlayerDataController>().WeaponsList = new[] {
            Weapon(managers, 0, "Pistol", 0, 12, 120, 10, 0.5f, 0.7f, 0.8f, PlayerDataController.WEAPON_STATE.EQUIPED),
            Weapon(managers, 1, "Uzi", 2500, 30, 300, 8, 0.1f, 0.5f, 0.6f, PlayerDataController.WEAPON_STATE.LOCKED),
            Weapon(managers, 2, "Shotgun", 5000, 8, 64, 35, 0.9f, 0.4f, 1f, PlayerDataController.WEAPON_STATE.LOCKED),
            Weapon(managers, 3, "Rifle", 8000, 30, 240, 20, 0.2f, 0.8f, 0.7f, PlayerDataController.WEAPON_STATE.LOCKED) };

        // The scene manager has its own root object, apart from Managers.
        var gtt = new GameObject("GTTSceneManager");
        var scenes = gtt.AddComponent<GTTSceneManager>();
        // The first scene path is WelviRa 1; the scene manager starts at SceneName.main.
        scenes.currentScene = SceneName.main;
        scenes.scenePaths = new[] { "WelviRa 1", "House", "Office", "Bank", "BarDance", "BarDrink", "BarEat", "GroceryStore", "Drive" };
        // The info canvas is a child of the scene manager object.
        GameObject infoCanvas = Child(gtt, "InfoCanvas");
        infoCanvas.AddComponent<Canvas>();
        var info = infoCanvas.AddComponent<GTTInfoManager>();
        info.leftInfo = Info(infoCanvas, "Left");
        info.rightInfo = Info(infoCanvas, "Right");
        info.topInfo = Info(infoCanvas, "Top");
        // The four info handlers, one per screen edge, are built alike by Info.
        info.bottomInfo = Info(infoCanvas, "Bottom");
    }

    static GameObject MainMenu(GameObject canvas)
    {
        GameObject page = Child(canvas, "MainMenu");
        var main = page.AddComponent<MainMenuEventListner>();
        main.coinsLabel = Add<UILabel>(page, "Coins");
        main.socialPanel = Child(page, "SocialPanel");
        main.SocialBtn = Child(page, "SocialBtn");
        // The social button gets a BoxCollider, and its icon is an NGUI sprite named share-up.
        main.SocialBtn.AddComponent<BoxCollider>();
        Add<UISprite>(main.SocialBtn, "Icon").spriteName = "share-up";
        // The unlock popup starts shut.
        main.modeunlockPopup = Child(page, "ModeUnlockPopup", false);
        main.unlockAllBtn = Child(page, "UnlockAll");
        main.restoreBtn = Child(page, "Restore");
        main.FunlockSprite = Child(page, "FunLock");
        main.KidslockSprite = Child(page, "KidsLock");
        main.InvinciblelockSprite = Child(page, "InvincibleLock");
        main.FreelockSprite = Child(page, "FreeLock");
        // The lock sprites start active, while Free starts shut.
        main.FreeSprite = Child(page, "Free", false);
        return page;
    }

    // One button per level, named by its number as the listener reads it.
    static GameObject LevelSelection(GameObject canvas)
    {
        GameObject page = Child(canvas, "LevelSelection", false);
        GameObject levels = Child(page, "Levels");
        // The drag panel is a RectTransform added to the Levels object, the parent of all level
        // buttons.
        page.AddComponent<LevelSelectionMenuManager>().dragPanel = levels.AddComponent<RectTransform>();
        // The loop runs from 1 through Constants.totalLevels inclusive, so with 3 levels the
        // buttons are named "1", "2" and "3"; with 0 no button is made.
        for (int level = 1; level <= Constants.totalLevels; level++)
        {
            GameObject button = Child(levels, level.ToString());
            // Every level button carries the btnLevel tag.
            button.tag = "btnLevel";
            var listener = button.AddComponent<LevelSelectionMenuListnerNew>();
            listener.lockedSprite = Child(button, "Locked");
            listener.SelectedSprite = Child(button, "Selected");
            // Stars are listed in order, Star1 first.
            listener.Stars = new[] { Child(button, "Star1"), Child(button, "Star2"), Child(button, "Star3") };
        }
        return page;
    }

    static GameObject VehicleSelection(GameObject canvas)
    {
        GameObject page = Child(canvas, "VehicleSelection", false);
        var menu = page.AddComponent<VehicleMenuManager>();
        menu.coinsLabel = Add<Text>(page, "Coins");
        menu.upgradesPanel = Child(page, "Upgrades");
        menu.engineBar = Add<Image>(menu.upgradesPanel, "Engine");
        menu.steerBar = Add<Image>(menu.upgradesPanel, "Steer");
        menu.accelBar = Add<Image>(menu.upgradesPanel, "Accel");
        menu.PowerfirstHalfFill = Add<Image>(page, "Power1");
        menu.PowerSecondHalfFill = Add<Image>(page, "Power2");
        menu.Powerpercentage = Add<Text>(page, "Power");
        menu.carlabel = Add<Text>(page, "Name");
        menu.tool = Add<Image>(page, "Tool");
        menu.lockedPanel = Child(page, "Locked");
        menu.priceLabel = Add<Text>(menu.lockedPanel, "Price");
        menu.playButton = Child(page, "Play");
        menu.platform = Child(page, "Platform");
        // The prices array sets the count of sprites, vehicles and stats, so all three arrays have
        // the same length.
        int count = UserPrefs.vehiclePriceArray.Length;
        menu.toolSprites = new Sprite[count];
        menu.vehicles = new MenuVehicle[count];
        menu.stats = new VehicleStats[count];
        for (int i = 0; i < count; i++)
        {
            menu.toolSprites[i] = new Sprite { name = "tool" + (i + 1) };
            // Only the first vehicle is created active.
            menu.vehicles[i] = new MenuVehicle { vehicle = Child(menu.platform, "Vehicle" + (i + 1), i == 0) };
            // The stats step with the index: i = 2 gives "Vehicle 3" with topspeed 50, accel 50
            // and control 50.
            menu.stats[i] = new VehicleStats { name = "Vehicle " + (i + 1), price = UserPrefs.vehiclePriceArray[i], topspeed = 30 + 10 * i, accel = 30 + 10 * i, control = 60 - 5 * i };
        }
        // This line needs at least one vehicle price; with an empty array, toolSprites[0] throws.
        menu.tool.sprite = menu.toolSprites[0];
        return page;
    }

    static PlayerWeapon Weapon(GameObject parent, int id, string name, int price, int capacity, int bullets, float damage, float fireRate, float accuracy, float reload, PlayerDataController.WEAPON_STATE state)
    {
        // Each weapon is a component on its own child of managers, named after the weapon.
        var weapon = Add<PlayerWeapon>(parent, name);
        weapon.id = id;
        weapon.name = name;
        weapon.price = price;
        weapon.capacity = capacity;
        weapon.totalBullets = bullets;
        weapon.damage = damage;
        weapon.fireRate = fireRate;
        weapon.accuracy = accuracy;
        weapon.reloadTime = reload;
        weapon.weaponState = state;
        return weapon;
    }

    static GTTInfoHandler Info(GameObject parent, string name)
    {
        var handler = Add<GTTInfoHandler>(parent, name);
        // The button and the text wrapper are made as children of the handler's object.
        handler.infoButton = Add<Button>(handler.gameObject, "Button");
        handler.textWrapper = Child(handler.gameObject, "Wrapper");
        // The info text sits inside the wrapper.
        handler.textForInfo = Add<Text>(handler.textWrapper, "Text");
        return handler;
    }

    static GameObject Child(GameObject parent, string name, bool active = true)
    {
        var go = new GameObject(name);
        // Passing false keeps the child's local transform as it is instead of preserving its world
        // position.
        go.transform.SetParent(parent.transform, false);
        // Activation is set after parenting, so a child made shut stays shut.
        go.SetActive(active);
        return go;
    }

    static T Add<T>(GameObject parent, string name) where T : Component
    {
        // The child made here is always active.
        return Child(parent, name).AddComponent<T>();
    }
}
