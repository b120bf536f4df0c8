// The editor's part: builds the game's two scenes in code, feeds each frame a line of input and
// prints what the frame shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// The current scene's name and the objects Build made for it; Build overwrites them each time
    /// a scene is built, and Step reads them to print a frame.
    /// </summary>
    static string scene;
    static MainMenu menu;
    static GameObject player, look, weapon, enemy;

    public static void Main()
    {
        Console.WriteLine(Start());
        // Application.quit is checked before each read, so once a frame sets it no further line is
        // read or run.
        for (string line; !Application.quit && (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine(Step(line));
        }
    }

    public static string Start()
    {
        // Makes float.Parse and the 0.00 formats below use a dot as the decimal separator on every
        // machine, which the tests' expected strings need.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // LoadScene only queues the name; the engine calls Build with it when the next frame
        // begins, so the empty Step is what builds the menu.
        SceneManager.build = Build;
        SceneManager.LoadScene("MainMenu");
        return Step("");
    }

    // Runs a frame with the line's input (see README.md) and tells what it shows.
    public static string Step(string line)
    {
        foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            var pair = word.Split('=');
            if (pair.Length == 2)
            {
                // Words are split on spaces, so an axis name with a space is written with an
                // underscore: Mouse_X=45 sets axis Mouse X to 45.
                Input.axes[pair[0].Replace('_', ' ')] = float.Parse(pair[1]);
            }
            else if (scene == "MainMenu" && word is "PLAY" or "QUIT" or "PlayAdventure")
            {
                // Menu buttons are called by reflection on the menu before the frame runs, and
                // only while the menu scene is loaded.
                typeof(MainMenu).GetMethod(word).Invoke(menu, null);
            }
            else
            {
                // Any other word counts as a pressed button, such as Jump or Mouse0; the engine
                // clears axes and buttons after each frame, so input lasts one frame.
                Input.down.Add(word);
            }
        }
        Engine.Frame();
        if (scene == "MainMenu")
        {
            return $"t={Time.time:0.00} scene={scene} canvas={menu.PlayCanvas.enabled}";
        }
        var follow = enemy.GetComponent<AiFollow>();
        var sound = follow.SchlagSound;
        // An enemy removed from the scene prints as gone; blood counts the copies of the blood
        // effect, whose clones are named Blood(Clone).
        return $"t={Time.time:0.00} scene={scene} cursor={Cursor.lockState} player={Show(player.transform.position)} "
            + $"look={Show(look.transform.forward)} health={player.GetComponent<Text>().text} weapon={weapon.GetComponent<Animator>().state} "
            + $"enemy={(GameObject.all.Contains(enemy) ? Show(enemy.transform.position) : "gone")} enemyLook={Show(enemy.transform.forward)} enemyAnim={follow.anim.state} aggro={follow.Aggro} stop={follow.Stop} "
            + $"sound={(sound.isPlaying ? sound.time.ToString("0.00") : "off")} dead={follow.Deader.isDead} blood={GameObject.all.Count(o => o.name == "Blood(Clone)")}";
    }

    /// <summary>
    /// The third format section keeps a value that rounds to zero, such as -0.001, from printing as
    /// -0.00.
    /// </summary>
    static string Show(Vector3 v) => $"{v.x:0.00;-0.00;0.00},{v.y:0.00;-0.00;0.00},{v.z:0.00;-0.00;0.00}";

    static void Build(string name)
    {
        scene = name;
        // Any scene name other than MainMenu builds the level.
        if (name == "MainMenu")
        {
            menu = new GameObject("MainMenu").AddComponent<MainMenu>();
            menu.PlayCanvas = new GameObject("PlayCanvas").AddComponent<Canvas>();
            return;
        }
        player = new GameObject("Player") { tag = "Player" };
        var movement = player.AddComponent<Playermovement>();
        movement.controller = player.AddComponent<CharacterController>();
        movement.groundcheck = player.transform;
        var leben = player.AddComponent<LebensController>();
        leben.StartLeben = 100;
        leben.LebensCounter = player.AddComponent<Text>();
        // Radius 0 gives the camera no collider; the weapon hangs one unit in front of it, so it
        // turns and tilts with the look.
        look = Child(player, "Camera", new Vector3(0, 1, 0), 0);
        look.AddComponent<mouse_Look>().Player = player.transform;
        weapon = Child(look, "Weapon", new Vector3(0, 0, 1), 0.5f);
        var attacker = weapon.AddComponent<Attacker>();
        attacker.Damage = 50;
        attacker.anim = weapon.AddComponent<Animator>();
        Child(player, "EnemyStop", new Vector3(0, 0, 0), 1).AddComponent<EnemyStop>();

        enemy = new GameObject("Enemy") { tag = "Enemy", transform = { position = new Vector3(0, 0, 20) } };
        enemy.AddComponent<CharacterController>();
        var follow = enemy.AddComponent<AiFollow>();
        var aiLeben = enemy.AddComponent<AiLeben>();
        aiLeben.BloodEffect = new GameObject("Blood");
        follow.anim = aiLeben.anim = enemy.AddComponent<Animator>();
        follow.Deader = aiLeben;
        follow.SchlagSound = enemy.AddComponent<AudioSource>();
        follow.groundcheck = enemy.transform;
        enemy.AddComponent<EnemyLook>();
        // The aggro trigger spans 10 units around the enemy; the hit box sits 0.8 ahead of it, and
        // its 25 damage takes the player's 100 to 0 in four hits.
        Child(enemy, "AggroRange", new Vector3(0, 0, 0), 10).AddComponent<AggroRange>().I = enemy;
        Child(enemy, "HitBox", new Vector3(0, 0, 0.8f), 0.5f).AddComponent<HitBox>().WaffenSchaden = 25;
    }

    static GameObject Child(GameObject parent, string name, Vector3 at, float radius)
    {
        // Only a positive radius adds a trigger, a sphere of that radius around the child.
        var child = new GameObject(name) { transform = { parent = parent.transform, localPosition = at } };
        if (radius > 0)
        {
            var trigger = child.AddComponent<Collider>();
            trigger.isTrigger = true;
            trigger.radius = radius;
        }
        return child;
    }
}
