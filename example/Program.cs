// The engine's part, played in code: builds the game's three scenes as the editor would hold
// them, runs the frame loop, and passes the user's actions, one a line on standard input, to the
// scripts. See the README for the commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

static class Program
{
    /// <summary>
    /// Sets the build list and the scene builder before the first load. The first frame then ends
    /// by building Splash, so Splash's scripts get Awake and Start only in the next frame that a
    /// command runs.
    /// </summary>
    static void Main()
    {
        SceneManager.scenesInBuild = new[] { "Splash", "MainMenu", "GamePlay" };
        SceneManager.build = Build;
        QualitySettings.SetQualityLevel(2);
        SceneManager.LoadSceneAsync(0);
        Engine.Frame();
        string line;
        // Each input line is echoed with "> " so that the output reads as a transcript of commands
        // and their effects. The loop ends at end of input.
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            // Run goes through Engine.Call, so a bad command only prints its exception and the
            // next line is still read.
            Engine.Call(() => Run(line.Trim()));
        }
    }

    static void Run(string line)
    {
        // The limit of 3 keeps the rest of the line whole: "type nameField John Smith" gives "John
        // Smith" as the text. A command missing a word throws IndexOutOfRangeException.
        string[] word = line.Split(' ', 3);
        switch (word[0])
        {
            case "":
                return;
            case "key":
                // The key stays down only for this frame, because Frame clears Input.down at its
                // end.
                Engine.Press(Enum.Parse<KeyCode>(word[1]));
                Engine.Frame();
                return;
            case "type":
                // The click on the field focuses it at the end of that frame.
                var field = Find(word[1]).GetComponent<InputField>();
                field.text = word.Length > 2 ? word[2] : "";
                field.Select();
                Engine.Frame();
                return;
            case "toggle":
                // Unlike key and type, this runs no frame, so scripts see the new value only in a
                // later command's frames.
                Find(word[1]).GetComponent<Toggle>().isOn = word[2] == "on";
                return;
            case "stay":
                var trigger = Find(word[1]).GetComponent<Collider>();
                if (!trigger.gameObject.activeInHierarchy) throw new ArgumentException(word[1] + " is not active");
                // Stands in for a physics contact: the collider goes by SendMessage to the first
                // active object carrying PlayerVehicle, which is the equipped ride in GamePlay.
                Engine.objects.First(o => o.activeInHierarchy && o.GetComponent<PlayerVehicle>() != null).SendMessage("OnTriggerStay", trigger);
                return;
            case "wait":
                // Seconds become fixed frames. For "wait 1", 1 / 0.02 rounds to 50 frames. A
                // negative or tiny time runs none.
                for (int frames = (int)Math.Round(double.Parse(word[1], CultureInfo.InvariantCulture) / Time.frame); frames > 0; frames--) Engine.Frame();
                return;
            case "show":
                // Only root objects start a walk here. Show itself descends into children.
                foreach (var o in Engine.objects.Where(o => o.transform.parent == null)) Show(o, "");
                Console.WriteLine($"timeScale {Time.timeScale}, volume {AudioListener.volume}, quality {QualitySettings.GetQualityLevel()}");
                return;
            case "prefs":
                foreach (var pref in PlayerPrefs.saved) Console.WriteLine($"{pref.Key} = {pref.Value}");
                return;
        }
        // Type.Method [arg], or GameObjectName.Method [arg]: what a button's click calls.
        string[] click = line.Split(' ', 2);
        // With no dot, dot is -1 and Substring throws, which is printed like any other exception.
        int dot = click[0].IndexOf('.');
        string target = click[0].Substring(0, dot);
        // A component whose type name matches wins over an object of that name.
        // "MainMenuScript.PlayButton" calls the script's method, while "logo.SetActive True"
        // reaches GameObject.SetActive, with "True" converted to bool.
        object receiver = Engine.objects.SelectMany(o => o.components).FirstOrDefault(c => c.GetType().Name == target) ?? (object)Find(target);
        var method = receiver.GetType().GetMethod(click[0].Substring(dot + 1)) ?? throw new ArgumentException("no method " + click[0]);
        // Every parameter receives the same argument text. A Transform parameter is resolved as an
        // object name, and a method with no parameters gets an empty array.
        method.Invoke(receiver, method.GetParameters().Select(p => p.ParameterType == typeof(Transform)
            ? Find(click[1]).transform : Convert.ChangeType(click[1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
    }

    /// <summary>The object of that name, the active one where several share it.</summary>
    static GameObject Find(string name) =>
        Engine.objects.OrderBy(o => !o.activeInHierarchy).FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);

    /// <summary>
    /// An object switched off by itself is skipped together with its whole subtree. Children are
    /// found by scanning Engine.objects, so they print in creation order.
    /// </summary>
    static void Show(GameObject o, string indent)
    {
        if (!o.activeSelf) return;
        // Positions are compared in their printed one-decimal form, so an offset that rounds to
        // (0.0, 0.0, 0.0) is not shown.
        string at = o.transform.localPosition.ToString() != Vector3.zero.ToString() ? " at " + o.transform.localPosition : "";
        Console.WriteLine(indent + o.name + string.Concat(o.components.Select(Describe)) + at);
        foreach (var child in Engine.objects.Where(c => c.transform.parent == o.transform)) Show(child, indent + "  ");
    }

    /// <summary>
    /// Each component adds a short tag. An Image with no sprite and fill 0.5 gives " image fill
    /// 0.5", while components with no case add nothing.
    /// </summary>
    static string Describe(Component c) => c switch
    {
        Text t => $" \"{t.text}\"",
        InputField f => $" [{f.text}]" + (f.isFocused ? " focused" : ""),
        Image i => $" image {i.sprite?.name}".TrimEnd() + (i.fillAmount < 1 ? $" fill {i.fillAmount:0.0}" : ""),
        Toggle t => t.isOn ? " on" : " off",
        Button b => b.interactable ? " button" : " button disabled",
        AudioSource a => a.mute ? " muted" : a.isPlaying ? " playing " + a.clip?.name : "",
        Canvas v => v.enabled ? "" : " hidden",
        _ => ""
    };

    // ---- The scenes ----

    static readonly Dictionary<string, string[]> Panels = new Dictionary<string, string[]> { ["Splash"] = new string[0],
        ["MainMenu"] = new[] { "mainMenu_UI", "exitDialog_UI", "characterSelection_UI", "levelSelection_UI",
            "rideSelection_UI", "settingDialog_UI", "profileDialog_UI" },
        ["GamePlay"] = new[] { "gamePlay_UI", "pause_Dialog_UI", "objective_Dialog_UI", "gameOver_Dialog", "rateUs_Dialog", "revive_Dialog" } };
    // Objects that the player doesn't see when a scene opens.
    static readonly HashSet<string> Hidden = new HashSet<string> { "exitDialog_UI", "characterSelection_UI",
        "levelSelection_UI", "rideSelection_UI", "settingDialog_UI", "profileDialog_UI", "pause_Dialog_UI",
        "objective_Dialog_UI", "gameOver_Dialog", "rateUs_Dialog", "revive_Dialog", "loadingParent", "logo",
        "pizzaIcon", "comingSoon_Dailog", "lockDialog", "notEnoughCash_ForCar_Dialog", "LevelsObject",
        "Vehicles", "vehicles_UI", "vehicles_Camers" };
    // Where a field's object sits when it isn't in its script's panel ("" for the scene's root).
    static readonly Dictionary<string, string> Under = new Dictionary<string, string> { ["Cars"] = "",
        ["LevelsObject"] = "", ["LevelSpawnPoint"] = "", ["loadingParent"] = "LoadingScript",
        ["objectiveTitle_Text"] = "objective_Dialog_UI", ["objective_Text"] = "objective_Dialog_UI" };
    // Fields that name an object held under another name.
    static readonly Dictionary<string, string> Alias = new Dictionary<string, string> { ["MM_Track"] = "mainMenu_Track",
        ["levelSelection_Animation"] = "levelSelection_UI", ["profile_Animation"] = "profileDialog_UI" };
    /// <summary>
    /// Lengths of array fields by field name, used when WireAll fills them. Examples are 13 rides,
    /// 10 orders, 11 camera views and 4 textures. An array field missing here makes WireAll throw
    /// KeyNotFoundException.
    /// </summary>
    static readonly Dictionary<string, int> Sizes = new Dictionary<string, int> { ["views"] = 11, ["titleSprites"] = 11,
        ["carSpecification"] = 13, ["Cars"] = 13, ["lockedImage"] = 13, ["vehicles_UI"] = 13, ["vehicles_Camers"] = 13,
        ["Vehicles"] = 13, ["locked_Images"] = 10, ["levelBig_Sprite"] = 10, ["LevelsObject"] = 10,
        ["LevelSpawnPoint"] = 10, ["charaterTextures"] = 4 };
    /// <summary>
    /// Scripts added since the last WireAll, each paired with the panel that its new objects go
    /// under. WireAll empties the list.
    /// </summary>
    static readonly List<(MonoBehaviour script, string panel)> scripts = new List<(MonoBehaviour, string)>();

    /// <summary>
    /// Called by the engine once the old scene's objects are destroyed. Panels come first so
    /// WireAll can find them. Steps that need wired fields, such as Vehicles or LevelsObject, come
    /// after WireAll.
    /// </summary>
    static void Build(string scene)
    {
        foreach (string panel in Panels[scene]) Obj(panel);
        if (scene == "Splash")
        {
            // A null panel puts the new objects for its fields at the scene's root.
            Script<SplashScript>(null).speed = 5;
            WireAll();
            Find("pizzaIcon").AddComponent<Image>();
            return;
        }
        // Its panel is its own object, so the audioSource field becomes a child object holding an
        // AudioSource. audioClips is set here, before wiring, so WireAll leaves it alone.
        var sound = Script<SoundManagerScript>("SoundManagerScript");
        sound.audioClips = new[] { "buttonClick", "levelComplete", "levelFailed" }.Select(n => new AudioClip { name = n }).ToArray();
        // loadingParent is made under LoadingScript's object before wiring. Under points WireAll
        // at that parent, and Hidden keeps it inactive.
        Obj("loadingParent", Script<LoadingScript>("loadingParent").transform);
        Obj("mainMenu_Track").AddComponent<AudioSource>().clip = new AudioClip { name = "menuMusic" };
        if (scene == "GamePlay")
        {
            Script<GameManager>(null);
            Script<GamePlayScript>("gamePlay_UI");
            Script<GameOverScript>("gameOver_Dialog");
            Script<Countdown>("gamePlay_UI");
            Script<bl_MiniMap>(null);
            WireAll();
            // Vehicles1 to Vehicles13 all start inactive because Vehicles is in Hidden. The
            // PlayerVehicle on each is what "stay" looks for.
            foreach (var ride in Find("GameManager").GetComponent<GameManager>().Vehicles) ride.AddComponent<PlayerVehicle>();
            var play = Find("GamePlayScript").GetComponent<GamePlayScript>();
            for (int i = 0; i < 10; i++)
            {
                // Every order gets objects of the same two names. Find's preference for active
                // objects is what lets "stay DeliveryPoint" reach the current order's point.
                Obj("DeliveryPoint", play.LevelsObject[i].transform).AddComponent<Collider>().gameObject.tag = "Finish";
                Obj("Water", play.LevelsObject[i].transform).AddComponent<Collider>().gameObject.tag = "Water";
                // Spawn points sit along x at 100, 200 … 1000, each turned 90 degrees about y.
                play.LevelSpawnPoint[i].transform.position = new Vector3(100 * (i + 1), 0, 50);
                play.LevelSpawnPoint[i].transform.eulerAngles = new Vector3(0, 90, 0);
            }
            return;
        }
        Script<MainMenuCameraControl>(null).transitionSpeed = 5;
        var ui = Script<UIControl>("mainMenu_UI");
        Script<MainMenuScript>(null);
        Script<ProfileScript>("profileDialog_UI");
        // Hosted on the existing dialog rather than an object of its own, so its fields' new
        // objects are built inside settingDialog_UI.
        var setting = Script<SettingScript>("settingDialog_UI", Find("settingDialog_UI"));
        Script<CharacterSelectionScript>("characterSelection_UI");
        Script<RideSelectionScript>("rideSelection_UI");
        Script<LevelSelectionScript>("levelSelection_UI", Find("levelSelection_UI"));
        var group = Obj("toggleGroup", Find("settingDialog_UI").transform).AddComponent<ToggleGroup>();
        // All three toggles share one group, so turning one on turns the others off.
        foreach (string quality in new[] { "low", "medium", "high" }) Obj(quality, group.transform).AddComponent<Toggle>().group = group;
        WireAll();
        // Turns high on and the other two off through the group. This matches quality level 2 set
        // in Main, the third of low, medium and high.
        Find("high").GetComponent<Toggle>().isOn = setting.musicToggle.isOn = setting.soundToggle.isOn = true;
        // The stub Animation's indexer throws for an unknown clip, so the clips named by UIControl
        // are registered here. The Alias table maps both fields onto their panel objects.
        ui.levelSelection_Animation.clips["LevelSelectionAppearance"] = new AnimationState();
        ui.profile_Animation.clips["ProfileShowing"] = new AnimationState();
        var camera = Find("MainMenuCameraControl").GetComponent<MainMenuCameraControl>();
        // The 11 camera views are spaced 10 apart along x, from 0 to 100.
        for (int i = 0; i < 11; i++) camera.views[i].position = new Vector3(10 * i, 2, -10);
        // Each lock image sits on its ride's or order's button; the ride buttons are in their five groups.
        string[] groups = { "cycleScroller", "bikeScroller", "carScroller", "vanScroller", "droneScroller" };
        // The table maps a ride's number to its scroller. Rides 1–2 go to cycle, 3–5 to bike, 6–9
        // to car, 10–11 to van and 12–13 to drone. For example, i = 3 gives 1, which is
        // bikeScroller. SetParent keeps each lock image's world position.
        for (int i = 1; i <= 13; i++)
            Find("lockedImage" + i).transform.SetParent(Obj("carButton" + i, Find(groups[new[] { 0, 0, 1, 1, 1, 2, 2, 2, 2, 3, 3, 4, 4 }[i - 1]]).transform).AddComponent<Button>().transform);
        // Needs levelImage_Child and the lock images to exist already, which WireAll provides;
        // otherwise Find throws.
        for (int i = 1; i <= 10; i++)
            Find("locked_Images" + i).transform.SetParent(Obj("levelButton" + i, Find("levelImage_Child").transform).AddComponent<Button>().transform);
        for (int i = 1; i <= 4; i++) Obj("colorButton" + i, Find("characterSelection_UI").transform).AddComponent<Button>();
    }

    /// <summary>
    /// Activity follows the name without its trailing digits, so "Vehicles7" is inactive because
    /// Vehicles is hidden.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null)
    {
        var o = new GameObject(name, parent);
        o.SetActive(!Hidden.Contains(Kind(name)));
        return o;
    }

    /// <summary>The field that an object is named after: its name without an array element's number.</summary>
    static string Kind(string name) => name.TrimEnd("0123456789".ToCharArray());

    /// <summary>A script on its own object (or on host); its fields' new objects go under panel.</summary>
    static T Script<T>(string panel, GameObject host = null) where T : MonoBehaviour, new()
    {
        // Without a host, the object is named after the type, which is how Find("GameManager")
        // reaches it later.
        var script = (host ?? Obj(typeof(T).Name)).AddComponent<T>();
        scripts.Add((script, panel));
        return script;
    }

    /// <summary>Fills every public field that the scene's scripts left empty, as the editor holds them.</summary>
    static void WireAll()
    {
        foreach (var (script, panel) in scripts)
        {
            var parent = panel == null ? null : Find(panel);
            // Only fields still null are filled. Values set beforehand survive, and value-type
            // fields are never touched.
            foreach (var f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(script) == null))
            {
                var type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                if (!f.FieldType.IsArray)
                {
                    f.SetValue(script, Make(type, f.Name, parent));
                    continue;
                }
                var items = Array.CreateInstance(type, Sizes[f.Name]);
                // Elements are numbered from 1: views gives views1 … views11.
                for (int i = 0; i < items.Length; i++) items.SetValue(Make(type, f.Name + (i + 1), parent), i);
                f.SetValue(script, items);
            }
        }
        scripts.Clear();
    }

    /// <summary>
    /// Resolves one field or array element by its type and name. The cases are tried in order: show
    /// texts, the game's own scripts, plain assets, then scene objects, which are found or created.
    /// </summary>
    static object Make(Type type, string name, GameObject panel)
    {
        if (type == typeof(CarSpecification))
        {
            // The number follows the field name, so "carSpecification3" gives Ride 3, 70 hp, 50
            // km/h and 150 kg.
            int n = int.Parse(name.Substring("carSpecification".Length));
            return new CarSpecification { name = "Ride " + n, power = 40 + 10 * n + " hp", speed = 20 + 10 * n + " km/h", weight = 50 * n + " kg" };
        }
        // Types with no namespace are the game's scripts. They get the first existing instance in
        // the scene, and First throws if none exists yet.
        if (type.Namespace == null) return Engine.objects.SelectMany(o => o.components).First(type.IsInstanceOfType);
        if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
        {
            // Assets such as clips, sprites, textures or materials are new objects named after the
            // field element.
            var asset = (Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
        name = Alias.GetValueOrDefault(name, name);
        if (Under.TryGetValue(Kind(name), out string under)) panel = under == "" ? null : Find(under);
        // A match is case-insensitive and counts only if the object is at the root or somewhere
        // inside the panel. This is how fields that name an existing panel reuse it instead of
        // making a copy.
        var o = Engine.objects.FirstOrDefault(g => string.Equals(g.name, name, StringComparison.OrdinalIgnoreCase)
            && (g.transform.parent == null || panel != null && Within(g, panel))) ?? Obj(name, panel?.transform);
        if (type == typeof(GameObject))
        {
            // Object fields named like buttons or images get those components, so that scripts and
            // Show can treat them as such.
            if (name.Contains("Button") && !o.GetComponent<Button>()) o.AddComponent<Button>();
            if (name.Contains("Image") && !o.GetComponent<Image>()) o.AddComponent<Image>();
            return o;
        }
        if (type == typeof(Transform)) return o.transform;
        // AddComponent is generic, so reflection builds the call for a type known only at run
        // time.
        return o.components.FirstOrDefault(type.IsInstanceOfType)
            ?? typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(o, null);
    }

    /// <summary>
    /// Walks up the parent chain. An object is not within itself.
    /// </summary>
    static bool Within(GameObject o, GameObject panel) =>
        o.transform.parent != null && (o.transform.parent.gameObject == panel || Within(o.transform.parent.gameObject, panel));
}
