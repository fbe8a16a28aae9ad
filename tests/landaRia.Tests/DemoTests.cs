/*
 * Drives each Devel demo scene through the test host: a test loads a scene by name, advances game
 * time with Host.Wait, then checks transforms, sprite colours, event counts or the lines gathered
 * in Trace.Lines. Find, Near and Screen turn object names into transforms, compare vectors within
 * a distance and map world points to screen points for simulated fingers. Ticks hooks every
 * DESinvoke on a scene's root and records each tick as tenths of seconds, name and value. The
 * tests share the "host" collection, so xUnit runs them one at a time against the same host; the
 * Ratio theory changes the screen size and puts it back in finally.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using HedgehogTeam.EasyTouch;
using landaRia.Devel.Templ;
using landaRia.Host;
using landaRia.Project;
using landaRia.System.Client;
using landaRia.Utilities.Audio;
using landaRia.Utilities.Base;
using landaRia.Utilities.Core;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Query;
using Xunit;
using static Look;

/// <summary>The Devel demo scenes and helpers, each opened on its own as a developer opens it.</summary>
[Collection("host")]
public class DemoTests : HostTest
{
	/// <summary>
	/// Shorthand for the transform of the object the host finds by name; the tests read its local
	/// or world values.
	/// </summary>
	static Transform Find(string name) => Host.Find(name).transform;

	/// <summary>
	/// Passes when the straight-line distance is within tolerance, 0.05 by default: (0,0) against
	/// (0.03,0.04) is exactly 0.05 and passes. The message prints both vectors so a failure shows
	/// how far off it was.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.05f)
	{
		Assert.True(Vector3.Distance(expected, actual) <= tolerance, "expected " + expected + ", was " + actual);
	}

	/// <summary>The screen point over an object, for a finger held there.</summary>
	static Vector2 Screen(Vector3 world)
	{
		// WorldToScreenPoint gives pixel x and y plus a depth in z; only x and y are kept, since a
		// touch needs just the screen position.
		Vector3 p = Camera.main.WorldToScreenPoint(world);
		return new Vector2(p.x, p.y);
	}

	[Fact]
	public void TweenMain1_RunsItsFourMovesAndTracesInTwoSecondLoops()
	{
		Host.Scene("tweenMain1");
		Transform dots = Find("tweenMain1").GetChild(0);
		// One second is half of the two-second loop, the point the next checks describe.
		Host.Wait(1f);
		// Half way: a half circle of radius 1, the looped moves at their far end.
		Near(new Vector3(-1f, 0f), Find("circle 360").localPosition, 0.1f);
		Assert.Equal(1f, Find("rotate 360").localPosition.magnitude, 2);
		Assert.Equal(3.84f, Find("posY target").localPosition.y, 1);
		Assert.Equal(2f, Find("scaleX target").localScale.x, 1);
		Assert.Equal(90f, Find("rotZ half").localEulerAngles.z, 0);
		Host.Wait(0.9f);
		Assert.True(Find("pos shake").localPosition.magnitude <= 0.5f);
		// Read at 1.9 s, near the end of the pass, so the trace holds most of its dots.
		int traced = dots.childCount;
		Assert.True(traced > 150);
		// The next pass starts: the trace is cleared and drawn anew, the moves start over.
		Host.Wait(0.3f);
		// At 2.2 s the trace was cleared at the loop start, so only a few new dots exist.
		Assert.InRange(dots.childCount, 1, 50);
		Assert.True(Find("posY target").localPosition.y < 1f);
	}

	[Fact]
	public void TweenMain2_BlendsIntoASquareThenADiamondAndRepeats()
	{
		Host.Scene("tweenMain2");
		Transform tween = Find("pos 1"), dots = Find("tweenMain2").GetChild(0);
		// Each pair is a wait and the position expected after it; the waits add up to 2, 5, 8, 14,
		// 16, 19, 26 and 28 seconds.
		var path = new (float wait, Vector3 at)[]
		{
			(2f, Vector3.zero), (3f, new Vector3(-1.5f, 1.5f)), (3f, new Vector3(1.5f, 1.5f)), (6f, new Vector3(-1.5f, 1.5f)),
			(2f, Vector3.zero), (3f, new Vector3(0f, -3f)), (7f, new Vector3(3f, 0f)), (2f, new Vector3(0f, -3f))
		};
		int traced = 0;
		foreach (var step in path)
		{
			// Taken before each wait, so after the loop it holds the dot count from 26 s, before
			// the last step.
			traced = dots.childCount;
			Host.Wait(step.wait);
			Near(step.at, tween.localPosition);
		}
		// After 28 s the selected states run again, from the first blend, with a new trace.
		Host.Wait(2f);
		Near(Vector3.zero, tween.localPosition);
		Assert.True(dots.childCount < traced / 2);
	}

	[Fact]
	public void TweenMain3_LoopsPosYEveryThreeSecondsAndRestartsAfter24()
	{
		Host.Scene("tweenMain3");
		Transform posY = Find("posY"), dots = Find("tweenMain3").GetChild(0);
		// Checked every 1.5 s, at 1.5, 3, 4.5 and 6 s; with precision 0 both sides are rounded, so
		// 3.84 must round to 4 and the low end to 0.
		foreach (float y in new[] { 3.84f, 0f, 3.84f, 0f })
		{
			Host.Wait(1.5f);
			Assert.Equal(y, posY.localPosition.y, 0);
		}
		// 6 + 17.8 = 23.8 s, just before the 24 s restart; the next 0.6 s carries it to 24.4 s,
		// after the trace was cleared.
		Host.Wait(17.8f);
		int traced = dots.childCount;
		Host.Wait(0.6f);
		Assert.True(dots.childCount < traced / 10);
	}

	[Fact]
	public void EasingMain_MovesEveryTypeOnItsOwnCurveAndHighlightsTheListedOnes()
	{
		Host.Scene("easingMain");
		Transform easing = Find("easingMain");
		// Thirty-two curves, spread evenly in world x from -4.9 at the first child to 4.9 at the
		// last.
		Assert.Equal(32, easing.childCount);
		Assert.Equal(-4.9f, easing.GetChild(0).position.x, 3);
		Assert.Equal(4.9f, easing.GetChild(31).position.x, 3);
		float Y(string name) => easing.Find(name).localPosition.y;
		// Half way through the first move up.
		Host.Wait(0.96f);
		Assert.True(Y("ExpoIn") < Y("QuadIn") && Y("QuadIn") < Y("Linear") && Y("Linear") < Y("QuadOut") && Y("QuadOut") < Y("ExpoOut"));
		// A quarter through, the sine in-out is still easing in.
		Assert.Equal(0.146f, DESeasing.SineInOut(0f, 1f, 0.25f, 1f), 3);
		// 0.96 + 0.6 = 1.56 s: every curve but "Reverse" has ended the move at y = 3.
		Host.Wait(0.6f);
		Assert.All(easing.Cast<Transform>().Where(t => t.name != "Reverse"), t => Assert.Equal(3f, t.localPosition.y, 3));
		// The next move goes down, half a second after the last one ended.
		Host.Wait(1.5f);
		Assert.All(easing.Cast<Transform>().Where(t => t.name != "Reverse"), t => Assert.Equal(-3f, t.localPosition.y, 3));
		foreach (Transform t in easing)
		{
			tk2dSprite sprite = t.GetComponent<tk2dSprite>();
			// Only these three types are drawn red at scale 0.8; every other sprite is
			// half-transparent white at 0.5.
			bool listed = t.name == "ElasticOut" || t.name == "BounceOut" || t.name == "BackIn";
			Assert.Equal(listed ? Color.red : new Color(1f, 1f, 1f, 0.5f), sprite.color);
			Assert.Equal(listed ? 0.8f : 0.5f, sprite.scale.x, 3);
		}
	}

	[Fact]
	public void PathMain_TweenTravelsTheFirstPathInATwoSecondLoop()
	{
		Host.Scene("pathMain");
		DESpath path = Find("path").GetComponent<DESpath>();
		Transform tween = Find("tween");
		Host.Wait(0.96f);
		// At 0.96 s of a 2 s loop the tween is near 0.48 of the path; 0.49 sits inside the 0.1
		// tolerance.
		Near(path.GetPosition(0.49f), tween.localPosition, 0.1f);
		Host.Wait(1.2f);
		// At 2.16 s the loop has restarted: 0.16 s into the next pass is 0.08 of the path.
		Near(path.GetPosition(0.08f), tween.localPosition, 0.1f);
	}

	[Fact]
	public void PathMain_DebugModeCarriesAnAnchorsHandles_LinesUpTheOppositeHandle_RebuildsAndDrawsThePath()
	{
		Host.Scene("pathMain");
		DESpath path = Find("path").GetComponent<DESpath>();
		// Moving the anchor point3 by (0, 1) carries both of its handles, point2 and point4, by
		// the same amount.
		Host.Command("move point3 0 1");
		Host.Wait(0.2f);
		Near(new Vector3(-1f, 3f), Find("point2").localPosition);
		Near(new Vector3(1f, -1f), Find("point4").localPosition);
		// Past the anchor on the handle's line, at the opposite handle's former distance, root 5.
		Host.Command("move point2 -1 1");
		Host.Wait(0.2f);
		Near(new Vector3(Mathf.Sqrt(5f), 1f), Find("point4").localPosition);
		// The whole new curve is walked: to its end, and through the moved anchor.
		Near(new Vector3(4f, 2f), path.GetPosition(1f));
		// One hundred single frames of the tween on the rebuilt curve; one of them must pass
		// within 0.15 of the moved anchor at (0, 1).
		var walked = new List<Vector3>();
		for (int i = 0; i < 100; i++, Player.Step()) walked.Add(Find("tween").localPosition);
		Assert.Contains(walked, p => Vector3.Distance(p, new Vector3(0f, 1f)) < 0.15f);
		// Lines traced before the gizmo command are skipped, so only the shapes it draws are
		// checked.
		int from = Trace.Lines.Count;
		Host.Command("gizmos");
		List<string> shapes = Trace.Lines.Skip(from).ToList();
		// The printed forms of the red and yellow gizmo colours, as they appear in the traced
		// lines.
		const string red = "RGBA(1.000, 0.000, 0.000, 1.000)", yellow = "RGBA(1.000, 0.922, 0.016, 1.000)";
		Assert.Equal(2, shapes.Count(l => l == "gizmo wiresphere " + red + " (0.0, 1.0, 10.0) 0.05"));
		Assert.Contains("gizmo wiresphere " + yellow + " (2.2, 1.0, 10.0) 0.05", shapes);
		Assert.Contains("gizmo line " + yellow + " (-1.0, 1.0, 10.0) (0.0, 1.0, 10.0)", shapes);
		Assert.Equal(2 * 500, shapes.Count(l => l.StartsWith("gizmo line RGBA(1.000, 1.000, 1.000, 1.000)")));
		// Points added and a reset: the path is rebuilt to its new end.
		Build.Object(path.transform, "point7", 5f, 2f);
		Build.Object(path.transform, "point8", 6f, 2f);
		Build.Object(path.transform, "point9", 7f, 0f);
		// SetReset after adding the points, so GetPosition(1) reaches the last of them, point9 at
		// (7, 0).
		path.SetReset();
		Near(new Vector3(7f, 0f), path.GetPosition(1f));
	}

	[Fact]
	public void QueryMain_SpreadsTintsAndPlacesFiveCopiesUnderEachOfThreeObjects()
	{
		Host.Scene("queryMain");
		Transform query = Find("queryMain");
		Assert.Equal(new[] { "gameObject0", "gameObject1", "gameObject2" }, query.Cast<Transform>().Select(t => t.name));
		for (int i = 0; i < 15; i++)
		{
			// Copy i sits under parent i / 5 as its child i % 5: copy 7 is child 2 of gameObject1.
			Transform copy = query.GetChild(i / 5).GetChild(i % 5);
			tk2dSprite sprite = copy.GetComponent<tk2dSprite>();
			Assert.Equal("prefabObject" + i, copy.name);
			// Spread evenly from -4.5 to 4.5 in 14 steps: copy 7 is at -4.5 + 4.5 = 0.
			Assert.Equal(-4.5f + 9f * i / 14f, copy.position.x, 3);
			// Odd copies sit at y = 0; even ones alternate, -1 when i % 4 is 0 and 1 when it is 2,
			// so copy 2 is at 1 and also the yellow one.
			Assert.Equal(i % 2 == 1 ? 0f : i % 4 == 0 ? -1f : 1f, copy.position.y);
			Assert.Equal("helper_" + (i % 5 + 1), sprite.CurrentSprite.name);
			Assert.Equal(i % 4 == 2 ? Color.yellow : Color.white, sprite.color);
		}
		// Null seeds are logged and their copies keep their own names; values match by value.
		Assert.Equal(2, DESquery.Init(2).Debug().Prefab(null).Length());
		// A list of two 1s does not contain both 1 and 2.
		Assert.False(DESquery.List(new[] { 1, 1 }).Contains(1, 2));
		// Remove compares by value, leaving only 1.
		Assert.Equal(new[] { 1 }, DESquery.List(new[] { 1, 2 }).Remove(2).Get<int>());
	}

	/// <summary>Starts each timer the demo set up and lists its ticks: time (tenths of seconds), name, value.</summary>
	static List<string> Ticks(string scene, float seconds)
	{
		var ticks = new List<string>();
		foreach (DESinvoke invoke in Host.Find(scene).GetComponents<DESinvoke>())
		{
			// Each loop pass has its own invoke variable, so every handler reports its own timer;
			// a tick at 1.0 s prints as "10".
			invoke.OnDelayEvent += e => ticks.Add(Mathf.RoundToInt(Time.time * 10f) + " " + invoke.GetName() + " " + invoke.GetValue());
			// The handler is added before SetStart, so no early tick is missed.
			invoke.SetStart();
		}
		Host.Wait(seconds);
		return ticks;
	}

	[Fact]
	public void InvokeDelay_SetsAOneSecondAndARandomDelay()
	{
		Host.Scene("invokeDelay");
		var ticks = Ticks("invokeDelay", 5f);
		Assert.Equal(2, ticks.Count);
		// The unnamed timer with no value prints as "10" and two spaces.
		Assert.Equal("10  ", ticks[0]);
		// The random delay lands between 1.0 and 1.9 s, a time printed as 10 to 19.
		Assert.Matches("^1[0-9] invokeA $", ticks[1]);
	}

	[Fact]
	public void InvokeQueue_ChainsItsItemsAndRepeatsTheQueues()
	{
		Host.Scene("invokeQueue");
		var ticks = Ticks("invokeQueue", 12f);
		// The third field is the value; without the invokeA lines, the unnamed queue must run A,
		// B, C twice.
		var unnamed = ticks.Where(t => !t.Contains("invokeA")).Select(t => t.Split(' ')[2]);
		Assert.Equal(new[] { "queueA", "queueB", "queueC", "queueA", "queueB", "queueC" }, unnamed);
		// The first queueB tick comes at 3.0 s.
		Assert.StartsWith("30 ", ticks.First(t => t.EndsWith("queueB")));
		var named = ticks.Where(t => t.Contains("invokeA")).Select(t => t.Split(' ')[2]);
		Assert.Equal(new[] { "delayA", "delayB", "delayB", "randomA", "randomA", "randomA", "delayC", "delayA" }, named);
	}

	[Fact]
	public void InvokeRepeat_TicksThreeTimesFiveTimesAndForEver()
	{
		Host.Scene("invokeRepeat");
		var ticks = Ticks("invokeRepeat", 20f);
		// The unnamed timer, whose line ends in two spaces, ticks at 1, 2 and 3 s and then stops.
		Assert.Equal(new[] { "10  ", "20  ", "30  " }, ticks.Where(t => t.EndsWith("  ")));
		Assert.Equal(5, ticks.Count(t => t.Contains("invokeA")));
		// The endless timer ticks at least ten times in 20 s.
		Assert.True(ticks.Count(t => t.Contains("invokeB")) >= 10);
	}

	[Fact]
	public void CoroutineMain_RunsBothLoopsSideBySide_AndPausesWhileItsManagerIsDisabled()
	{
		Host.Scene("coroutineMain");
		Host.Wait(1.9f);
		var logs = Trace.Lines.Where(l => l.StartsWith("log ")).ToList();
		// The two loops take turns, loop1 counting from 0 and loop2 from 20.
		Assert.Equal(new[] { "log loop1 start", "log loop1: 0", "log loop2 start", "log loop2: 20", "log loop1: 1", "log loop2: 21" }, logs.Take(6));
		Assert.Contains("log loop1: 9", logs);
		Assert.DoesNotContain("log loop1: 10", logs);
		// The first loop's component is the one whose GetName returns null.
		DEScoroutine first = Host.Find("coroutineMain").GetComponents<DEScoroutine>().First(c => c.GetName() == null);
		first.SetEnable(false);
		Host.Wait(1f);
		Assert.DoesNotContain("log loop1: 10", Trace.Lines);
		// While loop1 is paused it stays at 9, but loop2 goes on counting, to 34 and past.
		Assert.Contains("log loop2: 34", Trace.Lines);
		first.SetEnable(true);
		Host.Wait(3f);
		Assert.Contains("log loop1: 10", Trace.Lines);
		// loop2 ends before loop1, which lost a second while paused.
		Assert.Equal(new[] { "log loop2 end", "log loop1 end" }, Trace.Lines.Where(l => l.EndsWith(" end")));
	}

	[Fact]
	public void Beat_HoldingTheColliderPlaysTheMaster_AndEachSpriteShakesOnItsBeat()
	{
		Host.Scene("beat");
		var sprites = new[] { "sprite_top", "sprite_right", "sprite_bottom", "sprite_left", "sprite_center" };
		var home = sprites.ToDictionary(s => s, s => Find(s).localPosition);
		var beats = new List<string>();
		// Each beat's referer names its counter, so the list shows which beats fired and in what
		// order.
		Find("beatMaster").GetComponent<DESmaster>().OnBeatEvent += e => beats.Add(e.referer);
		// A snapshot of the top sprite's look, compared after the beats have run.
		string still = Host.Look("sprite_top");
		Host.Command("press collider");
		Host.Wait(0.08f);
		Assert.Contains("play beat/beatMaster beat_loop", Trace.Lines);
		Assert.Equal(new[] { "whole", "half", "quarter1", "double" }, beats);
		// Every sprite but the one on the offset beat is shaking around its place.
		foreach (string s in sprites)
		{
			float moved = Vector3.Distance(home[s], Find(s).localPosition);
			// Every sprite but sprite_left must have moved, by no more than 0.1; sprite_left must
			// not have moved yet.
			Assert.True(s == "sprite_left" ? moved == 0f : moved > 0f && moved <= 0.1f, s + " moved " + moved);
		}
		Host.Wait(0.8f);
		// Counts after 0.88 s: one whole and one half, two of each quarter and four doubles.
		Assert.Equal(new[] { 1, 1, 2, 2, 4 }, new[] { "whole", "half", "quarter1", "quarter2", "double" }.Select(b => beats.Count(x => x == b)));
		Assert.True(Vector3.Distance(home["sprite_left"], Find("sprite_left").localPosition) <= 0.1f);
		Assert.NotEqual(still, Host.Look("sprite_top"));
		// Lifting the finger stops the master, and the beats with it.
		Host.Command("release");
		Host.Wait(0.08f);
		Assert.Contains("stop beat/beatMaster beat_loop", Trace.Lines);
		// Beats counted at the stop; a second later the count must be unchanged.
		int count = beats.Count;
		Host.Wait(1f);
		Assert.Equal(count, beats.Count);
	}

	[Fact]
	public void ManagerMain_SetsUpOneOfEachManager_StatusAtItsFirstValue()
	{
		Host.Scene("managerMain");
		Transform demo = Find("managerMain");
		DESstatus status = demo.GetComponent<DESstatus>();
		Assert.Equal(DESmanagerStatus.stateA, status.GetValue<DESmanagerStatus>());
		Assert.True(demo.GetComponent<DESsprite>().IsDisplay(DESmanagerSprites.stateA));
		Assert.Contains("hide managerMain/stateB", Trace.Lines);
		Assert.Contains("hide managerMain/stateC", Trace.Lines);
		Assert.DoesNotContain("hide managerMain/stateA", Trace.Lines);
		// Only the exact type DEScoroutine counts, so subclasses on the same object are not
		// included.
		Assert.Single(demo.GetComponents<DEScoroutine>(), c => c.GetType() == typeof(DEScoroutine));
		Assert.Single(demo.GetComponents<DESinvoke>());
		Assert.Same(status, DESstatus.Find(demo));
	}

	[Fact]
	public void TemplMain_LogsTheBeginAndTheTouchOfATapOnItsCollider()
	{
		Host.Scene("templMain");
		// A press and release at (10, 10) must log nothing; only the tap on the collider below
		// does.
		EasyTouch.Press(new Vector2(10f, 10f));
		Host.Wait(0.1f);
		EasyTouch.Release();
		Host.Wait(0.1f);
		Assert.DoesNotContain(Trace.Lines, l => l.StartsWith("log "));
		Host.Tap("collider");
		Assert.Equal(new[] { "OnBegin", "OnTouch" }, Trace.Lines.Where(l => l.StartsWith("log ")).Select(l => l.Split(' ')[1]));
		// Both log lines name the tapped collider and its component type.
		Assert.All(Trace.Lines.Where(l => l.StartsWith("log ")), l => Assert.Contains(": collider (BoxCollider2D)", l));
	}

	[Fact]
	public void Follow_CursorEasesToThePointer_ShowsTouchWhilePressed()
	{
		Host.Scene("follow");
		// The system cursor is hidden while the scene runs.
		Assert.False(Cursor.visible);
		EasyTouch.Press(Screen(new Vector3(2f, 1f)));
		Host.Wait(0.3f);
		Near(new Vector3(2f, 1f), Find("follow").position);
		// While pressed, the touch object exists and the move object does not.
		Assert.True(Host.Find("touch") != null && Host.Find("move") == null);
		EasyTouch.Release();
		Host.Wait(0.1f);
		// 0.1 s after release the touch object is still there; by 0.3 s it has given way to the
		// move object.
		Assert.True(Host.Find("touch") != null);
		Host.Wait(0.2f);
		Assert.True(Host.Find("move") != null && Host.Find("touch") == null);
	}

	[Theory]
	[InlineData(2048, 1536, -2f, 0f)]
	[InlineData(1920, 1200, 0f, 1f)]
	[InlineData(1920, 1080, 2f, 0f)]
	public void Ratio_PlacesTheObjectByTheScreenAspect(int width, int height, float x, float y)
	{
		// The screen size is saved first so the finally block can restore it for later tests.
		int oldWidth = UnityEngine.Screen.width, oldHeight = UnityEngine.Screen.height;
		try
		{
			// The three aspects: 2048×1536 is 1.33 and places the object at (-2, 0), 1920×1200 is
			// 1.6 at (0, 1), 1920×1080 is 1.78 at (2, 0).
			UnityEngine.Screen.width = width;
			UnityEngine.Screen.height = height;
			Host.Scene("ratio");
			Assert.Equal(new Vector3(x, y, 0f), Find("ratio").localPosition);
		}
		finally
		{
			UnityEngine.Screen.width = oldWidth;
			UnityEngine.Screen.height = oldHeight;
		}
	}

	[Fact]
	public void Slider_DragMovesTheButton_ReleaseSnapsItToTheNearerEnd()
	{
		Host.Scene("slider");
		DESslider slider = DESslider.Instance;
		Transform button = Find("button");
		var drags = new List<float>();
		int moves = 0, drops = 0;
		slider.OnDragEvent += e => drags.Add(slider.GetValue());
		slider.OnMoveEvent += e => moves++;
		slider.OnDropEvent += e => drops++;
		// Dragged right past the minimum: the button follows, then springs to the right end.
		Host.Drag(200f, 0f);
		// A 200-pixel drag raises several drag events and ends above 0.3.
		Assert.True(drags.Count > 3 && drags.Last() > 0.3f);
		Assert.Equal(DESsliderPosition.right, slider.GetPosition());
		Host.Wait(0.5f);
		// Half a second after release the button has settled at the right end, x = 2.
		Assert.Equal(2f, button.localPosition.x, 3);
		Assert.True(moves > 10);
		// A short drag back stays right; a longer one goes left.
		Host.Drag(-100f, 0f);
		Assert.Equal(DESsliderPosition.right, slider.GetPosition());
		Host.Drag(-300f, 0f);
		Assert.Equal(DESsliderPosition.left, slider.GetPosition());
		Host.Wait(0.5f);
		Assert.Equal(0f, button.localPosition.x, 3);
		// One drop for each of the three drags.
		Assert.Equal(3, drops);
	}

	[Fact]
	public void Editor_UnderARootRemovesTheEditorOnlyObjectAndKeepsTheOther()
	{
		Host.Scene("editor");
		// Look returns null for the removed object.
		Assert.Null(Host.Look("sketch"));
		Assert.Contains("keep at (1.00, 0.00, 0.00)", Host.Look("keep"));
	}

	[Fact]
	public void Gizmos_DrawTheStageBoxesTheColliderOutlinesByLayerTheMaskAndThePivot()
	{
		Host.Scene("gizmos");
		int from = Trace.Lines.Count;
		Host.Command("gizmos");
		List<string> shapes = Trace.Lines.Skip(from).ToList();
		const string yellow = "RGBA(1.000, 0.922, 0.016, 1.000)", red = "RGBA(1.000, 0.000, 0.000, 1.000)", green = "RGBA(0.000, 1.000, 0.000, 1.000)", blue = "RGBA(0.000, 0.000, 1.000, 1.000)";
		// Three stage boxes 15.36 high (1536 native pixels): 3:2, 16:9 and 4:3.
		foreach (string width in new[] { "23.0", "27.3", "20.5" }) Assert.Contains("gizmo wirecube " + yellow + " (0.0, 0.0, 0.0) (" + width + ", 15.4, 0.0)", shapes);
		// The box on the touch layer in the touch colour; the circle and the triangle in the collider colour.
		Assert.Contains("gizmo wirecube " + red + " (-2.0, 0.0, 0.0) (1.0, 1.0, 0.0)", shapes);
		Assert.Equal(61 + 3, shapes.Count(l => l.StartsWith("gizmo line " + green)));
		Assert.Contains("gizmo line " + green + " (3.0, 0.0, 0.0) (2.0, 1.0, 0.0)", shapes);
		// The mask sprite's outline, again 0.5 in front (its depth offset) with the corners joined.
		Assert.Equal(12, shapes.Count(l => l.StartsWith("gizmo line " + blue)));
		Assert.Contains("gizmo line " + blue + " (1.0, 2.5, 0.0) (1.0, 1.5, 0.0)", shapes);
		Assert.Contains("gizmo line " + blue + " (-1.0, 2.5, -0.5) (-1.0, 2.5, 0.0)", shapes);
		// The pivot is a red sphere of radius 0.2 at (0, -2).
		Assert.Contains("gizmo wiresphere " + red + " (0.0, -2.0, 0.0) 0.20", shapes);
	}

	[Fact]
	public void Tvos_TheRemoteTouchesTheCursorsDice_OrTheNextOfAShuffledBag()
	{
		Host.Scene("tvos");
		// Hidden figures ignore it until the room shows them.
		Host.Command("select cursor");
		Host.Wait(3.5f);
		// The first select comes while the figures are hidden, so nothing shakes.
		Assert.DoesNotContain(Trace.Lines, l => l.Contains("dice_shake"));
		Host.Command("select cursor");
		// After 3.5 s the same select shakes the cursor's red die.
		Assert.StartsWith("play tvos root/tvos/red dice_shake", Trace.Lines.Last(l => l.Contains("dice_shake")));
		Assert.Equal(Find("aim").position, Find("cursor").GetComponent<DEStvos>().GetPosition());
		var shaken = new List<string>();
		for (int i = 0; i < 4; i++)
		{
			Host.Wait(2f);
			Host.Command("select shuffle");
			// The third field is the path of the shaken die; its last part names the colour.
			shaken.Add(Trace.Lines.Last().Split(' ')[2].Split('/').Last());
		}
		// The first three picks draw each colour once from a shuffled bag.
		Assert.Equal(new[] { "blue", "green", "red" }, shaken.Take(3).OrderBy(n => n));
		// The fourth comes from a new bag but never repeats the last pick.
		Assert.NotEqual(shaken[2], shaken[3]);
	}
	[Fact]
	public void Parser_LogsTheModulusAndExponentOfTheKeyAsDotNetReadsIt()
	{
		// The scene is opened by host command; it logs the key's two fields as C# declarations.
		Host.Command("scene parser");
		using var rsa = global::System.Security.Cryptography.RSA.Create();
		// Reads the base64 key file beside the test assembly and imports it as
		// SubjectPublicKeyInfo, with .NET parsing the key independently.
		rsa.ImportSubjectPublicKeyInfo(global::System.Convert.FromBase64String(global::System.IO.File.ReadAllText(global::System.IO.Path.Combine(global::System.AppContext.BaseDirectory, "ParserKey.txt"))), out _);
		var key = rsa.ExportParameters(false);
		// The exponent is compared with the fixed base64 string the scene also prints.
		Assert.Equal("AQAB", global::System.Convert.ToBase64String(key.Exponent));
		// The DER integer's content: a leading zero keeps the modulus positive.
		string modulus = global::System.Convert.ToBase64String(new byte[] { 0 }.Concat(key.Modulus).ToArray());
		Assert.Equal(new[] { "log private string m_PublicKey_Modulus_Base64 = \"" + modulus + "\";", "log private string m_PublicKey_Exponent_Base64 = \"AQAB\";" },
			Trace.Lines.Where(l => l.StartsWith("log ")));
	}
}
