/*
 * A tutorial step whose show and release just run the base behavior.
 */
using UnityEngine;

public class HowToKillContent : TutorialStepContent
{
    protected override void ShowContext()
    {
        base.ShowContext();
    }

    public override void ReleaseGame()
    {
        base.ReleaseGame();
    }
}
