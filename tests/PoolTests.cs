using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PoolTests
{
	// A released instance is handed out again and a live one is not; Clear takes back every instance.
	[Fact]
	public void PoolHandsOutReleasedInstancesOnlyAndClearTakesAllBack()
	{
		World.Boot();
		Scenes.PlayUIPrefabs();
		PrefabManager pool = PrefabManager.Instance;
		pool.Initialize();
		GameObject a = pool.GetGameObject("Kcal/CalBall"), b = pool.GetGameObject("Kcal/CalBall");
		Assert.NotSame(a, b);
		Assert.True(a.activeSelf && a.transform.parent.gameObject == GameObject.FindGameObjectWithTag("ReuseBox"));
		pool.ReleaseGameObject(a);
		Assert.False(a.activeSelf);
		Assert.Same(a, pool.GetGameObject("Kcal/CalBall"));
		GameObject c = pool.GetGameObject("Kcal/CalBall");
		Assert.True(c != a && c != b);
		pool.Clear();
		Assert.False(a.activeSelf || b.activeSelf || c.activeSelf);
		GameObject[] again = { pool.GetGameObject("Kcal/CalBall"), pool.GetGameObject("Kcal/CalBall"), pool.GetGameObject("Kcal/CalBall") };
		Assert.Equal(3, again.Intersect(new[] { a, b, c }).Count());
	}

	// A change, even one started while the game is paused, holds IsChanging false until the named scene
	// is loaded, and true once it is in.
	[Fact]
	public void SceneChangeHoldsIsChangingFalseUntilTheSceneIsIn()
	{
		World.Boot();
		Host.RegisterScene("PoolProbe", () => World.Obj("Probe"));
		SystemControl.sys.Pause();
		SceneManager.Instance.ChangeScene("PoolProbe", 0.2f);
		for (int i = 0; Application.loadedLevelName != "PoolProbe"; i++)
		{
			Assert.False(SceneManager.Instance.IsChanging());
			Assert.True(i < 60, "PoolProbe did not load");
			World.Step();
		}
		Assert.NotNull(GameObject.Find("Probe"));
		Assert.True(World.Until(() => SceneManager.Instance.IsChanging(), 2));
	}

	// A layer-0 scenery item of each of stages 01-03 that leaves the arc is queued again, as its own
	// stage's item, through its stage's Set0NItem.
	[Fact]
	public void SceneryLeavingTheArcIsQueuedAgainOnItsOwnStage()
	{
		World.Boot();
		Scenes.Play();
		Type[] types = { typeof(Stage01Item1), typeof(Stage02Item1), typeof(Stage03Item1) };
		for (int stage = 0; stage < 3; stage++)
		{
			SystemControl.work.gw.song_no = stage * 2;
			World.Load("InGame");
			Func<Stage00Item1[]> live = () => GameObject.FindGameObjectWithTag("ReuseBox").GetComponentsInChildren<Stage00Item1>();
			float[] first = live().Select(i => i.time).ToArray();
			Assert.NotEmpty(first);
			Assert.True(World.Until(() => live().Any(i => !first.Contains(i.time)), 240), "stage " + (stage + 1) + " queued nothing");
			Assert.All(live(), i => Assert.Equal(types[stage], i.GetType()));
			Assert.Equal(first.Length, live().Length);
		}
	}
}
