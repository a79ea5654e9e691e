/// <summary>
/// Picks the primary ad type for a game level from a fixed 31-entry table and supplies two
/// large-size content entries for preloading.
/// </summary>
public class AdStrategy
{

    private static readonly AdTypes CPO;
    private static readonly AdTypes IAd = AdTypes.Interstitial;
    private static readonly AdTypes VAd = AdTypes.Video;
    private static readonly AdTypes CPC = AdTypes.CPCategory;

    /// <summary>
    /// Repeats a six-slot cycle (CPO, IAd, VAd, CPC, IAd, VAd), so level 3 gets CPC and level 5
    /// gets VAd.
    /// </summary>
    private readonly AdTypes[] DefaultAdStrategy =
    {
        CPO, IAd, VAd, CPC, IAd, VAd, CPO, IAd, VAd,
        CPC, IAd, VAd, CPO, IAd, VAd, CPC, IAd, VAd,
        CPO, IAd, VAd, CPC, IAd, VAd, CPO, IAd, VAd,
        CPC, IAd, VAd, CPO
    };

    private readonly ContentStruct[] PreLoadContent =
    {
        new ContentStruct(AdTypes.CPOverAll, AdSizes.Large),
        new ContentStruct(AdTypes.CPCategory, AdSizes.Large)
    };

    public ContentStruct[] GetAutoInitContent()
    {
        return PreLoadContent;
    }

    public AdTypes GetPrimaryAd(int GameLevel)
    {
        // Only levels 0 to 30 are valid; any other index throws IndexOutOfRangeException.
        return DefaultAdStrategy[GameLevel];
    }
}
