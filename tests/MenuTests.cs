/*
 * Drives the menu scene (level 0) with typed commands and checks several behaviours: the camera
 * turns, the click sound, the outro, level loading, clip playback and the scene's per-frame
 * motions. Each test reloads the scene through Scene, which seeds Random with 7, so random values
 * such as the click pitch repeat between runs.
 */
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
	[Fact]
	public void MenuViewsTurnTheCameraEased()
	{
		Scene(0, "press HowTo", "wait 1");
		Assert.Equal(-65, Camera.main.transform.localEulerAngles.x);
		AudioSource click = Get<AudioSource>("Menu");
		Assert.True(click.isPlaying);
		Assert.InRange(click.pitch, 0.5f, 1.5f);
		// Halfway through the second, an eased turn is halfway too.
		Do("press WhoAreWe", "wait 0.48");
		// From -65 toward 90 the midpoint is 12.5, and the stub's cubic ease gives exactly 0.5 at
		// t = 0.5.
		Assert.Equal(12.5f, Camera.main.transform.localEulerAngles.x, 0.01f);
		Do("wait 0.6");
		Assert.Equal(90, Camera.main.transform.localEulerAngles.x);
		Do("press Back", "wait 1");
		Assert.Equal(0, Camera.main.transform.localEulerAngles.x);
	}

	[Fact]
	public void StartPlaysTheOutro()
	{
		Scene(0, "press Start");
		Assert.True(Get<Animation>("Outro").isPlaying);
		Assert.True(Get<AudioSource>("Menu").isPlaying);
	}

	[Fact]
	public void LevelLoading()
	{
		Scene(0, "press Zombies");
		Assert.NotNull(Get("ImageTarget"));
		Assert.Null(Get<UI_Menu>("Menu"));
		Do("set GameOverUI on", "press Menu");
		Assert.NotNull(Get<UI_Menu>("Menu"));
		Do("press Sniper");
		Assert.NotNull(Get<Sniper_GameManager>("Manager"));
	}

	[Fact]
	public void PlayAClip()
	{
		Scene(0, "press Sound");
		Assert.True(Get<AudioSource>("Music").isPlaying);
	}

	[Fact]
	public void FogScrolls()
	{
		Scene(0, "wait 0.02");
		Material fog = Get<Renderer>("Fog").material;
		// This is read after one frame, so the measured change covers only the following second:
		// 0.01 per second of scrolling.
		float before = ((Vector2)fog.values["_MainTex"]).x;
		Do("wait 1");
		Assert.Equal(0.01f, ((Vector2)fog.values["_MainTex"]).x - before, 0.0001f);
	}

	[Fact]
	public void LookAtLerpTrailsTheCamera()
	{
		Scene(0, "wait 1");
		Transform logo = Get("Logo").transform;
		Camera.main.transform.position = new Vector3(10, 3, 5);
		// The trailing point closes half the gap in one frame.
		Do("wait 0.02");
		// Halving the gap to (10, 3, 5) lands on (5, 2, -2.5), so the trailing point sat at (0, 1,
		// -10) before the move. A dot product of 1 means the logo faces that point.
		Assert.Equal(1, Vector3.Dot(logo.rotation * new Vector3(0, 0, 1), (new Vector3(5, 2, -2.5f) - logo.position).normalized), 0.001f);
		Do("wait 1");
		Assert.Equal(1, Vector3.Dot(logo.rotation * new Vector3(0, 0, 1), (Camera.main.transform.position - logo.position).normalized), 0.001f);
	}

	[Fact]
	public void MotionSinusStepsEachFrame()
	{
		Scene(0, "wait 1");
		float before = Get("Sinus").transform.localEulerAngles.z;
		Do("wait 0.02");
		Assert.Equal(Mathf.Sin(Time.time), Get("Sinus").transform.localEulerAngles.z - before, 0.001f);
	}

	[Fact]
	public void SkyboxRotatesEachPhysicsStep()
	{
		Scene(0, "wait 0.1");
		Assert.Equal(90f, RenderSettings.skybox.values["_Rotation"]);
	}
}
