// Does the engine's part: builds a level's scene as its file would, sets fields as the loader does, sends Awake.
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Reflection;
using UnityStandardAssets.Utility;

/// <summary>
/// Builds one level by hand: it creates each object the player's scripts reach, wires private
/// fields by name through reflection, then sends Awake to every object and after that Start, in
/// creation order. The helpers read the static Engine list, and a new Scene clears it, so only the
/// latest Scene is live.
/// </summary>
public class Scene
{
    public readonly CheckTriger player;
    /// <summary>
    /// The three car controllers in order Car1 to Car3, kept so State can name the one with
    /// canControl set.
    /// </summary>
    readonly RCC_CarControllerV3[] cars;

    public Scene(int level)
    {
        Engine.NewScene();
        // CurrentLevel is written before any Awake or Start, so code reading it there sees the
        // chosen level.
        Add<GameManager>("GameManager").CurrentLevel = level;
        // Set returns its first argument, so calls nest: the inner Set yields the FadeScreen
        // group, at alpha 0, as the fader's screen.
        Set(Add<Fader>("Fader"), "screen", Set(Add<CanvasGroup>("FadeScreen"), "alpha", 0f));
        Set(Add<GameTutorial>("Tutorial"), "msgTxt", Add<Text>("TutorialText"), "messages", new[] { "Close the tube" })
            .gameObject.tag = "Tutorial";
        Set(Add<ActivateBox>("DropBoxCivilian"), "luggageContainer", Off("LuggageContainer"));
        Add<bl_MiniMapItem>("ticketcounter").gameObject.AddComponent<Collider>().transform.rotation = new Vector3(0, 180, 0);
        Add<Collider>("HyperLoopDoor").transform.rotation = new Vector3(0, 90, 0);
        Off("SeatPoint").AddComponent<Collider>();
        // Selecting over "123" yields the chars 1, 2 and 3, so each car gets a HoldGameControl
        // wired to its own hidden Car{i}Controls, and the RCC controller added last is what lands
        // in the array.
        cars = "123".Select(i => Set(Add<HoldGameControl>("Car" + i), "carControls", Off($"Car{i}Controls"))
            .gameObject.AddComponent<RCC_CarControllerV3>()).ToArray();

        // Names must match the fields exactly, private ones included; an unknown name makes
        // GetField return null and the SetValue call throw. The six avatars and six hidden models
        // go one per level, as the tests show with level 3 starting on Avatar3 and Model3.
        player = Set(Add<Rigidbody>("Player").gameObject.AddComponent<CheckTriger>(), "ticketbtn", Off("TicketButton"),
            "playerControls", Add<CanvasGroup>("PlayerControls"), "loopControls", Set(Add<CanvasGroup>("LoopControls"), "alpha", 0f),
            "HyperLoopDoor", Add<Animator>("Door"), "SeatPoint", Find("SeatPoint"), "minimapCGroup", Add<CanvasGroup>("MinimapGroup"),
            "dialogTxt", Add<Text>("Dialog"), "bannerTxt", Add<Text>("Banner"), "loopCam", Off("LoopCam"),
            "playerCam", new GameObject("PlayerCam"), "sceneCam", Off("SceneCam"), "car", cars, "carMarker", Off("CarMarker"),
            "sFollow", Add<SmoothFollow>("FollowCam"), "forkLifter", new GameObject("ForkLifter"), "miniMap", Add<bl_MiniMap>("MiniMap"),
            "openDoorPoint", Set(new GameObject("OpenDoorPoint").transform, "localEulerAngles", new Vector3(0, 270, 0)),
            "playerAvatar", "123456".Select(i => new Avatar { name = "Avatar" + i }).ToArray(),
            "player", "123456".Select(i => Off("Model" + i)).ToArray(),
            "audios", "0123".Select(i => Add<AudioSource>("Audio" + i)).ToArray(),
            "doorClose", Add<AudioSource>("DoorClose"), "doorOpen", Add<AudioSource>("DoorOpen"),
            "markerSFX", Add<AudioSource>("MarkerSFX"), "thankYouSFX", Add<AudioSource>("ThankYouSFX"));
        player.gameObject.AddComponent<Animator>();
        // Audio0 starts playing; the seat test expects it stopped and Audio1 playing.
        Get<AudioSource>("Audio0").Play();

        // A walker facing a wall, away from the triggers.
        var civilian = Set(Add<CivilanAnimationControlScript>("Civilian"), "MyAnimation", "Walk", "iswalk", true, "endpos", Add<Collider>("Wall").transform);
        civilian.gameObject.AddComponent<Animator>();
        (civilian.startpos = civilian.transform).position = new Vector3(10, 0, 0);
        civilian.endpos.position = new Vector3(10, 0, 2);
        // ToList takes a snapshot, so objects made while messages run do not change the list being
        // walked.
        Engine.objects.ToList().ForEach(o => o.SendMessage("Awake"));
        Engine.objects.ToList().ForEach(o => o.SendMessage("Start"));
    }

