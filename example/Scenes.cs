// The scenes, built in code in place of Unity's scene files: every object the scripts look up by
// name, with every field they use wired, and the UI controls that `click` reaches.
using System;
using System.Globalization;
using System.Linq;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.UI;

public partial class Play
{
    /// <summary>
    /// Set only by SampleScene, before any Door call, so each portal's targetObj is this Player.
    /// TitleScene leaves it unchanged.
    /// </summary>
    GameObject player;
    /// <summary>
    /// The floor caption, built before the portals so Door and FloorTrigger can hand it on as
    /// FName.
    /// </summary>
    TextMeshProUGUI caption;

    /// <summary>
    /// Runs through StandIn.SceneLoader during a scene load. Because the building flag is set then,
    /// every script added here gets Awake only after the whole build returns, so Awake may rely on
    /// fields wired further down. Entries in the controls dictionary from earlier loads stay, but
    /// `click` finds controls with GameObject.Find, which skips objects already removed.
    /// </summary>
    void TitleScene()
    {
        var manager = new GameObject("Manager").AddComponent<Scenechange>();
        // Both music sources are children of the manager and start playing at volume 0.5.
        manager.BackGroundSource = Music("TitleMusic", manager.gameObject);
        manager.MainSource = Music("MainMusic", manager.gameObject);
        var canvas = manager.PanelCanvas = new GameObject("PanelCanvas");
        // Stays single across title reloads, as the Scenechange that keeps it does.
        canvas.AddComponent<OnlyObject>();
        manager.Panel = Panel("Panel", canvas, 0);
        manager.OptionPanel = Panel("OptionPanel", canvas, 0.8f);
        // The button is a child of OptionPanel, which Panel creates inactive. GameObject.Find
        // misses it, so `click BackTitleButton` reports it as not an active control until the
        // panel is activated.
        Control(Child("BackTitleButton", manager.OptionPanel.gameObject), _ => manager.BacktoTitleOn());
        manager.Button1 = Control(Child("Button1", canvas), _ => manager.ScenetoMain());
        manager.Button2 = Control(Child("Button2", canvas), _ => manager.GameOption());
        manager.Button3 = Control(Child("Button3", canvas), _ => manager.GameExit());
        manager.BackButton = Control(Child("BackButton", canvas), _ => manager.GoBackTitle());
        // For `click SoundBar 0.3` the value 0.3 is parsed with the invariant culture. A missing
        // value throws ArgumentNullException and a non-number throws FormatException. Play.Do
        // catches both and answers "can't read".
        manager.SoundBar = Control(Child("SoundBar", canvas), volume => manager.SetMusicVolume(float.Parse(volume, CultureInfo.InvariantCulture)));
        var screen = Child("ToggleButton", canvas).AddComponent<GameScreenOption>();
        // bool.Parse takes "true" or "false" in any case, so `click ToggleButton True` works.
        manager.ToggleButton = Control(screen.gameObject, on => screen.ChangeScreen(bool.Parse(on)));
    }

