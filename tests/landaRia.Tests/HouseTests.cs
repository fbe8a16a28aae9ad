/*
 * Starts the house through Host in each test and checks the traced event lines, which objects are
 * shown, and the state of the intro, snap, switch and licence components. Index turns a traced
 * line into its position, so a test can assert that one event came before another by comparing two
 * positions. Tests that only care about lines caused by their own actions call Trace.Clear after
 * setup. Host.Wait sits between an action and any check that depends on time having passed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;
using static Look;
using landaRia.Host;
using landaRia.Project;
using landaRia.Project.Preload;
using landaRia.System.Client;
using landaRia.System.Frame;

/// <summary>The house as the host starts it: loading, the intro, scrolling, rooms loading, the licence.</summary>
[Collection("host")]
public class HouseTests : HostTest
{
	/// <summary>
	/// IndexOf matches whole lines exactly and gives -1 for a line never recorded, so such a line
	/// counts as earlier than every recorded one in the order checks below.
	/// </summary>
	static int Index(string line) => Trace.Lines.IndexOf(line);

	[Fact]
	public void StartLoadsThePreloadAndFirstRoomPlaysTheIntroAndTheLettersSoundWhenTheyLand()
	{
		Host.Start();
		// The preload scene has to be loaded before the first room, the corridor.
		Assert.True(Index("scene Preload") < Index("scene Corridor"));
		Assert.Equal(DESintroStatus.play, GameObject.Find("walrus").GetComponent<DESintro>().GetStatus().GetValue<DESintroStatus>());
		Assert.True(Shown("walrus/open"));
		Assert.False(Shown("walrus/closed"));
		Assert.Contains("play preload root/Preload/walrus intro_fall", Trace.Lines);
		// The letters' bodies turn Dynamic only after the intro fall sound has started.
		Assert.True(Index("body preload root/Preload/walrus/letters/letter_0_l Dynamic") > Index("play preload root/Preload/walrus intro_fall"));
		Assert.Contains(Trace.Lines, l => l.StartsWith("play preload root/Preload/walrus/letters/letter_") && l.Contains("intro_letter"));
		Assert.Contains("hide preload root/Preload/corridor", Trace.Lines);
	}

	[Fact]
	public void ScrollingMovesNeighboursHidesTheRoomLeftAndLoadsTheRoomReachedBehindTheHourglass()
	{
		Host.Start();
		Host.Visit(1);
		var corridor = DESstart.Instance.GetScene(1);
		var events = new List<string>();
		corridor.OnHideEvent += e => events.Add("corridor hide");
		DESstart.Instance.GetScene(0).OnMoveEvent += e => events.Add("preload move");
		// The room's mixer sits in a private field of DESroom, so it is read by reflection; the
		// test needs it to see the room's volume drop while the camera scrolls.
		var mixer = (AudioMixer)typeof(DESroom).GetField("roomMixer", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
			.GetValue(corridor.GetApps<DESroom>());
		// Clearing here makes the order checks below see only the lines caused by the drag.
		Trace.Clear();

		Host.Drag(0f, 400f);
		// GetFloat returns true only for an exposed mixer parameter, and a value below 0 means the
		// master volume was lowered during the drag.
		Assert.True(mixer.GetFloat("MasterVolume", out float volume) && volume < 0f);
		Assert.Contains("preload move", events);
		Host.Wait(1.5f);
		// From room 1 the drag settles on index 2, the kitchen, and the corridor is hidden only
		// after the preload scene has moved.
		Assert.Equal(2, DESsnap.Instance.GetIndex());
		Assert.Equal(new[] { "preload move", "corridor hide" }, events);
		Assert.Contains("show preload root/Preload/waits/wait/scale/progress_hourglass_top", Trace.Lines);
		Host.Wait(3f);
		int loaded = Index("scene Kitchen");
		Assert.True(loaded > Index("show preload root/Preload/waits/wait/scale/progress_hourglass_top"));
		// Index order: the hourglass appears, then the Kitchen scene loads, then the preload
		// kitchen placeholder is hidden, and only then does the real kitchen's show clip play.
		Assert.True(Index("hide preload root/Preload/kitchen") > loaded);
		Assert.True(Index("play Kitchen root/Kitchen/kitchen room/show kitchen_show") > Index("hide preload root/Preload/kitchen"));
		// GameObject.Find only returns active objects, so null means the placeholder is gone or
		// inactive once the real room is in place.
		Assert.Null(GameObject.Find("preload root/Preload/kitchen"));
		Assert.False(Shown("progress_hourglass_top") || Shown("progress_hourglass_bottom"));

		Host.Drag(0f, 400f);
		Host.Wait(3f);
		// A second drag of the same size moves on from index 2 to index 3.
		Assert.Equal(3, DESsnap.Instance.GetIndex());
	}

	[Fact]
	public void TappingTheWalrusTakesTheCameraToTheFirstRoom()
	{
		Host.Start();
		Assert.True(Host.Tap("walrus"));
		Host.Wait(1f);
		Assert.True(DESsnap.Instance.IsChanging());
		Host.Wait(1.5f);
		Assert.Equal(1, DESsnap.Instance.GetIndex());
		// The last argument compares to 3 decimal places, so the camera has to sit on room 1's
		// height.
		Assert.Equal(House.RoomY(1), Camera.main.transform.position.y, 3);
		Assert.Contains("inactive preload root/Preload/walrus", Trace.Lines);
	}

	[Fact]
	public void TheSwitchDimsTheRoomAndLightsAgainWhenItsSoundEnds()
	{
		Host.Start();
		Host.Visit(1);
		var light = GameObject.Find("Corridor/switch").GetComponent<DESswitch>();
		Trace.Clear();
		Host.Tap("Corridor/switch");
		Assert.Equal(DESswitchStatus.play, light.GetStatus().GetValue<DESswitchStatus>());
		Assert.Contains("snapshot Corridor mixer switch", Trace.Lines);
		Assert.Contains("play Corridor root/Corridor/switch switch_click", Trace.Lines);
		Assert.False(Shown("Corridor/switch/switch_on"));
		Host.Tap("Corridor/switch");
		// A tap while the switch is playing must not start its click again.
		Assert.Single(Trace.Lines, l => l.StartsWith("play Corridor root/Corridor/switch"));
		Host.Wait(0.6f);
		// After 0.6 s the clean mixer snapshot follows the dimmed switch snapshot, and the light
		// is shown again.
		Assert.True(Index("snapshot Corridor mixer clean") > Index("snapshot Corridor mixer switch"));
		Assert.Equal(DESswitchStatus.idle, light.GetStatus().GetValue<DESswitchStatus>());
		Assert.True(Shown("Corridor/switch/switch_on"));
	}

	[Fact]
	public void TheLicenceCheckStaysOffTheGooglePlayPathHere()
	{
		Host.Start();
		Assert.NotNull(DESlicense.Instance);
		Assert.False(DESlicense.Instance.IsGooglePlay());
		DESlicense.Instance.googlePlay = true;
		// Setting the public googlePlay flag to true still leaves IsGooglePlay false.
		Assert.False(DESlicense.Instance.IsGooglePlay());
		// transform.Find also reaches inactive children, unlike GameObject.Find, so the badge can
		// be read while it is inactive.
		Assert.False(GameObject.Find("preload root/Preload/waits/wait").transform.Find("badge").gameObject.activeSelf);
	}
}
