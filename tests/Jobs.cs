using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The jobs share the engine's static state: one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job of the game, typed into the start as a player would.
public class Jobs
{
    readonly StringWriter output = new StringWriter();

    public Jobs()
    {
        Console.SetOut(output);
        Game.Boot();
    }

    static void Type(params string[] commands)
    {
        foreach (var c in commands) Game.Do(c);
    }

    static void Level(params string[] commands) => Type(commands.Prepend("click menu Button").ToArray());

    // Frames one at a time until done holds.
    static void Until(Func<bool> done, int most = 3000)
    {
        for (int i = 0; i < most && !done(); i++) Game.Do("frames 1");
        Assert.True(done());
    }

    static GameObject Obj(string name) => Engine.objects.First(o => o.name == name);
    static int Count(string name) => Engine.objects.Count(o => o.name == name);
    static controll Player => Obj("player").GetComponent<controll>();
    static Vector3 At(string name) => Obj(name).transform.position;

    [Fact]
    public void Menu_loads_scenes_and_quits()
    {
        Type("click menu shuoming", "click menu fanhui", "click menu Button");
        Assert.Equal(new[] { "scene 0 loaded", "scene 2 loaded", "scene 0 loaded", "scene 1 loaded" },
            output.ToString().Split('\n').Where(l => l.StartsWith("scene")));
        Assert.NotNull(GameObject.Find("player"));
        Game.Boot();
        Type("click menu tuichu");
        Assert.True(Engine.quit);
        Assert.Contains("the game quits", output.ToString());
    }

    [Fact]
    public void Menu_handlers_spin_spawn_and_write()
    {
        Type("click chufa f", "frames 59", "click chufa Exit", "frames 30");
        Assert.Equal(100, Obj("cube").transform.rotation.eulerAngles.y, 0.1);
        Type("click crea myfunc");
        var e = Obj("shape(Clone)").transform.rotation.eulerAngles;
        Assert.Equal(new[] { 50.0, 60, 70 }, new double[] { Math.Round(e.x), Math.Round(e.y), Math.Round(e.z) });
        Type("frames 120", "click wenzi fun");
        Assert.Equal(0, Count("shape(Clone)"));
        Assert.Contains("okok\n[wenzi label] ???", output.ToString());
    }

    [Fact]
    public void Walking_runs_crouches_and_jumps()
    {
        Level("hold LeftControl", "frames 30", "axis Horizontal 1", "frames 60", "axis Horizontal 0", "release LeftControl", "frames 10");
        var cc = Obj("player").GetComponent<CharacterController>();
        Assert.Equal(3, At("player").x, 0.05);
        Assert.Equal(1, cc.height);
        Assert.True(Obj("camera").transform.localPosition.y < 0);
        Type("axis Horizontal 1", "frames 60", "axis Horizontal 0", "frames 30");
        Assert.Equal(2, cc.height);
        Type("axis Vertical 1", "frames 60");
        Assert.Equal(6, At("player").z, 0.05);
        Type("hold LeftShift", "frames 1", "frames 60");
        Assert.Equal(15.1, At("player").z, 0.05);
        Type("release LeftShift", "axis Vertical 0", "frames 1", "press Jump");
        float top = 0;
        for (int i = 0; i < 70; i++, top = Math.Max(top, At("player").y)) Type("frames 1");
        Assert.Equal(3.5, top, 0.15);
        Assert.Equal(1, At("player").y, 0.01);
    }

    [Fact]
    public void Looking_turns_tilts_and_cycles_sensitivity()
    {
        Level("frames 1", "axis Mouse X 1", "frames 27", "axis Mouse X 0", "axis Mouse Y 1", "frames 60");
        Assert.Equal(90, Obj("player").transform.rotation.eulerAngles.y, 0.1);
        Assert.Equal(1, Obj("camera").transform.forward.y, 0.001);
        Type("axis Mouse Y -1", "frames 120");
        Assert.Equal(-1, Obj("camera").transform.forward.y, 0.001);
        Type("press Jump", "press Jump", "press Jump");
        Assert.Contains("[youxi] 游戏中\n视角灵敏：30\n", output.ToString());
        Assert.Contains("[youxi] 游戏中\n视角灵敏：60\n", output.ToString());
        Assert.Equal(90, Obj("camera").GetComponent<MouseLook>().mouseSensitivity);
    }

    [Fact]
    public void Guns_cycle_and_fire_with_cooldown_and_cost()
    {
        Level("frames 1", "press chang");
        Assert.Contains("[state] 剩余子弹数：200\nHP：100伤害：20\n[wuqii] 弹速：20  冷却：0\n消耗量20", output.ToString());
        Assert.Equal("gun1", Obj("weapon").GetComponent<MeshFilter>().sharedMesh.name);
        Type("hold Fire1", "frames 5", "release Fire1");
        Assert.Equal(5, Count("zidan(Clone)"));
        Type("press chang", "press chang", "press chang", "press chang", "press Fire1", "frames 1");
        Assert.Contains("[state] 剩余子弹数：90\n", output.ToString());
        Assert.Contains("[wuqii] 弹速：10  冷却：0.5\n", output.ToString());
        var shot = Engine.objects.Last(o => o.name == "zidan(Clone)").transform;
        Assert.Equal(1, shot.forward.z, 0.001);
        Type("hold Fire1", "frames 28");
        Assert.Equal(6, Count("zidan(Clone)"));
        Type("frames 2");
        Assert.Contains("[state] 剩余子弹数：80\n", output.ToString());
    }

    [Fact]
    public void Projectiles_hit_kill_expire_and_take_triggers_along()
    {
        Level("frames 1", "axis Mouse X 0.75", "frames 18", "axis Mouse X 0", "axis Vertical 1", "frames 160", "axis Vertical 0");
        var enemy = Engine.objects.First(o => o.name == "guaiwu(Clone)" && o.transform.position.x > 0);
        Type("press Fire1");
        Until(() => enemy.GetComponent<shouji>().hp < 30, 120);
        Assert.Equal(20, enemy.GetComponent<shouji>().hp);
        Type("frames 1");
        Assert.Contains("[guaiwu(Clone)/hp] HP：20", output.ToString());
        Assert.Equal(0, Count("zidan(Clone)"));
        Type("press chang", "press Fire1");
        Until(() => enemy == null, 120);
        Assert.Equal(1, Count("baozha(Clone)"));
        Assert.Equal(1, Count("coin(Clone)"));
        Type("frames 1");
        Assert.Contains(Engine.objects, o => o.name == "guaiwu(Clone)" && o.transform.position == new Vector3(35, 1, 35));
        Until(() => Player.hp < 100);

        Game.Boot();
        Level("frames 1", "press Fire1", "frames 119");
        Assert.Equal(1, Count("zidan(Clone)"));
        Type("frames 2", "axis Mouse X -1", "frames 27", "axis Mouse X 0", "press Fire1", "frames 60");
        Assert.Equal(0, Count("zidan(Clone)"));
        Assert.Null(GameObject.Find("stop"));
    }
}
