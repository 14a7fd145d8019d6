/*
 * Opens the rate-us popup when TimeForRateUsPopup fires: at most once per session, at most three
 * times per player, and only after at least eight sessions since the last showing.
 */
using UnityEngine;

public class RateUsController
{
    private const int SHOW_RATE_STEP = 8;
    public const int ALLOWED_RATE_US_PER_PLAYER = 3;
    private const int MIN_GAMES_PER_SESSION_TO_SHOW = 1;

    public bool wasShownOnThisSession;

    public RateUsController()
    {
        Game.Events.TimeForRateUsPopup.Listen(OnRateUs);
    }

    private void OnRateUs()
    {
        // If the popup was last shown at session 4, session 11 gives 7 and returns, while session
        // 12 passes.
        if ((Game.Settings.SessionsPlayed - Game.Settings.RateUsWasShownLastTime) < SHOW_RATE_STEP)
        {
            return;
        }

        if (wasShownOnThisSession)
        {
            return;
        }

        if (Game.Settings.RateUsRequestsCount >= ALLOWED_RATE_US_PER_PLAYER)
        {
            return;
        }

        // The count and the last-shown session are stored in settings, so the limits carry across
        // sessions.
        Game.Settings.RateUsRequestsCount++;

        wasShownOnThisSession = true;
        Game.Settings.RateUsWasShownLastTime = Game.Settings.SessionsPlayed;

        Game.UiManager.Open(PopupId.RateUs);
    }
}
