/*
 * Drives the built level through the stepped engine and checks intro and start, quitting and
 * reloading, captures and ending, doors, items and traps, enemy wandering, audio and DestroyAfter.
 * Engine, SceneManager and Application are static, so each test rebuilds the level and the
 * assembly disables parallel runs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    GameManager game;

    /// <summary>
    /// Clear, then Load's Step builds the scene and this Step runs every new script's Awake and
    /// Start before a test looks.
    /// </summary>
    public GameTests()
    {
        Engine.Clear();
        Level.Load();
        Engine.Step();
        game = GameManager.Instance;
    }

    /// <summary>
    /// The first object with that name wins; a missing name throws.
    /// </summary>
    static T Find<T>(string name) => Engine.objects.Find(o => o.name == name).GetComponent<T>();

    static Vector3 Point(int i) => new Vector3(i * 5 - 10, 0, 0);

    /// <summary>
    /// Play begins by 4.4 s after the press starts (see the intro test), so the 6.2 s wait leaves
    /// the game running.
    /// </summary>
    void Play()
    {
        Engine.Wait(3);
        Engine.Press(false);
        Engine.Wait(6.2f);
    }

    [Fact]
    public void IntroWalksInThenAKeyStartsPlay()
    {
        var haveYouSeen = Find<Animator>("animation").values;
        Assert.False(game.scoreUI.activeSelf || game.creditsUI.activeSelf || game.pressAnyKeyUI.activeSelf);
        Assert.Equal(new Vector3(0, 0, -5), game.player.charAgent.destination);
        Engine.Wait(1.9f);
        Assert.Empty(haveYouSeen);
        Engine.Wait(0.2f);
        Assert.Equal(1, haveYouSeen["HaveYouSeen"]);
        Engine.Wait(1);
        Assert.True(game.pressAnyKeyUI.activeSelf && game.creditsUI.activeSelf && !game.eyesActive);
        Engine.Press(false);
        Assert.True(game.eyesActive);
        Engine.Wait(0.3f);
        Assert.True(game.scoreUI.activeSelf && !game.pressAnyKeyUI.activeSelf && !game.creditsUI.activeSelf);
        Engine.Wait(3.8f);
        Assert.False(game.gameHasStarted);
        Engine.Wait(0.2f);
        Assert.True(game.gameHasStarted && game.player.charAgent.isStopped);
    }

    [Fact]
    public void EscQuitsDuringTheIntroAndReloadsDuringPlay()
    {
        Engine.Press(true);
        Assert.True(Application.hasQuit);
        // hasQuit is static, so it is reset for what follows.
        Application.hasQuit = false;
        Play();
        Engine.Press(true);
        // The extra Step gives the rebuilt scene a frame; the old manager is destroyed, so game is
        // false.
        Engine.Step();
        Assert.False(Application.hasQuit || game || GameManager.Instance.gameHasStarted);
    }

    [Fact]
    public void CapturesCountAndTheLastBringsTheEnding()
    {
        Play();
        Object.Destroy(game.enemies[0].gameObject);
        Engine.Wait(0.1f);
        Assert.Equal("1/4", game.scoreLabel.text);
        game.enemies.ForEach(e => Object.Destroy(e.gameObject));
        Engine.Wait(0.5f);
        Assert.Contains("sound ending-music at (0.0, 0.0, 0.0)", Engine.log);
        Assert.Equal(1, Find<TMPro.TextMeshProUGUI>("credit 1").color.a);
        Assert.True(game.creditsUI.activeSelf && game.endingUI.activeSelf && game.pressEsc.activeSelf && !game.scoreUI.activeSelf);
    }

    [Fact]
    public void DoorsToggleOnTheirOwnOnlyInPlay()
    {
        var door = Find<Door>("door");
        Engine.Wait(80);
        Assert.False(door.isOpen);
        Play();
        // Up to 78 one-second waits for each toggle, stopping as soon as the state flips.
        for (var i = 0; i < 78 && !door.isOpen; i++)
            Engine.Wait(1);
        Assert.Contains("sound door-open at (7.5, 0.0, 0.0)", Engine.log);
        for (var i = 0; i < 78 && door.isOpen; i++)
            Engine.Wait(1);
        Assert.Contains("sound door-close at (7.5, 0.0, 0.0)", Engine.log);
    }

    [Fact]
    public void KeysAndEnemiesOpenDoorsAndTheFirstExitLeavesThemOpen()
    {
        var door = Find<Door>("door");
        foreach (var visitor in new[] { Find<Transform>("key"), game.enemies[3].transform })
        {
            for (var visit = 0; visit < 2; visit++)
            {
                visitor.position = door.transform.position;
                Engine.Step();
                Assert.True(door.isOpen);
                visitor.position = Vector3.zero;
                Engine.Step();
                // Open after each entry; the visitor's first exit leaves it open, the second
                // closes it.
                Assert.Equal(visit == 0, door.isOpen);
            }
        }
    }

    [Fact]
    public void TheKeyBalloonShowsOnceAndNeverToAPlayerWithTheKey()
    {
        var player = game.player;
        var door = Find<Transform>("door").position;
        player.charAgent.isStopped = true;
        Find<Transform>("key").position = player.transform.position;
        Engine.Step();
        for (var visit = 0; visit < 3; visit++)
        {
            player.transform.position = door;
            Engine.Step();
            // Visit 0 holds the key, so no balloon; visit 1 shows it; visit 2 finds it already
            // shown once.
            Assert.Equal(visit == 1, player.balloonKey.activeSelf);
            // Stun drops the key at (0, 0, -20); later visits stand 3 and 6 from it, too far to
            // re-enter.
            player.transform.position = new Vector3(visit * 3, 0, -20);
            player.Stun();
            Engine.Wait(3.1f);
            Assert.False(player.balloonKey.activeSelf);
        }
    }

    [Fact]
    public void EnemiesWakeHideAndATorchRevealsThem()
    {
        var enemy = game.enemies[1];
        var agent = enemy.GetComponent<NavMeshAgent>();
        Engine.Wait(3);
        Engine.Press(false);
        Engine.Wait(0.1f);
        Assert.Equal(1, enemy.gameObject.GetComponentInChildren<Animator>().values["Exclamation"]);
        Engine.Wait(0.8f);
        Assert.NotEqual(Point(1), agent.destination);
        Engine.Wait(3);
        Assert.Equal(Point(1), enemy.transform.position);
        // 2.5 from enemy 1 at (-5, 0, 0).
        game.player.transform.position = new Vector3(-5, 0, 2.5f);
        // Set directly, with no pickup; the key adds no exclamation copy, the torch adds one.
        game.player.itemOnHand = Find<PlayerItem>("key");
        Engine.Wait(0.1f);
        Assert.Single(Engine.objects, o => o.name == "exclamation");
        game.player.itemOnHand = Find<PlayerItem>("torch");
        Engine.Wait(0.1f);
        Assert.Equal(2, Engine.objects.Count(o => o.name == "exclamation"));
        Engine.Wait(1.1f);
        Assert.Equal(Point(2), agent.destination);
    }

    [Fact]
    public void NextPointSkipsAClosedDoorPrefersFreePointsAndAvoidsTheLast()
    {
        Play();
        var e = game.enemies.ToArray();
        // Each hop must set the agent's destination to the given point.
        void Hop(Enemy enemy, int point)
        {
            enemy.FindAndMoveToNextPoint();
            Assert.Equal(Point(point), enemy.GetComponent<NavMeshAgent>().destination);
        }
        // Enemy 1 starts at point 1, between enemies 0 and 2 on points 0 and 3, so it shuttles
        // between 1 and 2.
        Hop(e[1], 2);
        Hop(e[1], 1);
        Hop(e[1], 2);
        Object.Destroy(e[3].gameObject);
        // Destroy takes effect in the next Step's timers, and only then does point 4 count as
        // free.
        Engine.Step();
        // Point 4 lies behind the closed door, so enemy 2 still goes to point 2.
        Hop(e[2], 2);
        Object.Destroy(e[1].gameObject);
        Engine.Step();
        Find<Door>("door").isOpen = true;
        // Door open, only enemy 0 left at point 0: enemy 2 walks the chain to 4 and back, turning
        // at point 1.
        foreach (var point in new[] { 1, 2, 3, 4, 3, 2, 1, 2 })
            Hop(e[2], point);
    }

    [Fact]
    public void GroundTrapsHoldEnemiesThatAreNotHiddenAndEnemiesStunThePlayer()
    {
        Play();
        var trap = Find<PlayerItem>("trap");
        var enemy = game.enemies[1];
        // Enemy 1 heads for point 2 at speed 2, over the trap at x -2.5.
        enemy.FindAndMoveToNextPoint();
        Engine.Wait(1);
        Assert.Contains("sound trap at (-2.5, 0.3, 0.0)", Engine.log);
        Engine.Wait(9.5f);
        Assert.Equal(new Vector3(-2.5f, 0.3f, 0), enemy.transform.position);
        Engine.Wait(3.6f);
        Assert.Equal(Point(2), enemy.transform.position);
        trap.transform.position = Point(2);
        Engine.Step();
        trap.transform.position = game.player.transform.position;
        Engine.Step();
        var walker = game.enemies[2];
        walker.FindAndMoveToNextPoint();
        Engine.Wait(0.7f);
        // Moved onto the walking enemy while carried, the trap stays the player's and holds
        // nobody.
        trap.transform.position = walker.transform.position;
        Engine.Step();
        Assert.True(trap.playerHasIt && !trap.enemyHasIt);
        // Touching the walking enemy stuns the player: the trap is dropped and unparented.
        game.player.transform.position = walker.transform.position;
        Engine.Step();
        Assert.False(trap.playerHasIt || game.player.itemOnHand || trap.transform.parent);
    }

    [Fact]
    public void ThePlayerTakesItemsOnlyWithEmptyHandsAndCapturesTrappedEnemies()
    {
        Play();
        var player = game.player;
        var enemy = game.enemies[1];
        Find<Transform>("torch").position = player.transform.position;
        Engine.Step();
        // The key, moved onto the player afterwards, is not taken while the torch is held.
        Find<Transform>("key").position = player.transform.position;
        enemy.FindAndMoveToNextPoint();
        Engine.Wait(1);
        // Standing on the trap that holds enemy 1 captures it.
        player.transform.position = new Vector3(-2.5f, 0, 0);
        Engine.Wait(0.1f);
        Assert.False(enemy || Find<PlayerItem>("trap").enemyHasIt || Find<PlayerItem>("key").playerHasIt);
        Assert.Equal(ItemType.Torch, player.itemOnHand.itemType);
    }

    [Fact]
    public void AudioPlaysANamedClipWhereAskedAndLogsAnUnknownOne()
    {
        AudioManager.Instance.PlayAudio("trap", Find<Transform>("door"));
        var source = Engine.objects.Last();
        Assert.Contains("sound trap at (7.5, 0.0, 0.0)", Engine.log);
        // The source object outlives 1.4 s and is gone by 1.6 s.
        Engine.Wait(1.4f);
        Assert.True(source);
        Engine.Wait(0.2f);
        Assert.False(source);
        AudioManager.Instance.PlayAudio("nothing", source.transform);
        Assert.Contains("log AUDIO NAO ENCONTRADO! nothing", Engine.log);
    }

    [Fact]
    public void DestroyAfterRemovesItsObjectAfterItsTime()
    {
        var made = new GameObject();
        made.AddComponent<DestroyAfter>().time = 2;
        Engine.Wait(2);
        Assert.True(made);
        Engine.Wait(0.2f);
        Assert.False(made);
    }
}