    void SampleScene()
    {
        player = Thing("Player", "Player");
        var walker = player.AddComponent<Player>();
        walker.moveSpeed = 2.5f;
        walker.Walksound = player.AddComponent<AudioSource>();
        // The 0.5 is the gravity the ladder test expects back after the Player leaves the ladder.
        player.AddComponent<Rigidbody2D>().gravityScale = 0.5f;
        player.AddComponent<Animator>();

        var canvas = new GameObject("Canvas");
        var chat = Child("ChatBox", canvas).AddComponent<Chatmanager>();
        chat.targetObj = player;
        chat.textComponent = chat.gameObject.AddComponent<TextMeshProUGUI>();
        chat.textSpeed = 0.05f;
        chat.dialoguegroup = chat.gameObject.AddComponent<CanvasGroup>();
        // Alpha 0 keeps the chat hidden, and tests read this alpha to tell whether a dialogue is
        // open.
        chat.dialoguegroup.alpha = 0;
        // Both panels start inactive. The loading panel is already opaque, while the fade panel
        // starts transparent.
        var loading = Panel("LoadingPanel", canvas, 1);
        var fade = Panel("FadePanel", canvas, 0);
        caption = Child("FloorCaption", canvas, false).AddComponent<TextMeshProUGUI>();
        caption.color = new Color(1, 1, 1, 0);
        // A root object with no collider. Show prints the blend only as its m_Time, through
        // Play.Text.
        Child("Main Camera", null).AddComponent<CinemachineBrain>().m_DefaultBlend.m_Time = 0.5f;

        Lines<Sentence>(Thing("Guard"), "Welcome to the building.", "The lift has had no power since the storm.");
        var controller = Thing("EController").AddComponent<ControllerOnfuse>();
        controller.MachineSound = controller.gameObject.AddComponent<AudioSource>();
        Lines<Sentence>(controller.gameObject, "The controller needs a fuse.");
        // Lines returns the script, so the second set of lines can start disabled.
        Lines<SubSentence>(controller.gameObject, "The fuse fits. The lift hums.").enabled = false;
        var fuse = Item<Fuse>("fuse", "You found a fuse.");
        fuse.fuseSound = fuse.gameObject.AddComponent<AudioSource>();
        // Root lights with no collider, found by their names as written. The fuse test expects
        // both to be disabled after the pickup.
        Child("fuzeLight", null).AddComponent<Light2D>();
        Child("fuzeLight2", null).AddComponent<Light2D>();
        var key = Item<Key3>("key", "You found a key.");
        key.Key3Sound = key.gameObject.AddComponent<AudioSource>();
        var card = Item<CardKey4>("cardKey", "You found a card key.");
        card.KeySound = card.gameObject.AddComponent<AudioSource>();
        var cardLock = Thing("Lock");
        cardLock.AddComponent<Lock4>();
        Lines<Sentence>(cardLock, "A card lock bars the way.");

        // Door returns the portal script, so its object is taken here to add the lock and its
        // lines.
        var lift = Door<Elevator>("Lift", loading, 0, 8, "2F").gameObject;
        lift.AddComponent<LockDoorOn>();
        Lines<Sentence>(lift, "The lift does not move.");
        var door = Door<Open4LockDoor>("Floor4Door", loading, 0, 16, "4F");
        door.unlockSound = door.gameObject.AddComponent<AudioSource>();
        door.gameObject.AddComponent<Floor4LockDoor>();
        Lines<Sentence>(door.gameObject, "The door is locked.");
        // No floor name is passed, so Door returns before setting FName or sentences. This portal
        // uses the fade panel instead of the loading panel.
        Door<OutoPortal>("AutoPortal", fade, -20, 0);
        // Created last of the portals, so its CanPotalInput write is the one that stands.
        Door<Portal>("Portal", loading, 20, 0, "3F");

        Thing("Ladder", "ladder");
        // Each wall is tagged with its own name, so `touch RightWall` reaches a collider tagged
        // RightWall.
        foreach (string wall in new[] { "LeftWall", "RightWall", "TopWall", "BottomWall" }) Thing(wall, wall);
        // The counts must match what each button script reads. The Puzzle3 buttons get a third
        // body.
        Buttons<GravityButton>(2);
        Buttons<GravityButton2>(2);
        Buttons<Puzzle3Button>(3);
        Buttons<Puzzle3PlayerButton>(3);

        Glow<GravityWall>("WallLight", 0);
        Glow<InteractionLight>("LampLight", 0.1f);
        Glow<LightBug>("BugLight", 0.4f);
        Glow<ScreenMoniter>("MonitorLight", 2);
        Thing("InteractionZone", "interaction");
        // Made with Child, not Thing, so it has no collider and `enter Console` can never start a
        // contact.
        var console = Child("Console", null).AddComponent<Interaction>();
        // The light starts on an inactive child at intensity 0.
        console.InterLight = Child("InterLight", console.gameObject, false).AddComponent<Light2D>();
        console.InterLight.intensity = 0;
        Thing("RoomTrigger").AddComponent<RoomCam>().vituralCam = Child("RoomCamera", null, false);
        var cinema = Thing("CinematicTrigger").AddComponent<cinematicCamera>();
        cinema.mainCam = Child("PlayerCam", null);
        cinema.vituralCam = Child("PanCam", null, false);
        Lines<FloorName>(Thing("FloorTrigger"), "1F").FName = caption;
        var blind = Thing("BlindBox");
        blind.AddComponent<SpriteRenderer>();
        blind.AddComponent<BlindBox>();

        var ending = Lines<EndingScript>(Thing("EndTextOn"), "You made it out.", "The building is quiet now.");
        ending.Panel = Panel("EndPanel", canvas, 0);
        ending.endimage = Panel("EndImage", canvas, 1);
        ending.Panel2 = Panel("EndPanel2", canvas, 1);
        ending.Panel3 = Panel("EndPanel3", canvas, 0);
        ending.TitleButton = Control(Child("TitleButton", canvas), _ => ending.GoToTitle());
    }

