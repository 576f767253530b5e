using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	public static readonly Color Clear = new Color(0f, 0f, 0f, 0f);
	public static readonly Color Black = new Color(0f, 0f, 0f, 1f);
	public static readonly Color White = new Color(1f, 1f, 1f, 1f);
	public static readonly Color Red = new Color(1f, 0f, 0f, 1f);
	public static readonly Color Yellow = new Color(1f, 0.92f, 0.016f, 1f);

	// A new install: no preferences, ads not initialized; the example's menu after its first frame.
	public static void Fresh(string theme = null)
	{
		// Preferences are set before Start, because the menu's first frame reads them.
		PlayerPrefs.DeleteAll();
		Advertisement.Reset();
		if (theme != null)
			PlayerPrefs.SetString("light_dark", theme);
		Example.Start();
	}

	public static T Find<T>() where T : Object => Object.FindObjectsOfType<T>().FirstOrDefault();

	public static CircleSprite[] Circles() => Object.FindObjectsOfType<CircleSprite>();

	// Runs frames until done, at most 1000.
	public static void Until(Func<bool> done)
	{
		// The assert after the loop makes a condition that is never met fail rather than hang.
		for (int i = 0; i < 1000 && !done(); i++)
			Engine.RunFrame();
		Assert.True(done());
	}

	public static CircleSprite UntilCircle()
	{
		Until(() => Circles().Length > 0);
		return Circles()[0];
	}

	public static void Pop(CircleSprite circle) => Example.Tap(circle.transform.position.x, circle.transform.position.y);

	// Pops each circle as it comes, for so many frames.
	public static void PopAll(int frames)
	{
		// A pop runs its own frame through Tap, so each pass is exactly one frame.
		for (int i = 0; i < frames; i++) {
			if (Circles().Length > 0)
				Pop(Circles()[0]);
			else
				Engine.RunFrame();
		}
	}
}
