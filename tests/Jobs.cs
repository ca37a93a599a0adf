/*
 * Plays the whole game through its text command interface, one xUnit fact per feature, and checks
 * the results by reading engine objects and the captured console text. Each test instance points
 * Console at its own StringWriter and boots the game. Commands then go in through Type, or through
 * Level, which first clicks the menu's start button. Until advances one frame at a time for
 * conditions whose timing is not fixed. Game and Engine are static and Console output is
 * process-wide, so the tests run one after another, and a test that needs a second fresh run calls
 * Game.Boot again partway through.
 */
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
    /// <summary>
    /// Holds all console text of one test. xUnit builds a new Jobs for each test, so Contains
    /// checks only see this test's output, including text printed during Boot.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public Jobs()
    {
        // Redirect before Boot so that messages printed while booting, such as the first scene
        // load, land in output too.
        Console.SetOut(output);
        Game.Boot();
    }

    static void Type(params string[] commands)
    {
        // Passes each command to Game.Do in the given order.
        foreach (var c in commands) Game.Do(c);
    }

    /// <summary>
    /// Starts a level as the menu does: Menu_loads_scenes_and_quits shows that clicking Button
    /// loads scene 1, where the player exists.
    /// </summary>
    static void Level(params string[] commands) => Type(commands.Prepend("click menu Button").ToArray());

    // Frames one at a time until done holds.
    static void Until(Func<bool> done, int most = 3000)
    {
        // done is checked before every frame, so no frame runs when it already holds. The loop
        // stops after most frames either way, and the assert then fails the test if done never
        // became true; for example, Until(() => Player.hp == 90, 120) runs at most 120 frames.
        for (int i = 0; i < most && !done(); i++) Game.Do("frames 1");
        Assert.True(done());
    }

    /// <summary>
    /// First throws when no object has the name, so Obj fails the test on a missing object; checks
    /// for absence use GameObject.Find or Count instead.
    /// </summary>
    static GameObject Obj(string name) => Engine.objects.First(o => o.name == name);
    static int Count(string name) => Engine.objects.Count(o => o.name == name);
    /// <summary>
    /// Looked up on every use rather than cached, so it follows whatever object is named player at
    /// that moment.
    /// </summary>
    static controll Player => Obj("player").GetComponent<controll>();
    static Vector3 At(string name) => Obj(name).transform.position;

    [Fact]
    public void Menu_loads_scenes_and_quits()
    {
        Type("click menu shuoming", "click menu fanhui", "click menu Button");
        // Only lines starting with scene are compared. The first is printed before any click, then
        // shuoming, fanhui and Button each load one scene, giving 0, 2, 0, 1.
        Assert.Equal(new[] { "scene 0 loaded", "scene 2 loaded", "scene 0 loaded", "scene 1 loaded" },
            output.ToString().Split('\n').Where(l => l.StartsWith("scene")));
        Assert.NotNull(GameObject.Find("player"));
        // A second boot returns to the menu so tuichu can be clicked; the earlier text stays in
        // output.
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
        // Euler angles come back as floats with rounding noise, so each is rounded to a whole
        // degree before the exact compare.
        Assert.Equal(new[] { 50.0, 60, 70 }, new double[] { Math.Round(e.x), Math.Round(e.y), Math.Round(e.z) });
        Type("frames 120", "click wenzi fun");
        Assert.Equal(0, Count("shape(Clone)"));
        // The newline inside the expected text requires the label line to follow okok directly.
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
        // The loop's increment samples the height after every frame, including the last, so top
        // ends as the highest y of the 70 frames. 3.5 is the jump's peak, and the check at 1 shows
        // the player has landed again.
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
        // Each Jump press steps the sensitivity: the printed 30 and 60 and the final field value
        // of 90 show three steps.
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
        // Ammo arithmetic: 200 less five shots at 20 each is 100. The one shot fired after four
        // more gun changes leaves 90, and the later 80 shows that this gun costs 10 per shot.
        Type("press chang", "press chang", "press chang", "press chang", "press Fire1", "frames 1");
        Assert.Contains("[state] 剩余子弹数：90\n", output.ToString());
        Assert.Contains("[wuqii] 弹速：10  冷却：0.5\n", output.ToString());
        var shot = Engine.objects.Last(o => o.name == "zidan(Clone)").transform;
        Assert.Equal(1, shot.forward.z, 0.001);
        // No new shot appears within these 28 frames of holding fire; the two frames after them
        // bring the next one, which drops ammo to 80.
        Type("hold Fire1", "frames 28");
        Assert.Equal(6, Count("zidan(Clone)"));
        Type("frames 2");
        Assert.Contains("[state] 剩余子弹数：80\n", output.ToString());
    }

    [Fact]
    public void Projectiles_hit_kill_expire_and_take_triggers_along()
    {
        Level("frames 1", "axis Mouse X 0.75", "frames 18", "axis Mouse X 0", "axis Vertical 1", "frames 160", "axis Vertical 0");
        // Picks the enemy on the positive-x side when more than one exists.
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

        // A fresh boot starts the second part, in which a shot with no target is still present
        // after 119 frames. After the turn and the second shot, none remain and the object named
        // stop is gone.
        Game.Boot();
        Level("frames 1", "press Fire1", "frames 119");
        Assert.Equal(1, Count("zidan(Clone)"));
        Type("frames 2", "axis Mouse X -1", "frames 27", "axis Mouse X 0", "press Fire1", "frames 60");
        Assert.Equal(0, Count("zidan(Clone)"));
        Assert.Null(GameObject.Find("stop"));
    }

    [Fact]
    public void Modes_peace_attack_and_hammer()
    {
        Level("frames 1", "press peace", "frames 1");
        // Peace mode swaps the first-person camera for the animal dongwu and its watcher dongw;
        // attack swaps them back.
        Assert.True(Obj("dongwu").activeSelf && Obj("dongw").activeSelf && !Obj("camera").activeSelf);
        Assert.Null(Obj("weapon").GetComponent<MeshFilter>().sharedMesh);
        Assert.Contains("[state] peace模式\n[wuqii] null", output.ToString());
        Type("press attack");
        Assert.True(!Obj("dongwu").activeSelf && !Obj("dongw").activeSelf && Obj("camera").activeSelf);
        Assert.Equal("gun0", Obj("weapon").GetComponent<MeshFilter>().sharedMesh.name);
        Type("press jin", "frames 1");
        Assert.True(Obj("jinzhan").activeSelf);
        Assert.Contains("[state] hammer \nHP：100伤害：80", output.ToString());
        var boss = Obj("boss").GetComponent<shouji>();
        Type("axis Vertical 1");
        // Walks until the player is within 9.5 units of the boss before swinging.
        Until(() => Vector3.Distance(At("player"), At("boss")) < 9.5f);
        Type("axis Vertical 0", "press Fire1", "frames 1");
        Assert.Equal(20, boss.hp);
        Assert.Contains("hit!", output.ToString());
        Assert.Equal(1, Count("hammer(Clone)"));
        // An immediate second swing leaves hp at 20, while one after 120 frames brings it to zero
        // or below, so swings are spaced in time.
        Type("press Fire1");
        Assert.Equal(20, boss.hp);
        Type("frames 120", "press Fire1");
        Assert.True(boss.hp <= 0);
    }

    [Fact]
    public void Player_state_effects_death_pause_reload_quit_map_and_light()
    {
        Level("frames 1", "press es");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("[youxi] 已暂停", output.ToString());
        Type("press es");
        Assert.Equal(1, Time.timeScale);
        Type("press map");
        Assert.True(Obj("shijie").activeSelf && !Obj("camera").activeSelf);
        Type("press map");
        Assert.True(!Obj("shijie").activeSelf && Obj("camera").activeSelf);
        Type("press act");
        Assert.False(Obj("light").activeSelf);
        Type("press act");
        Assert.True(Obj("light").activeSelf);
        Type("axis Vertical 1");
        Until(() => Player.hp < 100);
        Type("axis Vertical 0", "frames 1");
        Assert.Equal(1, Count("hurt(Clone)"));
        Until(() => Player.hp == 0);
        Type("frames 1");
        Assert.True(Obj("die").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("[state] 你死了！", output.ToString());
        Assert.Equal("游戏结束", Player.youxi.text);
        Type("press res", "frames 1");
        Assert.Equal(100, Player.hp);
        // Splitting on the text and subtracting one counts its occurrences: two means res loaded
        // the level again after Level did.
        Assert.Equal(2, output.ToString().Split("scene 1 loaded").Length - 1);
        Type("press quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void Super_weapon_from_level_five_once()
    {
        // Walking left for 115 frames scores enough to reach level 5. The rest checks the super
        // weapon that comes with it, its single instance and its shots.
        Level("frames 1", "axis Horizontal -1", "frames 115", "axis Horizontal 0", "frames 30");
        Assert.Equal(5, Obj("score_get").GetComponent<score>().level);
        Assert.Contains("[score] TRY TO ATTACK!", output.ToString());
        Assert.Contains("[state] 剩余子弹数：200\nHP：1000伤害：99999", output.ToString());
        Assert.Equal(1, Count("superpeople(Clone)"));
        Type("axis Mouse Y -1", "frames 6", "axis Mouse Y 0", "press Fire1", "frames 1");
        Assert.Equal(1, Count("supergongji(Clone)"));
        var shot = Obj("zidan(Clone)").GetComponent<attack>();
        // A tuple compares the shot's damage and speed in one assertion.
        Assert.Equal((99999f, 30f), (shot.hurt, shot.Speed));
        Assert.Contains("[wuqii] 弹速：30  冷却：0\n消耗量0", output.ToString());
        Until(() => Player.hp < 1000);
        Type("frames 10");
        Assert.True(Player.hp < 1000);
    }

    [Fact]
    public void Ammo_crate_gives_ammo_and_its_projectile_until_empty()
    {
        Level("frames 1", "axis Mouse X 1", "frames 54", "axis Mouse X 0", "press mouse1", "frames 1");
        Assert.Contains("[state] 剩余子弹数：400\n", output.ToString());
        Assert.Contains("[crate] 剩余子弹数：800", output.ToString());
        Type("press Fire1", "frames 1");
        Assert.Equal(1, Count("dazidan(Clone)"));
        Type("press mouse1", "press mouse1", "press mouse1", "press mouse1");
        Assert.Contains("[crate] 拿完了！", output.ToString());
        Type("frames 10");
        Assert.Equal(1, Count("baozha(Clone)"));
        Type("frames 21");
        Assert.Null(GameObject.Find("zidanku"));
    }

    [Fact]
    public void Enemies_chase_face_and_fire_unless_in_peace()
    {
        Level("frames 60");
        // After 60 frames the boss has come 3.5 units from z 45 toward the player and faces
        // negative z.
        Assert.Equal(45 - 3.5, At("boss").z, 0.1);
        Assert.Equal(-1, Obj("boss").transform.forward.z, 0.001);
        Until(() => Count("guaiwuzidan(Clone)") == 1);
        Assert.Equal(15, Vector3.Distance(At("player"), At("boss")), 0.1);
        Until(() => Player.hp == 90, 120);
        Type("press peace", "frames 150");
        // The baseline is taken after 150 frames of peace so that enemy shots already in flight
        // have landed; the next 200 frames must leave hp unchanged.
        int hp = Player.hp;
        Type("frames 200");
        Assert.Equal(0, Count("guaiwuzidan(Clone)"));
        Assert.Equal(hp, Player.hp);
    }

    [Fact]
    public void Spawners_fire_every_eight_seconds_until_120_and_fuhuo_keeps_one()
    {
        Level("frames 1", "press peace", "frames 59");
        Assert.Equal(1, Count("guaiwu(Clone)"));
        Type("frames 1");
        Assert.Contains(Engine.objects, o => o.name == "guaiwu(Clone)" && o.transform.position == new Vector3(-35, 1, 35));
        Type("frames 480");
        Assert.Equal(3, Count("guaiwu(Clone)"));
        // Frames so far come to 1 + 59 + 1 + 480 + 6700 = 7241. At the 60 frames per second that
        // 480 frames for eight seconds implies, this is about 120.7 seconds, just past the
        // 120-second stop.
        Type("frames 6700");
        Assert.Null(GameObject.Find("fire"));
        Assert.Equal(16, Count("guaiwu(Clone)"));
    }

    [Fact]
    public void Coin_scores_fen_times_level_and_heart_heals_fifty()
    {
        Level("frames 1", "axis Horizontal -1", "frames 40");
        Assert.Null(GameObject.Find("coin"));
        // Walking left for 40 frames picks up the coin, giving score 40 and level 2.
        Assert.Contains("[score] 当前分数：40等级： 2", output.ToString());

        Game.Boot();
        Level("frames 1", "axis Horizontal 1", "frames 31", "axis Horizontal 0", "frames 62");
        // Hp reads 105 here and 150 after 300 more frames, so the heal arrives over time rather
        // than at once.
        Assert.Equal(105, Player.hp);
        Assert.Equal(1, Count("heal(Clone)"));
        Type("frames 300");
        Assert.Equal(150, Player.hp);
        Assert.Null(GameObject.Find("heart"));
    }

    [Fact]
    public void Killing_the_boss_wins()
    {
        Level("frames 1", "press chang", "frames 120", "hold Fire1", "frames 10", "release Fire1", "frames 120");
        Assert.Null(GameObject.Find("boss"));
        Assert.Contains("win\n", output.ToString());
        Assert.Contains("[shengli] YOU WIN!", output.ToString());
        Assert.Contains("[win(Clone)/gamewin] GAME WIN!", output.ToString());
    }

    [Fact]
    public void Right_click_moves_the_target_and_the_object_eases_there()
    {
        Level("frames 30", "mouse 400 100", "press mouse1", "frames 300");
        Assert.Equal(4.16, At("target").z, 0.01);
        Assert.True(Vector3.Distance(At("shubiao"), At("target")) < 0.05f);
        // A second right-click near the screen's bottom edge leaves the target where it was.
        Type("mouse 400 599", "press mouse1", "frames 1");
        Assert.Equal(4.16, At("target").z, 0.01);
    }

    [Fact]
    public void Animal_moves_jumps_animates_and_is_watched()
    {
        Level("frames 1", "press peace", "axis Horizontal 1", "frames 60");
        var animator = Obj("dongwu").GetComponent<Animator>();
        Assert.Equal(5, At("dongwu").x, 0.05);
        Assert.Equal(1, Obj("dongwu").transform.forward.x, 0.001);
        Assert.True(animator.flags["run"]);
        Type("axis Horizontal 0", "press Jump");
        Assert.True(animator.flags["jmp"]);
        Type("frames 10");
        // Ten frames after the jump the animal is above 1.3 and both the run and jmp flags have
        // been cleared.
        Assert.True(At("dongwu").y > 1.3f && !animator.flags["jmp"] && !animator.flags["run"]);
        Type("frames 60", "press mouse0");
        Assert.Equal(1, At("dongwu").y, 0.01);
        Assert.True(animator.flags["change"]);
        // The unit vector from dongw to dongwu minus dongw's forward is near zero only when dongw
        // faces the animal.
        var look = (At("dongwu") - At("dongw")).normalized - Obj("dongw").transform.forward;
        Assert.True(look.magnitude < 0.001f);
    }

    [Fact]
    public void Weapon_run_flag_is_true_when_still()
    {
        Level("frames 1");
        var animator = Obj("weapon").GetComponent<Animator>();
        // Asserts the flag as it behaves: run is true while standing and false once moving.
        Assert.True(animator.flags["run"]);
        Type("axis Vertical 1", "frames 1");
        Assert.False(animator.flags["run"]);
    }

    [Fact]
    public void Movers_stop_rocket_explodes_light_dims_and_gizmos_draw()
    {
        Level("frames 1");
        Assert.Equal(0.2f, Obj("light").GetComponent<Light>().intensity);
        Until(() => Count("baozha(Clone)") == 1, 120);
        Assert.Contains("wall", output.ToString());
        Type("frames 13");
        Assert.Null(GameObject.Find("rocket"));
        Assert.Equal(0, Count("baozha(Clone)"));
        Type("frames 200");
        Assert.Equal(0, Obj("pingyi").GetComponent<pingyi>().upspeed);
        Assert.Equal(1.5, At("pingyi").z, 0.02);
        Assert.Equal(0, Obj("shangsheng").GetComponent<shangsheng>().upspeed);
        Assert.Equal(4, At("shangsheng").y, 0.02);
        float turned = Obj("xuanzhuan").transform.rotation.eulerAngles.y;
        Type("frames 36");
        // % 360 wraps the expected angle when the turn passes a full circle.
        Assert.Equal((turned + 60) % 360, Obj("xuanzhuan").transform.rotation.eulerAngles.y, 0.1);
        Type("gizmos");
        Assert.Contains("gizmo: ray from (10.00, 1.00, -10.00) along (0.00, 0.00, 1.00), RGBA(1, 0, 0, 1)", output.ToString());
        Assert.Contains("gizmo: wire cube at (0.00, 2.00, 0.00), size (0.80, 1.00, 0.80), RGBA(1, 0, 0, 1)", output.ToString());
        Assert.Contains("gizmo: ray from (0.00, 0.00, 0.00) along (0.00, 0.00, 0.00), RGBA(1, 0, 0, 1)", output.ToString());
    }

    [Fact]
    public void ReadmeBE5_is_a_data_asset()
    {
        // Only the type's base class is checked; no instance is made.
        Assert.True(typeof(ReadmeBE5).IsSubclassOf(typeof(ScriptableObject)));
    }
}
