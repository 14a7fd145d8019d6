/*
 * Decides whether to promote rewarded ads, giving at most one positive answer until Reset is
 * called.
 */
using Random = UnityEngine.Random;

public class AdPromotionController
{
    private bool AllowedToShow = true;

    public AdPromotionController()
    {
    }

    public void Reset()
    {
        AllowedToShow = true;
    }

    public bool IsOkayToShowADsProm()
    {
        if (!AllowedToShow)
        {
            return false;
        }

        if (Game.Settings.IsFirstLaunch)
        {
            return false;
        }

        if (Game.Settings.ColaAmount >= 5)
        {
            return false;
        }

        if (!Game.AdsManager.IsAvailable(AdsType.REWARDED_VIDEO))
        {
            return false;
        }

        // Random.Range with ints returns 0 to 98, so each held cola rejects 20 values. With 2
        // colas, rolls 0 to 39 refuse, which is 40 of 99 outcomes.
        if (Random.Range(0,99) < Game.Settings.ColaAmount * 20)
        {
            return false;
        }

        // Consumes the permission so later calls return false until Reset.
        AllowedToShow = false;
        return true;
    }
}
