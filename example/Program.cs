// The start: does the Unity engine's part for the scripts in src/. It builds scenes 0 (menu), 1 (level) and
// 2 (instructions) in code, with blank placeholders for art, loads scene 0 and turns typed commands into frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public static class Game
{
    /// <summary>
    /// Last text printed for each label. Labels compares against it so that only new or changed
    /// text is echoed, and Boot clears it so that a restart prints every label again.
    /// </summary>
    static readonly Dictionary<TextMeshProUGUI, string> shown = new Dictionary<TextMeshProUGUI, string>();

    /// <summary>
    /// Reads one command per line until standard input ends or Engine.quit is set, for example when
    /// a script calls Application.Quit.
    /// </summary>
    public static void Main()
    {
        Boot();
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;) Do(line);
    }

    public static void Boot()
    {
        // The order matters: stub state is reset first, then the scene builders are installed, and
        // only then is scene 0 requested.
        shown.Clear();
        Engine.Reset();
        // Each builder is wrapped so that it prints its index after building. The index i from
        // Select equals the build index that SceneManager.LoadScene stores in Engine.load.
        SceneManager.scenes = new Action[] { Menu, Level, Instructions }
            .Select((build, i) => (Action)(() => { build(); Console.WriteLine($"scene {i} loaded"); })).ToArray();
        SceneManager.LoadScene(0);
        // This zero-length frame builds the menu at its end without advancing Engine.time. The
        // menu's scripts get Start only in the next frame, because the scene was still empty when
        // this frame collected its scripts.
        Engine.Frame(0);
        Labels();
    }

    // One typed command; then every label whose text changed, and the quit.
    public static void Do(string line)
    {
        // Runs of spaces are dropped. A blank line therefore gives an empty array, FirstOrDefault
        // gives null, and only the label check runs.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Everything after the command word is rejoined, so names with spaces, such as "Mouse X",
        // stay whole.
        string arg = string.Join(" ", w.Skip(1));
        switch (w.FirstOrDefault())
        {
            case "frames":
                // Each frame is 1/60 s before time scaling, so "frames 120" is two scaled seconds
                // unless the game quits sooner. A missing or non-numeric count makes int.Parse
                // throw out of Do.
                for (int i = int.Parse(arg); i > 0 && !Engine.quit; i--) Engine.Frame(1 / 60f);
                break;
            // The button is held and down for exactly one frame: Frame clears Input.down at its
            // end, and the name leaves held right after.
            case "press":
                Hold(arg);
                Engine.Frame(1 / 60f);
                Input.held.Remove(arg);
                break;
            // The button stays held across later frames, but GetButtonDown sees it only in the
            // first frame that runs after this.
            case "hold":
                Hold(arg);
                break;
            case "release":
                // Clears only held. After "hold X" and "release X" with no frame between, X is
                // still in down, so the next frame reports GetButtonDown true and GetButton false.
                Input.held.Remove(arg);
                break;
            case "axis":
                // The last word is the value and the words between form the axis name: "axis Mouse
                // X 0.5" sets "Mouse X" to 0.5. The value persists until it is set again or Boot
                // runs, and it is parsed with "." as the decimal point in any locale.
                Input.axes[string.Join(" ", w[1..^1])] = float.Parse(w[^1], CultureInfo.InvariantCulture);
                break;
            case "mouse":
                // Screen pixels, with z fixed at 0. Camera.ScreenPointToRay reads them against the
                // stub's 800 by 600 screen.
                Input.mousePosition = new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture), 0);
                break;
            case "click":
                // Find sees only active objects in the scene, so prefabs and inactive objects give
                // the "no object" line.
                var target = GameObject.Find(w[1]);
                if (target is null) Console.WriteLine($"no object {w[1]}");
                else
                {
                    // The public method with that name is called without arguments on each script
                    // of the object that has one, then one frame runs. Unlike in Engine.Send, an
                    // exception from the method is not caught here.
                    foreach (var s in target.GetComponents<MonoBehaviour>()) s.GetType().GetMethod(w[2])?.Invoke(s, null);
                    Engine.Frame(1 / 60f);
                }
                break;
            case "show":
                Show(arg);
                break;
            case "gizmos":
                Engine.DrawGizmos();
                break;
            case null:
                break;
            default:
                Console.WriteLine("commands: frames N, press NAME, hold NAME, release NAME, axis NAME VALUE, mouse X Y, click OBJECT METHOD, show OBJECT, gizmos");
                break;
        }
        Labels();
        if (Engine.quit) Console.WriteLine("the game quits");
    }

    static void Hold(string name)
    {
        Input.held.Add(name);
        Input.down.Add(name);
    }

    static void Labels()
    {
        // Only labels on active objects are checked. The assignment inside the string stores the
        // new text, and the parent's name is prefixed, so the boss's copy of the hp label prints
        // as [boss/hp].
        foreach (var l in Engine.Live<TextMeshProUGUI>())
            if (l.text != null && (!shown.TryGetValue(l, out var old) || old != l.text))
                Console.WriteLine($"[{(l.transform.parent is null ? "" : l.transform.parent.name + "/")}{l.name}] {shown[l] = l.text}");
    }

    static void Show(string name)
    {
        // Searches Engine.objects directly, so inactive objects are found too, unlike with click;
        // prefabs are not in that list.
        var g = Engine.objects.FirstOrDefault(o => o.name == name);
        if (g is null)
        {
            Console.WriteLine($"no object {name}");
            return;
        }
        Console.WriteLine($"{name}: position {g.transform.position}, rotation {g.transform.rotation}, active {g.activeSelf}");
        // Only public instance fields declared on the script's own class are listed, not inherited
        // ones such as enabled.
        foreach (var s in g.GetComponents<MonoBehaviour>())
            Console.WriteLine($"  {s.GetType().Name}: " + string.Join(", ", s.GetType()
                .GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .Select(f => $"{f.Name}={Text(f.GetValue(s))}")));
        foreach (var a in g.GetComponents<Animator>())
            Console.WriteLine("  Animator: " + string.Join(", ", a.flags.Select(f => $"{f.Key}={f.Value}")));
    }

    /// <summary>
    /// A Unity object prints its name, or "null" once destroyed, because the overloaded == treats
    /// dead objects as null. An array prints only its length, so an array of five shows as [5].
    /// </summary>
    static string Text(object v) => v is UnityEngine.Object o ? (o == null ? "null" : o.name) : v is Array a ? $"[{a.Length}]" : v?.ToString() ?? "null";

    /// <summary>
    /// The parent is set before localPosition. The stub's parent setter keeps the world position,
    /// so setting the coordinates first would make them world coordinates instead of offsets from
    /// the parent.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, float z = 0, Transform parent = null, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// Returns the object rather than the collider, so the call can be chained with Make and
    /// AddComponent.
    /// </summary>
    static GameObject Box(GameObject g, float x, float y, float z, bool isTrigger = false)
    {
        var box = g.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = isTrigger;
        return g;
    }

    /// <summary>
    /// The text starts as null, so Labels stays silent for this label until some script sets its
    /// text.
    /// </summary>
    static TextMeshProUGUI Label(string name, Transform parent = null) => Make(name, parent: parent).AddComponent<TextMeshProUGUI>();

    /// <summary>
    /// Takes the object and its children out of Engine.objects. They then get no frames and Find
    /// cannot see them, but Object.Instantiate can still copy them.
    /// </summary>
    static GameObject Prefab(GameObject g)
    {
        Engine.Prefab(g);
        return g;
    }

    // A blank placeholder for an effect.
    static GameObject Effect(string name) => Prefab(Make(name));

    static void Menu()
    {
        Make("menu").AddComponent<start>();
        Make("chufa").AddComponent<chufa>().cube = Make("cube", 0, 0, 5);
        Make("crea", 0, 1, 5).AddComponent<crea>().gameobject = Effect("shape");
        Make("wenzi").AddComponent<xiugaiwenzi>().c = Label("wenzi label");
    }

    static void Instructions()
    {
        Make("menu").AddComponent<start>();
        Label("shuoming").text = "Horizontal/Vertical walk, Mouse X/Y look, Fire1 fire, chang gun, peace/attack/jin modes, es pause";
    }

    static void Level()
    {
        // The floor's top face is at y = 0: the box is 1 high and centred at y = -0.5.
        Box(Make("floor", 0, -0.5f, 0), 200, 1, 200);
        Box(Make("ceiling", 3, 1.8f, 0), 2, 0.6f, 2);

        // Effect prefabs shared by every shot, the rocket and the crate.
        var pong = Effect("pong").transform;
        var baozha = Effect("baozha");
        // Builds a bullet prefab. Every shot made here points at the same pong and baozha effects
        // and gets Speed 10.
        GameObject Shot(string name)
        {
            var g = Box(Make(name), 0.2f, 0.2f, 0.2f);
            g.AddComponent<Renderer>();
            var a = g.AddComponent<attack>();
            a.pong = pong;
            a.baozha = baozha.transform;
            a.Speed = 10;
            return Prefab(g);
        }
        // Places a coin at height 0.5 at the given x. It stays in the scene unless the caller
        // makes it a prefab, as is done for the enemy's drop.
        GameObject Coin(string name, float fen, float x)
        {
            var g = Make(name, x, 0.5f, 0);
            g.AddComponent<coin>().fen = fen;
            return g;
        }

        var win = Make("win");
        win.AddComponent<shengli>().win = Label("gamewin", win.transform);
        var enemy = Box(Make("guaiwu", tag: "guaiwu"), 1, 2, 1);
        var agent = enemy.AddComponent<NavMeshAgent>();
        var ai = enemy.AddComponent<guaiwuzidong>();
        // The muzzle is a child one unit in front of the enemy. Engine.Copy remaps this reference
        // to each copy's own muzzle.
        ai.weapon = Make("muzzle", 0, 0, 1, enemy.transform).transform;
        ai.zidan = Shot("guaiwuzidan");
        ai.hurt = 10;
        var hit = enemy.AddComponent<shouji>();
        hit.hp = 30;
        hit.state = Label("hp", enemy.transform);
        hit.diaoluo = Prefab(Coin("coin", 10, 0));
        // The template's agent and scripts start disabled. Engine.Copy clones fields, so any copy
        // made from the template starts the same way; the boss is switched on below.
        agent.enabled = ai.enabled = hit.enabled = false;
        // These become prefabs only after setup, so win with its gamewin label, and the enemy with
        // its muzzle and hp children, leave the scene and serve as templates.
        Prefab(win);
        Prefab(enemy);
        Make("fire", -35, 1, 35).AddComponent<fire>().guai = enemy;
        Make("fuhuo", 35, 1, 35).AddComponent<fuhuo>().guai = enemy;
        // The boss stands at (0, 1, 45), turned 180° about y so that it faces -z. Its references
        // to zidan and the coin prefab stay shared with the template, since they point outside its
        // hierarchy.
        var boss = UnityEngine.Object.Instantiate(enemy, new Vector3(0, 1, 45), Quaternion.Euler(0, 180, 0));
        boss.name = "boss";
        boss.GetComponent<NavMeshAgent>().enabled = boss.GetComponent<guaiwuzidong>().enabled = true;
        // The boss gets 100 hp and drops the win prefab instead of the coin.
        hit = boss.GetComponent<shouji>();
        hit.enabled = true;
        hit.hp = 100;
        hit.diaoluo = win;

        // The player starts 1 above the floor. The camera is a child 0.6 higher, so it sits at y =
        // 1.6, and weapon and jinzhan sit 1 ahead of the camera.
        var player = Make("player", 0, 1, 0);
        var move = player.AddComponent<MovementScript>();
        move.characterController = player.AddComponent<CharacterController>();
        var ctl = player.AddComponent<controll>();
        move.headCheck = Make("headCheck", 0, 1, 0, player.transform).transform;
        var cam = Make("camera", 0, 0.6f, 0, player.transform);
        move.mainCamera = cam.transform;
        ctl.cam = cam.AddComponent<Camera>();
        cam.AddComponent<MouseLook>().playerBody = player.transform;
        ctl.wuqi = Make("weapon", 0, -0.2f, 1, cam.transform);
        ctl.weapon = ctl.wuqi.transform;
        ctl.wuqi.AddComponent<MeshFilter>();
        ctl.wuqi.AddComponent<Animator>();
        ctl.wuqi.AddComponent<wuqidonghua>();
        ctl.jinzhan = Make("jinzhan", 0, -0.2f, 1, cam.transform);
        ctl.zidan = Shot("zidan");
        // Slots 0 to 4 of sh, zid and texiao are filled but not created here, so these arrays must
        // already hold at least five entries.
        for (int i = 0; i < 5; i++)
        {
            ctl.sh[i] = new Mesh { name = "gun" + i };
            ctl.zid[i] = new Material { name = "bullet" + i };
            ctl.texiao[i] = Effect("texiao" + i);
        }
        // The weapon starts out showing the gun0 mesh.
        ctl.wuqi.GetComponent<MeshFilter>().sharedMesh = ctl.sh[0];
        ctl.xueliang[0] = Effect("hurt");
        ctl.xueliang[1] = Effect("heal");
        ctl.hammer = Effect("hammer");
        ctl.super = new Mesh { name = "super" };
        ctl.superr = new Material { name = "super" };
        ctl.supergongji = Effect("supergongji");
        ctl.superpeople = Effect("superpeople");
        ctl.texiaopianyi = new Vector3(0, 0, 0.5f);
        ctl.state = Label("state");
        ctl.youxi = Label("youxi");
        ctl.shengli = Label("shengli");
        ctl.wuqii = Label("wuqii");
        ctl.die = Make("die");
        ctl.shouji = Make("zhunxin").transform;
        ctl.shouji.gameObject.AddComponent<CanvasGroup>();
        // A second camera 60 units up, pitched 90° so that it looks straight down.
        ctl.shijie = Make("shijie", 0, 60, 0);
        ctl.shijie.transform.rotation = Quaternion.Euler(90, 0, 0);
        ctl.shijie.AddComponent<Camera>();
        ctl.light = Make("light", 0, 10, 0);
        ctl.light.AddComponent<Light>();
        ctl.light.AddComponent<LIGHT>();
        ctl.score = Make("score_get");
        ctl.score.AddComponent<score>().fenshu = Label("score");

        ctl.dongwu = Make("dongwu", 3, 1, 3);
        ctl.dongwu.AddComponent<CharacterController>();
        ctl.dongwu.AddComponent<biaozhunkongzhi>();
        ctl.dongwu.AddComponent<Animator>();
        ctl.dongwu.AddComponent<donghua>();
        var animalCamera = Make("dongw", 3, 4, -3);
        ctl.dongw = animalCamera.AddComponent<Camera>();
        animalCamera.AddComponent<CAMERA>().target = ctl.dongwu.transform;
        // The follow camera's object starts inactive, so its Camera and CAMERA scripts get no
        // frames until it is activated.
        animalCamera.SetActive(false);

        Coin("coin", 40, -8);
        Coin("coin2", 60, -16);
        Make("heart", 8, 0.5f, 0).AddComponent<heart>();
        var crate = Box(Make("zidanku", 0, 1, -10, tag: "wuqi"), 1, 2, 1).AddComponent<zidanku>();
        crate.zidan = Shot("dazidan");
        crate.baozha = baozha;
        crate.c = Label("crate");

        // stop is a 2-unit trigger box 4 units along -z from pingyi; trigger overlaps send
        // OnTriggerEnter to the scripts on both objects.
        Box(Make("pingyi", -6, 1, 4, tag: "pingyi"), 1, 1, 1).AddComponent<pingyi>().upspeed = 1;
        Box(Make("stop", -6, 1, 0), 2, 2, 2, true).AddComponent<stop>();
        Box(Make("shangsheng", -20, 1, -20, tag: "test"), 1, 1, 1).AddComponent<shangsheng>().upspeed = 1;
        // stop2 is a trigger box 4 units straight above shangsheng.
        Box(Make("stop2", -20, 5, -20), 2, 1, 2, true).AddComponent<stop>();
        Make("xuanzhuan", 10, 1, 10).AddComponent<xuanzhuan>();
        // The rocket is yawed 90°, so its forward is +x, and the wall at x = -20 lies 5 units
        // ahead of it on the same line.
        var rocket = Box(Make("rocket", -25, 1, 20), 0.5f, 0.5f, 0.5f);
        rocket.transform.rotation = Quaternion.Euler(0, 90, 0);
        var r = rocket.AddComponent<NewBehaviourScript>();
        r.baozha = baozha;
        r.Speed = 5;
        Box(Make("wall", -20, 1, 20), 1, 2, 1);
        Make("raycast", 10, 1, -10).AddComponent<Raycast>();
        var mover = Make("shubiao", 5, 0.5f, 5);
        // The mouse-driven mover uses the player's camera ctl.cam, and its xunlu target starts at
        // the mover's own position.
        mover.AddComponent<shubiao>().cam = ctl.cam;
        mover.AddComponent<xunlu>().des = Make("target", 5, 0.5f, 5).transform;
    }
}
