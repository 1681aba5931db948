using UnityEngine;
using Xunit;

// The Unity callbacks the game relies on, through the game's own components.
public class EngineTests
{
	class Probe : MonoSingletonBase<Probe> { }

	[Fact]
	public void SingletonInstanceIsSetByAwake()
	{
		Fresh.Launch();
		GameObject held = new GameObject("held");
		held.SetActive(false);
		Probe first = held.AddComponent<Probe>();
		// Awake has not run while the object is inactive, so nothing is registered yet.
		Assert.Null(Probe.Instance);

		held.SetActive(true);
		Assert.Same(first, Probe.Instance);

		// A later Awake replaces the registered instance: the newest component wins.
		Probe second = new GameObject("second").AddComponent<Probe>();
		Assert.Same(second, Probe.Instance);
	}

	[Fact]
	public void NoticeCountsDownFromItsOnEnableAndClearsOnDisable()
	{
		Fresh.Launch();
		GameObject go = new GameObject("popup_notic");
		go.SetActive(false);
		Notic notic = go.AddComponent<Notic>();
		Scenes.Fill(notic);
		UILabel time = Play.Field<UILabel>(notic, "closeTimeTxt");

		notic.closeTime = 3;
		go.SetActive(true);
		// Enabling does not rewrite the label; the countdown starts from closeTime 3.
		Assert.Equal("5", time.text);

		EngineLoop.Advance(0.9f);
		// 0.9 s is short of a full second, so no tick yet; at 1.1 s the first tick shows 2.
		Assert.Equal("5", time.text);
		EngineLoop.Advance(0.2f);
		Assert.Equal("2", time.text);
		EngineLoop.Advance(1f);
		Assert.Equal("1", time.text);

		go.SetActive(false);
		// Disabling zeroes closeTime and stops the countdown, so the label stays at 1.
		Assert.Equal(0, notic.closeTime);
		EngineLoop.Advance(2f);
		Assert.Equal("1", time.text);
	}

	[Fact]
	public void PopUpScalesInAndHidesAfterItsClose()
	{
		Fresh.Launch();
		GameObject go = new GameObject("popup");
		go.SetActive(false);
		TweenScalePopUp popUp = go.AddComponent<TweenScalePopUp>();
		popUp.tweenscale = go.AddComponent<TweenScale>();
		popUp.tweenscale.duration = 0.2f;
		go.SetActive(true);

		// With a 0.2 s duration, 0.5 s ends the scale-in at full size.
		EngineLoop.Advance(0.5f);
		Assert.Equal(Vector3.one, go.transform.localScale);

		popUp.Close();
		EngineLoop.Advance(0.1f);
		// The object is hidden only once the scale-down runs its course, between 0.1 s and 0.3 s
		// after Close.
		Assert.True(go.activeSelf);
		EngineLoop.Advance(0.2f);
		Assert.False(go.activeSelf);
		Assert.InRange(go.transform.localScale.x, 0.1f, 0.2f);
	}
}
