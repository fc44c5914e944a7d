using UnityEngine;
using Xunit;

public class CarTests
{
	[Fact]
	public void EffectsTurnOnAtTheirThresholds()
	{
		Engine.Register(0, "Car", () => { });
		Engine.Load(0);
		CarScript car = new GameObject("Car").AddComponent<CarScript>();
		car.m_Smoke = new GameObject("Smoke");
		car.m_SmokeHeavy = new GameObject("SmokeHeavy");
		car.m_Fire = new GameObject("Fire");
		Engine.Frame();
		Assert.False(car.m_Smoke.activeSelf);
		car.CarDamage(20);
		Engine.Frame();
		Assert.True(car.m_Smoke.activeSelf);
		Assert.False(car.m_SmokeHeavy.activeSelf);
		car.CarDamage(70);
		Engine.Frame();
		Assert.True(car.m_Fire.activeSelf);
	}
}
