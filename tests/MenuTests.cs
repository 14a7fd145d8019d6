/*
 * Drives the loading screen, the menu and its popups through the TestGame host: clicks on objects
 * by name, pointer presses and drags, and waits in game time. Checks read the UI objects found by
 * name, the Game.Settings values and the host's output log. Two games can share one prefs file to
 * check what survives a quit, and debug: true builds the game as a development build with its
 * debug buttons.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The loading screen, the menu and its popups, as a player sees them.</summary>
public class MenuTests
{
    [Fact]
    public void StartShowsTheLogoThenTheMenuAfterTheDelay()
    {
        using var game = new TestGame();
        Assert.Contains("[devtodev] StartSession", game.Output);
        Assert.NotNull(TestGame.Find("EngLogo"));
        // With default settings the English logo shows, not the Chinese one.
        Assert.Null(TestGame.Find("CnLogo"));
        game.Wait(1);
        Assert.Equal(GameState.Loading, Game.StateManager.CurrentState);
        game.Wait(2);
        // The state is still Loading at 1 s and has switched to Menu by 3 s.
        Assert.Equal(GameState.Menu, Game.StateManager.CurrentState);
        Assert.NotNull(TestGame.Find("MenuRoot"));
    }

    [Fact]
    public void MenuShowsScoreAndColasAndTheGearTogglesItsButtons()
    {
        using var game = new TestGame().ToMenu();
        Game.Settings.BestScore = 120;
        Game.Settings.ColaAmount = 3;
        Assert.Equal("120", TestGame.Find<Text>("scoreText").text);
        // Settings changed while on the menu show at once, without a wait.
        Assert.Equal("ColaNumber3", TestGame.Find<Image>("renlaniaNumbersImage").sprite.name);

        var settings = TestGame.Find<Image>("OnSettingsClick");
        Assert.Equal(0, settings.color.a);
        game.Run("click OnGearClick").Wait(0.5f);
        // The gear fades the settings button from alpha 0 to 1 over half a second, and back again.
        Assert.Equal(1, settings.color.a, 2);
        game.Run("click OnGearClick").Wait(0.5f);
        Assert.Equal(0, settings.color.a, 2);

        var play = TestGame.Find("OnPlayClick").transform;
        var scale = play.localScale;
        game.Wait(0.25f);
        // The play button's scale has changed a quarter second later; NotEqual compares exactly,
        // so any change passes.
        Assert.NotEqual(scale, play.localScale);
    }

    [Fact]
    public void PlayOffersColaFirstWhenThePromotionAllowsThenStartsTheAction()
    {
        using var game = new TestGame().ToMenu();
        // Past the first launch, with no colas and ads on, the ad promotion is allowed, so the
        // first play click opens the get-cola popup instead of starting.
        Game.Settings.IsFirstLaunch = false;
        game.Run("click OnPlayClick").Wait(0.1f);
        Assert.NotNull(TestGame.Popup<GetColaPopup>());
        Assert.Equal(GameState.Menu, Game.StateManager.CurrentState);

        game.Run("click CloseSelf", "click OnPlayClick").Wait(0.1f);
        // The promotion comes only once, so after closing it a second play click starts the
        // action.
        Assert.Equal(GameState.Action, Game.StateManager.CurrentState);
        Assert.NotNull(Game.Roots.ActionRoot);
    }

    [Fact]
    public void SettingsChangeLanguageMusicAndSoundAndShowDebugInADevelopmentBuild()
    {
        using var game = new TestGame(debug: true).ToMenu();
        // The language buttons are clicked by their labels; choosing Russian also shows the debug
        // button, which exists only because of debug: true.
        game.Run("click OnSettingsClick", "click РУC").Wait(0.1f);
        Assert.Equal(LanguageKind.Russian, Game.Settings.Language);
        Assert.NotNull(TestGame.Find("debugButton"));
        game.Run("click 中文").Wait(0.1f);
        Assert.NotNull(TestGame.Find("cnLogo"));
        Assert.Null(TestGame.Find("engLogo"));
        // Switching to Chinese swaps the logos, and only one language carries the selection mark.
        Assert.Single(TestGame.Active, o => o.name == "selectedMark");

        game.TakeOutput();
        game.Run("click musicToggle");
        Assert.False(Game.Settings.MusicEnabled);
        Assert.NotNull(TestGame.Find("offState"));
        game.Run("click musicToggle");
        // The first toggle turns music off and shows the off state; the second turns it on again
        // and restarts the menu loop.
        Assert.Contains("[audio] Audio/Music/menu/loop", game.TakeOutput());
        game.Run("click soundToggle");
        Assert.False(Game.Settings.SoundEnabled);
    }

    [Fact]
    public void GetColaShowsTheColasAndAVideoAddsOne()
    {
        using var game = new TestGame().ToMenu();
        Game.Settings.Language = LanguageKind.Russian;
        game.Run("click OnRenlaniaClick").Wait(0.1f);
        Assert.Equal("Получи ещё Kitty Cola!", TestGame.Find<Text>("text").text);
        // At zero colas the number image is missing.
        Assert.Null(TestGame.Find("numberImage"));

        game.Run("click getColaButton").Wait(0.1f);
        Assert.Contains("[ads] rewardedVideo watched", game.Output);
        Assert.Contains("[audio] Audio/Sound/Knight_VO/GotCola", game.Output);
        Assert.Equal(1, Game.Settings.ColaAmount);
        Assert.Equal("ColaNumber1", TestGame.Find<Image>("numberImage").sprite.name);
        var slots = TestGame.Active.Where(o => o.name == "ColaItem(Clone)").Select(o => o.GetComponent<Image>().sprite.name);
        // One watched video gives one cola: the first of five slots is full and the rest are
        // empty.
        Assert.Equal(new[] { "ColaFull", "ColaEmpty", "ColaEmpty", "ColaEmpty", "ColaEmpty" }, slots);
    }

    [Fact]
    public void InfoCreditsScrollByThemselvesAndStopWhileTouched()
    {
        using var game = new TestGame().ToMenu();
        game.Run("click OnInfoClick").Wait(0.5f);
        var content = TestGame.Find<RectTransform>("content");
        game.Run("down 540 960 scrollRect").Wait(1);
        // A held press keeps the credits at the top for a whole second; after the release they
        // scroll by themselves.
        Assert.Equal(0, content.anchoredPosition.y);
        game.Run("up 540 960 scrollRect").Wait(1.5f);
        Assert.True(content.anchoredPosition.y > 0);

        game.Run("down 540 960 scrollRect").Wait(0.1f);
        var held = content.anchoredPosition.y;
        game.Wait(1);
        // A press mid-scroll holds the content where it is, and releasing lets it go on upward.
        Assert.Equal(held, content.anchoredPosition.y);
        game.Run("up 540 960 scrollRect").Wait(1.5f);
        Assert.True(content.anchoredPosition.y > held);
    }

    [Fact]
    public void HelpPagesSnapToTheNearestAndTheIndicatorFollows()
    {
        using var game = new TestGame().ToMenu();
        game.Run("click OnHelpClick").Wait(0.1f);
        var scroll = TestGame.Find<ScrollRect>("scrollRect");
        game.Run("drag scrollRect -600 0").Wait(2);
        // A 600-pixel drag to the left followed by 2 s snaps the pages to the middle position 0.5,
        // lighting the second indicator fully and dimming the first and third below half.
        Assert.Equal(0.5f, scroll.horizontalNormalizedPosition, 2);
        var alphas = TestGame.Active.Where(o => o.name == "FadedRadioButton(Clone)").Select(o => o.GetComponent<CanvasGroup>().alpha).ToArray();
        Assert.Equal(1, alphas[1], 2);
        Assert.True(alphas[0] < 0.5f && alphas[2] < 0.5f);
    }

    [Fact]
    public void RateUsIsOfferedAfterEnoughSessionsAndOpensTheStore()
    {
        using var game = new TestGame();
        // Eight sessions played, set before entering the menu, is enough to offer the rate-us
        // popup there.
        Game.Settings.SessionsPlayed = 8;
        game.ToMenu();
        Assert.NotNull(TestGame.Popup<RateUsPopup>());
        game.Run("click OnRateClick").Wait(0.1f);
        Assert.Contains("[url] https://play.google.com/store/apps/details?id=", game.Output);
        // Rating opens the store page and sets the request count to the maximum, so it is not
        // offered again.
        Assert.Equal(RateUsController.ALLOWED_RATE_US_PER_PLAYER, Game.Settings.RateUsRequestsCount);
        Assert.Null(TestGame.Popup<RateUsPopup>());
    }

    [Fact]
    public void DebugSettingsAddScoreAndOpenRateUsAndRevive()
    {
        using var game = new TestGame(debug: true).ToMenu();
        game.Run("click OnSettingsClick", "click debugButton").Wait(0.1f);
        game.Run("click Add250ScoreClick");
        // The debug button adds 250 to the score shown on the menu.
        Assert.Equal("250", TestGame.Find<Text>("scoreText").text);
        game.Run("click OpenRateUs").Wait(0.1f);
        Assert.NotNull(TestGame.Popup<RateUsPopup>());
        // The debug popup is opened again after rate-us replaced it, so its revive button can be
        // clicked.
        Game.UiManager.Open(PopupId.DebugSettings);
        game.Run("click OpenRevive").Wait(0.1f);
        Assert.NotNull(TestGame.Popup<RevivePopup>());
    }

    [Fact]
    public void SettingsBestScoreAndColasSurviveARestart()
    {
        // Both games read and write this temporary prefs file, so the second one starts from what
        // the first one saved on quit.
        var prefs = System.IO.Path.GetTempFileName();
        using (var first = new TestGame(prefs: prefs).ToMenu())
        {
            Game.Settings.BestScore = 300;
            Game.Settings.ColaAmount = 2;
            Game.Settings.Language = LanguageKind.Chinese;
            first.Run("click OnSettingsClick", "click soundToggle", "quit");
        }
        using var second = new TestGame(prefs: prefs);
        // The saved Chinese language is already in effect on the loading screen, before the menu.
        Assert.NotNull(TestGame.Find("CnLogo"));
        second.ToMenu();
        Assert.Equal("300", TestGame.Find<Text>("scoreText").text);
        Assert.Equal(2, Game.Settings.ColaAmount);
        Assert.False(Game.Settings.SoundEnabled);
        // Only sound was toggled, so music stays on.
        Assert.True(Game.Settings.MusicEnabled);
        System.IO.File.Delete(prefs);
    }

    [Fact]
    public void AnalyticsSessionStartsAndEndsWithTheStateThePlayerLeft()
    {
        using var game = new TestGame().ToAction();
        Assert.Contains("[analytics] GameStart", game.Output);
        // Entering the action phase logs the game start and the phase start.
        Assert.Contains("[devtodev] event ActionPhaseStarted", game.Output);
        game.Run("quit");
        var end = game.Output;
        Assert.Contains("[devtodev] event GameStateWhenPlayerLeft value=Action", end);
        // On quit the state the player left in is logged before the session ends.
        Assert.True(end.IndexOf("GameStateWhenPlayerLeft") < end.IndexOf("[devtodev] EndSession"));
    }
}
