/*
 * Creates the music and rate-us controllers; their constructors subscribe to game events, so
 * constructing this object activates both.
 */
using UnityEngine;

public class SpecificManagers
{

    public SpecificManagers()
    {
        MainMusicController = new MainMusicController();
        RateUsController = new RateUsController();
    }

    public MainMusicController MainMusicController { get; private set; }
    public RateUsController RateUsController { get; private set; }
}
