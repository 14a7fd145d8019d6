using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The first scene: the Game object (the services, its touch panel, popup layer and scene-switch
/// splash), then LoadingRoot with both logos.
/// </summary>
public static class LoadingScene
{
    /// <summary>Where the popups open; the host reads the open popup from here.</summary>
    public static Transform PopupLayer { get; private set; }

    /// <summary>The full-screen fade behind an open popup; the host lets no touch past it.</summary>
    public static GameObject PopupFade { get; private set; }

    public static void Build()
    {
        var root = Builder.Root("Game", true);
        var game = root.AddComponent<Game>();
        var inputHandler = Builder.Ui("inputHandler", root.transform, Screen.width, Screen.height).gameObject.AddComponent<InputHandler>();

        PopupLayer = Builder.Ui("popupLayer", root.transform, Screen.width, Screen.height);
        var fade = Builder.Button("popupFade", PopupLayer, null, "PopupFade", 0, 0, Screen.width, Screen.height);
        fade.GetComponent<Image>().color = new Color(0, 0, 0, 0.7f);
        fade.gameObject.SetActive(false);
        PopupFade = fade.gameObject;
        var frame = Builder.Image("popupFrame", PopupLayer, "PopupFrame", 960, 1400).gameObject;
        frame.SetActive(false);

        var switchScreen = Builder.Ui("switchSceneScreen", root.transform, Screen.width, Screen.height).gameObject.AddComponent<SwitchSceneScreen>();
        switchScreen.Set("splashImage", Builder.Image("splashImage", switchScreen.transform, "Splash", Screen.width, Screen.height));
        switchScreen.gameObject.SetActive(false);

        game.Set("inputHandler", inputHandler).Set("popupLayer", PopupLayer).Set("popupFade", fade)
            .Set("popupFrame", frame).Set("switchSceneScreen", switchScreen);
        root.SetActive(true);

        var loading = Builder.Root("LoadingRoot", true);
        loading.AddComponent<LoadingRoot>().Set("gameLogoDelay", 2f)
            .Set("EngLogo", Builder.Image("EngLogo", loading.transform, "LogoEng", 800, 400))
            .Set("CnLogo", Builder.Image("CnLogo", loading.transform, "LogoCn", 800, 400));
        loading.SetActive(true);
    }
}
