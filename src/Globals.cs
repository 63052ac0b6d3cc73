/*
 * Keeps game-wide state in static fields so any script can reach scene objects, speeds, scores and
 * settings without its own lookups. Start resets the run values and fills the references by
 * finding scene objects by name or hierarchy path. It then hides the in-game UI and applies the
 * stored graphics and sound settings. The order inside Start matters, because later steps call
 * objects found earlier.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// Stores all global fariables
[Serializable]
public class Globals : MonoBehaviour
{
    [NonSerialized] public static float globalSpeed;
    [NonSerialized] public static float maxSpeed;
    [NonSerialized] public static float menuSpeed;
    [NonSerialized] public static float distance;
    /// <summary>
    /// Holds one of the int codes declared in State; Start sets it to State.menu.
    /// </summary>
    [NonSerialized] public static int gameState;
    [NonSerialized] public static string version = "1.0.0";
    [NonSerialized] public static bool gameOver;
    [NonSerialized] public static Player player;
    [NonSerialized] public static PlayerWings playerWings;
    [NonSerialized] public static Ragdoll ragdoll;
    [NonSerialized] public static Water water;
    [NonSerialized] public static Canvas canvas;
    [NonSerialized] public static GameObject eventSys;
    [NonSerialized] public static PlatformGenerator platformGen;
    [NonSerialized] public static float worldOffset;
    [NonSerialized] public static GameController controller;
    [NonSerialized] public static GameObject platformContainer;
    [NonSerialized] public static GameObject smokePlane;
    [NonSerialized] public static SpriteRenderer transitPlane;
    [NonSerialized] public static Keyboard keyboard;
    [NonSerialized] public static Menu menu;
    [NonSerialized] public static WingsBar wingsBar;
    [NonSerialized] public static GameObject menuScreen;
    [NonSerialized] public static GameObject gameMenuScreen;
    [NonSerialized] public static AudioSource ambientMusic;
    [NonSerialized] public static Text distText;
    [NonSerialized] public static MainScreenScores mainScreenScores;
    [NonSerialized] public static Data data;
    [NonSerialized] public static int score;
    [NonSerialized] public static int launchCounter;
    [NonSerialized] public static int bestScore;
    [NonSerialized] public static int lastSendedScore;
    [NonSerialized] public static string scoreHash;
    [NonSerialized] public static string scoreHashPause;
    [NonSerialized] public static string regHash;
    [NonSerialized] public static string regHash2;
    /// <summary>
    /// Default name until another value is assigned; Start copies it into playerNameChange.
    /// </summary>
    [NonSerialized] public static string playerName = "Player";
    [NonSerialized] public static int nameChanged;
    [NonSerialized] public static string playerNameChange;
    /// <summary>
    /// Stored as an int and turned into a bool through Sys.IntToBool before it is applied at the
    /// end of Start.
    /// </summary>
    [NonSerialized] public static int sound;
    [NonSerialized] public static int graphics;
    [NonSerialized] public static string defaultPlayerName;
    [NonSerialized] public static int defaultSound;
    [NonSerialized] public static int defaultGraphics;

    public virtual void Start()
    {
        globalSpeed = 6.0F;
        maxSpeed = 16;
        menuSpeed = 1.6F;
        distance = 0;
        score = 0;
        gameOver = false;
        // GameObject.Find returns null when no active object has that name, so the GetComponent
        // call then throws; each named object must exist and be active when Start runs.
        player = (Player)GameObject.Find("Player").GetComponent(typeof(Player));
        playerWings = (PlayerWings)GameObject.Find("PlayerWings").GetComponent(typeof(PlayerWings));
        water = (Water)GameObject.Find("Water").GetComponent(typeof(Water));
        // Data, PlatformGenerator, GameController, Menu and MainScreenScores are all read from the
        // single MainController object.
        data = (Data)GameObject.Find("MainController").GetComponent(typeof(Data));
        canvas = (Canvas)GameObject.Find("Canvas").GetComponent(typeof(Canvas));
        platformGen = (PlatformGenerator)GameObject.Find("MainController").GetComponent(typeof(PlatformGenerator));
        controller = (GameController)GameObject.Find("MainController").GetComponent(typeof(GameController));
        eventSys = GameObject.Find("EventSystem");
        platformContainer = GameObject.Find("PlatformContainer");
        gameState = State.menu;
        // A path with slashes finds a child by its place in the hierarchy, here under Main Camera.
        smokePlane = GameObject.Find("Main Camera/ScreenSmoke");
        transitPlane = (SpriteRenderer)GameObject.Find("Main Camera/TransitionPlane").GetComponent(typeof(SpriteRenderer));
        menu = (Menu)GameObject.Find("MainController").GetComponent(typeof(Menu));
        menuScreen = GameObject.Find("Canvas/MainScreen");
        gameMenuScreen = GameObject.Find("Canvas/InGameScreen");
        // Find cannot locate inactive objects, so these UI parts must start active in the scene
        // and are switched off here only after their references are stored.
        gameMenuScreen.SetActive(false);
        wingsBar = (WingsBar)GameObject.Find("WingsBar").GetComponent(typeof(WingsBar));
        wingsBar.gameObject.SetActive(false);
        ambientMusic = (AudioSource)GameObject.Find("AmbientMusic").GetComponent(typeof(AudioSource));
        distText = (Text)GameObject.Find("Canvas/Distance").GetComponent(typeof(Text));
        distText.gameObject.SetActive(false);
        mainScreenScores = (MainScreenScores)GameObject.Find("MainController").GetComponent(typeof(MainScreenScores));
        // Runs only after mainScreenScores is assigned on the line above.
        mainScreenScores.UpdateMainScreenScores();
        playerNameChange = playerName;
        worldOffset = -20F;
        globalSpeed = 1.0F;
        // Applied last because menu.ChangeSettingButtonsState below needs menu, which is assigned
        // further up.
        Sys.SetSettingGfx(Sys.IntToBool(graphics));
        Sys.SetSettingSound(Sys.IntToBool(sound));
        menu.ChangeSettingButtonsState();
    }

    public virtual void Update()
    {
    }
}
