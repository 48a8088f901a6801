// Shared steps: the example host's scenes, played through the stand-in's frame loop and input.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    protected controller control;
    protected spawnProps spawner;
    protected GameObject hero;

    /// <summary>Opens the menu and clicks play; the track and the scenery spawn only when asked.</summary>
    protected void Game(bool track = false, bool scenery = false, int seed = 1)
    {
        Random.InitState(seed);
        Host.Start();
        Host.Run("click play");
        spawner = Find<spawnProps>("spawner");
        spawner.spawn_props = track;
        spawner.spawn_env = scenery;
        control = Find<controller>("control");
        hero = GameObject.FindGameObjectWithTag("Player");
        Host.Frames(1);
    }

    protected static T Find<T>(string tag) => GameObject.FindGameObjectWithTag(tag).GetComponent<T>();
    protected static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;
    protected Vector3 At => hero.transform.position;

    /// <summary>Lays one of the spawner's prefabs, as spawnProps does.</summary>
    protected GameObject Put(GameObject prefab, float x, float y, float z)
    {
        GameObject piece = Object.Instantiate(prefab, new Vector3(x, y, z), prefab.transform.rotation);
        if (piece.GetComponent<spawned>()) piece.GetComponent<spawned>().control = control;
        else
        {
            piece.GetComponent<boulder>().control = control;
            piece.GetComponent<boulder>().velocity = control.HorizontalSpeed + 10;
        }
        return piece;
    }
}
