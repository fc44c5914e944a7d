/*
 * Exercises the sniper level (scene 2): pausing, spawning, shooting, reloading, health, and the
 * game-over round trip with its stored high score. The properties look objects up by name on every
 * use, so they always see the scene's current objects. Enemies counts only spawned "Enemy(Clone)"
 * copies, not the "Enemy" template.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class SniperTests
{
	static Sniper_GameManager Manager => Get<Sniper_GameManager>("Manager");
	static Sniper_Spawner Spawner => Get<Sniper_Spawner>("Spawner");
	static Sniper_Player Player => Get<Sniper_Player>("Player");
	static GameObject[] Enemies => Engine.Objects().Where(g => g.name == "Enemy(Clone)").ToArray();

	[Fact]
	public void PauseAndVisibility()
	{
		Scene(2, "wait 1");
		Assert.True(Manager.m_Paused);
		Assert.Empty(Enemies);
		Do("click");
		Assert.False(Manager.m_Paused);
		Do("set Manager off");
		// Hiding the manager parks it at y -900 and pauses the game. Showing it again restores y 0
		// but stays paused until the next click.
		Assert.Equal(-900, Manager.transform.position.y);
		Assert.True(Manager.m_Paused);
		Do("set Manager on");
		Assert.Equal(0, Manager.transform.position.y);
		Do("click");
		Assert.False(Manager.m_Paused);
	}

	[Fact]
	public void NoUnpauseWhileOverOrHidden()
	{
		Scene(2, "wait 0.02");
		Manager.m_GameOver = true;
		Do("click");
		Assert.True(Manager.m_Paused);
		Manager.m_GameOver = false;
		Manager.m_GameVisible = false;
		Do("click");
		Assert.True(Manager.m_Paused);
	}

	[Fact]
	public void SpawningFillsOnlyFreePoints()
	{
		Scene(2, "wait 0.02");
		// The template's damage is zeroed so the player lives through the 30-second wait.
		Get<Sniper_Enemy>("Enemy").m_Damage = 0;
		Do("click", "wait 1");
		Assert.Single(Enemies);
		// The first spawn scales the respawn time by 0.99, so 5 becomes 4.95.
		Assert.Equal(5 * 0.99f, Spawner.m_RespawnTime, 0.001f);
		Do("wait 30");
		// Three enemies on three distinct positions show that no spawn point holds two.
		Assert.Equal(3, Enemies.Select(e => e.transform.position).Distinct().Count());
		Assert.Equal(3, Enemies.Length);
	}

	[Fact]
	public void RespawnTimeKeepsItsFloor()
	{
		Scene(2, "click");
		Spawner.m_RespawnTime = 0.5f;
		Spawner.EnemyDied();
		// EnemyDied alone takes 0.5 to 0.495. The 0.5 floor is restored later, within the next 1.1
		// seconds.
		Assert.True(Spawner.m_RespawnTime < 0.5f);
		Do("wait 1.1");
		Assert.Equal(0.5f, Spawner.m_RespawnTime);
	}

	[Fact]
	public void ShootingKillsAnEnemy()
	{
		Scene(2, "click", "wait 0.1");
		GameObject enemy = Enemies[0];
		Aim(enemy);
		float respawn = Spawner.m_RespawnTime;
		Do("click");
		// A destroyed object compares as false.
		Assert.False(enemy);
		Assert.Equal(10, Player.m_Score);
		Assert.Same(Manager.transform, Get("Deadguy(Clone)").transform.parent);
		Assert.Equal(respawn * 0.99f, Spawner.m_RespawnTime, 0.001f);
		LineRenderer trail = Get<LineRenderer>("BulletTrail(Clone)");
		Assert.Equal(Player.transform.position, trail.positions[0]);
		Assert.Equal(Get("Deadguy(Clone)").transform.position, trail.positions[1]);
		Do("wait 0.5");
		Assert.Equal(0.05f, trail.startWidth, 0.01f);
		Do("wait 0.6");
		Assert.False(trail);
	}

	[Fact]
	public void ShotsWaitForTheReload()
	{
		// The first shot, aimed up at (0, 10, 0), hits nothing but starts the reload. The later
		// presses show the reload lasts more than 0.5 and at most 1 second.
		Scene(2, "click", "wait 0.1", "aim 0 10 0", "click");
		GameObject enemy = Enemies[0];
		Aim(enemy);
		Do("wait 0.5", "click");
		Assert.True(enemy);
		Do("wait 0.5", "click");
		Assert.False(enemy);
	}

	[Fact]
	public void HealthAndGameOver()
	{
		// The stored high score is zeroed first so it starts from a known value.
		PlayerPrefs.SetInt("SniperHighscore", 0);
		Scene(2, "click", "wait 0.5");
		Assert.True(Player.m_Health < 100);
		Assert.Equal(0.5f, Player.m_PlayerHit.color.a, 0.05f);
		Assert.Equal("+" + Player.m_Health, Get<Text>("Health").text);
		Do("wait 1");
		Assert.Equal(0, Player.m_PlayerHit.color.a, 0.05f);
		Aim(Enemies[0]);
		Do("click", "wait 120");
		Assert.True(Manager.m_Paused && Manager.m_GameOver);
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), Player.m_PlayerHit.color);
		Assert.Equal("10", Get<Text>("GameOver").text);
		Assert.Equal("10", Get<Text>("Highscore").text);
		Assert.Equal(10, PlayerPrefs.GetInt("SniperHighscore"));
		Do("press Opnieuw");
		Assert.False(Manager.m_Paused || Manager.m_GameOver);
		Assert.Empty(Enemies);
		Assert.Equal(0, Player.m_Score);
		Assert.Equal(5, Spawner.m_RespawnTime);
		Assert.Equal("", Get<Text>("GameOver").text);
		// A later round that scores less keeps the high score.
		Do("wait 120");
		Assert.True(Manager.m_GameOver);
		Assert.Equal("0", Get<Text>("GameOver").text);
		Assert.Equal(10, PlayerPrefs.GetInt("SniperHighscore"));
		Assert.Equal(10, Manager.m_PrevHighscore);
	}
}
