// Plays Unity's part for the game's scripts: builds the scenes in code, runs the frames and passes on typed taps and keys.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Each frame the host runs advances 1/30 of a second, before Time.timeScale scales it.
    /// </summary>
    const float Frame = 1 / 30f;

    public static void Main()
    {
        Start();
        string line;
        // The loop ends when Application.Quit has set the quit flag or when input runs out and
        // ReadLine returns null.
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                // Messages reach behaviours through reflection, which wraps their exceptions;
                // GetBaseException gives the innermost one. A missing word in a command also lands
                // here, and then only its message is printed.
                Console.WriteLine(e.GetBaseException().Message);
            }
        }
    }

    // Registers the build list, loads the menu and runs its first frame.
    public static void Start()
    {
        // The order is the build index: LoadLevel(0) opens the menu, and LoadLevel by name looks
        // up these keys, so "a" builds Level(false) and "b" builds Level(true).
        Engine.scenes = new[] { Scene("menu", Menu), Scene("a", () => Level(false)), Scene("b", () => Level(true)) };
        Application.LoadLevel(0);
        // LoadLevel only marks the scene as next, so the first frame ends by building it, and the
        // second runs the menu's Start and then its Update.
        Engine.Frame(Frame);
        Engine.Frame(Frame);
    }

    public static void Run(string line)
    {
        // Splits on spaces and drops empty entries, so repeated spaces are harmless and a blank
        // line does nothing.
        string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        GameObject g;
        switch (w[0])
        {
            case "wait":
                // Seconds become whole frames, rounded: "wait 1" runs 30 frames, while "wait 0.01"
                // gives 0.3 and runs none.
                for (int i = (int)Math.Round(Number(w[1]) / Frame); i > 0; i--) Engine.Frame(Frame);
                break;
            case "tap":
                // The third word names the message; a fourth is passed as a float and converted to
                // the method's parameter type, and without one the parameter's default value is
                // used.
                if ((g = Find(w[1])) != null) g.SendMessage(w[2], w.Length > 3 ? (object)Number(w[3]) : null);
                break;
            case "key":
                // Press holds the key for one frame only, so a frame runs here while Update can
                // still see it.
                Engine.Press((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
                Engine.Frame(Frame);
                break;
            case "move":
                // The menu has no Player, so the command stops here before Camera.main is read.
                if ((g = Find("Player")) == null) break;
                g.transform.position = new Vector3(Number(w[1]), Number(w[2]), 0);
                Camera.main.transform.position = new Vector3(Number(w[1]), 0, 0);
                break;
            case "hit":
                Hit();
                Engine.Frame(Frame);
                break;
            case "state":
                State();
                break;
            default:
                Console.WriteLine("unknown command " + w[0]);
                break;
        }
    }

    // The player's blow: the nearest enemy left, or else the boss that shows.
    static void Hit()
    {
        GameObject p = Find("Player"), enemy;
        if (p == null) return;
        Vector3 at = p.transform.position;
        GameManager gm = GameManager.Instance;
        // Enemies are ranked by squared distance, which keeps the same order as true distance; an
        // empty list gives null and the blow falls to the boss.
        enemy = gm.ListEnemy.OrderBy(e => Distance(e.transform.position, at)).FirstOrDefault();
        BossControl boss = Boss(gm);
        if (enemy != null) enemy.GetComponent<EnemyControl>().hit(at, 1);
        else if (boss.gameObject.activeSelf) boss.hit(1);
        else Console.WriteLine("nothing to hit");
    }

    static void State()
    {
        // The scene's name is the key it was registered under in Start.
        Console.WriteLine("scene " + Engine.scenes[Application.loadedLevel].Key + ", timeScale " + Time.timeScale);
        // Only active objects count, so in a level no menu is found and the sound line is skipped.
        var menu = Live<MenuControl>().FirstOrDefault();
        if (menu != null) Console.WriteLine("sound icon " + menu._soundImg.spriteName);
        var gm = Live<GameManager>().FirstOrDefault();
        if (gm == null) return;
        Console.WriteLine("mission " + gm.mission + ", _isFinish " + gm._isFinish);
        foreach (var e in gm.ListEnemy.Select(e => e.GetComponent<EnemyControl>()))
        {
            Console.WriteLine("enemy x " + Round(e.transform.position.x) + ", hp " + e.hp + ", " + e.stt);
        }
        var p = PlayerControl.Instance;
        // Health is rebuilt from the bar's fill times the maximum: a fill of 0.7 with hp 10 prints
        // 7.
        Console.WriteLine("player " + p.transform.position + ", health " + Round(p._mau.Mau.fillAmount * p.hp)
            + ", _isMission " + p._isMission + ", manal " + Round(p.manal));
        BossControl boss = Boss(gm);
        Console.WriteLine("boss " + (boss.gameObject.activeSelf ? "shown" : "hidden") + ", health " + Round(boss._mau.Mau.fillAmount * boss.hp) + ", " + boss.transform.position);
        // GameObject.Find sees only objects active through all their parents, so each name listed
        // is a panel that is showing.
        var shown = new[] { "PausePanel", "Over", "Win", "Lose", "Next" }.Where(n => GameObject.Find(n) != null);
        Console.WriteLine("shows: " + string.Join(", ", shown));
    }

    static void Menu()
    {
        Audio();
        var menu = Make("Menu").AddComponent<MenuControl>();
        menu._soundImg = Make("Sound", menu.transform).AddComponent<UISprite>();
    }

    static void Level(bool second)
    {
        Audio();
        Make("Main Camera").AddComponent<Camera>();
        var over = Make("Over").AddComponent<OverControl>();
        over.lb = new[] { Make("Win", over.transform), Make("Lose", over.transform) };
        over.nect = Make("Next", over.transform);
        // The end panel starts hidden; PlayerControl.Hit shows it and calls init(1) when health
        // runs out.
        over.gameObject.SetActive(false);

        var player = Make("Player").AddComponent<PlayerControl>();
        // A 2D ray reaches an object only if its layer bit is in the mask, so a mask must hold 1
        // << 8, that is 256, to reach the player.
        player.gameObject.layer = 8;
        // The box is centred on the player: 0.2 to each side and 1 up and down.
        player.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 2);
        // PlayerControl.Start copies hp into the live health, so the player survives nine hits and
        // the tenth ends the game.
        player.hp = 10;
        player._mau = Make("PlayerBar").AddComponent<MauUIControl>();
        player._mau.Mau = player._mau.gameObject.AddComponent<UISprite>();
        player._over = over;
        var mana = Make("ManaBar").AddComponent<ManaUIControl>();
        mana.Mau = mana.gameObject.AddComponent<UISprite>();

        var gm = Make("GameManager").AddComponent<GameManager>();
        gm.PausePanel = Make("PausePanel");
        gm.PausePanel.SetActive(false);
        var map = gm.map = Make("Map").AddComponent<Map1Control>();
        map.PosMission = new float[] { 2, 8, 14 };
        map.Pos1 = Offsets(4, 5, -4, 4.5f);
        map.Pos2 = Offsets(4, 5, -4, 4.5f, -5);
        map.Pos3 = Offsets(4, -4, 5, 4.5f);
        map.Enemy = Enemy();

        var b = Make("Boss", null, 20, 0.15f);
        // Only one of the two boss fields is set, and Boss relies on that.
        BossControl boss = second ? gm.noss = b.AddComponent<Boss2Control>() : gm.bioss = b.AddComponent<BossControl>();
        boss._ani = boss.gameObject.AddComponent<Animator>();
        // Each of these states calls CheckAttack at 0.4 seconds and OutAttack at 0.8.
        foreach (var s in new[] { "dam", "da", "mom" }) Clip(boss._ani, s, 0.8f, "OutAttack", "CheckAttack");
        Clip(boss._ani, "bua", 0.8f, "OutAttack", "CheckBua");
        Clip(boss._ani, "tay", 0.8f, "OutAttack", "CreatTay");
        boss.Origin = Make("Origin", boss.transform, 0, -0.15f).transform;
        boss.Target = Make("Target", boss.transform, -1, -0.15f).transform;
        boss.PosTay = new[] { Make("PosTay", boss.transform, -1, 0).transform, Make("PosTay", boss.transform, -2, 0).transform };
        boss.tay = Engine.Prefab(new GameObject("Tay"));
        boss.hp = 5;
        boss.rnd = 5;
        boss._mau = Make("BossBar").AddComponent<MauUIControl>();
        boss._mau.Mau = boss._mau.gameObject.AddComponent<UISprite>();
        boss._mau.gameObject.SetActive(false);
        boss._over = over;
        // The boss and its bar start inactive, so they get no Start or Update until shown, and a
        // hit falls to "nothing to hit" while no enemy is left.
        boss.gameObject.SetActive(false);
    }

    static GameObject Enemy()
    {
        var e = Make("Enemy").AddComponent<EnemyControl>();
        e._ani = e.gameObject.AddComponent<Animator>();
        Clip(e._ani, "attack", 0.6f, "OutAttack", "CheckAttack");
        Clip(e._ani, "hit", 0.3f, "OutHit");
        Clip(e._ani, "die", 0.5f, "Destroydelay");
        e.HitCheck = Make("HitCheck", e.transform, 0.5f, 0).transform;
        e.item = Engine.Prefab(new GameObject("Item"));
        e._eefhit = Engine.Prefab(new GameObject("HitEffect"));
        // The enemy and its HitCheck child leave the scene and act only as a template; Item and
        // HitEffect are not its children, so every clone keeps pointing at these same two.
        return Engine.Prefab(e.gameObject);
    }

    static void Audio()
    {
        var audio = Make("Audio").AddComponent<AudioControl>();
        // Each name gets its own AudioSource, and OppenSound finds it by clip name. Every scene
        // builds these again, because loading a scene drops all objects.
        audio.sounds = new[] { "bt", "527_bgm_a", "zom1", "zom2", "zom3", "playerhit", "da", "bua" }.Select(n =>
        {
            var s = audio.gameObject.AddComponent<AudioSource>();
            s.clip = new AudioClip { name = n };
            return s;
        }).ToArray();
    }

    // A clip whose last event comes at its end, and the other one, if any, halfway.
    static void Clip(Animator a, string state, float length, string end, string mid = null)
    {
        var events = new List<KeyValuePair<float, string>>();
        // The middle event is listed first, because Advance sends events in list order and stops
        // after one that starts a new state.
        if (mid != null) events.Add(KeyValuePair.Create(length / 2, mid));
        events.Add(KeyValuePair.Create(length, end));
        a.clips[state] = new Animator.Clip { length = length, events = events.ToArray() };
    }

    static Vector2[] Offsets(params float[] xs)
    {
        // The x values are kept and y cycles by index through -0.4, 0 and 0.4: Offsets(4, 5, -4,
        // 4.5f) gives (4, -0.4), (5, 0), (-4, 0.4) and (4.5, -0.4).
        return xs.Select((x, i) => new Vector2(x, i % 3 * 0.4f - 0.4f)).ToArray();
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var g = new GameObject(name);
        // Parenting comes first, so the x and y that follow are local to the parent.
        g.transform.SetParent(parent);
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    static KeyValuePair<string, Action> Scene(string name, Action build) { return KeyValuePair.Create(name, build); }

    static GameObject Find(string name)
    {
        var g = GameObject.Find(name);
        if (g == null) Console.WriteLine("no active object " + name);
        return g;
    }

    static IEnumerable<T> Live<T>() where T : Component
    {
        // Engine.objects holds only objects in the scene, so this yields components on objects
        // that are in the scene and active.
        return Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).Where(c => c != null);
    }

    // The level's boss: bioss where it is set, else noss.
    static BossControl Boss(GameManager gm) { return gm.bioss != null ? gm.bioss : gm.noss; }

    /// <summary>
    /// The invariant culture makes "0.5" read the same whatever the machine's locale.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>
    /// This is squared distance with z ignored, which is enough for ranking: an offset of (3, 4)
    /// gives 25.
    /// </summary>
    static float Distance(Vector3 a, Vector3 b) { return (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y); }

    /// <summary>
    /// Prints at most two decimals with a dot: 10 gives "10", 4.5 gives "4.5" and 1/3 gives "0.33".
    /// </summary>
    static string Round(float f) { return f.ToString("0.##", CultureInfo.InvariantCulture); }
}