    /// <summary>
    /// A second registration for the same object replaces the first. The object is returned so it
    /// can be stored in a field in the same statement.
    /// </summary>
    GameObject Control(GameObject control, Action<string> act)
    {
        controls[control] = act;
        return control;
    }

    /// <summary>
    /// A null parent makes a root object. Passing false builds it inactive, which also hides its
    /// children from GameObject.Find.
    /// </summary>
    static GameObject Child(string name, GameObject parent, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.parent = parent?.transform;
        o.SetActive(active);
        return o;
    }

    /// <summary>An object the Player can touch, with a collider and a tag.</summary>
    static GameObject Thing(string name, string tag = "Untagged")
    {
        // The BoxCollider2D matters: StandIn counts a contact only while both objects are active
        // and their first Collider2D is enabled.
        var o = Child(name, null);
        o.tag = tag;
        o.AddComponent<BoxCollider2D>();
        return o;
    }

    /// <summary>A black image, hidden until a script shows it.</summary>
    static Image Panel(string name, GameObject canvas, float alpha)
    {
        // A black Image on an inactive child. Alpha is its only setting.
        var panel = Child(name, canvas, false).AddComponent<Image>();
        panel.color = new Color(0, 0, 0, alpha);
        return panel;
    }

    static AudioSource Music(string name, GameObject manager)
    {
        var music = Child(name, manager).AddComponent<AudioSource>();
        music.volume = 0.5f;
        music.Play();
        return music;
    }

    /// <summary>Adds a script that holds lines in its sentences field.</summary>
    static T Lines<T>(GameObject o, params string[] lines) where T : MonoBehaviour, new()
    {
        // sentences is found by name at run time through dynamic. A T without a public sentences
        // member that accepts a string[] throws RuntimeBinderException while the scene builds.
        dynamic script = o.AddComponent<T>();
        script.sentences = lines;
        return script;
    }

    /// <summary>Something to pick up: its script, its sprite and its lines.</summary>
    static T Item<T>(string name, string line) where T : MonoBehaviour, new()
    {
        // A Thing with an Untagged tag, so picking it up goes through its script and its single
        // Sentence line.
        var item = Thing(name);
        var script = item.AddComponent<T>();
        item.AddComponent<SpriteRenderer>();
        Lines<Sentence>(item, line);
        return script;
    }

    /// <summary>A portal script that moves the Player to a spot named after it, with the floor caption if given.</summary>
    T Door<T>(string name, Image panel, float x, float y, params string[] floor) where T : MonoBehaviour, new()
    {
        // dynamic lets one method wire targetObj, toObj and Panel on portal scripts that share no
        // base type. toObj is a root named after the portal, placed at (x, y, 0).
        dynamic door = Thing(name).AddComponent<T>();
        door.targetObj = player;
        door.toObj = Child(name + "Exit", null);
        door.toObj.transform.position = new Vector3(x, y, 0);
        door.Panel = panel;
        // With no floor given, FName and sentences stay unset.
        if (floor.Length == 0) return door;
        door.FName = caption;
        door.sentences = floor;
        return door;
    }

    /// <summary>A gravity button and its target bodies, named after it (GravityButtonBody1, ...)</summary>
    static void Buttons<T>(int targets) where T : MonoBehaviour, new()
    {
        // Buttons<GravityButton>(2) makes GravityButtonBody1 and GravityButtonBody2, each with a
        // Rigidbody2D. Fewer than two targets makes bodies[1] throw. More than three leaves the
        // extra bodies unwired.
        dynamic button = Thing(typeof(T).Name).AddComponent<T>();
        var bodies = Enumerable.Range(1, targets).Select(i => Child(typeof(T).Name + "Body" + i, null)).ToArray();
        foreach (var body in bodies) body.AddComponent<Rigidbody2D>();
        button.targetObject1 = bodies[0];
        button.targetObject2 = bodies[1];
        if (targets == 3) button.targetObject3 = bodies[2];
    }

    /// <summary>
    /// A root Light2D at the given intensity, with the script added after the light so it can find
    /// the light on its own object.
    /// </summary>
    static void Glow<T>(string name, float intensity) where T : MonoBehaviour, new()
    {
        var light = Child(name, null);
        light.AddComponent<Light2D>().intensity = intensity;
        light.AddComponent<T>();
    }
}
