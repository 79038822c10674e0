// The Unity player's part: builds the game's scenes in code, the way the editor's scene files would hold them,
// runs their frames on the stand-in engine, plays a player's commands and prints what changed on screen.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// The script types Build attaches to each scene, one new GameObject per type named after the
    /// type. A scene name missing from this map makes Build throw KeyNotFoundException.
    /// </summary>
    static readonly Dictionary<string, Type[]> Scripts = new()
    {
        ["Menu"] = [typeof(MenuScreen), typeof(LevelScreen), typeof(RateUs), typeof(ShareAndRate), typeof(ShareImage), typeof(admobdemo), typeof(EventSystemChecker)],
        ["extra"] = [typeof(Pause), typeof(SpawnTruck), typeof(ForcedReset), typeof(EventSystemChecker)],
        ["Ending"] = [typeof(endScreen), typeof(RateUs), typeof(ShareAndRate), typeof(ShareImage), typeof(EventSystemChecker)],
    };
    /// <summary>
    /// How many numbered objects Wire makes for a public GameObject[] field of that name, counting
    /// from 1. For example, "Truck" gives Truck1 to Truck5. A GameObject[] field whose name is not
    /// listed throws KeyNotFoundException.
    /// </summary>
    static readonly Dictionary<string, int> Numbered = new()
    {
        ["levels"] = 36, ["LevelLocks"] = 36, ["level"] = 36, ["Truck"] = 5, ["Quads"] = 5, ["QuadSpecs"] = 5, ["ContBtn"] = 4,
    };
    /// <summary>
    /// The state last printed, keyed by object name plus property. Show prints only entries that
    /// are new or differ from this, then replaces it.
    /// </summary>
    static Dictionary<string, string> shown = new();
    /// <summary>
    /// The scene name last printed. Build sets it to null, so reloading the same scene still prints
    /// its "scene:" line.
    /// </summary>
    static string shownScene;

    /// <summary>
    /// Build is handed to the engine as its scene builder before Menu is loaded. Show then prints
    /// the scene line and whatever the scripts changed after Build took its snapshot.
    /// </summary>
    public static void Start()
    {
        Engine.SceneBuilder = Build;
        Engine.Load("Menu");
        Show();
    }

    public static void Do(string line)
    {
        // The split keeps at most three words, so the third keeps its spaces: "click
        // RateUs.InputFields Great game" passes "Great game". An empty line gives no first word
        // and falls to the help text. A missing word throws, and Program's loop prints the error.
        var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "click": Click(words[1], words.ElementAtOrDefault(2)); break;
            case "key":
                // The key counts as held for exactly one frame, then is released.
                Engine.Held.Add(words[1]);
                Engine.Frame();
                Engine.Held.Clear();
                break;
            case "wait":
                // The frame count is seconds over Engine.Step, rounded to the nearest whole number
                // with ties to even. For example, with a step of 0.02, "wait 0.2" runs 10 frames.
                // Zero or negative seconds run none.
                for (var i = Math.Round(double.Parse(words[1]) / Engine.Step); i > 0; i--) Engine.Frame();
                break;
            // A trigger receives the target's Collider, which is null if it has none. A collision
            // receives a new Collision naming the target.
            case "touch": Meet(words[1], "OnTriggerEnter", target => target.GetComponent<Collider>()); break;
            case "hit": Meet(words[1], "OnCollisionEnter", target => new Collision { gameObject = target }); break;
            case "tap": Tap(new Vector2(float.Parse(words[1]), float.Parse(words[2]))); break;
            default:
                // Returns without Show, so an unknown command prints nothing else.
                Console.WriteLine("commands: click Script.Method [arg] | key NAME | wait SECONDS | touch TAG | hit TAG | tap X Y");
                return;
        }
        // Every handled command ends by printing only what changed since the last print.
        Show();
    }

    // A UI button: calls the scene script's public method, with a number, a text or a scene object.
    static void Click(string target, string arg)
    {
        // "Script.Method" is matched by exact, case-sensitive type name against every script in
        // the scene. First throws if no script matches. GetMethod finds public methods only and
        // throws on overloads. Arguments are built per parameter: int parses arg, string takes arg
        // or "", and any other type takes that component from the object named arg. For example,
        // "click RateUs.GameStar Star4" hands over Star4's component.
        var names = target.Split('.');
        var script = Engine.Objects.SelectMany(g => g.GetComponents<MonoBehaviour>()).First(b => b.GetType().Name == names[0]);
        var method = script.GetType().GetMethod(names[1]);
        var args = method.GetParameters().Select(p => p.ParameterType == typeof(int) ? int.Parse(arg)
            : p.ParameterType == typeof(string) ? arg ?? "" : (object)Find(arg).GetComponent(p.ParameterType)).ToArray();
        // DoNotWrapExceptions lets the method's own exception reach Program's loop, instead of a
        // TargetInvocationException.
        method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
        // A frame after the call lets a scene load requested by the method take effect.
        Engine.Frame();
    }

    // The player's vehicle meets the first active object of that tag: a trigger or a collision.
    static void Meet(string tag, string message, Func<GameObject, object> with)
    {
        var target = GameObject.FindGameObjectsWithTag(tag).FirstOrDefault();
        var vehicle = UnityEngine.Object.FindObjectOfType<Player>();
        if (target == null || vehicle == null)
        {
            Console.WriteLine($"no vehicle or nothing tagged {tag}");
            return;
        }
        // SendMessage calls the method of that name on the vehicle's components, with the trigger
        // or collision object built by with.
        vehicle.gameObject.SendMessage(message, with(target));
        Engine.Frame();
    }

    // A tap on the scene's image buttons: the raycaster asks a button's filter only within its rect.
    static void Tap(Vector2 point)
    {
        // Only active objects are asked. With a null camera the screen point is taken relative to
        // the rect's position. For example, Menu's button sits at 640,360, so tap 610 330 gives
        // local -30,-30. That point is inside the 64-wide rect, and the mask's filter decides. One
        // line is printed per mask.
        foreach (var mask in Engine.Objects.Where(g => g.activeSelf).SelectMany(g => g.GetComponents<AlphaButtonClickMask>()))
        {
            var rect = mask.GetComponent<RectTransform>();
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rect, point, null, out var local);
            var counts = rect.rect.Contains(local) && mask.IsRaycastLocationValid(point, null);
            Console.WriteLine($"tap on {mask.gameObject.name} " + (counts ? "counts" : "does not count"));
        }
    }

    static void Build(string scene)
    {
        // These script objects are reused by name below. Obj("ForcedReset") and Obj("SpawnTruck")
        // return them rather than making new ones.
        foreach (var type in Scripts[scene]) new GameObject(type.Name).AddComponent(type);
        if (scene == "extra")
        {
            for (var i = 1; i <= 5; i++)
            {
                // Five trucks start off, each with a Player. Wire's "Truck" array later finds
                // these same objects.
                Obj("Truck" + i, false).AddComponent<Player>();
                var cube = Obj("cube" + i);
                cube.tag = "cube";
                cube.AddComponent<Collider>();
                // HelperTests expects a quarter turn round y after "wait 1" at this speed.
                cube.AddComponent<RotateGameObject>().rot_speed_y = 90;
            }
            // These are the tags that the touch and hit commands look up.
            foreach (var tag in new[] { "Finish", "WorldBounds", "damage" })
            {
                var target = Obj(tag);
                target.tag = tag;
                target.AddComponent<Collider>();
            }
            Obj("CounterPanel", false).AddComponent<CloseObts>();
            Obj("ForcedReset").AddComponent<GUITexture>();
            var spawn = Obj("SpawnTruck").transform;
            // The spawn pose is off the origin, so a vehicle placed on it is visibly moved. The
            // garage test relies on this.
            spawn.position = new Vector3(12, 0, 40);
            spawn.Rotate(new Vector3(0, 90, 0));
        }
        else
        {
            // Menu and Ending get five empty stars, which RateUs fills and clears.
            for (var i = 1; i <= 5; i++) Obj("Star" + i).AddComponent<Image>().fillAmount = 0;
        }
        if (scene == "Menu")
        {
            // A round image button: its placeholder art is a white disc on a transparent square.
            var art = new Texture2D(64, 64) { name = "RoundButton" };
            // Pixel i sits at column i % 64, row i / 64. It is opaque when its squared distance
            // from the centre 31.5,31.5 is under 1024. Pixel 0 gives 1984.5 and is transparent;
            // the centre pixels give 0.5 and are opaque.
            art.SetPixels32(Enumerable.Range(0, 64 * 64).Select(i =>
                new Color32(255, 255, 255, (byte)(Math.Pow(i % 64 - 31.5, 2) + Math.Pow(i / 64 - 31.5, 2) < 32 * 32 ? 255 : 0))).ToArray());
            var button = Obj("RoundButton");
            var rect = button.AddComponent<RectTransform>();
            rect.position = new Vector3(640, 360, 0);
            rect.rect = new Rect(-32, -32, 64, 64); // the default pivot, at the centre
            button.AddComponent<Image>().sprite = new Sprite { texture = art, rect = new Rect(0, 0, 64, 64) };
            button.AddComponent<AlphaButtonClickMask>();
        }
        // ToArray fixes the list of scripts before Wire adds objects and components, so the
        // collection is not changed while being enumerated.
        foreach (var script in Engine.Objects.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray()) Wire(script);
        (shown, shownScene) = (State(), null);
    }

    // Each public field gets the scene object of its name (case aside), with the field's component; arrays get
    // numbered objects; a field typed as one of the game's scripts gets that script. Panels start off.
    static void Wire(MonoBehaviour script)
    {
        // DeclaredOnly skips inherited public fields. The checks run in order, so a game-script
        // field is matched before the general Component case. Field types matching no branch are
        // left as they are.
        foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            var type = field.FieldType;
            // A GameObject field reuses an existing object of that name, keeping its active state.
            // Only a newly made one starts off.
            if (type == typeof(GameObject)) field.SetValue(script, Obj(field.Name, false));
            else if (type == typeof(GameObject[])) field.SetValue(script, Enumerable.Range(1, Numbered[field.Name]).Select(i => Element(field.Name, i)).ToArray());
            else if (type == typeof(Material)) field.SetValue(script, new Material { name = field.Name });
            else if (type.Assembly == typeof(Player).Assembly) field.SetValue(script, Engine.Objects.Select(g => g.GetComponent(type)).First(c => c));
            else if (typeof(Component).IsAssignableFrom(type))
            {
                var holder = Obj(field.Name);
                // An existing component of the field's type is reused rather than duplicated.
                field.SetValue(script, holder.GetComponent(type) ?? holder.AddComponent(type));
            }
        }
    }

    // Level buttons (only the first interactable), level locks and controller buttons start on.
    static GameObject Element(string array, int number)
    {
        // "levels", "LevelLocks" and "ContBtn" objects start on; the other arrays start off. An
        // object that already exists keeps its state.
        var go = Obj(array + number, array is "levels" or "LevelLocks" or "ContBtn");
        if (array == "levels") go.AddComponent<Button>().interactable = number == 1;
        // Controller buttons get an Image, whose color State reports.
        if (array == "ContBtn") go.AddComponent<Image>();
        return go;
    }

    /// <summary>
    /// Returns the first object whose name matches, ignoring case, or null if none does.
    /// </summary>
    public static GameObject Find(string name) =>
        Engine.Objects.FirstOrDefault(g => string.Equals(g.name, name, StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// on applies only to a newly made object. An existing object of that name is returned
    /// untouched.
    /// </summary>
    static GameObject Obj(string name, bool on = true)
    {
        var go = Find(name);
        if (go == null)
        {
            go = new GameObject(name);
            go.SetActive(on);
        }
        return go;
    }

    static Dictionary<string, string> State()
    {
        // The skybox entry is null when none is set.
        var state = new Dictionary<string, string>
        {
            ["skybox"] = RenderSettings.skybox?.name, ["sound paused"] = $"{AudioListener.pause}", ["time scale"] = $"{Time.timeScale}",
        };
        foreach (var go in Engine.Objects)
        {
            state[go.name] = go.activeSelf ? "on" : "off";
            // Position and rotation are listed only when they differ from the origin and from
            // identity.
            if (go.transform.position != default) state[go.name + " position"] = $"{go.transform.position}";
            if (!go.transform.rotation.IsIdentity) state[go.name + " rotation"] = $"{go.transform.rotation}";
            foreach (var component in go.GetComponents<Component>())
            {
                // Each component matches at most one case. Objects sharing a name write to the
                // same keys, and the later object wins.
                switch (component)
                {
                    case Text text: state[go.name + " text"] = text.text; break;
                    case Image image:
                        state[go.name + " fill"] = $"{image.fillAmount}";
                        state[go.name + " color"] = $"{image.color}";
                        break;
                    case Button button: state[go.name + " interactable"] = $"{button.interactable}"; break;
                    case Scrollbar bar: state[go.name + " value"] = $"{bar.value}"; break;
                    case Light light: state[go.name + " intensity"] = $"{light.intensity}"; break;
                    // The key carries the component's type name, for example "RccPlayer RCC_Camera
                    // enabled".
                    case Canvas or RCC_Camera: state[$"{go.name} {component.GetType().Name} enabled"] = $"{((Behaviour)component).enabled}"; break;
                }
            }
        }
        return state;
    }

    static void Show()
    {
        if (Engine.Scene != shownScene) Console.WriteLine("scene: " + (shownScene = Engine.Scene));
        var now = State();
        // Keys missing from the new state, such as those of objects gone after a reload, are never
        // printed.
        foreach (var (key, value) in now)
            if (!shown.TryGetValue(key, out var was) || was != value) Console.WriteLine($"{key}: {value}");
        shown = now;
    }
}
