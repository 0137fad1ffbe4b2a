/*
 * Drives the game end to end: each test starts the host, feeds it text commands through Host.Run,
 * and then checks scene objects, non-public fields and console output. The constructor captures
 * Console output in a StringWriter and clears Application.quitRequested before Host.Start, so each
 * test begins from a fresh start and can search everything printed. Most tests call Play first,
 * whose click must print Play Game and bring a Bubble into the scene. Helpers read private fields
 * by reflection and step frames until a bubble's health falls.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using DefaultNamespace;
using Drawing;
using STMTools.Links;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// One test a job of shared/jobs.md, through the scenes as the start builds them, driven by typed
/// commands.
/// </summary>
public class JobTests
{
    readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        // xUnit builds a new instance for each test, so this redirect, the reset and Host.Start
        // run again before every test and no output carries over.
        Console.SetOut(output);
        Application.quitRequested = false;
        Host.Start();
    }

    static void Run(params string[] lines) => Array.ForEach(lines, Host.Run);

    /// <summary>
    /// Gives null when no object of that type exists, which the tests use to check that something
    /// is gone or was never spawned.
    /// </summary>
    static T Find<T>() where T : Object => Object.FindObjectsOfType<T>().FirstOrDefault();

    /// <summary>
    /// Only fields declared on the runtime type itself are found with these flags, not private ones
    /// of a base class; a wrong name makes GetField return null and the GetValue call then throws,
    /// and a wrong T fails the cast.
    /// </summary>
    static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    static void Play() => Run("mouse 0 0.5", "press 0", "release 0", "wait 0.1");

    /// <summary>
    /// Runs frames until the bubble has lost health, at most the given seconds.
    /// </summary>
    static void WaitForHit(Bubble bubble, int health, float seconds)
    {
        // The bound is seconds / Time.deltaTime passes, each running "wait 0.02"; with a deltaTime
        // of 0.02, 8 seconds gives 400 passes. The loop stops early once health is at or below the
        // target, and ends without failing if it never gets there, leaving the caller's asserts to
        // catch it.
        for (int i = 0; i < seconds / Time.deltaTime && Field<int>(bubble, "health") > health; i++)
        {
            Run("wait 0.02");
        }
    }

    [Fact]
    public void MenuLinksPlayQuitAndReturn()
    {
        Play();
        Assert.Contains("Play Game", output.ToString());
        Assert.NotNull(Find<Bubble>());
        // Ends the round by calling GameOver directly instead of losing health, so the click that
        // follows must print Main Menu and remove the Bubble.
        PlayerStuff.Instance.GameOver();
        Run("mouse 0 2.5", "press 0", "release 0");
        Assert.Contains("Main Menu", output.ToString());
        Assert.Null(Find<Bubble>());
        Run("mouse 0 -1", "press 0", "release 0");
        Assert.Contains("Quit Game", output.ToString());
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void LeftButtonDragsTheProjectileUnderThePointer()
    {
        Play();
        var projectiles = Object.FindObjectsOfType<Projectile>();
        Vector2 start = projectiles[1].transform.position, other = projectiles[0].transform.position;
        // The press starts away from both projectiles, so neither may move: both must still sit at
        // y 0.16 to three decimals.
        Run("mouse 5 -4", "press 0", "mouse 0 0", "wait 0.5");
        Assert.All(projectiles, p => Assert.Equal(0.16f, p.transform.position.y, 3));
        // The press now starts on projectiles[1], which must follow the pointer to (2, 3) while
        // projectiles[0] keeps its exact position.
        Run("release 0", $"mouse {start.x} {start.y}", "press 0", "mouse 2 3", "wait 1");
        Assert.True(Vector2.Distance(projectiles[1].transform.position, new Vector2(2, 3)) < 0.01f);
        Assert.Equal(other, (Vector2)projectiles[0].transform.position);
        // After release the pointer moves on, but the projectile must stay where it was dropped.
        Run("release 0", "mouse -3 -3", "wait 0.5");
        Assert.True(Vector2.Distance(projectiles[1].transform.position, new Vector2(2, 3)) < 0.01f);
    }

    [Fact]
    public void BubbleHoldsAndListsProjectilesOnce()
    {
        Play();
        var bubble = Find<Bubble>();
        var projectile = Object.FindObjectsOfType<Projectile>()[0];
        var body = projectile.GetComponent<Rigidbody2D>();
        Assert.Equal(2, bubble.projectiles.Count);
        Assert.Equal(RigidbodyType2D.Kinematic, body.bodyType);
        Assert.Equal(RigidbodyConstraints2D.FreezePosition, body.constraints);
        Assert.Equal(Vector2.zero, body.linearVelocity);
        Vector2 start = projectile.transform.position;
        Run($"mouse {start.x} {start.y}", "press 0", "mouse -4 0", "wait 1", $"mouse {start.x} {start.y}", "wait 1", "release 0");
        // Split yields one more piece than there are separators, so three messages give four
        // pieces. With the list still at two, the message may repeat while no projectile is listed
        // twice.
        Assert.Equal(3, output.ToString().Split("Bullet entered bubble").Length - 1);
        Assert.Equal(2, bubble.projectiles.Count);
    }

    [Fact]
    public void RightButtonFiresACollectedProjectileWhereTheBubbleAims()
    {
        Play();
        var bubble = Find<Bubble>();
        Run("send Rotate 0", "press 1");
        var fired = Object.FindObjectsOfType<Projectile>().Single(p => !bubble.projectiles.Contains(p));
        Assert.Single(bubble.projectiles);
        Assert.True(Vector2.Distance(fired.transform.position, new Vector2(-1.5f, 0)) < 0.01f);
        Assert.True(fired.Dangerous);
        Assert.Equal(1, fired.GetComponent<SpriteRenderer>().color.a);
        Run("wait 0.5");
        // Moving from (-1.5, 0) to (-5.5, 0) in 0.5 seconds is 4 units, a speed of 8 units per
        // second along negative x.
        Assert.True(Vector2.Distance(fired.transform.position, new Vector2(-5.5f, 0)) < 0.01f);
        // Two more presses with one projectile left must empty the list; the second press finds
        // nothing to fire.
        Run("press 1", "press 1");
        Assert.Empty(bubble.projectiles);
    }

    [Fact]
    public void DangerousProjectileKillsAnEnemyAndBounces()
    {
        Play();
        var bubble = Find<Bubble>();
        Run("wait 2");
        var enemy = Find<Enemy>();
        enemy.Init(bubble, new Vector3(0, 6));
        Run("send Rotate 0.5", "press 1", "wait 1");
        var projectile = Object.FindObjectsOfType<Projectile>().Single(p => !bubble.projectiles.Contains(p));
        // A hit must set the Dead flag, remove the enemy, and leave the projectile harmless, half
        // transparent and damped by the configured drag.
        Assert.True(enemy.GetComponent<Animator>().GetBool("Dead"));
        Assert.Null(Find<Enemy>());
        Assert.False(projectile.Dangerous);
        Assert.Equal(0.5f, projectile.GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(Scenes.Stats.projectile.drag, projectile.GetComponent<Rigidbody2D>().linearDamping);
        Run("wait 2");
        var next = Find<Enemy>();
        next.Init(bubble, projectile.transform.position);
        Run("wait 0.1");
        // The now harmless projectile sits on the second enemy, which must survive the contact.
        Assert.False(next.GetComponent<Animator>().GetBool("Dead"));
        Assert.NotNull(Find<Enemy>());
        Vector2 at = projectile.transform.position;
        Run($"mouse {at.x} {at.y}", "press 0", "mouse 0 0", "wait 1", "release 0", "press 1", "press 1");
        var body = projectile.GetComponent<Rigidbody2D>();
        // After being dragged back and fired again, the projectile must lose both dampings.
        Assert.Equal(0, body.linearDamping);
        Assert.Equal(0, body.angularDamping);
    }

    [Fact]
    public void EnemiesSpawnOnAnEdgeAndWalkAtTheBubble()
    {
        Play();
        Run("wait 1.8");
        // Nothing exists 1.8 seconds after Play, but one enemy does by 2.0, so the first spawn
        // falls in that window.
        Assert.Null(Find<Enemy>());
        Run("wait 0.2");
        var enemy = Find<Enemy>();
        Vector2 position = enemy.transform.position;
        Assert.InRange(Math.Abs(position.y), 5.8f, 6);
        Assert.InRange(position.x, -6, 6);
        // A dot product of 1 between the enemy's up and the unit vector toward the origin means it
        // faces the centre exactly.
        Assert.Equal(1, Vector2.Dot(enemy.transform.up, -position.normalized), 3);
        Run("wait 1");
        // The distance from the origin shrinks by 1 in one second, a speed of 1 unit per second
        // toward the bubble.
        Assert.Equal(position.magnitude - 1, enemy.transform.position.magnitude, 2);
        Run("wait 1.9");
        Assert.Single(Object.FindObjectsOfType<Enemy>());
        Run("wait 0.2");
        // Still one enemy 3.9 seconds after the first appeared, two by 4.1, so the next spawn
        // follows about two seconds later.
        Assert.Equal(2, Object.FindObjectsOfType<Enemy>().Length);
    }

    [Fact]
    public void EnemiesHurtTheBubbleUntilTheGameIsOver()
    {
        Play();
        var bubble = Find<Bubble>();
        Run("wait 2");
        var enemy = Find<Enemy>();
        WaitForHit(bubble, 2, 8);
        Assert.True(enemy == null);
        // Health 2 of 3 gives Color.Lerp(magenta, white, 2/3), which is (1, 0.667, 1, 1); 0.1
        // seconds later the colour must be white again.
        Assert.Equal(Color.Lerp(Color.magenta, Color.white, 2 / 3f), bubble.spriteRenderer.color);
        Run("wait 0.1");
        Assert.Equal(Color.white, bubble.spriteRenderer.color);
        Assert.False(PlayerStuff.Instance.ui.activeSelf);
        WaitForHit(bubble, 0, 20);
        Assert.True(PlayerStuff.Instance.ui.activeSelf);
        Assert.True(bubble.animator.GetBool("Dead"));
    }

    [Fact]
    public void SpaceRestartsAfterGameOverAndEscapeQuits()
    {
        Play();
        var bubble = Find<Bubble>();
        var player = PlayerStuff.Instance;
        Run("key Space");
        // Space during play must leave the same Bubble in place; only after health reaches zero
        // does it rebuild the scene.
        Assert.Same(bubble, Find<Bubble>());
        WaitForHit(bubble, 0, 20);
        Run("key Space");
        Assert.True(bubble == null);
        Assert.Equal(3, Field<int>(Find<Bubble>(), "health"));
        Assert.NotSame(player, PlayerStuff.Instance);
        // After the restart the static instances must point at the objects of the new scene, not
        // the old ones.
        Assert.Same(Find<PlayerStuff>(), PlayerStuff.Instance);
        Assert.Same(Find<CollisionResolution>(), CollisionResolution.instance);
        Assert.False(Application.quitRequested);
        Run("key Escape");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void SoftBodiesFallAndKeepTheirForm()
    {
        Play();
        var shapes = Object.FindObjectsOfType<Shape>();
        var before = shapes.Select(s => s.Points.Select(p => p.position).ToArray()).ToArray();
        Run("wait 0.3");
        for (int s = 0; s < shapes.Length; s++)
        {
            var points = shapes[s].Points;
            Assert.All(points, p => Assert.True(p.position.y < before[s][points.IndexOf(p)].y));
            // Index (i + 1) % 4 wraps the last point back to the first, so each of the four edges
            // must keep length 1 while falling.
            Assert.All(points, p => Assert.Equal(1, Vector2.Distance(p.position, points[(points.IndexOf(p) + 1) % 4].position), 3));
        }
    }

    [Fact]
    public void OverlappingSoftBodiesArePushedApart()
    {
        Play();
        var a = Scenes.Square("A", new Vector2(0, 0), Vector2.zero);
        var b = Scenes.Square("B", new Vector2(0.6f, 0.7f), Vector2.zero);
        Assert.Equal(0.6f, Depth(a, b) + Depth(b, a), 3);
        CollisionResolution.instance.FigureOutCollision();
        // Before resolution the summed depth is 0.6; one call to FigureOutCollision must bring it
        // to zero to three decimals.
        Assert.Equal(0, Depth(a, b) + Depth(b, a), 3);
    }

    /// <summary>
    /// How deep the points of one shape lie inside the other, summed.
    /// </summary>
    static float Depth(Shape shape, Shape other)
    {
        // Counts only the points lying inside the other polygon, taking each one's distance to the
        // closest edge; a negative edge index counts as zero depth.
        return shape.Points.Where(p => PolygonUtils.IsPointInPolygon(p.position, other))
            .Sum(p => PolygonUtils.FindClosestEdge(p.position, other.Points, out var distance, out _) < 0 ? 0 : distance);
    }

    [Fact]
    public void SoftBodiesAreDrawnEachFrame()
    {
        Play();
        var shapes = Object.FindObjectsOfType<Shape>();
        Assert.Equal(8, Draw.circles.Count);
        // The expected line count is one per point plus two per spring entry, summed over all
        // shapes.
        Assert.Equal(shapes.Sum(s => s.Points.Count + 2 * s.SpringInts.Count), Draw.lines.Count);
        var points = shapes[0].Points;
        // This line runs from the last point back to the first, closing the outline.
        Assert.Contains(Draw.lines, l => ((Vector2)l.a).Equals(points[3].position) && ((Vector2)l.b).Equals(points[0].position));
    }

    [Fact]
    public void RendererTakesTheSortingOrderAndLayer()
    {
        Play();
        var sorting = Find<STMChangeSortingOrder>();
        var renderer = sorting.GetComponent<Renderer>();
        Assert.Equal(sorting.sortingOrder, renderer.sortingOrder);
        Assert.Equal(sorting.sortingLayer, renderer.sortingLayerName);
        // Without this check the test would also pass when both sides still held Default.
        Assert.NotEqual("Default", renderer.sortingLayerName);
    }

    [Fact]
    public void SpriteSetShowsTheSpriteAtItsIndex()
    {
        Play();
        var animator = Find<SpriteSetAnimator>();
        animator.index = 2;
        Run("wait 0.02");
        // One frame after the index changes, the renderer must show entry 2 of p1Sprites, read by
        // reflection.
        Assert.Same(Field<Sprite[]>(animator, "p1Sprites")[2], animator.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void LinksRaiseEnterExitAndClick()
    {
        // Runs without Play, so the controller comes from the starting scene.
        var controller = Find<LinkController>();
        int entered = 0, exited = 0;
        controller.onEnter.AddListener(() => entered++);
        controller.onExit.AddListener(() => exited++);
        Run("mouse 0.9 0.9", "wait 0.02");
        Assert.Equal((1, 0), (entered, exited));
        Run("mouse 0.9 1.1", "wait 0.02");
        Assert.Equal((1, 1), (entered, exited));
        Run("mouse -0.9 -1.4", "press 0", "release 0");
        // Both counters belong to one controller, so the third pointer position must raise its
        // onEnter again, and the click there must request quit.
        Assert.Equal((2, 1), (entered, exited));
        Assert.True(Application.quitRequested);
    }
}
