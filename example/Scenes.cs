// The start (see README.md): the engine's part of the example host. It builds scene 0 (menu) and
// scene 1 (game) from the classes in src/, as the game's scenes and prefabs would hold them. Art
// is a blank placeholder; prefabs are kept under an inactive "Prefabs" object.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Any index other than 0 builds the game scene.
    /// </summary>
    public static void Build(int index)
    {
        if (index == 0) Menu();
        else Game();
    }

    /// <summary>
    /// The GameObject constructor registers the object with Engine, so it is live at once. The
    /// parent is set before the position so that x, y and z are relative to it.
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged", Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject { name = name, tag = tag };
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// centerY shifts the box up from the object's origin. For example, the player's box of height
    /// 1.8 centred at 0.97 reaches from 0.07 to 1.87.
    /// </summary>
    static BoxCollider Box(GameObject go, float width, float height, float depth, float centerY = 0)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(width, height, depth);
        box.center = new Vector3(0, centerY, 0);
        return box;
    }

    static void Menu()
    {
        Make("Manager").AddComponent<manager>();
        GameObject hero = Make("MenuPlayer");
        hero.AddComponent<Animator>();
        hero.AddComponent<menu_player>();
        // Three clouds are placed at x -40, -10 and 20.
        for (int i = 0; i < 3; i++) Make("Cloud", x: -40 + 30 * i, y: 15, z: 40).AddComponent<menu_clouds>().speed = 0.1f;
    }

    static void Game()
    {
        Transform prefabs = Make("Prefabs").transform;
        // Inactive, so every template under it is out of the hierarchy: it gets no Start or
        // Update, and no Find returns it. Clones made by Instantiate have no parent, so they are
        // active.
        prefabs.gameObject.SetActive(false);
        // A piece of the track: moved by spawned as a body without gravity.
        GameObject Piece(string name, string tag, float width, float height, float depth, float centerY = 0)
        {
            // The piece is parented under Prefabs so that the template itself never runs.
            GameObject go = Make(name, tag, prefabs);
            go.AddComponent<Rigidbody>().useGravity = false;
            // A height of 0 leaves the piece without a collider, which the tunnel and the
            // environment piece rely on.
            if (height > 0) Box(go, width, height, depth, centerY);
            go.AddComponent<spawned>();
            return go;
        }
        // Platforms stand at 2.05 with tops at 3.3; a closed one has a roof above that.
        GameObject Closed(string name, float height)
        {
            // Closed pieces share the "prop" tag and the size of the open platform.
            GameObject go = Piece(name, "prop", 2.8f, height, 10);
            go.AddComponent<platformClosed>();
            // The roof is a child 4 above the piece, so Instantiate clones it together with the
            // piece.
            Box(Make("Roof", parent: go.transform, y: 4), 2.8f, 1, 10);
            return go;
        }

        var spawner = Make("Spawner", "spawner", z: 80);
        var props = spawner.AddComponent<spawnProps>();
        // Both spawning switches are turned on.
        props.spawn_props = props.spawn_env = true;
        props.platformLongOpen = Piece("PlatformLongOpen", "prop", 2.8f, 2.5f, 10).AddComponent<platform>().gameObject;
        props.platformLongEntry = Piece("PlatformLongEntry", "entry", 2.8f, 2.5f, 10).AddComponent<platformEntry>().gameObject;
        props.platformLongClosed = Closed("PlatformLongClosed", 2.5f);
        props.platformLongClosedAll = Closed("PlatformLongClosedAll", 2.5f);
        props.platformLongClosedLeft = Closed("PlatformLongClosedLeft", 2.5f);
        props.platformLongClosedRight = Closed("PlatformLongClosedRight", 2.5f);
        props.platformTunnelClosed = Closed("PlatformTunnelClosed", 0);
        props.woodenProp = Piece("WoodenProp", "Untagged", 2.8f, 2, 1).AddComponent<woodenProp>().gameObject;
        props.woodenPropLow = Piece("WoodenPropLow", "Untagged", 2.8f, 0.8f, 1, 1).AddComponent<woodenProp>().gameObject;
        props.rock = Piece("Rock", "Untagged", 2.4f, 2, 2).AddComponent<rock>().gameObject;
        // Only the rock is put on layer 8.
        props.rock.layer = 8;
        props.magnet = Piece("Magnet", "magnet", 1, 1, 1);
        props.boost = Piece("Boost", "boost", 1, 1, 1);
        // The disk skips Piece, so it gets no spawned component and its Rigidbody's gravity is
        // left as created.
        props.disk = Make("Disk", "disk", prefabs);
        props.disk.AddComponent<Rigidbody>();
        Box(props.disk, 2, 7, 7);
        props.disk.AddComponent<boulder>();
        GameObject coin = Piece("Coin", "coin", 1, 1, 0.4f);
        // The coin's box is a trigger, unlike the boxes of the other pieces.
        coin.GetComponent<BoxCollider>().isTrigger = true;
        coin.AddComponent<MeshRenderer>();
        coin.AddComponent<coin>();
        // coinSpawn sits on the same spawner object as spawnProps and gets the coin template.
        spawner.AddComponent<coinSpawn>().coin = coin;

        // One shader is shared by the environment material and the curved section child.
        var shader = new Shader();
        // All sizes are 0, so this piece has no collider.
        props.env = Piece("Environment", "Untagged", 0, 0, 0);
        props.env.AddComponent<MeshRenderer>().material = new Material(shader) { mainTexture = new Texture() };
        props.env.AddComponent<EnvironmentPiece>();
        GameObject section = Make("Section", parent: props.env.transform);
        section.AddComponent<MeshRenderer>();
        var curved = section.AddComponent<env_child>();
        curved.shader = shader;
        curved.curve = 0.002f;

        GameObject gorilla = Make("Gorilla", "gorilla", prefabs);
        // The gorilla's collider starts disabled. Its box is 3 high and centred 1.5 up, so it
        // rests on the origin.
        Box(gorilla, 2, 3, 2, 1.5f).enabled = false;
        // The controller is given the inactive gorilla template.
        Make("Control", "control").AddComponent<controller>().gorilla = gorilla;
        Make("Score", "score").AddComponent<Text>();
        // FinalScore is the Text that Host.Status reads through the Panel tagged gui.
        Make("FinalScore", parent: Make("Panel", "gui").transform).AddComponent<Text>();

        // Tagged Player, which Host.Status looks up to report its position.
        GameObject hero = Make("Player", "Player", y: 0.93f);
        var anim = hero.AddComponent<Animator>();
        // The jump clip is 0.8 long, takes its speed from the jumpSpeed parameter, and names
        // pauseJump at 0.3 and setJump at 0.68. The roll clip names setRoll at its end, 0.6.
        anim.clips["jump"] = new Animator.Clip { length = 0.8f, speed = "jumpSpeed", events = new[] { (0.3f, "pauseJump"), (0.68f, "setJump") } };
        anim.clips["roll"] = new Animator.Clip { length = 0.6f, events = new[] { (0.6f, "setRoll") } };
        hero.AddComponent<Rigidbody>();
        Box(hero, 1, 1.8f, 0.6f, 0.97f);
        hero.AddComponent<player>();
        var clouds = hero.AddComponent<cloudsManager>();
        // Disabled, so it gets no Update until a script turns it on, which then sends OnEnable.
        clouds.enabled = false;
        // The cloud templates are empty objects under Prefabs.
        clouds.cloud = Make("Cloud", parent: prefabs);
        clouds.cloud2 = Make("Cloud2", parent: prefabs);
        clouds.min = 3;
        clouds.speed = 0.5f;
        clouds.xyz = new Vector3(0, 0, 20);
        // The camera rides on the player as a child.
        Make("Camera", parent: hero.transform).AddComponent<cam_scr>().position = true;

        // The ground is 1000 deep around z 200, so it spans z -300 to 700, with its top at y 1.
        Box(Make("Ground", "Ground", z: 200), 10, 2, 1000);
        GameObject cleaner = Make("Cleaner", "cleaner", y: 5, z: -20);
        // A trigger wall 12 wide and 20 high, standing 20 behind the start.
        Box(cleaner, 12, 20, 2).isTrigger = true;
        cleaner.AddComponent<clean>();
        Make("Background", y: 30, z: 400).AddComponent<background>().size = 300;
        Make("Test", z: 60).AddComponent<test>();
    }
}
