using System.Linq;
using UnityEngine;
using Xunit;
using static System.FormattableString;

// The engine stand-in is one static scene: the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the example's scenes with its own commands, as a player types them.
static class Play
{
	public static void Scene(int level, params string[] lines)
	{
		Game.Register();
		Random.InitState(7);
		Engine.Load(level);
		Do(lines);
	}

	public static void Do(params string[] lines)
	{
		foreach (string line in lines) Game.Do(line);
	}

	public static void Aim(GameObject target) => Do(Invariant($"aim {target.transform.position.x} {target.transform.position.y} {target.transform.position.z}"));

	public static GameObject Get(string name) => Engine.Objects().FirstOrDefault(g => g.name == name);
	public static T Get<T>(string name) => Get(name).GetComponent<T>();
}
