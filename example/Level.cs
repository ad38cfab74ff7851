/*
 * Builds one playable scene in code. Load registers Build as scene 0's builder and requests the
 * load; the next Step clears all objects and runs Build at its end. Build places the player, a
 * door, a chain of five interest points, four enemies, three items and a fully wired GameManager.
 */
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public static class Level
{
    public static void Load()
    {
        // Registered before LoadScene, since Step looks the builder up once the load is pending.
        SceneManager.builders[0] = Build;
        SceneManager.LoadScene(0);
        // The new scripts get Awake and Start only on the next Step.
        Engine.Step();
    }

    public static void Build()
    {
        Make("audio").AddComponent<AudioManager>().clips = new List<AudioClip> { Clip("door-open"), Clip("door-close"), Clip("trap") };

        var player = Make("player", 0, -10);
        player.tag = "Player";
        player.AddComponent<Collider>();
        player.AddComponent<NavMeshAgent>().speed = 4;
        // A radius-3 sphere that follows the player; PlayerTrigger has no members, so it gets no
        // messages itself.
        var reach = Make("reach", 0, 0, player);
        reach.AddComponent<Collider>().radius = 3;
        reach.AddComponent<PlayerTrigger>();
        var hero = player.AddComponent<Player>();
        hero.balloonKey = Make("balloon", 0, 0, player);
        hero.balloonKey.SetActive(false);

        var door = Make("door", 7.5f, 0).AddComponent<Door>();
        door.gameObject.AddComponent<Collider>().radius = 1;
        door.mesh = Make("mesh", 0, 0, door.gameObject).transform;
        door.offset = new Vector3(0, 3, 0);
        door.speed = 0.1f;

        var graph = Make("graph").AddComponent<EnemyGraph>();
        var points = new List<EnemyInterestPoint>();
        for (var i = 0; i < 5; i++)
            points.Add(Make("point " + i, i * 5 - 10, 0, graph.gameObject).AddComponent<EnemyInterestPoint>());
        // Two-way links make a chain 0-1-2-3-4 at x -10, -5, 0, 5, 10, with the lower neighbour
        // listed first.
        for (var i = 0; i < 4; i++)
        {
            points[i].neighbours.Add(points[i + 1]);
            points[i + 1].neighbours.Add(points[i]);
        }
        // The door at x 7.5 lies between point 3 (x 5) and point 4 (x 10); point 3's neighbour at
        // index 1 is point 4.
        points[3].door = door;
        points[3].doorPathIdx = 1;

        var fx = Make("exclamation");
        fx.AddComponent<DestroyAfter>().time = 1;
        fx.SetActive(false);

        var enemies = new List<Enemy>();
        // Point 2 begins free; enemies list index 2 belongs to point 3.
        foreach (var i in new[] { 0, 1, 3, 4 })
        {
            var body = Make("enemy " + i, i * 5 - 10, -3);
            body.AddComponent<Collider>();
            body.AddComponent<NavMeshAgent>().speed = 2;
            var sprite = Make("sprite", 0, 0, body);
            sprite.AddComponent<Animator>();
            var enemy = body.AddComponent<Enemy>();
            enemy.firstPoint = points[i];
            enemy.exclamationFX = fx;
            // A wrong field name makes GetField return null and this throws.
            Set(enemy, "enemySprite", sprite);
            enemies.Add(enemy);
        }

        // The trap at x -2.5 lies between points 1 and 2.
        Item(ItemType.Key, -3, -5);
        Item(ItemType.Torch, 3, -5);
        Item(ItemType.Trap, -2.5f, 0);

        var game = Make("game").AddComponent<GameManager>();
        game.player = hero;
        game.enemies = enemies;
        game.playerStarPos = Make("start", 0, -10).transform;
        game.playerEndPos = Make("end", 0, -5).transform;
        game.scoreUI = Make("score");
        game.scoreLabel = Make("score label", 0, 0, game.scoreUI).AddComponent<TextMeshProUGUI>();
        game.creditsUI = Make("credits");
        Make("credit 1", 0, 0, game.creditsUI).AddComponent<TextMeshProUGUI>();
        Make("credit 2", 0, 0, game.creditsUI).AddComponent<TextMeshProUGUI>();
        game.pressAnyKeyUI = Make("press any key");
        game.pressAnyKeyUI.AddComponent<TextMeshProUGUI>();
        game.endingUI = Make("ending");
        game.pressEsc = Make("press esc");
        var haveYouSeen = Make("have you seen");
        Make("animation", 0, 0, haveYouSeen).AddComponent<Animator>();
        Set(game, "haveYouSeen", haveYouSeen);
        game.musicSource = Make("music").AddComponent<AudioSource>();
        game.endingMusic = Clip("ending-music");
    }

    /// <summary>
    /// x and z are offsets from the parent, since localPosition is set after parenting; height is
    /// always 0.
    /// </summary>
    static GameObject Make(string name, float x = 0, float z = 0, GameObject parent = null)
    {
        var made = new GameObject(name);
        made.transform.parent = parent?.transform;
        made.transform.localPosition = new Vector3(x, 0, z);
        return made;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name, length = 1 };

    static void Item(ItemType type, float x, float z)
    {
        // Named key, torch or trap, as the tests look them up.
        var item = Make(type.ToString().ToLower(), x, z);
        item.AddComponent<Collider>();
        item.AddComponent<PlayerItem>().itemType = type;
    }

    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
