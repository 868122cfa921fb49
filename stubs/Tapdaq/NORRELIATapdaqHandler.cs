// Stand-in for the game's ad wrapper over the Tapdaq ad network: prints what it is asked instead of showing ads.
using UnityEngine;

public class NORRELIATapdaqHandler : SingeltonBase<NORRELIATapdaqHandler>
{
    public void LoadAd(int level)
    {
        Debug.Log("NORRELIATapdaqHandler: LoadAd level " + level);
    }

    public void ShowAd()
    {
        Debug.Log("NORRELIATapdaqHandler: ShowAd");
    }

    public void CloseMenuAd()
    {
        Debug.Log("NORRELIATapdaqHandler: CloseMenuAd");
    }

    public void ShowLevelEndAd()
    {
        Debug.Log("NORRELIATapdaqHandler: ShowLevelEndAd");
    }

    public void ShowCrossPromotionOnNoInventory(int level)
    {
        Debug.Log("NORRELIATapdaqHandler: ShowCrossPromotionOnNoInventory level " + level);
    }
}
