using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: one object in the Loading scene. The first instance survives scene loads, creates
/// the services and publishes them here; a later instance destroys itself.
/// </summary>
public class Game : MonoBehaviour
{
    [SerializeField] private InputHandler inputHandler;
    [SerializeField] private Transform popupLayer;
    [SerializeField] private Button popupFade;
    [SerializeField] private GameObject popupFrame;
    [SerializeField] private SwitchSceneScreen switchSceneScreen;

    private static Game instance;

    public static Settings Settings { get; private set; }
    public static Events Events { get; private set; }
    public static Roots Roots { get; private set; }
    public static TimeScaleProvider TimeScale { get; private set; }
    public static TimerManager TimerManager { get; private set; }
    public static PoolManager PoolManager { get; private set; }
    public static AudioManager AudioManager { get; private set; }
    public static UiManager UiManager { get; private set; }
    public static StateManager StateManager { get; private set; }
    public static AdsManager AdsManager { get; private set; }
    public static TrackingManager Tracking { get; private set; }
    public static CoroutineProvider CoroutineProvider { get; private set; }
    public static InputHandler InputHandler { get; private set; }
    public static bool IsDebug { get; private set; }
    public static SpecificManagers SpecificManagers { get; private set; }

    private void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);

        // Events come first: the other services raise or listen to them from their constructors.
        Events = new Events();
        Settings = new Settings();
        Roots = new Roots();
        TimeScale = new TimeScaleProvider();
        TimerManager = new TimerManager(TimeScale);
        PoolManager = new PoolManager();
        AudioManager = new AudioManager(gameObject);
        UiManager = new UiManager(popupLayer, popupFade, popupFrame);
        StateManager = new StateManager(switchSceneScreen);
        AdsManager = new AdsManager();
        Tracking = new TrackingManager();
        CoroutineProvider = new CoroutineProvider(this);
        InputHandler = inputHandler;
        IsDebug = Debug.isDebugBuild;
        SpecificManagers = new SpecificManagers();
    }

    private void Update()
    {
        // A second instance lives until its destruction at the end of the frame.
        if (instance != this)
        {
            return;
        }

        TimeScale.Update();
        TimerManager.Update(Time.deltaTime);
    }

    private void OnApplicationQuit()
    {
        if (instance != this)
        {
            return;
        }

        Events.GameClosed.Invoke();
    }
}
