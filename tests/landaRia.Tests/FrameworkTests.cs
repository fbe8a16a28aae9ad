/*
 * Checks the framework's core types on small object trees built inside each test. Fresh resets the
 * player loop and touch input, seeds Unity's random generator, clears the shared Calls list and
 * returns a new root object. Figure and Part subclass DESinter and DESanim only to append
 * "name.Pre", "name.Init" and "name.Post" to Calls, so order tests can read the lifecycle
 * sequence. Time moves only through Player.Step and Player.Run, so every timing check is in game
 * seconds. Calls is static, so the tests sharing it rely on the "host" collection running them one
 * at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using HedgehogTeam.EasyTouch;
using Xunit;
using landaRia.Host;
using landaRia.Project.Preload;
using landaRia.System.Base;
using landaRia.System.Client;
using landaRia.System.Frame;
using landaRia.Utilities.Base;
using landaRia.Utilities.Audio;
using landaRia.Utilities.Core;
using landaRia.Utilities.Devel;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using Random = UnityEngine.Random;

/// <summary>The framework's rules as the game uses them, on small objects built for each test.</summary>
[Collection("host")]
public class FrameworkTests : HostTest
{
	/// <summary>
	/// Four values used as status states, invoke keys and sprite group names; idle comes first, so
	/// SetNext wraps to it.
	/// </summary>
	public enum Step { idle, one, two, three }

	public static readonly List<string> Calls = new List<string>();

	public class Figure : DESinter
	{
		protected override void Pre() => Calls.Add(name + ".Pre");
		protected override void Init() => Calls.Add(name + ".Init");
		protected override void Post() => Calls.Add(name + ".Post");
	}

	public class Part : DESanim
	{
		protected override void Pre() => Calls.Add(name + ".Pre");
		protected override void Init() => Calls.Add(name + ".Init");
		protected override void Post() => Calls.Add(name + ".Post");
	}

	/// <summary>
	/// Seeding with 1 makes every random pick in a test repeat from run to run.
	/// </summary>
	static GameObject Fresh()
	{
		Player.Reset();
		EasyTouch.Reset();
		Random.InitState(1);
		Calls.Clear();
		return new GameObject("world");
	}

	[Fact]
	public void ObjectTreeFindsItsNearestObjectsAndInitsEachOncePreInitPost()
	{
		var root = Fresh().AddComponent<DESroot>();
		var scene = Build.Object<DESscene>(root.transform, "scene");
		var figure = Build.Object<Figure>(scene.transform, "figure");
		var plain = Build.Object(figure.transform, "plain");
		var part = Build.Object<Part>(plain.transform, "part");
		Build.Object(part.transform, "deep");
		// Two frames, so every object has run through its lifecycle.
		Player.Step();
		Player.Step();

		// Each object runs Pre, Init, Post, the figure before the part; plain and deep are not
		// framework objects and add nothing.
		Assert.Equal(new[] { "figure.Pre", "figure.Init", "figure.Post", "part.Pre", "part.Init", "part.Post" }, Calls);
		figure.SetInit();
		// A second SetInit adds no calls, so init runs once.
		Assert.Equal(6, Calls.Count);
		Assert.Same(figure, part.GetInter());
		Assert.Same(scene, figure.GetParent());
		// The plain object in between is skipped; the part is the figure's only framework child.
		Assert.Equal(new DESobject[] { part }, figure.GetChildren());
		// GetTrans finds "deep" two levels below the figure.
		Assert.Equal("deep", figure.GetTrans("deep").name);
		Assert.Same(figure, scene.GetInter<Figure>());
	}

	[Fact]
	public void StatusStepsWrapsRandomisesAndReportsOnlyChanges()
	{
		var status = Fresh().AddComponent<DESstatus>().SetEnum<Step>();
		int events = 0;
		status.OnStatusEvent += e => events++;

		status.SetValue(Step.three);
		// Setting the same value twice raises one event; SetNext from three then wraps to idle and
		// raises the second.
		status.SetValue(Step.three);
		status.SetNext();
		Assert.Equal(Step.idle, status.GetValue<Step>());
		Assert.Equal(2, events);

		Step last = status.GetValue<Step>();
		for (int i = 0; i < 40; i++)
		{
			// Each random pick avoids idle and the current value, so no two picks in a row are the
			// same.
			status.SetRandom(Step.idle);
			Step now = status.GetValue<Step>();
			Assert.NotEqual(Step.idle, now);
			Assert.NotEqual(last, now);
			last = now;
		}

		// A disabled status ignores SetValue.
		status.SetEnable(false);
		status.SetValue(Step.two);
		Assert.NotEqual(Step.two, status.GetValue<Step>());
	}

	[Fact]
	public void RandomShufflesTheSameItemsAndKeepsTheAvoidedOneOffTheFront()
	{
		Random.InitState(3);
		for (int i = 0; i < 30; i++)
		{
			var list = new List<int> { 0, 1, 2, 3, 4 };
			DESrandom.List(list, 0);
			// The avoided item 0 never ends up first, and the list keeps the same five items.
			Assert.NotEqual(0, list[0]);
			Assert.Equal(new[] { 0, 1, 2, 3, 4 }, list.OrderBy(x => x));
		}
		var seen = new HashSet<int>();
		// With nothing avoided, 0 can come first.
		for (int i = 0; i < 30; i++) seen.Add(DESrandom.List(new List<int> { 0, 1, 2 })[0]);
		Assert.Contains(0, seen);
	}

	[Fact]
	public void InvokeFiresAfterItsDelayRepeatsAndHandsOutAQueueInOrder()
	{
		var world = Fresh();
		var fired = new List<float>();
		var single = DESinvoke.Find(world.transform, Step.one);
		// A 0.5 s delay repeated three times fires at about 0.5, 1.0 and 1.5 s.
		single.SetDelay(0.5f).SetRepeat(3).OnDelayEvent += e => fired.Add(Time.time);
		single.SetStart();
		Player.Run(0.48f);
		Assert.Empty(fired);
		Player.Run(1.2f);
		Assert.Equal(3, fired.Count);
		// The first and third firings are two 0.5 s delays apart, about 1.0 s.
		Assert.InRange(fired[2] - fired[0], 0.98f, 1.02f);

		var values = new List<Step>();
		var queue = DESinvoke.Find(world.transform, Step.two);
		// Two chained delays: value one after 0.2 s, then value two after 0.3 s more, at 0.5 s.
		queue.SetQueue(1).SetDelay(0.2f, Step.one).SetDelay(0.3f, Step.two);
		queue.OnDelayEvent += e => values.Add(queue.GetValue<Step>());
		queue.SetStart();
		Player.Run(0.25f);
		Assert.Equal(new[] { Step.one }, values);
		Player.Run(1f);
		Assert.Equal(new[] { Step.one, Step.two }, values);
	}

	[Fact]
	public void TweenMovesFromStartToTargetWithItsEaseRaisesEnterAndExitAndRepeats()
	{
		var world = Fresh();
		var events = new List<string>();
		var tween = DEStween.Find(world.transform).SetProp(1f).SetEase(DESeasing.Linear)
			.SetListen(DEStweenListen.Target(DEStweenValue.posX, 10f, 0f));
		tween.OnEnterEvent += e => { if (e.referer.IsProp()) events.Add("enter"); };
		tween.OnExitEvent += e => { if (e.referer.IsProp()) events.Add("exit"); };
		tween.SetStart();
		Player.Run(0.5f);
		// A one-second linear move to 10 is near 5 at half time.
		Assert.InRange(world.transform.localPosition.x, 4f, 6f);
		Player.Run(0.6f);
		Assert.Equal(10f, world.transform.localPosition.x, 3);
		Assert.Equal(new[] { "enter", "exit" }, events);

		var repeated = Build.Object(null, "repeated");
		int exits = 0;
		// Three repeats of 0.2 s finish in 0.6 s, inside the one second run.
		var again = DEStween.Find(repeated.transform).SetProp(0.2f).SetRepeat(3).SetListen(DEStweenListen.Target(DEStweenValue.posY, 1f, 0f));
		again.OnExitEvent += e => { if (e.referer.IsProp()) exits++; };
		again.SetStart();
		Player.Run(1f);
		Assert.Equal(3, exits);

		// The whole anim repeated twice plays two passes, then stops.
		var twice = Build.Object(null, "twice");
		int passes = 0;
		// The repeat is set on the anim, not on the tween, so the whole anim plays twice.
		var anim = DEStween.Find(twice.transform).SetProp(0.2f).SetListen(DEStweenListen.Target(DEStweenValue.posY, 1f, 0f)).GetAnim().SetRepeat(2);
		anim.OnExitEvent += e => { if (e.referer.IsProp()) passes++; };
		anim.SetStart();
		Player.Run(1f);
		Assert.Equal(2, passes);

		// The first frame at once, with an enter handler: the start is read from the object and
		// moved by its random range.
		var ranged = Build.Object(null, "ranged", 5f);
		var first = DEStween.Find(ranged.transform).SetProp(1f).SetListen(
			DEStween.Vector().SetType(DEStweenValue.pos).SetStart().SetGetter(DEStweenGetter.Vector).SetRepeat().SetRandom(new Vector3(1f, 0f, 0f), new Vector3(2f, 0f, 0f)).SetTarget().SetValue(Vector3.zero),
			DEStween.Float().SetType(DEStweenValue.scaleX).SetStart().SetGetter(DEStweenGetter.Float).SetRepeat().SetRandom(0.5f, 1f).SetTarget().SetValue(1f));
		first.OnEnterEvent += e => { };
		first.SetFirst();
		// The start is read from the object, x = 5, and shifted by a random 1 to 2, so x lands in
		// 6 to 7; scale 1 plus 0.5 to 1 gives 1.5 to 2.
		Assert.InRange(ranged.transform.localPosition.x, 6f, 7f);
		Assert.InRange(ranged.transform.localScale.x, 1.5f, 2f);
	}

	[Fact]
	public void TransformHelpersMeasureByTheAskedBounds_ShakeForTheWholeDuration_AndTurnTheShortWay()
	{
		var world = Fresh().transform;
		// The mesh's bounds are in the sprite's own space, the renderer's in the world, 5 right and 5 up.
		Build.Sprite(Build.Object(world, "child").transform, "grandchild", 5f, 5f);
		// The mesh bounds are local, so the half-width is -0.5; in world space the sprite sits 5
		// right, giving 4.5.
		Assert.Equal(-0.5f, world.Width(false).x, 3);
		Assert.Equal(-0.5f, world.Height(false).x, 3);
		Assert.Equal(4.5f, world.Width(true).x, 3);

		// Runs a routine one frame per yield and returns the game seconds it took.
		float Seconds(IEnumerable routine)
		{
			float start = Time.time;
			foreach (object step in routine) Player.Step();
			return Time.time - start;
		}
		// Both shake types last the two-second duration, within frame rounding.
		Assert.InRange(Seconds(DESroutine.Shake(DESroutineType.Duration, world, 0.1f, 0.2f, 2f)), 1.8f, 2.3f);
		Assert.InRange(Seconds(DESroutine.Shake(DESroutineType.In, world, 0.1f, 0.2f, 2f)), 1.8f, 2.3f);

		world.localEulerAngles = new Vector3(0f, 0f, 350f);
		// From 350° to 10° the turn goes through 0°, staying within ±10° rather than swinging the
		// long way through 180°.
		foreach (object step in DESroutine.Euler(DESeasing.Linear, world, new Vector3(0f, 0f, 10f)))
		{
			Assert.InRange(Mathf.DeltaAngle(0f, world.localEulerAngles.z), -10.1f, 10.1f);
			Player.Step();
		}
		Assert.Equal(10f, world.localEulerAngles.z, 2);
	}

	[Fact]
	public void CacheRestoresWhatWasSaved()
	{
		var t = Fresh().transform;
		t.localPosition = new Vector3(1f, 2f, 0f);
		t.localEulerAngles = new Vector3(0f, 0f, 30f);
		DEScache.Move(DEScacheType.save, t);
		t.localPosition = new Vector3(5f, 5f, 0f);
		t.localEulerAngles = new Vector3(0f, 0f, 90f);
		DEScache.Move(DEScacheType.restore, t);
		Assert.Equal(new Vector3(1f, 2f, 0f), t.localPosition);
		Assert.Equal(30f, t.localEulerAngles.z, 2);
		// An object with bodies only below it has no value of its own to read.
		Build.Body(t, "body");
		Assert.Equal(Vector2.zero, DESrigidbody.Position(DEScacheType.data, t));
		Assert.Equal(0f, DESrigidbody.Rotation(DEScacheType.data, t));
	}

	[Fact]
	public void SpriteDisplayShowsOnlyThatGroup()
	{
		var world = Fresh();
		// One child per Step value, named after it.
		Build.Sprites<Step>(world.transform);
		var sprite = DESsprite.Find(world.transform).SetEnum<Step>();
		sprite.SetDisplay(Step.two);
		foreach (Step s in Enum.GetValues(typeof(Step)))
		{
			Assert.Equal(s == Step.two, world.transform.Find(s.ToString()).GetComponent<MeshRenderer>().enabled);
		}
		Assert.Contains("show world/two", Trace.Lines);
	}

	[Fact]
	public void MecanimPlaysTheStateWhoseClipCarriesItsNameAndRaisesTimedEvents()
	{
		var world = Fresh();
		var controller = Build.Animator(world, "figure", ("idle", 1f, null, true), ("walk", 2f, "idle", false), ("none", 1f, null, false));
		controller.AddState("empty", null);
		var mecanim = DESmanager.Find<DESmecanim>(world.transform);
		Assert.False(mecanim.IsState("walk"));
		var times = new List<float>();
		int exits = 0;
		mecanim.OnTimeEvent += e => times.Add(Time.time);
		mecanim.OnExitEvent += e => exits++;
		// Plays walk with a timed event 0.5 s in; at 0.3 s it has not fired, by 0.8 s it has,
		// once.
		mecanim.SetState("walk").SetEvent(0.5f).SetPlay();
		Player.Run(0.3f);
		Assert.Contains("anim world walk", Trace.Lines);
		Assert.Empty(times);
		Player.Run(0.5f);
		Assert.Single(times);
		// By 2.3 s walk has ended and idle plays.
		Player.Run(1.5f);
		Assert.Contains("anim world idle", Trace.Lines);
		Assert.True(exits >= 1);
		Assert.Equal("figure_idle", mecanim.GetState().name);
		mecanim.SetNone();
		Assert.Equal("figure_none", mecanim.GetState().name);
		// A state with no clip: no marks for it, and no state to match.
		mecanim.GetAnimator().Play("empty");
		Player.Run(0.1f);
		Assert.False(mecanim.IsState("walk"));
	}

	[Fact]
	public void AudioLoadsItsTrackFromThePathAndEndsWhenTheClipHasRun()
	{
		var world = Fresh();
		var audio = Build.Audio(world, false, ("Test/one", 1f), ("Test/two_loop", 0.5f));
		Player.Step();
		float ended = -1f;
		audio.OnEndEvent += e => ended = Time.time;
		float start = Time.time;
		// Track 1 is the half-second two_loop clip, so the end event comes about 0.5 s after the
		// start.
		audio.SetTrack(1).SetPlay();
		Assert.Contains("play world two_loop", Trace.Lines);
		Assert.Equal(1, audio.GetTrack());
		Player.Run(1f);
		Assert.InRange(ended - start, 0.48f, 0.56f);
	}

	[Fact]
	public void MasterReportsItsPositionAndTheBeatCountsItsBeats()
	{
		var world = Fresh();
		// The object is inactive while the fields are filled, so its components start with them
		// once it is activated.
		world.SetActive(false);
		var master = world.AddComponent<DESmaster>();
		master.audioTracks = new[] { new AudioClip("master", 4f) };
		var beat = world.AddComponent<DESbeat>();
		var counter = new DESbeatCounter { name = "quarter" };
		counter.Set("beatValue", DESbeatCounter.DESbeatValue.QuarterBeat);
		beat.Set("audioBpm", 120f).Set("beatCounter", new[] { counter });
		world.SetActive(true);
		var beats = new List<string>();
		master.OnBeatEvent += e => beats.Add(e.referer);
		master.SetPlay();
		Player.Run(1f);
		// One second of a four-second clip is a position of 0.25.
		Assert.InRange(master.GetNorm(), 0.24f, 0.26f);
		Assert.InRange(beats.Count, 2, 3);
		Assert.All(beats, b => Assert.Equal("quarter", b));
	}

	[Fact]
	public void MidiRaisesEachNoteOnceAndANullBetweenNotes()
	{
		var world = Fresh();
		world.SetActive(false);
		var audio = Build.Audio(world, false, ("Test/song", 2f));
		var midi = world.AddComponent<DESpluginMidi>();
		// Each line holds a note, its start and its end, separated by tabs.
		midi.Set("midiNotes", new[] { "60\t0.2\t0.5\n72\t1.0\t1.4" });
		world.SetActive(true);
		var notes = new List<int>();
		var nexts = new List<double>();
		midi.OnValueEvent += e => notes.Add(midi.GetNote());
		midi.OnNullEvent += e => nexts.Add(Math.Round(midi.GetNext(), 3));
		audio.SetTrack(0).SetPlay();
		Player.Run(2.2f);
		Assert.Equal(new[] { 60, 72 }, notes);
		// Before the first note, the next is its start; after the last, the first of the next loop.
		Assert.Equal(new[] { 0.2, 0.8, 1.2 }, nexts);

		var ranked = Build.Object(null, "ranked");
		ranked.SetActive(false);
		var rankedAudio = Build.Audio(ranked, false, ("Test/ranked", 1f));
		var rankedMidi = ranked.AddComponent<DESpluginMidi>();
		// With normRange the values are ranks among the distinct pitches: 60, 64 and 90 become 0,
		// 0.5 and 1.
		rankedMidi.Set("normRange", true).Set("midiNotes", new[] { "60\t0.1\t0.3\n90\t0.4\t0.6\n64\t0.7\t0.9" });
		ranked.SetActive(true);
		var values = new List<float>();
		rankedMidi.OnValueEvent += e => values.Add(rankedMidi.GetValue());
		rankedAudio.SetTrack(0).SetPlay();
		Player.Run(1.2f);
		Assert.Equal(new[] { 0f, 1f, 0.5f }, values);

		// One pitch only, read where the decimal mark is a comma.
		var culture = System.Globalization.CultureInfo.CurrentCulture;
		// Under de-DE the decimal mark is a comma, so this checks that "0.1" still parses; the
		// culture is restored right after.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		rankedMidi.SetMidi("60\t0.1\t0.3\n60\t0.4\t0.6");
		System.Globalization.CultureInfo.CurrentCulture = culture;
		values.Clear();
		rankedAudio.SetPlay();
		Player.Run(1.2f);
		// With a single distinct pitch every value is 0.
		Assert.Equal(new[] { 0f, 0f }, values);
	}

	[Fact]
	public void InputTapGoesToTheHighestPriorityColliderAndADragOffItIsNoTap()
	{
		var world = Fresh();
		// The camera is placed 10 back and tagged MainCamera so Camera.main finds it.
		var camera = Build.Object<Camera>(world.transform, "camera", 0f, 0f, -10f);
		camera.tag = "MainCamera";
		Build.Object<EasyTouch>(world.transform, "easytouch");
		var input = Build.Object<DESinput>(world.transform, "input");
		var low = Build.Touch(world.transform, "touch low", 0f, 0f, 2f, 2f);
		var high = Build.Touch(world.transform, "touch high", 0f, 0f, 1f, 1f);
		// Both boxes cover the screen centre; the smaller one's priority of 5 wins the tap.
		high.gameObject.AddComponent<DEStouch>().priority = 5;
		var taps = new List<string>();
		// The handler cancels the touch after recording it, so one tap is reported once.
		input.SetFind(world.transform, "touch", e => { taps.Add(e.target.name); DESinput.Instance.SetCancel(); }, DESinputEvents.OnTouch);
		Player.Step();

		Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
		EasyTouch.Press(centre);
		Player.Run(0.1f);
		EasyTouch.Release();
		Player.Step();
		Assert.Equal(new[] { "touch high" }, taps);

		EasyTouch.Press(centre);
		Player.Step();
		// Moving a third of the screen width off the collider before release turns the press into
		// no tap.
		EasyTouch.Press(centre + new Vector2(Screen.width / 3f, 0f));
		Player.Step();
		EasyTouch.Release();
		Player.Step();
		Assert.Single(taps);
	}

	[Fact]
	public void StartLoadsTheListedScenesInOrderAndIsReadyOnce()
	{
		Fresh();
		House.Register();
		SceneManager.LoadScene("House");
		Player.Step();
		Player.Step();
		int ready = 0;
		DESstart.Instance.OnReadyEvent += e => ready++;
		Player.Run(3f);
		Host.Visit(2);
		var scenes = Trace.Lines.Where(l => l.StartsWith("scene ")).ToList();
		// House loads first, then the listed scenes in order.
		Assert.Equal(new[] { "scene House", "scene Preload", "scene Corridor", "scene Kitchen" }, scenes);
		Assert.Equal(1, ready);
		// Three scenes are loaded after House, and the ready event fires only once.
		Assert.Equal(3, DESstart.Instance.GetLoaded());
	}

	[Fact]
	public void SnapSettlesOnTheNextPointAfterADragAndBackAfterAShortOne()
	{
		Host.Start();
		var snap = DESsnap.Instance;
		Assert.Equal(0, snap.GetIndex());
		// A long drag moves to the next point; the camera settles on room 1.
		Host.Drag(0f, 400f);
		Host.Wait(2f);
		Assert.Equal(1, snap.GetIndex());
		Assert.Equal(House.RoomY(1), Camera.main.transform.position.y, 3);
		// A short drag springs back to the same point.
		Host.Drag(0f, 60f);
		Host.Wait(2f);
		Assert.Equal(1, snap.GetIndex());
		Assert.Equal(House.RoomY(1), Camera.main.transform.position.y, 3);
		// A destroyed snap no longer hears touches.
		UnityEngine.Object.Destroy(snap.gameObject);
		Player.Step();
		Host.Drag(0f, 400f);
		Host.Wait(2f);
		Assert.Equal(House.RoomY(1), Camera.main.transform.position.y, 3);
	}
	[Fact]
	public void PropsGatherTheSameNamedVersionsInTheEditorShowThemAndPlayKeepsOnlyTheTarget()
	{
		Fresh();
		Player.Editing = true;
		var props = Build.Object<DESprops>(null, "props");
		tk2dSprite[] versions = { Build.Sprite(props.transform, "hat", -1f), Build.Sprite(props.transform, "hat"), Build.Sprite(props.transform, "hat", 1f) };
		bool[] Shown() => versions.Select(v => v.GetComponent<MeshRenderer>().enabled).ToArray();
		// SetUpdate keeps the first same-named version as "hat" and renames the others "# hat"
		// with the EditorOnly tag.
		props.SetUpdate();
		// A props object with no versions returns null from SetShow.
		Assert.Null(Build.Object<DESprops>(null, "bare").SetShow(0));
		Assert.Equal(new[] { "hat", "# hat", "# hat" }, versions.Select(v => v.name));
		Assert.Equal(new[] { "Untagged", "EditorOnly", "EditorOnly" }, versions.Select(v => v.tag));
		// SetNext shows the second version alone and returns it.
		Assert.Same(versions[1].transform, props.SetNext());
		Assert.Equal(new[] { false, true, false }, Shown());
		props.SetShow();
		Assert.Equal(new[] { true, true, true }, Shown());
		props.SetHide();
		Assert.Equal(new[] { false, false, false }, Shown());
		props.SetToggle(2);
		Assert.Equal(new[] { false, false, true }, Shown());
		// Play mode wakes a copy of the edited scene, as Unity loads it.
		Player.Editing = false;
		// A copy woken outside editing keeps only the untagged target version.
		DESprops play = UnityEngine.Object.Instantiate(props);
		Player.Step();
		Assert.Equal(new[] { "hat" }, play.transform.Cast<Transform>().Select(t => t.name));
	}

	[Fact]
	public void ColorParsesSixOrEightHexDigitsAfterAPrefixAndRefusesOtherLengths()
	{
		// Six digits get a full alpha of 255.
		Assert.Equal(new Color32(0x33, 0x66, 0x99, 255), (Color32)DEScolor.Parse("#336699"));
		Assert.Equal(new Color32(0x33, 0x66, 0x99, 0x80), (Color32)DEScolor.Parse("0x33669980"));
		// Four hex digits are neither six nor eight, so parsing throws.
		Assert.Throws<Exception>(() => DEScolor.Parse("#3366"));
	}

	[Fact]
	public void RangeIsNaNBeforeAnyValueThenKeepsTheLimitsAndPrintsTheCount()
	{
		Fresh();
		// Before any value both limits are NaN.
		Assert.True(float.IsNaN(DESrange.Result().x) && float.IsNaN(DESrange.Result().y));
		foreach (float value in new[] { 3f, -2f, 5f, 1f }) DESrange.Value(value);
		Assert.Equal(new Vector2(-2f, 5f), DESrange.Result());
		DESrange.Print();
		// The print gives the count of values seen, 4, with the limits.
		Assert.Equal("log DESrange (4x): min -2, max 5", Trace.Lines.Last());
	}
}
