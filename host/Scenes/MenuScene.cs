/*
 * Builds the menu's root with its MenuRoot and MenuAnimationController, creates the score text,
 * buttons and logos under it, and wires them into those two components before activating the root.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu: best score with its gradient, the logos, the pulsing play button, the gear with the
/// settings, info and help buttons, and the Renlania (cola) button with its number.
/// </summary>
public static class MenuScene
{
    public static void Build()
    {
        var root = Builder.Root("MenuRoot", true);
        var menu = root.AddComponent<MenuRoot>();
        // Both controllers sit on the root; MenuRoot supplies the click handlers, so it must exist
        // before the buttons are created.
        var anim = root.AddComponent<MenuAnimationController>();

        var score = Builder.Text("scoreText", root.transform, "0", 0, 600);
        // The gradient runs from a pale yellow to an orange, and SetDirty is given the same text
        // graphic.
        var gradient = score.gameObject.AddComponent<UITextGradient>();
        gradient.m_color1 = new Color(1f, 0.95f, 0.4f);
        gradient.m_color2 = new Color(1f, 0.55f, 0.1f);
        score.gameObject.AddComponent<SetDirty>().m_graphic = score;

        // The play button carries its own icon child and MyButtonIconController, and is also
        // handed to the animation controller.
        var play = Builder.Button("OnPlayClick", root.transform, menu.OnPlayClick, "PlayButton", 0, -200, 400, 400);
        Builder.Image("icon", play.transform, "PlayIcon");
        play.gameObject.AddComponent<MyButtonIconController>();

        Builder.Button("OnGearClick", root.transform, menu.OnGearClick, "GearButton", -400, -800);
        // Only the Image of each gear button is kept, in the order settings, info, help, stacked
        // 250 apart upward from the gear at -800.
        var gearButtons = new List<Image>
        {
            Builder.Button("OnSettingsClick", root.transform, menu.OnSettingsClick, "SettingsButton", -400, -550).GetComponent<Image>(),
            Builder.Button("OnInfoClick", root.transform, menu.OnInfoClick, "InfoButton", -400, -300).GetComponent<Image>(),
            Builder.Button("OnHelpClick", root.transform, menu.OnHelpClick, "HelpButton", -400, -50).GetComponent<Image>(),
        };

        // The number image below is made a child of this button, so it moves with it.
        var renlania = Builder.Button("OnRenlaniaClick", root.transform, menu.OnRenlaniaClick, "RenlaniaButton", 400, -800);
        renlania.gameObject.AddComponent<ADsAttractionWiggle>();

        anim.Set("playButton", play).Set("gearButtons", gearButtons);
        menu.Set("scoreText", score)
            .Set("engLogo", Builder.Image("engLogo", root.transform, "LogoEng", 800, 400, 0, 300))
            .Set("cnLogo", Builder.Image("cnLogo", root.transform, "LogoCn", 800, 400, 0, 300))
            .Set("numbersSprites", Builder.Sprites("ColaNumber", 0, 6))
            .Set("renlaniaNumbersImage", Builder.Image("renlaniaNumbersImage", renlania.transform, null, 60, 60, 60, 60));
        // Activated only after every field is set.
        root.SetActive(true);
    }
}
