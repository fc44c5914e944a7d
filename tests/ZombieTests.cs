/*
 * Exercises the zombie level (scene 1), where "target found" and "target lost" stand for the image
 * tracker seeing or losing its marker; these gate the whole game. Tests cover zombie spawning and
 * attacks, shooting with its cooldown, difficulty-scaled reward and damage, the car's damage
 * effects, and game over with restart. The properties look objects up by name on each use.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using Xunit;
using static Play;

public class ZombieTests
{
	static PlayerScript Player => Get<PlayerScript>("Player");
	static CarScript Car => Get<CarScript>("Car");
	static Transform Group => Get("ZombieGroup").transform;

	[Fact]
	public void TrackingShowsAndHidesTheGame()
	{
		Scene(1, "wait 0.02");
		Assert.False(Player.GameAlive);
		Assert.False(Get("Canvas").activeSelf);
		Do("target found");
		Assert.True(Player.GameAlive);
		Assert.True(Get("Canvas").activeSelf);
		Assert.True(Get<AudioSource>("ImageTarget").isPlaying);
		Assert.True(Car.GetComponent<Renderer>().enabled && Car.GetComponent<SphereCollider>().enabled && Get<Light>("Light").enabled);
		Do("target lost");
		Assert.False(Player.GameAlive);
		Assert.False(Get<AudioSource>("ImageTarget").isPlaying);
		Assert.False(Car.GetComponent<Renderer>().enabled || Car.GetComponent<SphereCollider>().enabled || Get<Light>("Light").enabled);
	}

	[Theory]
	[InlineData(TrackableBehaviour.Status.UNKNOWN, false)]
	[InlineData(TrackableBehaviour.Status.UNDEFINED, false)]
	[InlineData(TrackableBehaviour.Status.NOT_FOUND, false)]
	[InlineData(TrackableBehaviour.Status.DETECTED, true)]
	[InlineData(TrackableBehaviour.Status.TRACKED, true)]
	[InlineData(TrackableBehaviour.Status.EXTENDED_TRACKED, true)]
	public void OnlyTheThreeFoundStatusesShowTheGame(TrackableBehaviour.Status status, bool found)
	{
		Scene(1, "wait 0.02");
		// DETECTED, TRACKED and EXTENDED_TRACKED count as found; every other status leaves the
		// game hidden.
		Get<TrackableBehaviour>("ImageTarget").OnTrackerUpdate(status);
		Assert.Equal(found, Player.GameAlive);
		Assert.Equal(found, Get("Canvas").activeSelf);
	}

	[Fact]
	public void ZombieSpawning()
	{
		Scene(1, "target found", "wait 1");
		Zombies zombie = Assert.Single(Group.GetComponentsInChildren<Zombies>());
		Assert.Same(Car.gameObject, zombie.m_Target);
		Transform spawner = Get("Spawner").transform;
		Assert.Equal(6, spawner.position.z, 0.05f);
		// Nothing spawns or moves while the target is lost.
		Vector3 walked = zombie.transform.position;
		Do("target lost", "wait 10");
		Assert.Equal(1, Group.childCount);
		Assert.Equal(6, spawner.position.z, 0.05f);
		Assert.Equal(walked, zombie.transform.position);
		Do("target found", "wait 9");
		Assert.Equal(2, Group.childCount);
		// Once tracking returns, a second zombie appears within 9 seconds, and the spawner has
		// moved off z 6 into the 4 to 20 range.
		Assert.InRange(spawner.position.z, 4, 20);
	}

	[Fact]
	public void ZombieAttack()
	{
		Scene(1, "target found", "wait 5");
		Assert.False(Group.GetChild(0).GetComponent<Zombies>().m_Walking);
		// The zombie has stopped at the car and dealt 10 damage in the first 5 seconds, then
		// another 10 by 10 seconds.
		Assert.Equal(90, Car.m_CarHealth);
		Do("wait 5");
		Assert.Equal(80, Car.m_CarHealth);
		Assert.True(Car.m_Smoke.activeSelf);
	}

	[Fact]
	public void Shooting()
	{
		Scene(1, "target found", "wait 2");
		Aim(Group.GetChild(0).gameObject);
		Do("press Shoot", "wait 0.02");
		Assert.Equal(0, Group.childCount);
		Assert.Equal("Score: 10", Get<Text>("Score").text);
		Zombie_Clearing ragdoll = Get<Zombie_Clearing>("Ragdoll(Clone)");
		Assert.InRange(ragdoll.m_BackBone.force.magnitude, 1000, 1500);
		// The ragdoll gets its own backbone rather than the template's, so the pushing force lands
		// on the copy.
		Assert.NotSame(Get<Zombie_Clearing>("Ragdoll").m_BackBone, ragdoll.m_BackBone);
		Do("wait 8");
		Assert.Null(Get("Ragdoll(Clone)"));
	}

	[Fact]
	public void ShotsWaitForTheCooldown()
	{
		// The first shot at (0, 0, -20) misses but starts the cooldown. The next two presses place
		// the cooldown between 0.5 and 0.6 seconds.
		Scene(1, "target found", "wait 4", "aim 0 0 -20", "press Shoot");
		Zombies zombie = Group.GetChild(0).GetComponent<Zombies>();
		Aim(zombie.gameObject);
		Do("wait 0.5", "press Shoot");
		Assert.True(zombie);
		Do("wait 0.1", "press Shoot");
		Assert.False(zombie);
	}

	[Fact]
	public void RewardAndDamageTakeTheWholeDifficulty()
	{
		Scene(1, "wait 0.02");
		Player.m_Difficulty = 3.7f;
		Do("target found", "wait 5");
		// With difficulty 3.7, one attack costs 30 health and a kill pays 30: 10 times 3, with the
		// fraction dropped.
		Assert.Equal(70, Car.m_CarHealth);
		Aim(Group.GetChild(0).gameObject);
		Do("press Shoot");
		Assert.Equal(30, Player.m_playerScore);
	}

	[Fact]
	public void GameStateOverAndRestart()
	{
		Scene(1, "target found", "wait 10");
		Assert.Equal(2, Player.m_Difficulty, 0.01f);
		Assert.Equal("Health: 80", Get<Text>("Health").text);
		Player.m_Difficulty = 24.99f;
		Car.CarDamage(80);
		Do("wait 1");
		// Set just under 25, the difficulty ends between 25 and 25.01 a second later rather than
		// climbing further.
		Assert.InRange(Player.m_Difficulty, 25, 25.01f);
		Assert.False(Get("GameAliveUI").activeSelf);
		Assert.Equal("End score: 0", Get<Text>("EndScore").text);
		Do("press Restart");
		Assert.True(Player.GameAlive);
		Assert.Equal(100, Car.m_CarHealth);
		Assert.Equal(0, Group.childCount);
		Assert.Equal(1, Player.m_Difficulty, 0.01f);
	}

	[Fact]
	public void CarEffectsTurnOnAtThresholdsAndRestartClearsThem()
	{
		Scene(1, "wait 0.02");
		GameObject[] effects = { Car.m_Smoke, Car.m_SmokeHeavy, Car.m_Fire };
		// Starting from 100, the running damage of 19, 20, 50 and 90 leaves 81, 80, 50 and 10.
		// Smoke first shows at 80, heavy smoke by 50 and fire by 10.
		foreach ((float damage, bool[] on) in new[] { (19f, new[] { false, false, false }), (1f, new[] { true, false, false }), (30f, new[] { true, true, false }), (40f, new[] { true, true, true }) })
		{
			Car.CarDamage(damage);
			Do("wait 0.02");
			Assert.Equal(on, effects.Select(e => e.activeSelf));
		}
		Player.Restart();
		Assert.All(effects, e => Assert.False(e.activeSelf));
	}
}
