/*
 * Starts the house, visits room 2 and taps each kitchen figure through Host, then checks its
 * status, the traced play, stop, end and anim lines, what is shown, and how its parts move.
 * Kitchen does that setup and clears the trace. Has and Count match whole traced lines, while
 * StartsWith checks cover lines whose ending varies, such as a clip picked at random. Track steps
 * the player one frame at a time and keeps the range of a reading, so motion is asserted as a
 * spread of positions or angles rather than a single sample.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Look;
using landaRia.Host;
using landaRia.Project;
using landaRia.Project.Kitchen;

/// <summary>The kitchen's figures, each tapped from the host in the scene the host builds.</summary>
[Collection("host")]
public class KitchenTests : HostTest
{
	/// <summary>
	/// Traced lines read verb, scene, object path, clip, so "play " + K + "baby baby_walk" becomes
	/// "play Kitchen root/Kitchen/baby baby_walk".
	/// </summary>
	const string K = "Kitchen root/Kitchen/";

	/// <summary>
	/// The seed goes to Host.Start. Tests that expect both random outcomes within two rounds (baby,
	/// fridge) depend on what seed 0 produces.
	/// </summary>
	static void Kitchen(int seed = 0)
	{
		Host.Start(seed);
		Host.Visit(2);
		// Clearing after the visit means a count of 1 below counts only this test's own taps.
		Trace.Clear();
	}

	/// <summary>
	/// Whole-line, exact match; a clip suffix or any extra word makes it false.
	/// </summary>
	static bool Has(string line) => Trace.Lines.Contains(line);

	static int Count(string line) => Trace.Lines.Count(l => l == line);

	/// <summary>Runs the frames of that many seconds and gives the least and greatest value read on them.</summary>
	static (float min, float max) Track(Func<float> read, float seconds)
	{
		float min = float.MaxValue, max = float.MinValue;
		for (int i = 0; i < Mathf.RoundToInt(seconds / 0.02f); i++)
		{
			Player.Step();
			// The reading comes after each step, so even the first value already reflects one step
			// of motion.
			float value = read();
			min = Mathf.Min(min, value);
			max = Mathf.Max(max, value);
		}
		return (min, max);
	}

	/// <summary>
	/// DeltaAngle folds the 0 to 360 Euler z into -180 to 180, so 350 reads as -10. A small swing
	/// either side of rest then gives a small spread instead of a jump near 360.
	/// </summary>
	static float Angle(string name) => Mathf.DeltaAngle(0f, Part(name).localEulerAngles.z);

	[Fact]
	public void BabyWalksOrRunsThenTheOtherAndRestsAtClipEnd()
	{
		Kitchen();
		var seen = new System.Collections.Generic.List<DESbabyStatus>();
		// Two rounds, each cleared, so each round's clip count starts from zero; between them the
		// rounds must produce both walk and run.
		for (int round = 0; round < 2; round++)
		{
			Trace.Clear();
			Host.Tap("baby");
			DESbabyStatus status = Status<DESbabyStatus>("baby");
			Assert.NotEqual(DESbabyStatus.idle, status);
			seen.Add(status);
			Host.Wait(1f);
			Host.Tap("baby");
			// A second tap one second into the clip leaves the status unchanged.
			Assert.Equal(status, Status<DESbabyStatus>("baby"));
			if (status == DESbabyStatus.walk)
			{
				Assert.Equal(1, Count("play " + K + "baby baby_walk"));
				Assert.True(Has("anim " + K + "baby/anim walk") && Shown("baby_walk"));
			}
			else
			{
				Assert.Equal(1, Count("play " + K + "baby baby_run"));
				Assert.True(Shown("baby_headDown") && !Shown(K + "baby/eyes/open"));
				Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<DESbabyFlakeItem>());
			}
			// 3.5 s after the tap the clip has ended, so the baby is idle with its eyes open and
			// every flake is gone.
			Host.Wait(2.5f);
			Assert.Equal(DESbabyStatus.idle, Status<DESbabyStatus>("baby"));
			Assert.True(Has("end " + K + "baby baby_" + status) && Shown("baby_idle") && Shown(K + "baby/eyes/open"));
			Assert.Empty(UnityEngine.Object.FindObjectsOfType<DESbabyFlakeItem>());
		}
		Assert.Contains(DESbabyStatus.walk, seen);
		Assert.Contains(DESbabyStatus.run, seen);
		Assert.True(Has("anim " + K + "baby/anim none"));
	}

	[Fact]
	public void BowlSpiderDropsInWithARandomClipAndTheBowlWobbles()
	{
		Kitchen();
		Host.Tap("bowl");
		Assert.Equal(DESbowlStatus.play, Status<DESbowlStatus>("bowl"));
		Assert.True(Shown("spider") && Shown(K + "bowl/anim/spider/eyes/open"));
		// Over 0.6 s (30 steps) the bowl body has to swing through more than 5 degrees.
		var wobble = Track(() => Angle("bowl_corpus"), 0.6f);
		Assert.True(wobble.max - wobble.min > 5f);
		Host.Tap("bowl");
		// StartsWith is used because the spider clip name ends in a random part; the second tap
		// must not add another one.
		Assert.Equal(1, Trace.Lines.Count(l => l.StartsWith("play " + K + "bowl bowl_spider")));
		Host.Wait(1.8f);
		Assert.Equal(DESbowlStatus.idle, Status<DESbowlStatus>("bowl"));
		Assert.Contains(Trace.Lines, l => l.StartsWith("end " + K + "bowl bowl_spider"));
		Assert.False(Shown("spider"));
		// After the clip ends the bowl body is back at 0 degrees, to 2 decimals.
		Assert.Equal(0f, Angle("bowl_corpus"), 2);
		Host.Tap("bowl");
		Assert.True(Status<DESbowlStatus>("bowl") == DESbowlStatus.play && Shown("spider"));
	}

	[Fact]
	public void ChefThrowsIntoThePotWhichOpensAndPlaysOnTapsWithItsLidKicked()
	{
		Kitchen();
		Host.Tap("chef");
		Assert.Equal(DESchefStatus.play, Status<DESchefStatus>("chef"));
		Assert.True(Has("anim " + K + "chef/anim play"));
		// Exactly one child of "throw" has its renderer enabled: the item picked for this throw.
		Transform item = Part("throw").Cast<Transform>().Single(t => t.GetComponent<Renderer>().enabled);
		Host.Wait(0.3f);
		// 0.3 s in, the item has been moved under the chef's right arm.
		Assert.Equal("chef_armR", item.parent.name);
		Assert.Contains(Trace.Lines, l => l.StartsWith("play " + K + "chef chef_throw"));
		Host.Tap("chef");
		Assert.Equal(1, Count("anim " + K + "chef/anim play"));
		Host.Wait(0.7f);
		// At 1.0 s the item is back under "throw" and the pot has been opened by it.
		Assert.Equal("throw", item.parent.name);
		Assert.Equal(DESpotStatus.open, Status<DESpotStatus>("pot"));
		Host.Wait(1.6f);
		Assert.Equal(DESpotStatus.idle, Status<DESpotStatus>("pot"));
		Assert.Equal(DESchefStatus.idle, Status<DESchefStatus>("chef"));
		Assert.True(Has("anim " + K + "chef/anim idle") && !item.GetComponent<Renderer>().enabled);

		Host.Tap("pot");
		Assert.Equal(DESpotStatus.play, Status<DESpotStatus>("pot"));
		Assert.True(Has("play " + K + "pot pot_loop"));
		// Each note kicks the lid; the notes reading 0.5 and 1 add two and four kicks 0.1 s apart.
		Rigidbody2D lid = Part("pot_lid").GetComponent<Rigidbody2D>();
		Assert.Equal(RigidbodyType2D.Dynamic, lid.bodyType);
		int kicks = 0;
		// The counter goes up on every 0.02 s step whose downward lid speed is faster than 1, so
		// the total equals the number of kicks only if each kick shows on a single step.
		Track(() => lid.velocity.y < -1f ? ++kicks : kicks, 2.5f);
		// Three notes in 2.5 s: the first gives 1 kick, the one reading 0.5 gives 1 + 2, and the
		// one reading 1 gives 1 + 4.
		Assert.Equal(1 + 3 + 5, kicks);
		Host.Wait(2f);
		Host.Tap("pot");
		Assert.Equal(DESpotStatus.idle, Status<DESpotStatus>("pot"));
		Assert.True(Has("stop " + K + "pot pot_loop"));
	}

	[Fact]
	public void PotKeepsPlayingThroughAThrowAndATapWhileOpenSwapsWhatItReturnsTo()
	{
		Kitchen();
		Host.Tap("pot");
		// The chef is tapped while the pot is already playing.
		Host.Tap("chef");
		Host.Wait(0.6f);
		// While the pot plays the chef opens it after the fast delay (0.5 s, not 0.8 s).
		Assert.Equal(DESpotStatus.open, Status<DESpotStatus>("pot"));
		// While it is open, the pot's loop is stopped.
		Assert.True(Has("stop " + K + "pot pot_loop"));
		Host.Wait(1.6f);
		Assert.Equal(DESpotStatus.play, Status<DESpotStatus>("pot"));
		// Once it closes, the pot goes back to play and starts its loop a second time.
		Assert.Equal(2, Count("play " + K + "pot pot_loop"));

		Host.Tap("chef");
		Host.Wait(0.5f);
		Assert.Equal(DESpotStatus.open, Status<DESpotStatus>("pot"));
		// Tapping the pot while it is open leaves it open, but it then closes to idle instead of
		// back to play.
		Host.Tap("pot");
		Assert.Equal(DESpotStatus.open, Status<DESpotStatus>("pot"));
		Host.Wait(1.6f);
		Assert.Equal(DESpotStatus.idle, Status<DESpotStatus>("pot"));
		Assert.Equal(DESchefStatus.idle, Status<DESchefStatus>("chef"));
	}

	[Fact]
	public void ClockStepsThroughItsTracksWithHandsOnTheBeatsAndBackToTheRealTime()
	{
		Kitchen();
		Host.Tap("clock");
		Assert.Equal(DESclockStatus.show, Status<DESclockStatus>("clock"));
		Assert.True(Has("play " + K + "clock clock_show") && Shown("clock_backA"));
		Host.Wait(0.7f);
		// 0.7 s after the show, the first track starts along with the kitchen's master loop.
		Assert.Equal(DESclockStatus.step01, Status<DESclockStatus>("clock"));
		Assert.True(Has("play " + K + "clock clock_step01_loop") && Has("play " + K + "kitchen room kitchen_master_loop"));
		float hand = Angle("clock_hand_big");
		Host.Wait(2f);
		// The big hand has moved during the 2 s of step01, by more than the precision of 1 decimal
		// place.
		Assert.NotEqual(hand, Angle("clock_hand_big"), 1);
		string[] backs = { "clock_backB", "clock_backC", "clock_backD" };
		for (int i = 0; i < 3; i++)
		{
			Host.Tap("clock");
			// This relies on step02, step03 and step04 being consecutive enum values, so i = 0..2
			// walks through them.
			Assert.Equal(DESclockStatus.step02 + i, Status<DESclockStatus>("clock"));
			Assert.True(Has("play " + K + "clock clock_step0" + (i + 2) + "_loop") && Shown(backs[i]));
			Host.Wait(1.1f);
		}
		// Each beat pair of step04 turns the face 20 degrees.
		Assert.NotEqual(0f, Angle("anim"), 1);
		Host.Tap("clock");
		Host.Wait(0.5f);
		Assert.Equal(DESclockStatus.idle, Status<DESclockStatus>("clock"));
		Assert.True(Has("stop " + K + "clock clock_step04_loop") && Shown("clock_idle"));
		float minutes = DateTime.Now.Minute;
		// Each minute is 6 degrees and the hand turns the other way: at 15 minutes the target is
		// 360 - 90 = 270, which DeltaAngle compares as -90. A tolerance of 6.1 allows one minute
		// of drift if the clock ticks over.
		Assert.InRange(Mathf.Abs(Mathf.DeltaAngle(Angle("clock_hand_big"), 360f - minutes * 6f)), 0f, 6.1f);
		// After the stop, the face is back at 0 degrees.
		Assert.Equal(0f, Angle("anim"), 1);
	}

	[Fact]
	public void CrockeryHopsAndTheTopDishFallsOntoTheBottomAndTheNextComesIn()
	{
		Kitchen();
		// The top dish is object 1; object 2's height is the resting place the hop is measured
		// from.
		Rigidbody2D top = Part("+ crockery_object 1").GetComponent<Rigidbody2D>();
		float rest = Part("+ crockery_object 2").position.y;
		Host.Tap("crockery");
		Assert.Equal(DEScrockeryStatus.shake, Status<DEScrockeryStatus>("crockery"));
		Assert.True(Has("play " + K + "crockery crockery_fall"));
		// While it falls, the top dish is on the ColliderExtra layer; once it lands, it is back on
		// ColliderObject.
		Assert.Equal("ColliderExtra", LayerMask.LayerToName(top.gameObject.layer));
		Host.Wait(0.1f);
		Host.Tap("crockery");
		// Any crockery clip counts, so the tap at 0.1 s must not start a second one of any kind.
		Assert.Equal(1, Trace.Lines.Count(l => l.StartsWith("play " + K + "crockery crockery_")));
		Host.Wait(1f);
		// The fallen dish 1 is deactivated and dish 7 is activated as the new one at the bottom.
		Assert.True(Has("inactive " + K + "crockery/anim/+ crockery_object 1"));
		Assert.True(Has("active " + K + "crockery/anim/+ crockery_object 7"));
		Assert.Contains(Trace.Lines, l => l.StartsWith("play " + K + "crockery/anim crockery_land"));
		Assert.Equal("ColliderObject", LayerMask.LayerToName(top.gameObject.layer));
		Assert.True(Has("show " + K + "crockery/anim/drawer_open") && Has("hide " + K + "crockery/anim/drawer_open"));
		Assert.Equal(DEScrockeryStatus.idle, Status<DEScrockeryStatus>("crockery"));
		// The others hop and rest on the shelf again, one place up, the new dish at the bottom.
		Host.Tap("crockery");
		// Over 0.3 s (15 steps) dish 2 has to rise more than 0.23 above where it started.
		Assert.True(Track(() => Part("+ crockery_object 2").position.y, 0.3f).max > rest + 0.23f);
		Host.Wait(1f);
		Assert.Equal(rest + 0.2f, Part("+ crockery_object 2").position.y, 2);
		// The new dish 7 sits 0.2 below dish 6, the same spacing as the rest of the stack.
		Assert.Equal(Part("+ crockery_object 6").position.y - 0.2f, Part("+ crockery_object 7").position.y, 2);
	}

	[Fact]
	public void DragonBreathesFireLightingTheStoveAndRestsAtTheAnimatorExit()
	{
		Kitchen();
		Host.Tap("dragon");
		Assert.Equal(DESdragonStatus.fire, Status<DESdragonStatus>("dragon"));
		Assert.True(Has("anim " + K + "dragon/anim fire"));
		Host.Wait(0.7f);
		Host.Tap("dragon");
		// The tap at 0.7 s is ignored, so the fire animation is started only once.
		Assert.Equal(1, Count("anim " + K + "dragon/anim fire"));
		Assert.True(Has("play " + K + "dragon dragon_fire"));
		Assert.True(Shown("stove_fireMiddle") && Shown("stove_fireTop"));
		Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<DESdragonFireItem>());
		// 3.7 s after the tap the dragon is idle, and its fire items are gone 0.5 s after that.
		Host.Wait(3f);
		Assert.Equal(DESdragonStatus.idle, Status<DESdragonStatus>("dragon"));
		Assert.True(Has("anim " + K + "dragon/anim idle"));
		Host.Wait(0.5f);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<DESdragonFireItem>());
		Host.Wait(7f);
		// The stove flames stay lit for a while after the dragon rests and are out 11.2 s after
		// the tap.
		Assert.False(Shown("stove_fireMiddle") || Shown("stove_fireTop"));
		Host.Tap("dragon");
		Assert.Equal(2, Count("anim " + K + "dragon/anim fire"));
	}

	[Fact]
	public void FlyBuzzesWithBeakAndFluidsThenRests()
	{
		Kitchen();
		Host.Tap("fly");
		Assert.Equal(DESflyStatus.play, Status<DESflyStatus>("fly"));
		Assert.True(Has("play " + K + "fly fly_play") && Shown("fly_corpus") && Shown("fly_wingL"));
		Host.Wait(0.3f);
		Host.Tap("fly");
		Assert.Equal(1, Count("play " + K + "fly fly_play"));
		// Over 1 s (50 steps) the beak tip's x scale has to vary by more than 0.1.
		var tip = Track(() => Part("fly_beakTip").localScale.x, 1f);
		Assert.True(tip.max - tip.min > 0.1f);
		Assert.True(Has("hide " + K + "fly/beak/fly_fluidC") && Has("show " + K + "fly/beak/fly_fluidFront"));
		Host.Wait(2.2f);
		Assert.Equal(DESflyStatus.idle, Status<DESflyStatus>("fly"));
		Assert.True(Has("stop " + K + "fly fly_play") && !Shown("fly_corpus"));
		// At rest the fluids are back: A and C shown, the front fluid hidden.
		Assert.True(Shown("fly_fluidA") && Shown("fly_fluidC") && !Shown("fly_fluidFront"));
		Host.Tap("fly");
		Assert.Equal(2, Count("play " + K + "fly fly_play"));
	}

	[Fact]
	public void FridgeOpensOnACowOrHensThatSingAndClosesOnTheNextTap()
	{
		Kitchen();
		var seen = new System.Collections.Generic.List<DESfridgeStatus>();
		for (int round = 0; round < 2; round++)
		{
			Trace.Clear();
			Host.Tap("fridge");
			DESfridgeStatus status = Status<DESfridgeStatus>("fridge");
			// The figure inside is picked at random on each open.
			Assert.True(status == DESfridgeStatus.cow || status == DESfridgeStatus.hen);
			seen.Add(status);
			Assert.True(Has("play " + K + "fridge fridge_open"));
			Host.Tap("fridge");
			// A tap while the door is opening is ignored.
			Assert.Equal(status, Status<DESfridgeStatus>("fridge"));
			Host.Wait(1f);
			Assert.True(Shown("fridge_doorOpen"));
			if (status == DESfridgeStatus.cow)
				Assert.True(Has("anim " + K + "fridge/cow play") && Has("play " + K + "fridge/cow fridge_cow_song") && Shown("fridge_cowHead"));
			else
				Assert.True(Has("play " + K + "fridge/henL fridge_henL_song") && Has("play " + K + "fridge/henR fridge_henR_song") && Shown(K + "fridge/henL/hen_neck_all/hen_neck"));
			Host.Wait(4.5f);
			// 5.5 s after opening, the next tap closes the door, and it reaches idle 0.2 s later.
			Host.Tap("fridge");
			Assert.Equal(DESfridgeStatus.close, Status<DESfridgeStatus>("fridge"));
			Assert.True(Has("play " + K + "fridge fridge_close"));
			Host.Wait(0.2f);
			Assert.Equal(DESfridgeStatus.idle, Status<DESfridgeStatus>("fridge"));
			Assert.True(Shown("fridge_doorClosed") && !Shown("fridge_cowHead") && !Shown(K + "fridge/henL/hen_neck_all/hen_neck"));
			// Closing stops the cow's sound, or the left hen's when the hens were inside.
			Assert.Contains(Trace.Lines, l => l.StartsWith("stop " + K + "fridge/" + (status == DESfridgeStatus.cow ? "cow" : "henL")));
		}
		Assert.Contains(DESfridgeStatus.cow, seen);
		Assert.Contains(DESfridgeStatus.hen, seen);
	}

	[Fact]
	public void KnifeTogglesAndHopsOnTheNotes()
	{
		Kitchen();
		Vector3 rest = Part("vertical").localPosition;
		Host.Tap("knife");
		Assert.Equal(DESknifeStatus.play, Status<DESknifeStatus>("knife"));
		Assert.True(Has("play " + K + "knife knife_loop") && Shown("knife_play") && !Shown("knife_idle"));
		// Over 2.5 s the blade has to jump more than 0.2 above its rest height on the notes.
		Assert.True(Track(() => Part("vertical").localPosition.y, 2.5f).max > rest.y + 0.2f);
		Host.Wait(2f);
		Host.Tap("knife");
		Assert.Equal(DESknifeStatus.idle, Status<DESknifeStatus>("knife"));
		Assert.True(Has("stop " + K + "knife knife_loop") && Shown("knife_idle") && !Shown("knife_play"));
		// Vector3 equality in Assert.Equal is exact, so after stopping, the blade has to be back
		// at exactly its rest position.
		Assert.Equal(rest, Part("vertical").localPosition);
	}

	[Fact]
	public void TouchedLadleSwingsAndSoundsAndTheSwitchDampsIt()
	{
		Kitchen();
		Rigidbody2D ladle = Part("+ ladleB").GetComponent<Rigidbody2D>();
		Host.Command("tap + ladleB");
		Assert.Equal(DESladlesStatus.play, Status<DESladlesStatus>("ladles"));
		Assert.True(Has("play " + K + "ladles/+ ladleB ladles_ladleB"));
		// Only the touched ladle sounds; ladleA neither plays nor turns.
		Assert.DoesNotContain(Trace.Lines, l => l.StartsWith("play " + K + "ladles/+ ladleA"));
		// Rigidbody2D.rotation is in degrees; the swing has to go past 3 either way within 0.5 s.
		Assert.True(Track(() => Mathf.Abs(ladle.rotation), 0.5f).max > 3f);
		Assert.Equal(0f, Part("+ ladleA").GetComponent<Rigidbody2D>().rotation);
		Host.Wait(1f);
		Assert.Equal(DESladlesStatus.idle, Status<DESladlesStatus>("ladles"));
		Host.Command("tap touch ladleMonkey");
		// The ladleMonkey command shows the monkey.
		Assert.True(Shown("monkey"));
		Host.Wait(0.3f);
		Host.Tap("switch");
		Host.Wait(3.1f);
		// 3.1 s after the switch, ladleB's angular velocity reads 0 to 1 decimal place.
		Assert.Equal(0f, ladle.angularVelocity, 1);
		Host.Wait(2f);
		Assert.True(Shown("tail"));
	}

	[Fact]
	public void MouseLightsUpRunsOneOfItsShowsAndTurnsTheLightOff()
	{
		Kitchen();
		Host.Tap("mouse");
		Assert.Equal(DESmouseStatus.lightOn, Status<DESmouseStatus>("mouse"));
		Assert.True(Has("play " + K + "mouse mouse_lightOn") && Shown("mouse_curtainLight"));
		Host.Wait(0.3f);
		Host.Tap("mouse");
		Assert.Equal(1, Count("play " + K + "mouse mouse_lightOn"));
		Host.Wait(0.4f);
		DESmouseStatus show = Status<DESmouseStatus>("mouse");
		// The show after the light comes on is one of three, picked at random.
		Assert.Contains(show, new[] { DESmouseStatus.escape, DESmouseStatus.train, DESmouseStatus.balloon });
		// The status name is also the animator state, the clip suffix and the name of the object
		// shown.
		Assert.True(Has("anim " + K + "mouse/anim " + show) && Has("play " + K + "mouse mouse_" + show) && Shown(show.ToString()));
		// At 0.7 s the light-off clip has not started yet; it follows at 2.9 s.
		Assert.False(Has("play " + K + "mouse mouse_lightOff"));
		Host.Wait(2.2f);
		Assert.Equal(DESmouseStatus.lightOff, Status<DESmouseStatus>("mouse"));
		Assert.True(Has("play " + K + "mouse mouse_lightOff") && Shown("mouse_curtainDark") && !Shown(show.ToString()));
		Host.Wait(0.7f);
		// 0.7 s after light-off the mouse is idle and can be started again.
		Assert.Equal(DESmouseStatus.idle, Status<DESmouseStatus>("mouse"));
		Host.Tap("mouse");
		Assert.Equal(2, Count("play " + K + "mouse mouse_lightOn"));
	}

	[Fact]
	public void OwlSwaysAndRollsItsPupilsWithTheSongAndRestsOnTheNextTap()
	{
		Kitchen();
		Vector3 rest = Part("owl_corpus").localPosition;
		Rigidbody2D pupil = Part("owl_pupilL").GetComponent<Rigidbody2D>();
		Host.Tap("owl");
		Assert.Equal(DESowlStatus.play, Status<DESowlStatus>("owl"));
		Assert.True(Has("play " + K + "owl owl_loop") && Shown("owl_corpus"));
		// The pupils are Dynamic only while the owl plays and Static once it rests.
		Assert.Equal(RigidbodyType2D.Dynamic, pupil.bodyType);
		// Over 1.2 s (60 steps) the left pupil has to roll more than 0.05 sideways.
		var roll = Track(() => pupil.position.x, 1.2f);
		Assert.True(roll.max - roll.min > 0.05f);
		var sway = Track(() => Part("owl_corpus").localPosition.x, 1.5f);
		Assert.True(sway.max - sway.min > 0.2f);
		// The two shock angles together have to exceed 5 degrees at some step within 0.9 s.
		Assert.True(Track(() => Mathf.Abs(Angle("owl_shockL")) + Mathf.Abs(Angle("owl_shockR")), 0.9f).max > 5f);
		Host.Wait(1f);
		Host.Tap("owl");
		Assert.Equal(DESowlStatus.idle, Status<DESowlStatus>("owl"));
		Assert.True(Has("stop " + K + "owl owl_loop") && !Shown("owl_corpus"));
		Assert.Equal(RigidbodyType2D.Static, pupil.bodyType);
		Host.Wait(0.5f);
		// 0.5 s after the stop, the body is back at its rest x, to 3 decimals.
		Assert.Equal(rest.x, Part("owl_corpus").localPosition.x, 3);
	}

	[Fact]
	public void PipeTogglesAndClosesFlapsByTheNote()
	{
		Kitchen();
		Host.Tap("pipe");
		Assert.Equal(DESpipeStatus.play, Status<DESpipeStatus>("pipe"));
		Assert.True(Has("play " + K + "pipe pipe_loop"));
		// Reads whether the closed sprite of flap n (0 to 3) is shown.
		bool Closed(int flap) => Shown(K + "pipe/anim/flap_" + flap + "/pipe_flapClosed");
		Host.Wait(1f);
		// The note reading 0.5: the first two flaps closed.
		Assert.True(Closed(0) && Closed(1) && !Closed(2) && !Closed(3));
		Host.Wait(0.8f);
		// At 1.8 s the next note has closed all four flaps.
		Assert.True(Closed(0) && Closed(1) && Closed(2) && Closed(3));
		Host.Wait(0.3f);
		// At 2.1 s the two outer flaps are open again.
		Assert.False(Closed(0) || Closed(3));
		Host.Wait(1.5f);
		Host.Tap("pipe");
		Assert.Equal(DESpipeStatus.idle, Status<DESpipeStatus>("pipe"));
		// After the stop, the outer flaps are shown closed.
		Assert.True(Has("stop " + K + "pipe pipe_loop") && Closed(0) && Closed(3));
	}

	[Fact]
	public void SinkFlowsFoamsBubblesThatPopWhenTappedAndDrains()
	{
		Kitchen();
		Host.Tap("sink");
		Assert.Equal(DESsinkStatus.flow, Status<DESsinkStatus>("sink"));
		Assert.True(Has("play " + K + "sink sink_flow_loop") && Shown("sink_jet"));
		Host.Wait(1f);
		// One second of flow is enough to produce foam.
		Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<DESsinkFoamItem>());
		Host.Wait(1.3f);
		// 2.3 s after the tap the sink moves from flow to bubbles.
		Assert.Equal(DESsinkStatus.bubbles, Status<DESsinkStatus>("sink"));
		Host.Wait(1.5f);
		GameObject bubble = UnityEngine.Object.FindObjectsOfType<DESsinkBubblesItem>().First().gameObject;
		// The path is built from the bubble's own name so the tap hits that bubble.
		string path = K + "sink/bubbles/" + bubble.name;
		Host.Tap(path);
		Assert.True(Has("hide " + path));
		Assert.Contains(Trace.Lines, l => l.StartsWith("play " + path + " sink_pop"));
		// Popping a bubble leaves the sink in bubbles.
		Assert.Equal(DESsinkStatus.bubbles, Status<DESsinkStatus>("sink"));
		Host.Wait(0.4f);
		// Unity's == on a destroyed object is true against null, so this checks the bubble was
		// destroyed after its pop.
		Assert.True(bubble == null);
		Host.Tap("sink");
		// A tap during bubbles starts the drain, and the jet stops.
		Assert.Equal(DESsinkStatus.drain, Status<DESsinkStatus>("sink"));
		Assert.True(Has("play " + K + "sink sink_drain") && !Shown("sink_jet"));
		Host.Wait(1.5f);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<DESsinkBubblesItem>());
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<DESsinkFoamItem>());
		Host.Wait(1.7f);
		// The drain ends 3.2 s after the tap.
		Assert.Equal(DESsinkStatus.idle, Status<DESsinkStatus>("sink"));
		Assert.True(Has("stop " + K + "sink sink_drain"));
	}

	[Fact]
	public void SinkDrainingTurnsBackToFlowAndBubblesDrainOfThemselves()
	{
		Kitchen();
		Host.Tap("sink");
		Host.Wait(1f);
		// A tap one second into the flow drains it before any bubbles appear.
		Host.Tap("sink");
		Assert.Equal(DESsinkStatus.drain, Status<DESsinkStatus>("sink"));
		Host.Wait(0.5f);
		Host.Tap("sink");
		// A tap while draining turns it back to flow, starting the flow loop a second time.
		Assert.Equal(DESsinkStatus.flow, Status<DESsinkStatus>("sink"));
		Assert.Equal(2, Count("play " + K + "sink sink_flow_loop"));
		Host.Wait(2.3f);
		Assert.Equal(DESsinkStatus.bubbles, Status<DESsinkStatus>("sink"));
		Host.Wait(15.5f);
		// With no taps, 15.5 s of bubbles end on their own and the drain plays.
		Assert.NotEqual(DESsinkStatus.bubbles, Status<DESsinkStatus>("sink"));
		Assert.True(Has("play " + K + "sink sink_drain"));
	}

	[Fact]
	public void StoveHopsAtRandomWithItsClipAndRests()
	{
		Kitchen();
		Vector3 rest = Part("stove_body").localPosition;
		Host.Tap("stove");
		Assert.Equal(DESstoveStatus.play, Status<DESstoveStatus>("stove"));
		string[] hops = { "stove_up", "stove_right", "stove_down", "stove_left" };
		// The random hop is read from the clip the stove's AudioSource was given.
		string hop = Part("stove").GetComponent<AudioSource>().clip.name;
		Assert.Contains(hop, hops);
		Assert.True(Has("play " + K + "stove " + hop));
		// Movement combines the distance from rest and the absolute tilt, so either a shift or a
		// turn past 0.02 counts.
		var moved = Track(() => (Part("stove_body").localPosition - rest).magnitude + Mathf.Abs(Angle("stove_body")), 0.3f);
		Assert.True(moved.max > 0.02f);
		Host.Tap("stove");
		Assert.Equal(1, Count("play " + K + "stove " + hop));
		Host.Wait(1f);
		Assert.Equal(DESstoveStatus.idle, Status<DESstoveStatus>("stove"));
		// After one second the hop is either stopped or has ended on its own.
		Assert.True(Has("stop " + K + "stove " + hop) || Has("end " + K + "stove " + hop));
		Assert.Equal(rest.y, Part("stove_body").localPosition.y, 2);
		Host.Tap("stove");
		Assert.Equal(DESstoveStatus.play, Status<DESstoveStatus>("stove"));
	}

	[Fact]
	public void TableHopsAndSpinsIgnoringTapsUpInTheAir()
	{
		Kitchen();
		Rigidbody2D table = Part("table").GetComponent<Rigidbody2D>();
		Host.Tap("table");
		// Steps at most 20 frames until the table rises above 0.3.
		for (int i = 0; i < 20 && table.transform.localPosition.y < 0.3f; i++) Player.Step();
		Assert.True(table.transform.localPosition.y > 0.3f && table.velocity.y > 1f);
		Assert.NotEqual(0f, table.angularVelocity);
		Vector2 velocity = table.velocity;
		Host.Tap("table");
		// A tap in the air gives no new upward kick, so the upward speed can only have dropped
		// since the last reading.
		Assert.True(table.velocity.y < velocity.y);
		Host.Wait(2f);
		// After 2 s it is back on the floor (1 decimal) and upright (rotation within 0 decimal
		// places).
		Assert.Equal(0f, table.transform.localPosition.y, 1);
		Assert.Equal(0f, table.rotation, 0);
		Host.Tap("table");
		Assert.True(table.velocity.y > 1f);
	}

	[Fact]
	public void WindowStepsTracksAndGlassesWithTheBodyTossedByTheSong()
	{
		Kitchen();
		Rigidbody2D body = Part("window_body").GetComponent<Rigidbody2D>();
		float rest = body.position.y;
		Host.Tap("window");
		Assert.Equal(DESwindowStatus.step01, Status<DESwindowStatus>("window"));
		Assert.True(Has("play " + K + "window window_step01") && Has("show " + K + "window/glass/window_glassB") && Shown("window_fly"));
		// Over 2.5 s the song has to toss the window body more than 0.1 above where it rested.
		Assert.True(Track(() => body.position.y, 2.5f).max > rest + 0.1f);
		Host.Tap("window");
		Assert.Equal(DESwindowStatus.step02, Status<DESwindowStatus>("window"));
		Assert.True(Has("play " + K + "window window_step02") && Has("show " + K + "window/glass/window_glassC"));
		Host.Wait(1f);
		// One second after step02 the previous glass is hidden.
		Assert.False(Shown("window_glassB"));
		Host.Wait(3.5f);
		Host.Tap("window");
		Assert.Equal(DESwindowStatus.idle, Status<DESwindowStatus>("window"));
		Assert.True(Has("stop " + K + "window window_step02") && Shown("window_glassA") && !Shown("window_fly"));
		Host.Wait(1f);
		// After the stop, glass A is shown and step02's glass is hidden within a second.
		Assert.False(Shown("window_glassC"));
	}

	[Fact]
	public void LeavingTheKitchenMidPlayRestsEveryFigureAndTheyPlayAgainOnReturn()
	{
		Kitchen();
		// Ten figures are started together and left playing for a second before leaving.
		foreach (string figure in new[] { "baby", "chef", "clock", "dragon", "fly", "knife", "mouse", "owl", "sink", "window" }) Host.Tap(figure);
		Host.Wait(1f);
		Host.Visit(1);
		// true includes inactive figures; every status has to read 0 after leaving.
		foreach (var figure in Host.Find("Kitchen root").GetComponentsInChildren<DESfigure>(true))
			Assert.Equal(0, figure.GetStatus().GetValue<int>());
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<DESbabyFlakeItem>());
		// Coming back to the kitchen, the figures start again on a tap.
		Host.Visit(2);
		Trace.Clear();
		Host.Tap("mouse");
		Host.Tap("clock");
		Assert.True(Has("play " + K + "mouse mouse_lightOn") && Has("play " + K + "clock clock_show"));
	}
}
