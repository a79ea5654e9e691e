/// <summary>
/// Names each task a level can give, grouped by the place in its prefix, with none meaning no task.
/// </summary>
public enum TaskName
{
    none,
    Home_WifeToWork,
    Home_WifeToDanceClub,
    Home_KidsToSchool,
    Home_GroceryStore,
    Home_FamilyToRestaurant,
    Office_Printer,
    Office_ClientPickUp,
    Office_CashWithdrawal,
    Office_ClientToLunch,
    PedestrianToLunch,
    CarStunt,
    DanceBar_DanceActivity,
    DanceBar_DrinkActivity,
    DrinkBar_EatActivity
}
