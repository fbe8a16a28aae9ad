/*
 * Drives the roof's figures through the shared host: each test starts the house with a seed, goes
 * to the roof, taps figures by name, lets time pass and checks statuses, shown parts, transforms
 * and the trace. Enter returns the trace length at arrival. Seen and Count take such an index and
 * search only later lines, matching whole lines exactly. Roof lines keep their full path, so each
 * expected line joins the Roof prefix with a figure path. Some tests take a later trace index,
 * such as when a loop starts or after a stop, to narrow a check to one phase.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Look;
using landaRia.Host;
using landaRia.Project;
using landaRia.Project.Roof;

/// <summary>The roof's figures through the host: scroll to the room, tap, wait, read the trace and the statuses.</summary>
[Collection("host")]
public class RoofTests : HostTest
{
	/// <summary>
	/// Path prefix of every roof object in the trace, so "play " + Roof + "fan fan_loop" names the
	/// fan's loop.
	/// </summary>
	const string Roof = "Roof root/Roof/";

	/// <summary>Starts the house and goes to the roof; the trace from here on is what the taps did.</summary>
	static int Enter(int seed = 0)
	{
		Host.Start(seed);
		Host.Visit(5);
		// The count after arriving is the index where each test's searches begin, so startup lines
		// never match.
		return Trace.Lines.Count;
	}

	static bool Seen(int from, string line) => Trace.Lines.Skip(from).Contains(line);

	/// <summary>
	/// Counts exact matches only, so a line with any extra text is not counted.
	/// </summary>
	static int Count(int from, string line) => Trace.Lines.Skip(from).Count(l => l == line);

	[Fact]
	public void BalloonFliesFiresStepsTheSkyAndComesBack()
	{
		int from = Enter();
		Host.Tap("balloon");
		Assert.Equal(DESballoonStatus.blind, Status<DESballoonStatus>("balloon"));
		Assert.True(Seen(from, "play " + Roof + "balloon balloon_blind"));
		Host.Wait(0.3f);
		Host.Tap("balloon");
		// A second tap 0.3 s into the blind leaves the status unchanged. Flight starts by itself
		// after about 1.5 s in all, with the blind at its open position.
		Assert.Equal(DESballoonStatus.blind, Status<DESballoonStatus>("balloon"));
		Host.Wait(1.2f);
		Assert.Equal(DESballoonStatus.fly, Status<DESballoonStatus>("balloon"));
		Assert.Equal(new Vector3(3.18f, 2.44f, 0f), Part("blind").localPosition);
		Vector3 start = Part("corpus").localPosition;

		// The sky in the window steps day -> sunset -> night -> sunrise -> day, one fade at a time.
		foreach (string sky in new[] { "Sunset", "Night", "Sunrise", "Day" })
		{
			Host.Tap("heaven");
			Host.Wait(0.9f);
			Assert.True(Shown("heaven/skyRightBack" + sky));
		}
		Assert.Equal(4, Count(from, "play " + Roof + "balloon/heaven balloon_heaven"));
		// The corpus has drifted more than 0.5 to the left of where the flight began.
		Assert.True(Part("corpus").localPosition.x < start.x - 0.5f);

		// The burner fires: the flame shows and the balloon turns back along its path, then is restored.
		Host.Tap("corpus");
		Assert.Equal(DESballoonStatus.fire, Status<DESballoonStatus>("balloon"));
		Assert.True(Shown("gravity/fire/balloon_fire") && Shown("gravity/fire/balloon_light"));
		Assert.True(Seen(from, "play " + Roof + "balloon balloon_fire"));
		Host.Wait(1.1f);
		// The flame is gone after 1.1 s, while the restore follows within 6 s more.
		Assert.False(Shown("gravity/fire/balloon_fire"));
		Host.Wait(6f);
		Assert.True(Seen(from, "play " + Roof + "balloon balloon_restore"));
		Assert.Equal(DESballoonStatus.idle, Status<DESballoonStatus>("balloon"));
		// Idle puts the corpus and blind back at exact positions, including the corpus z of 2. The
		// corpus touch object no longer exists.
		Assert.Equal(new Vector3(5.13f, 2.37f, 2f), Part("corpus").localPosition);
		Assert.Equal(new Vector3(4.52f, 1.19f, 0f), Part("blind").localPosition);
		Assert.Null(Host.Find("# touch corpus"));
	}

	[Fact]
	public void BalloonLeftToSinkFiresItsBurnerAgain()
	{
		int from = Enter();
		Host.Tap("balloon");
		// With one tap and 80 s left alone, the fire clip must play at least twice, so the burner
		// fires again without taps.
		Host.Wait(80f);
		Assert.True(Count(from, "play " + Roof + "balloon balloon_fire") >= 2);
	}

	[Fact]
	public void BatOpensWithAGarmentClosesAndRests()
	{
		int from = Enter();
		Host.Tap("bat");
		Assert.Equal(DESbatStatus.play, Status<DESbatStatus>("bat"));
		Assert.True(Shown("torso/open"));
		// The garment is the last space-separated word of the first garment line: "play " + Roof +
		// "bat bat_garmentX" gives "bat_garmentX", a part that must be shown under the torso.
		string garment = Trace.Lines.Skip(from).First(l => l.StartsWith("play " + Roof + "bat bat_garment")).Split(' ').Last();
		Assert.True(Shown("torso/" + garment));
		// The Xmas garment must not be the one drawn.
		Assert.NotEqual("bat_garmentXmas", garment);
		Host.Wait(0.5f);
		Host.Tap("bat");
		// A tap while open starts no further bat clip: one play line since arrival.
		Assert.Equal(1, Trace.Lines.Skip(from).Count(l => l.StartsWith("play " + Roof + "bat ")));
		Host.Wait(1.2f);
		Assert.Equal(DESbatStatus.close, Status<DESbatStatus>("bat"));
		Assert.True(Seen(from, "play " + Roof + "bat bat_close"));
		Assert.True(Shown("torso/closed") && !Shown("torso/" + garment));
		Host.Wait(0.6f);
		Assert.Equal(DESbatStatus.idle, Status<DESbatStatus>("bat"));
		Assert.True(Shown("bat/position/eyes/closed"));
		// This searches the whole trace, not only from arrival.
		Assert.Contains("anim " + Roof + "bat/position/head play", Trace.Lines);
	}

	[Fact]
	public void ChestShowsThenPlaysWithTheLidOnTheNotes()
	{
		int from = Enter();
		Host.Tap("chest");
		Assert.Equal(DESchestStatus.show, Status<DESchestStatus>("chest"));
		Assert.True(Seen(from, "play " + Roof + "chest chest_open") && Shown("chest/chest_lidClosed"));
		Host.Tap("chest");
		// A tap during the opening keeps show; play starts by itself 0.5 s later along with the
		// roof's master loop.
		Assert.Equal(DESchestStatus.show, Status<DESchestStatus>("chest"));
		Host.Wait(0.5f);
		Assert.Equal(DESchestStatus.play, Status<DESchestStatus>("chest"));
		Assert.True(Seen(from, "play " + Roof + "chest chest_loop") && Seen(from, "play " + Roof + "roof room roof_master_loop"));
		int playing = Trace.Lines.Count;
		Host.Wait(2f);
		// Counting from when play began, within 2 s each lid state is shown at least twice, so the
		// lid keeps switching.
		Assert.True(Count(playing, "show " + Roof + "chest/chest_lidClosed") >= 2 && Count(playing, "show " + Roof + "chest/chest_lidOpen") >= 2);
		Host.Tap("chest");
		Assert.Equal(DESchestStatus.idle, Status<DESchestStatus>("chest"));
		Assert.True(Seen(from, "stop " + Roof + "chest chest_loop") && Shown("chest/chest_lidOpen"));
	}

	[Fact]
	public void DummiesToggleStepAndFollowBeatsAndPlugin()
	{
		int from = Enter();
		Host.Tap("dummy1");
		Assert.True(Seen(from, "play " + Roof + "dummy1 dummy_loop") && Seen(from, "play " + Roof + "roof room roof_master_loop"));
		// Counted from arrival, the beat shows closed and open at least twice each within 1.1 s.
		Host.Wait(1.1f);
		Assert.True(Count(from, "show " + Roof + "dummy1/beat/closed") >= 2 && Count(from, "show " + Roof + "dummy1/beat/open") >= 2);
		Host.Tap("dummy1");
		Assert.Equal(DESdummyStep1Status.idle, Status<DESdummyStep1Status>("dummy1"));
		Assert.True(Seen(from, "stop " + Roof + "dummy1 dummy_loop"));

		Host.Tap("dummy2");
		// Dummy2 plays its first step, has shown the closed plugin, and shows it open 0.9 s later.
		Host.Wait(0.9f);
		Assert.True(Seen(from, "play " + Roof + "dummy2 dummy_step01"));
		Assert.True(Seen(from, "show " + Roof + "dummy2/plugin/closed") && Shown("dummy2/plugin/open"));
		Host.Tap("dummy2");
		Host.Wait(2.5f);
		// The third tap stops dummy2's second step and returns it to idle.
		Host.Tap("dummy2");
		Assert.True(Seen(from, "play " + Roof + "dummy2 dummy_step02") && Seen(from, "stop " + Roof + "dummy2 dummy_step02"));
		Assert.Equal(DESdummyStep2Status.idle, Status<DESdummyStep2Status>("dummy2"));

		// Each of three quick taps on dummy3 starts the next track; a fourth tap, 2.5 s later,
		// stops the third and goes idle.
		foreach (string track in new[] { "dummy_step1", "dummy_step2", "dummy_step3" })
		{
			Host.Tap("dummy3");
			Assert.True(Seen(from, "play " + Roof + "dummy3 " + track));
		}
		Host.Wait(2.5f);
		Host.Tap("dummy3");
		Assert.Equal(DESdummyStep3Status.idle, Status<DESdummyStep3Status>("dummy3"));
		Assert.True(Seen(from, "stop " + Roof + "dummy3 dummy_step3"));
	}

	[Fact]
	public void FanSpinsUpAndWindsDownAfterItsTime()
	{
		int from = Enter();
		Host.Tap("fan");
		Assert.True(Seen(from, "play " + Roof + "fan fan_loop"));
		AudioSource hum = Host.Find("fan").GetComponent<AudioSource>();
		// The hum starts below 0.2 volume and must reach 1 at two decimals by 0.6 s.
		Assert.True(hum.volume < 0.2f);
		Host.Wait(0.6f);
		float angle = Part("fan_rotor").localEulerAngles.z;
		Host.Wait(0.1f);
		// The rotor's angle changes within 0.1 s, so it is turning.
		Assert.NotEqual(angle, Part("fan_rotor").localEulerAngles.z);
		Assert.Equal(1f, hum.volume, 2);
		Host.Wait(4.5f);
		// About 5.2 s after the tap the status is idle but the loop is not yet stopped. The stop
		// line follows within another second.
		Assert.Equal(DESfanStatus.idle, Status<DESfanStatus>("fan"));
		Assert.False(Seen(from, "stop " + Roof + "fan fan_loop"));
		Host.Wait(1f);
		Assert.True(Seen(from, "stop " + Roof + "fan fan_loop"));
		Assert.Equal(0f, Part("ear").localEulerAngles.z, 1);
	}

	[Fact]
	public void GhostStepsWithItsBodyAndRattlesOnBeats()
	{
		int from = Enter();
		Host.Tap("ghost");
		Assert.Equal(DESghostStatus.step01, Status<DESghostStatus>("ghost"));
		Assert.True(Seen(from, "play " + Roof + "ghost ghost_step01") && Shown("ghost/open") && Shown("ghost/body/ghost_body") && Shown("body/eyes/open"));
		Host.Wait(2f);
		// The rattle's body is dynamic while the ghost steps and static again once it is idle.
		Rigidbody2D rattle = Host.Find("ghost_rattle").GetComponent<Rigidbody2D>();
		Assert.Equal(RigidbodyType2D.Dynamic, rattle.bodyType);
		Assert.NotEqual(0f, Part("ghost_rattle").localEulerAngles.z);
		Assert.NotEqual(Vector3.zero, Part("ghost/body").localPosition);
		Host.Tap("ghost");
		Assert.True(Seen(from, "play " + Roof + "ghost ghost_step02"));
		Host.Wait(7f);
		// The second step runs for 7 s without ending, so only the third tap stops it.
		Assert.False(Seen(from, "end " + Roof + "ghost ghost_step02"));
		Host.Tap("ghost");
		Assert.Equal(DESghostStatus.idle, Status<DESghostStatus>("ghost"));
		Assert.True(Seen(from, "stop " + Roof + "ghost ghost_step02") && Shown("ghost/closed") && !Shown("ghost/body/ghost_body"));
		Assert.Equal(RigidbodyType2D.Static, rattle.bodyType);
	}

	[Fact]
	public void HatboxLidPopsAndTheMothFliesAndLands()
	{
		int from = Enter();
		Host.Tap("hatbox");
		Assert.True(Seen(from, "play " + Roof + "hatbox hatbox_open"));
		Host.Wait(0.2f);
		Host.Tap("hatbox");
		Assert.Equal(DEShatboxStatus.show, Status<DEShatboxStatus>("hatbox"));
		// Right after the second tap the lid's angle is between 30 and 76 degrees.
		Assert.InRange(Part("hatbox_lid").localEulerAngles.z, 30f, 76f);
		bool flew = false, high = false;
		// 100 samples 0.04 s apart cover 4 s. The moth must be seen in fly status at some sample
		// and above 0.3 in y at some sample, not necessarily the same one.
		for (int i = 0; i < 100; i++)
		{
			Host.Wait(0.04f);
			flew |= Status<DESmothStatus>("moth") == DESmothStatus.fly;
			high |= Part("moth_body").localPosition.y > 0.3f;
		}
		Assert.True(flew && high);
		Assert.True(Seen(from, "play " + Roof + "hatbox hatbox_loop"));
		Host.Tap("hatbox");
		Assert.True(Seen(from, "stop " + Roof + "hatbox hatbox_loop"));
		Host.Wait(3f);
		Assert.Equal(DESmothStatus.idle, Status<DESmothStatus>("moth"));
		Assert.True(Part("moth_body").localPosition.y < 0.1f);
		Assert.Equal(0f, Part("hatbox_lid").localEulerAngles.z, 1);

		// At rest the moth now and then flutters its wings for a moment and folds them back.
		bool flapped = false;
		// Polls every 0.1 s for up to 16 s and stops at the first wing angle other than 0.
		for (int i = 0; i < 160 && !flapped; i++)
		{
			Host.Wait(0.1f);
			flapped = Part("hatbox_mothWingTop").localEulerAngles.z != 0f;
		}
		Assert.True(flapped);
		Host.Wait(0.6f);
		// 0.6 s after the flap the wing is back at 0 and the moth never left idle.
		Assert.Equal(0f, Part("hatbox_mothWingTop").localEulerAngles.z, 1);
		Assert.Equal(DESmothStatus.idle, Status<DESmothStatus>("moth"));
	}

	[Fact]
	public void MachinePlaysARandomThemeWithBulbsEyesAndMouth()
	{
		int from = Enter();
		Host.Tap("machine");
		var theme = Status<DESmachineStatus>("machine");
		// The theme is drawn at random but is never idle or xmas, and its clip name is "machine_"
		// plus the status name.
		Assert.True(theme != DESmachineStatus.idle && theme != DESmachineStatus.xmas);
		Assert.True(Seen(from, "play " + Roof + "machine machine_" + theme));
		// The eye sprite depends on the theme: dragon uses Disc, police uses Center, any other
		// theme Pupil; both eyes must show it.
		string eyes = theme == DESmachineStatus.dragon ? "Disc" : theme == DESmachineStatus.police ? "Center" : "Pupil";
		Assert.True(Shown("eyes left/machine_eyes" + eyes) && Shown("eyes right/machine_eyes" + eyes));
		Host.Wait(0.5f);
		Assert.Contains(Trace.Lines.Skip(from), l => l.StartsWith("show " + Roof + "machine/bulb "));
		// While playing, the mouth part t1 is away from -0.15, the y it returns to 0.6 s after
		// idle.
		Assert.NotEqual(-0.15f, Part("mouth/t1").localPosition.y);
		Host.Tap("machine");
		// A tap during a theme keeps it; the machine turns idle by itself within 1.6 s.
		Assert.Equal(theme, Status<DESmachineStatus>("machine"));
		Host.Wait(1.6f);
		Assert.Equal(DESmachineStatus.idle, Status<DESmachineStatus>("machine"));
		Assert.True(Shown("eyes left/machine_eyesPupil"));
		// For the left, middle and right bulbs, none may still show a red, blue or green sprite.
		Assert.DoesNotContain(new[] { "left", "middle", "right" }, s => new[] { "Red", "Blue", "Green" }.Any(c => Shown("bulb " + s + "/machine_bulb" + c)));
		Host.Wait(0.6f);
		Assert.Equal(-0.15f, Part("mouth/t1").localPosition.y, 3);
	}

	[Fact]
	public void PilotCyclesOutfitsLevitatesAndTalks()
	{
		int from = Enter();
		Host.Tap("pilot");
		Assert.Equal(DESpilotStatus.dog, Status<DESpilotStatus>("pilot"));
		Assert.True(Seen(from, "play " + Roof + "pilot pilot_voice") && Seen(from, "anim " + Roof + "pilot/all play") && Seen(from, "anim " + Roof + "pilot/levitate/tail play"));
		Host.Wait(0.3f);
		Assert.True(Seen(from, "show " + Roof + "pilot/levitate/head/idle/mouth/pilot_mouthOpen"));
		Host.Tap("pilot");
		// The second tap leaves the pilot outfit on body and head; the third reaches astronaut.
		Assert.True(Shown("body/pilot") && Shown("head/pilot"));
		Host.Tap("pilot");
		Assert.Equal(DESpilotStatus.astronaut, Status<DESpilotStatus>("pilot"));
		Assert.True(Seen(from, "play " + Roof + "pilot pilot_astronaut") && Shown("body/astronaut") && Shown("astronaut/eyes/open") && !Shown("head/idle/eyes/open"));
		Host.Wait(3.1f);
		// 3.1 s later the levitating part holds an exact position and has played its walk
		// animation.
		Assert.Equal(new Vector3(-0.025f, 0.4f, 0f), Part("levitate").localPosition);
		Assert.True(Seen(from, "anim " + Roof + "pilot/levitate walk"));
		Host.Wait(2.5f);
		// Ending comes from tapping the astronaut's touch object, which then no longer exists.
		Host.Tap("# touch astronaut");
		Assert.Equal(DESpilotStatus.idle, Status<DESpilotStatus>("pilot"));
		Assert.True(Seen(from, "stop " + Roof + "pilot pilot_astronaut") && Seen(from, "anim " + Roof + "pilot/levitate none"));
		Assert.Null(Host.Find("# touch astronaut"));
		Host.Wait(1.1f);
		// 1.1 s after idle the levitating part is back at zero with the idle head and body shown.
		Assert.Equal(Vector3.zero, Part("levitate").localPosition);
		Assert.True(Shown("head/idle/eyes/open") && Shown("body/idle"));
	}

	[Fact]
	public void PosterPlaysWithItsRotorAndRestsAtTheEnd()
	{
		int from = Enter();
		Host.Tap("poster");
		Assert.True(Seen(from, "play " + Roof + "poster poster_song") && Seen(from, "show " + Roof + "poster/arm/poster_arm"));
		Host.Wait(0.3f);
		Assert.NotEqual(0f, Part("poster/rotor").localEulerAngles.z);
		Host.Tap("poster");
		// A tap while the song plays does not start it again: one play line since arrival.
		Assert.Equal(1, Count(from, "play " + Roof + "poster poster_song"));
		Host.Wait(2.8f);
		Assert.Equal(DESposterStatus.idle, Status<DESposterStatus>("poster"));
		Assert.True(Seen(from, "end " + Roof + "poster poster_song") && !Shown("poster/arm/poster_arm"));
		Assert.Equal(0f, Part("poster/rotor").localEulerAngles.z);
	}

	[Fact]
	public void PuppetReactsWithTheBoxSwingingAndRestsAtClipEnd()
	{
		int from = Enter();
		Host.Tap("puppet");
		var reaction = Status<DESpuppetStatus>("puppet");
		Assert.NotEqual(DESpuppetStatus.idle, reaction);
		// The reaction is drawn at random. Wakeup expects the wakeup clip and open mouth; any
		// other reaction expects the sneeze clip and mouth.
		bool wakeup = reaction == DESpuppetStatus.wakeup;
		Assert.True(Seen(from, "play " + Roof + "puppet " + (wakeup ? "puppet_wakeup" : "puppet_sneeze")));
		Host.Wait(0.3f);
		// Abs(DeltaAngle) measures the swing either way: a box at 355 degrees counts as 5.
		Assert.True(Mathf.Abs(Mathf.DeltaAngle(0f, Part("box").localEulerAngles.z)) > 5f);
		Assert.True(Seen(from, "show " + Roof + "puppet/box/torso/head/mouth/puppet_mouth" + (wakeup ? "Open" : "Sneeze")));
		Host.Tap("puppet");
		Assert.Equal(reaction, Status<DESpuppetStatus>("puppet"));
		Host.Wait(2.3f);
		Assert.Equal(DESpuppetStatus.idle, Status<DESpuppetStatus>("puppet"));
		Assert.True(Shown("head/eyes/closed") && Shown("mouth/puppet_mouthClosed"));
		Host.Wait(5f);
		// Five seconds after idle the box has settled within 3 degrees of upright.
		Assert.True(Mathf.Abs(Mathf.DeltaAngle(0f, Part("box").localEulerAngles.z)) < 3f);
	}

	[Fact]
	public void CleanerPlaysAndMovesWindowToWindowOnBars()
	{
		int from = Enter();
		Host.Tap("cleaner");
		Assert.True(Seen(from, "play " + Roof + "cleaner sky_loop") && Seen(from, "play " + Roof + "roof room roof_master_loop"));
		// The cleaner starts at the left window and reaches the middle and right ones within 4.1
		// s.
		Assert.True(Seen(from, "anim " + Roof + "cleaner/window left clean"));
		Host.Wait(4.1f);
		Assert.True(Seen(from, "anim " + Roof + "cleaner/window middle clean") && Seen(from, "anim " + Roof + "cleaner/window right clean"));
		Host.Wait(3f);
		// 3 s later the flying part is within 0.8 of (-4.1, -0.3, 0); a knock at the left window
		// follows within a second.
		Assert.True((Part("cleaner/fly").localPosition - new Vector3(-4.1f, -0.3f, 0f)).magnitude < 0.8f);
		Host.Wait(1f);
		Assert.True(Seen(from, "anim " + Roof + "cleaner/window left knock"));
		Host.Wait(8.5f);
		// The sky loop does not end by itself after about 16.6 s; the tap stops it.
		Assert.False(Seen(from, "end " + Roof + "cleaner sky_loop"));
		Host.Tap("cleaner");
		Assert.Equal(DESskyStatus.idle, Status<DESskyStatus>("cleaner"));
		Assert.True(Seen(from, "stop " + Roof + "cleaner sky_loop"));
		// From the stop on, some window must play an idle animation within 13 s.
		int idle = Trace.Lines.Count;
		Host.Wait(13f);
		Assert.Contains(Trace.Lines.Skip(idle), l => l.StartsWith("anim " + Roof + "cleaner/window ") && l.EndsWith(" idle"));
	}

	[Fact]
	public void SpiderDropsSwingsOnItsLianaAndComesBack()
	{
		int from = Enter();
		Host.Tap("spider");
		// The first tap does not start the spider.
		Assert.Equal(DESspiderStatus.idle, Status<DESspiderStatus>("spider"));
		// Taps every 0.25 s for up to 40 tries, 10 s, stop as soon as the status leaves idle.
		for (int i = 0; i < 40 && Status<DESspiderStatus>("spider") == DESspiderStatus.idle; i++)
		{
			Host.Wait(0.25f);
			Host.Tap("spider");
		}
		Assert.Equal(DESspiderStatus.play, Status<DESspiderStatus>("spider"));
		Host.Wait(0.8f);
		Assert.True(Seen(from, "inactive " + Roof + "spider/# mask idle") && Seen(from, "active " + Roof + "spider/# mask play"));
		Host.Wait(0.8f);
		Assert.Equal(DESspiderStatus.tarzan, Status<DESspiderStatus>("spider"));
		Assert.True(Seen(from, "play " + Roof + "spider spider_tarzan") && Shown("spider/spider_liana"));
		Host.Wait(3f);
		// Mid-swing the content has moved left of -1.5 and the rotating part has passed 200
		// degrees.
		Assert.True(Part("content").localPosition.x < -1.5f);
		Assert.True(Part("rotate").localEulerAngles.z > 200f);
		Host.Wait(3.2f);
		Assert.Equal(DESspiderStatus.idle, Status<DESspiderStatus>("spider"));
		Assert.False(Shown("spider/spider_liana"));
		Assert.Equal(0f, Part("rotate").localEulerAngles.z);
		Assert.True(Seen(from, "active " + Roof + "spider/# mask idle"));
	}

	[Fact]
	public void BalloonOutLongFiresInPlaceAndTheSkyWaitsForTheFlight()
	{
		int from = Enter();
		Host.Tap("heaven");
		// Tapping the heaven while the balloon is idle starts the blind, as tapping the balloon
		// does.
		Assert.Equal(DESballoonStatus.blind, Status<DESballoonStatus>("balloon"));
		Host.Wait(1f);
		Host.Tap("heaven");
		// A heaven tap during the blind does not step the sky.
		Assert.False(Seen(from, "play " + Roof + "balloon/heaven balloon_heaven"));
		// Past 6.5 s of the flight the burner fires by itself once; a tap then fires it again
		// where the balloon is, and it flies on instead of turning back.
		Host.Wait(8f);
		Assert.Equal(DESballoonStatus.fly, Status<DESballoonStatus>("balloon"));
		// Within 9 s in all, the burner has fired exactly once without a tap.
		Assert.Equal(1, Count(from, "play " + Roof + "balloon balloon_fire"));
		float x = Part("corpus").localPosition.x;
		Host.Tap("corpus");
		Assert.Equal(DESballoonStatus.fire, Status<DESballoonStatus>("balloon"));
		Host.Wait(1.6f);
		Assert.Equal(DESballoonStatus.fly, Status<DESballoonStatus>("balloon"));
		// The corpus has gone on further left with no restore played.
		Assert.True(Part("corpus").localPosition.x < x);
		Assert.False(Seen(from, "play " + Roof + "balloon balloon_restore"));
	}

	[Fact]
	public void LightSwitchStopsTheRoofAndTheBatDoesNotCloseAfter()
	{
		int from = Enter();
		Host.Tap("bat");
		Host.Tap("machine");
		Host.Tap("Roof/switch");
		Host.Wait(0.5f);
		Assert.Equal(DESbatStatus.idle, Status<DESbatStatus>("bat"));
		Assert.Equal(DESmachineStatus.idle, Status<DESmachineStatus>("machine"));
		// The stop line is matched by prefix, so any theme chosen for the machine matches.
		Assert.Contains(Trace.Lines.Skip(from), l => l.StartsWith("stop " + Roof + "machine machine_"));
		Host.Wait(2f);
		// Two seconds after the switch the bat's close clip was never played and the bat stays
		// idle.
		Assert.False(Seen(from, "play " + Roof + "bat bat_close"));
		Assert.Equal(DESbatStatus.idle, Status<DESbatStatus>("bat"));
	}

	[Fact]
	public void LeavingTheRoofPutsItsFiguresBack()
	{
		Enter();
		Host.Tap("balloon");
		Host.Tap("pilot");
		Host.Tap("pilot");
		Host.Tap("pilot");
		Host.Wait(2f);
		// The components and parts are taken while the roof is active, so they can be checked
		// after leaving.
		DESfigure balloon = Host.Find("balloon").GetComponent<DESfigure>(), pilot = Host.Find("pilot").GetComponent<DESfigure>();
		Transform blind = Part("blind"), corpus = Part("corpus"), levitate = Part("levitate");
		GameObject astronaut = Host.Find("# touch astronaut");
		Host.Visit(1);
		Assert.False(balloon.gameObject.activeSelf || pilot.gameObject.activeSelf);
		Assert.Equal(DESballoonStatus.idle, balloon.GetStatus().GetValue<DESballoonStatus>());
		Assert.Equal(new Vector3(4.52f, 1.19f, 0f), blind.localPosition);
		Assert.Equal(new Vector3(5.13f, 2.37f, 2f), corpus.localPosition);
		Assert.Equal(DESpilotStatus.idle, pilot.GetStatus().GetValue<DESpilotStatus>());
		Assert.Equal(Vector3.zero, levitate.localPosition);
		Assert.False(astronaut.activeSelf);
		// Enter's index is not kept here, so the whole trace is searched from 0.
		Assert.True(Seen(0, "stop " + Roof + "pilot pilot_astronaut"));
	}
}