    /// <summary>
    /// Unlike GameObject.Find this ignores activeSelf, so hidden objects are reachable; an unknown
    /// name gives null, and Get then throws.
    /// </summary>
    public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

    public static T Get<T>(string name) => Find(name).GetComponent<T>();

    /// <summary>
    /// One line that the tests match by Contains and regex, so its wording and field order are part
    /// of their contract. "on:" lists the active names in the fixed order below, and the
    /// null-conditional reads print an empty name when nothing is set.
    /// </summary>
    public string State()
    {
        var shown = "Model1 Model2 Model3 Model4 Model5 Model6 TicketButton LuggageContainer Car1Controls Car2Controls Car3Controls CarMarker SeatPoint SceneCam PlayerCam LoopCam Player";
        return $"avatar {player.GetComponent<Animator>().avatar.name}; on: {string.Join(" ", shown.Split().Where(o => Find(o).activeSelf))}; "
            + $"controls {Get<CanvasGroup>("PlayerControls").alpha}; kinematic {player.GetComponent<Rigidbody>().isKinematic}; facing {player.transform.rotation.y}; "
            + $"banner \"{Get<Text>("Banner").text}\"; minimap {Get<bl_MiniMap>("MiniMap").m_Target?.name}; driven {cars.FirstOrDefault(c => c.canControl)?.name}; "
            + $"followed {Get<SmoothFollow>("FollowCam").target?.name}; door open {Get<Animator>("Door").GetBool("DoorOpen")}; "
            + $"dialog \"{Get<Text>("Dialog").text}\"; tutorial \"{Get<Text>("TutorialText").text}\"; loopRunning {GameManager.Instance.loopRunning}; "
            + $"time scale {Time.timeScale}; fade {Get<CanvasGroup>("FadeScreen").alpha}; civilian {Find("Civilian").transform.rotation.y}";
    }

    /// <summary>
    /// Fakes a trigger entry: the named object's Collider, or null when it has none, goes to
    /// OnTriggerEnter on the player's components.
    /// </summary>
    public void Enter(string trigger) => player.gameObject.SendMessage("OnTriggerEnter", Get<Collider>(trigger));

    /// <summary>
    /// Frames are 0.1 s, and starting t at half a frame rounds the count to the nearest whole:
    /// Run(1.4f) gives 14 frames, Run(0) none.
    /// </summary>
    public static void Run(float seconds)
    {
        for (float t = 0.05f; t < seconds; t += 0.1f)
        {
            Engine.RunFrame(0.1f);
        }
    }

    public static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// Writes the activeSelf field directly, so the object is hidden before any message reaches it.
    /// </summary>
    static GameObject Off(string name) => Set(new GameObject(name), "activeSelf", false);

    /// <summary>
    /// Takes name and value pairs; an odd count throws on the missing value.
    /// </summary>
    static T Set<T>(T script, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
        {
            script.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, fields[i + 1]);
        }
        return script;
    }
}
