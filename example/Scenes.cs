using System.Collections.Generic;
using System.Reflection;
using DefaultNamespace;
using STMTools.Links;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// The two scenes, built as the scene files would hold them: each object made inactive, its
/// serialized fields set, then activated.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The projectiles' layer, the one the player's mouse picks from.
    /// </summary>
    public const int ProjectileLayer = 8;

    /// <summary>
    /// The tuning asset.
    /// </summary>
    public static readonly Stats Stats = MakeStats();

    /// <summary>
    /// Scene 0: the text links Play and Quit.
    /// </summary>
    public static void MainMenu()
    {
        Camera();
        Make("EventSystem").AddComponent<EventSystem>().gameObject.SetActive(true);
        var menu = Make("MainMenu").AddComponent<MainMenuStuff>();
        menu.gameObject.SetActive(true);
        Links(Make("Title", new Vector3(-1, 0)), ("Play", menu.PlayGame), ("Quit", menu.QuitGame)).SetActive(true);
    }

    /// <summary>
    /// Scene 1: soft bodies, the player, the bubble with two projectiles, the spawner and a sprite set.
    /// </summary>
    public static void Game()
    {
        var camera = Camera();
        Make("EventSystem").AddComponent<EventSystem>().gameObject.SetActive(true);
        var collisions = Make("CollisionResolution").AddComponent<CollisionResolution>();
        collisions.shapes = new List<Shape>();
        collisions.gameObject.SetActive(true);
        var gravity = Make("Gravity").AddComponent<Gravity>();
        gravity.shapes = new List<Shape> { Square("Lower shape", new Vector2(4, 0), Vector2.zero), Square("Upper shape", new Vector2(4, 2), new Vector2(0, -0.05f)) };
        gravity.gravity = new Vector2(0, -0.0005f);
        gravity.gameObject.SetActive(true);

        var ui = Make("GameOver", new Vector3(-1, 2));
        Links(ui, ("Menu", ui.AddComponent<MainMenuStuff>().MainMenu));
        var player = Make("Player").AddComponent<PlayerStuff>();
        Set(player, "cam", camera);
        player.mouseOnly = 1 << ProjectileLayer;
        player.ui = ui;
        player.gameObject.SetActive(true);

        var bubble = Make("Bubble").AddComponent<Bubble>();
        Collider(bubble.gameObject, 1.5f, true);
        bubble.spriteRenderer = Renderer(bubble.gameObject, "bubble");
        var sorting = bubble.gameObject.AddComponent<STMChangeSortingOrder>();
        sorting.sortingOrder = 5;
        sorting.sortingLayer = "Foreground";
        bubble.animator = bubble.gameObject.AddComponent<Animator>();
        bubble.firePoint = new GameObject("FirePoint").transform;
        bubble.firePoint.SetParent(bubble.transform);
        bubble.firePoint.localPosition = new Vector3(0, 1.5f);
        bubble.stats = Stats;
        bubble.color = Color.white;
        bubble.gameObject.SetActive(true);
        foreach (var x in new[] { -0.5f, 0.5f })
        {
            var projectile = Make("Projectile", new Vector3(x, 0), ProjectileLayer).AddComponent<Projectile>();
            Set(projectile, "rb", projectile.gameObject.AddComponent<Rigidbody2D>());
            Set(projectile, "sr", Renderer(projectile.gameObject, "projectile"));
            Set(projectile, "stats", Stats);
            Collider(projectile.gameObject, 0.25f, false);
            projectile.gameObject.SetActive(true);
        }

        // Kept inactive, as the prefab that the spawner clones.
        var enemy = Make("Enemy").AddComponent<Enemy>();
        Set(enemy, "stats", Stats);
        enemy.gameObject.AddComponent<Animator>().events["Dead"] = nameof(Enemy.DestroyGameObject);
        Collider(enemy.gameObject, 0.3f, false);
        Renderer(enemy.gameObject, "enemy");
        var spawner = Make("Spawner").AddComponent<Spawner>();
        Set(spawner, "stats", Stats);
        Set(spawner, "bubble", bubble);
        Set(spawner, "spawnEdges", new List<Spawner.TransformPair> { Edge(6), Edge(-6) });
        Set(spawner, "enemyTypes", new List<Enemy> { enemy });
        spawner.gameObject.SetActive(true);

        var sprites = Make("Player 1").AddComponent<SpriteSetAnimator>();
        Set(sprites, "p1Sprites", new[] { new Sprite { name = "p1 idle" }, new Sprite { name = "p1 walk" }, new Sprite { name = "p1 hit" } });
        Set(sprites, "rend", Renderer(sprites.gameObject, null));
        sprites.gameObject.SetActive(true);
    }

    static Stats MakeStats()
    {
        var stats = ScriptableObject.CreateInstance<Stats>();
        stats.projectile = new ProjectileStats { fireSpeed = 8, rotationSpeed = 5, drag = 1, angularDrag = 1 };
        stats.spawnStats = new SpawnStats { waitTime = 2, timeBetweenSpawns = 3 };
        stats.enemy = new EnemyStats { walkSpeed = 1, damage = 1 };
        stats.player = new PlayerStats { startingHealth = 3 };
        return stats;
    }

    static GameObject Make(string name, Vector3 position = default, int layer = 0)
    {
        var go = new GameObject(name) { layer = layer };
        go.SetActive(false);
        go.transform.position = position;
        return go;
    }

    /// <summary>
    /// Sets a serialized field, private or public, as the scene loader does.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    static Camera Camera()
    {
        var camera = Make("Main Camera", new Vector3(0, 0, -10)).AddComponent<Camera>();
        camera.gameObject.SetActive(true);
        return camera;
    }

    static void Collider(GameObject go, float radius, bool isTrigger)
    {
        var collider = go.AddComponent<Collider2D>();
        collider.radius = radius;
        collider.isTrigger = isTrigger;
    }

    static SpriteRenderer Renderer(GameObject go, string sprite)
    {
        var renderer = go.AddComponent<SpriteRenderer>();
        renderer.sprite = sprite == null ? null : new Sprite { name = sprite };
        return renderer;
    }

    /// <summary>
    /// A spawn edge across the view at height y.
    /// </summary>
    static Spawner.TransformPair Edge(float y)
    {
        var pair = new Spawner.TransformPair { a = new GameObject("Edge").transform, b = new GameObject("Edge").transform };
        pair.a.position = new Vector3(-6, y);
        pair.b.position = new Vector3(6, y);
        return pair;
    }

    /// <summary>
    /// A unit square outline with its corner at the given point, four edge springs and two
    /// diagonals, every point moving at the given velocity.
    /// </summary>
    public static Shape Square(string name, Vector2 corner, Vector2 velocity)
    {
        var shape = Make(name).AddComponent<Shape>();
        shape.elasticity = 0.1f;
        foreach (var offset in new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) })
        {
            shape.Points.Add(new PointMass(corner + offset, velocity));
        }
        foreach (var (a, b) in new[] { (0, 1), (1, 2), (2, 3), (3, 0), (0, 2), (1, 3) })
        {
            shape.SpringInts.Add(new Shape.SpringIntPair { a = a, b = b });
        }
        shape.gameObject.SetActive(true);
        return shape;
    }

    /// <summary>
    /// A text whose lines are links, laid out as the text renderer would: half-unit characters, lines
    /// 1.5 apart, downward from the text's position.
    /// </summary>
    static GameObject Links(GameObject go, params (string label, UnityAction onClick)[] links)
    {
        var text = go.AddComponent<SuperTextMesh>();
        var controller = go.AddComponent<LinkController>();
        controller.superTextMesh = text;
        for (int i = 0; i < links.Length; i++)
        {
            var link = new Link { label = links[i].label, onClick = new UnityEvent() };
            link.onClick.AddListener(links[i].onClick);
            controller.links.Add(link);
            for (int j = 0; j < link.label.Length; j++)
            {
                var bounds = new Bounds(new Vector3(j * 0.5f + 0.25f, 0.5f - i * 1.5f), new Vector3(0.5f, 1));
                text.characters.Add(new CharInfo { bounds = bounds, linkIndex = i, charIndex = text.characters.Count });
            }
        }
        return go;
    }
}
