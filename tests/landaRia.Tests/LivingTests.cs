/*
 * Drives the living room's figures through the shared host and checks what they did. Each test
 * calls Enter to start the house and move to the room, then taps figures by name, lets time pass
 * with Host.Wait, and asserts on figure statuses, shown objects, transforms and the host's trace.
 * Mark stores how long the trace is, so Lines returns only what was logged after the last mark,
 * with the room's path prefix removed so expected lines stay short. Every test rebuilds the host
 * with Enter, and the "host" collection keeps xUnit from running these tests in parallel with
 * other host tests.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Look;
using landaRia.Host;
using landaRia.Project;
using landaRia.Project.Living;

/// <summary>The living room's figures, tapped from the host in the room's scene as the host builds it.</summary>
[Collection("host")]
public class LivingTests : HostTest
{
	/// <summary>
	/// Removed wherever it occurs in a trace line, so a path such as "Living root/Living/cat" reads
	/// as "cat" in the expectations below.
	/// </summary>
	const string Room = "Living root/Living/";
	/// <summary>
	/// Index into Trace.Lines where Lines starts reading; it is 0 until Enter or Mark sets it, and
	/// xUnit builds a fresh instance per test.
	/// </summary>
	int mark;

	/// <summary>The house started and the camera in the living room.</summary>
	void Enter()
	{
		Host.Start();
		Host.Visit(4);
		// Marking after Visit leaves the startup and room-change lines out of every later Lines
		// call, so assertions see only what taps caused.
		Mark();
	}

	void Mark() => mark = Trace.Lines.Count;

	/// <summary>The trace lines since the last mark, with the room's path left out.</summary>
	List<string> Lines() => Trace.Lines.Skip(mark).Select(l => l.Replace(Room, "")).ToList();

	bool Saw(string line) => Lines().Contains(line);

	[Fact]
	public void Cat_steps_through_its_tracks_bowing_with_the_notes()
	{
		Enter();
		// Parts are looked up once before the taps; later reads go through the same Transform
		// references.
		Transform arm = Part("cat_armL"), tail = Part("cat_tail");
		// The arm's angle before any tap is the baseline for the check that the arm moves while
		// the first track plays.
		float armRest = arm.localEulerAngles.z;

		Host.Tap("cat");
		Host.Wait(1f);
		Assert.Equal(DEScatStatus.step01, Status<DEScatStatus>("cat"));
		Assert.Contains("play cat cat_step01_loop", Lines());
		Assert.Contains("anim cat/all walk", Lines());
		Assert.Contains("show cat/all/armR/cat_armR/play", Lines());
		// The two angles are compared at one decimal place, so a difference of less than about
		// 0.05 degrees would still fail this check.
		Assert.NotEqual(armRest, arm.localEulerAngles.z, 1);

		Mark();
		Host.Tap("cat");
		// The bow's world angle is read right after the tap and before the wait, so the assertion
		// below sees movement during the second track.
		float bow = Part("cat_bow").eulerAngles.z;
		Host.Wait(1f);
		Assert.Equal(DEScatStatus.step02, Status<DEScatStatus>("cat"));
		// The filter keeps only the cat's play, stop and anim lines plus the bow's show line, and
		// Assert.Equal compares them in order: the first loop must stop before the second starts,
		// and the bow appears last.
		Assert.Equal(new[] { "stop cat cat_step01_loop", "play cat cat_step02_loop", "anim cat/all run", "show cat/all/armL/cat_armL/cat_bow" },
			Lines().Where(l => l.StartsWith("play cat") || l.StartsWith("stop cat") || l.StartsWith("anim cat") || l.EndsWith("cat_bow")));
		Assert.NotEqual(bow, Part("cat_bow").eulerAngles.z, 1);

		Mark();
		Host.Tap("cat");
		// The status and the closed eyes switch on the tap itself. The sound stop, idle animation
		// and bow hiding are checked only after the 2.5 s wait.
		Assert.Equal(DEScatStatus.idle, Status<DEScatStatus>("cat"));
		Assert.True(Shown("cat/all/eyes/closed"));
		Host.Wait(2.5f);
		Assert.Contains("stop cat cat_step02_loop", Lines());
		Assert.Contains("anim cat/all idle", Lines());
		Assert.Contains("hide cat/all/armL/cat_armL/cat_bow", Lines());
		// DeltaAngle folds the angle into -180..180, so a tail resting at 359.96 degrees counts as
		// -0.04 and passes, just as 0.04 would.
		Assert.Equal(0f, Mathf.DeltaAngle(0f, tail.localEulerAngles.z), 1);
		Assert.Equal(290f, arm.localEulerAngles.z, 1);
	}

	[Fact]
	public void Cat_eyes_glance_at_the_girl_and_the_moose_and_come_back()
	{
		Enter();
		Transform pupil = Part("cat_eyeOpenPupilL");

		Host.Tap("girl");
		Host.Wait(0.3f);
		// localPosition is converted to Vector2, which drops z, so only the pupil's x and y must
		// be within 0.001 of the glance point.
		Assert.True(Vector2.Distance(new Vector2(-0.28f, 0.82f), pupil.localPosition) < 0.001f);
		Host.Wait(4f);
		// Four seconds later the pupil's x lies between -0.26 and -0.08, no longer at the glance x
		// of -0.28.
		Assert.InRange(pupil.localPosition.x, -0.26f, -0.08f);

		// The moose joins after the master's first pass: the master plays on, not started again.
		Host.Wait(4f);
		Host.Tap("moose");
		Host.Wait(0.3f);
		Assert.True(Vector2.Distance(new Vector2(-0.24f, 0.90f), pupil.localPosition) < 0.001f);
		// No Mark since Enter, so this covers the whole test: the room's master loop was played
		// exactly once although both the girl and the moose were started.
		Assert.Single(Lines(), "play living room living_master_loop");
		Assert.DoesNotContain("end living room living_master_loop", Lines());
	}

	[Fact]
	public void Dresser_deals_each_pair_of_puppets_once_and_goes_back_to_idle()
	{
		Enter();
		Host.Tap("dresser");
		// The first tap has the dresser playing with its stage shown after 0.6 s. A second tap
		// then ends in idle with the stage hidden 4.4 s later.
		Host.Wait(0.6f);
		Assert.Equal(DESdresserStatus.play, Status<DESdresserStatus>("dresser"));
		Assert.True(Shown("dresser/dresser_stage"));
		Host.Tap("dresser");
		Host.Wait(4.4f);
		Assert.Equal(DESdresserStatus.idle, Status<DESdresserStatus>("dresser"));
		Assert.False(Shown("dresser/dresser_stage"));

		// One key per performance, made order-independent in the loop: shows crocR then boyL give
		// "boyL+crocR".
		var pairs = new List<string>();
		// Seven performances, numbered 0 to 6. The first one reads the lines since Enter, which
		// come from the two taps above; each later one reads from its own Mark after one tap and a
		// 5 s wait.
		for (int play = 0; ; play++)
		{
			// A line "play dresser/theatre/X Y_show" splits on '/' and ' ' into play, dresser,
			// theatre, X, Y_show, so index 3 is the puppet X. Exactly two such lines must appear
			// per performance.
			List<string> shows = Lines().Where(l => l.StartsWith("play dresser/theatre/") && l.EndsWith("_show")).Select(l => l.Split('/', ' ')[3]).ToList();
			Assert.Equal(2, shows.Count);
			pairs.Add(string.Join("+", shows.OrderBy(s => s)));
			// Besides the two shows, each performance plays exactly two other clips under
			// dresser/theatre.
			Assert.Equal(2, Lines().Count(l => l.StartsWith("play dresser/theatre/") && !l.EndsWith("_show")));
			// The break comes before Mark and the tap, so no eighth performance is started.
			if (play == 6) break;
			Mark();
			Host.Tap("dresser");
			Host.Wait(5f);
			Assert.Equal(DESdresserStatus.idle, Status<DESdresserStatus>("dresser"));
		}
		// The sorted keys must equal seven distinct expected pairs. A repeated pair would push one
		// of these out, so no pair may be dealt twice.
		Assert.Equal(new[] { "boyL+crocR", "boyL+grandpaR", "boyL+grannyR", "crocL+crocR", "crocL+grandpaR", "crocR+girlL", "girlL+grannyR" }, pairs.OrderBy(p => p));
	}

	[Fact]
	public void Frog_jumps_and_sits_again_and_jumps_high_at_the_third_tap()
	{
		Enter();
		Transform body = Part("frog/body");

		Host.Tap("frog");
		Host.Wait(0.2f);
		Assert.Equal(DESfrogStatus.normal, Status<DESfrogStatus>("frog"));
		// After 0.2 s the first jump is in the air: normal status, body above 0.1 and the jumping
		// spring shown.
		Assert.True(body.localPosition.y > 0.1f);
		Assert.True(Shown("frog/body/spring/jump"));
		Host.Tap("frog");
		Host.Wait(1.5f);
		// The second tap falls during the first jump and must not start the jump clip again.
		Assert.Single(Lines(), "play frog frog_jump");
		Assert.Equal(DESfrogStatus.idle, Status<DESfrogStatus>("frog"));
		Assert.Equal(Vector3.zero, body.localPosition);
		// The body is back at zero position and its world angle rounds to 0 at three decimals,
		// again folded through DeltaAngle.
		Assert.Equal(0f, Mathf.DeltaAngle(0f, body.eulerAngles.z), 3);
		Assert.True(Shown("frog/body/spring/sit"));

		Host.Tap("frog");
		Host.Wait(1.5f);
		// The frog is tapped once more and left to land; only the tap after this mark must give
		// the high jump. The jump clip is checked from here on.
		Mark();
		Host.Tap("frog");
		Host.Wait(0.3f);
		Assert.Equal(DESfrogStatus.high, Status<DESfrogStatus>("frog"));
		Assert.Contains("play frog frog_jump", Lines());
		// A high jump keeps x at exactly 0 while y exceeds 0.5, against the first jump's 0.1.
		Assert.Equal(0f, body.localPosition.x);
		Assert.True(body.localPosition.y > 0.5f);
		Host.Wait(2f);
		Assert.Equal(DESfrogStatus.idle, Status<DESfrogStatus>("frog"));
		Assert.Equal(Vector3.zero, body.localPosition);
	}

	[Fact]
	public void Girl_sings_whistles_and_rests()
	{
		Enter();
		Host.Tap("girl");
		Host.Wait(0.5f);
		Assert.Equal(DESgirlStatus.sing, Status<DESgirlStatus>("girl"));
		Assert.Contains("play girl girl_sing_loop", Lines());
		Assert.Contains("anim girl/all walk", Lines());
		Assert.Contains("show girl/all/mouth/open/girl_mouthOpen", Lines());

		Mark();
		Host.Tap("girl");
		Host.Wait(0.5f);
		Assert.Equal(DESgirlStatus.whistle, Status<DESgirlStatus>("girl"));
		// Only the girl's play and stop lines are kept, in order: the sing loop stops before the
		// whistle loop starts.
		Assert.Equal(new[] { "stop girl girl_sing_loop", "play girl girl_whistle_loop" }, Lines().Where(l => l.StartsWith("play girl") || l.StartsWith("stop girl")));
		Assert.Contains("show girl/all/mouth/whistle/girl_mouthWhistle", Lines());
		Assert.False(Shown("girl/all/girl_beard"));

		Mark();
		Host.Tap("girl");
		// Idle and the closed mouth take effect on the tap itself, with no wait.
		Assert.Equal(DESgirlStatus.idle, Status<DESgirlStatus>("girl"));
		Assert.Contains("stop girl girl_whistle_loop", Lines());
		Assert.Contains("anim girl/all idle", Lines());
		Assert.True(Shown("girl/all/mouth/closed"));
	}

	[Fact]
	public void Headphones_show_the_worm_mute_the_room_and_hide_again()
	{
		Enter();
		Host.Tap("headphone");
		Host.Wait(0.2f);
		Assert.Equal(DESheadphoneStatus.show, Status<DESheadphoneStatus>("headphone"));
		Assert.True(Shown("headphone/headphone_worm"));
		Assert.Contains("anim headphone/all show", Lines());
		Host.Tap("headphone");
		Host.Wait(0.6f);
		Assert.Equal(DESheadphoneStatus.mute, Status<DESheadphoneStatus>("headphone"));
		// Muting shows in the trace as a switch of the room's mixer snapshot to "headphone".
		Assert.Contains("snapshot Living mixer headphone", Lines());

		Mark();
		Host.Tap("headphone");
		// The third tap sets hide and restores the "clean" snapshot at once. The figure reaches
		// idle with the worm hidden only after the hide animation.
		Assert.Equal(DESheadphoneStatus.hide, Status<DESheadphoneStatus>("headphone"));
		Assert.Contains("snapshot Living mixer clean", Lines());
		Assert.Contains("anim headphone/all hide", Lines());
		Host.Wait(1f);
		Assert.Equal(DESheadphoneStatus.idle, Status<DESheadphoneStatus>("headphone"));
		Assert.False(Shown("headphone/headphone_worm"));
		Assert.Contains("anim headphone/all none", Lines());
	}

	[Fact]
	public void Chandelier_plays_bell_gramophone_and_trumpet_in_turn_without_a_repeat()
	{
		Enter();
		// Four plays in tap order, used for the no-repeat checks after the loop.
		var played = new List<DESlusterStatus>();
		for (int i = 0; i < 4; i++)
		{
			Mark();
			Host.Tap("luster");
			// The status is read right after the tap, so it names the instrument picked for this
			// play.
			DESlusterStatus status = Status<DESlusterStatus>("luster");
			float swell = 0f;
			// Ten samples 0.05 s apart cover half a second. Each keeps the largest deviation of
			// the part "luster_" + status + "M" from unit x-scale; the bell is skipped.
			for (int step = 0; step < 10; step++)
			{
				Host.Wait(0.05f);
				if (status != DESlusterStatus.bell) swell = Mathf.Max(swell, Mathf.Abs(Part("luster_" + status + "M").localScale.x - 1f));
			}
			Assert.NotEqual(DESlusterStatus.idle, status);
			Assert.False(Shown("luster/luster_shade"));
			Assert.Contains("play luster luster_" + status, Lines());
			// the horns swell with the notes
			Assert.True(status == DESlusterStatus.bell || swell > 0.01f);
			Host.Tap("luster");
			// A tap during a play leaves the chosen instrument unchanged.
			Assert.Equal(status, Status<DESlusterStatus>("luster"));
			Host.Wait(4f);
			Assert.Contains("end luster luster_" + status, Lines());
			Assert.Equal(DESlusterStatus.idle, Status<DESlusterStatus>("luster"));
			Assert.True(Shown("luster/luster_shade"));
			played.Add(status);
		}
		// The first three plays must all differ.
		Assert.Equal(3, played.Take(3).Distinct().Count());
		// Skip(1).Zip(played) pairs each play with the one before it, (p1,p0), (p2,p1), (p3,p2),
		// so no instrument may follow itself.
		Assert.All(played.Skip(1).Zip(played), p => Assert.NotEqual(p.First, p.Second));
	}

	[Fact]
	public void Moose_shows_its_drummer_plays_two_steps_and_hides_it()
	{
		Enter();
		Transform arm = Part("moose_mouseArmL"), tail = Part("moose_mouseTail");
		Host.Tap("moose");
		Assert.Equal(DESmooseStatus.show, Status<DESmooseStatus>("moose"));
		Assert.Contains("anim moose/drummer show", Lines());
		Assert.True(Shown("moose/drummer/moose_mouseBody"));
		Host.Tap("moose");
		Host.Wait(1f);
		Assert.Equal(DESmooseStatus.step01, Status<DESmooseStatus>("moose"));
		Assert.Contains("play moose moose_step01_loop", Lines());
		Assert.Contains("anim moose/head walk", Lines());
		Assert.True(Shown("moose/drummer/moose_bongos"));

		Mark();
		Host.Tap("moose");
		Host.Wait(1f);
		Assert.Equal(DESmooseStatus.step02, Status<DESmooseStatus>("moose"));
		Assert.Equal(new[] { "stop moose moose_step01_loop", "play moose moose_step02_loop" }, Lines().Where(l => l.StartsWith("play moose") || l.StartsWith("stop moose")));
		Assert.Contains("anim moose/head run", Lines());
		Assert.Contains("anim moose/drummer run", Lines());
		Assert.True(Shown("moose/head/glasses/moose_elvis"));
		Assert.False(Shown("moose/drummer/moose_mouseEars"));
		Assert.NotEqual(0f, arm.localEulerAngles.z);
		Assert.NotEqual(0f, tail.localEulerAngles.z);

		Mark();
		Host.Tap("moose");
		Assert.Equal(DESmooseStatus.hide, Status<DESmooseStatus>("moose"));
		Assert.Contains("stop moose moose_step02_loop", Lines());
		Assert.Contains("anim moose/drummer hide", Lines());
		Host.Tap("moose");
		Host.Wait(1f);
		Assert.Equal(DESmooseStatus.idle, Status<DESmooseStatus>("moose"));
		Assert.Contains("anim moose/head idle", Lines());
		Assert.False(Shown("moose/drummer/moose_mouseBody"));
		Assert.False(Shown("moose/head/glasses/moose_glasses"));
	}

	[Fact]
	public void Piano_keys_are_pushed_and_ring_as_they_meet_then_fall_silent_and_rest()
	{
		Enter();
		// Keys key1 to key7 are taken by their Rigidbody2D, with their starting local positions
		// kept as the rest reference.
		var keys = Enumerable.Range(1, 7).Select(i => Host.Find("key" + i).GetComponent<Rigidbody2D>()).ToArray();
		Vector3[] rest = keys.Select(k => k.transform.localPosition).ToArray();

		Host.Tap("piano");
		Host.Wait(1.5f);
		Assert.Equal(DESpianoStatus.play, Status<DESpianoStatus>("piano"));
		Assert.True(Shown("piano/play"));
		Assert.All(keys, k => Assert.Equal(RigidbodyType2D.Dynamic, k.bodyType));
		// While the piano plays, every key is dynamic and has moved to a larger local x than at
		// rest.
		Assert.All(keys.Zip(rest), k => Assert.True(k.First.transform.localPosition.x > k.Second.x));
		Assert.Contains(Lines(), l => l.StartsWith("play piano/key") && l.Contains(" piano_step0"));

		Host.Tap("piano");
		// The second and third taps both give force, so a further tap does not leave that state.
		Assert.Equal(DESpianoStatus.force, Status<DESpianoStatus>("piano"));
		Host.Tap("piano");
		Assert.Equal(DESpianoStatus.force, Status<DESpianoStatus>("piano"));
		Host.Wait(25f);
		Assert.Equal(DESpianoStatus.idle, Status<DESpianoStatus>("piano"));
		Assert.True(Shown("piano/idle"));
		Assert.All(keys, k => Assert.Equal(RigidbodyType2D.Static, k.bodyType));
		// After 25 s the keys are static again and sit at exactly their starting positions.
		Assert.Equal(rest, keys.Select(k => k.transform.localPosition));
	}

	[Fact]
	public void Picture_sings_by_day_and_by_night_with_its_sky_and_rests()
	{
		Enter();
		Host.Tap("picture");
		Assert.Equal(DESpictureStatus.show, Status<DESpictureStatus>("picture"));
		Assert.Contains("play picture picture_show", Lines());
		Assert.Contains("show picture/picture_skyDay", Lines());
		Host.Tap("picture");
		Host.Wait(1f);
		Assert.Equal(DESpictureStatus.day, Status<DESpictureStatus>("picture"));
		Assert.Contains("play picture picture_day_loop", Lines());
		Assert.True(Shown("picture/skyDay/picture_skyCloudA"));
		Assert.NotEqual(0f, Part("picture_head").localEulerAngles.z);

		Mark();
		Host.Tap("picture");
		// Two taps in a row, with no wait between them, take the picture from day to night.
		Host.Tap("picture");
		Assert.Equal(DESpictureStatus.night, Status<DESpictureStatus>("picture"));
		Assert.Contains("play picture picture_night_loop", Lines());
		Assert.True(Shown("picture/night") && Shown("picture/night_headAccessoires") && !Shown("picture/day"));
		Assert.False(Shown("picture/skyDay/picture_skyCloudA"));
		float brightest = 0f;
		// 100 samples 0.05 s apart cover 5 s and keep the highest alpha of star sprites A, B and
		// C. One of them must pass 0.5 at some point.
		for (int i = 0; i < 100; i++)
		{
			Host.Wait(0.05f);
			brightest = Mathf.Max(brightest, new[] { "A", "B", "C" }.Max(s => Host.Find("picture_skyStar" + s).GetComponent<tk2dSprite>().color.a));
		}
		Assert.True(brightest > 0.5f);

		Mark();
		Host.Tap("picture");
		// The tap returns to idle at once with the day layer and idle sky. The head's angle
		// settles to about 0 only within the next 2 s.
		Assert.Equal(DESpictureStatus.idle, Status<DESpictureStatus>("picture"));
		Assert.Contains("stop picture picture_night_loop", Lines());
		Assert.True(Shown("picture/day") && Shown("picture/picture_skyIdle") && !Shown("picture/night"));
		Host.Wait(2f);
		Assert.Equal(0f, Mathf.DeltaAngle(0f, Part("picture_head").localEulerAngles.z), 1);
	}

	[Fact]
	public void Squirrel_sings_with_its_mouth_and_bounces_until_tapped_again()
	{
		Enter();
		Transform bounce = Part("squirrel/bounce");
		Host.Tap("squirrel");
		float highest = 0f;
		// 40 samples 0.05 s apart cover 2 s of the song and keep the highest y of the bounce part.
		for (int i = 0; i < 40; i++)
		{
			Host.Wait(0.05f);
			highest = Mathf.Max(highest, bounce.localPosition.y);
		}
		Assert.Equal(DESsquirrelStatus.play, Status<DESsquirrelStatus>("squirrel"));
		Assert.Contains("play squirrel squirrel_song_loop", Lines());
		Assert.Contains("show squirrel/bounce/all/mouth/open/squirrel_mouthOpen", Lines());
		Assert.True(highest > 0.05f);

		Mark();
		Host.Tap("squirrel");
		Host.Wait(1f);
		Assert.Equal(DESsquirrelStatus.idle, Status<DESsquirrelStatus>("squirrel"));
		Assert.Contains("stop squirrel squirrel_song_loop", Lines());
		Assert.True(Shown("squirrel/bounce/all/mouth/closed"));
		Assert.Equal(0f, bounce.localPosition.y, 3);
	}

	[Fact]
	public void Toys_shake_drive_and_jump_and_rest_at_their_clip_end()
	{
		Enter();
		// The room is expected to have no object named "tree".
		Assert.Null(Host.Find("tree"));
		Transform dice = Part("diceContainer"), car = Part("car/all"), gift = Part("gift/all");

		Host.Tap("dice");
		Host.Tap("car");
		Host.Tap("gift");
		Host.Wait(0.1f);
		Assert.NotEqual(0f, dice.localEulerAngles.z);
		Assert.Equal(DESdiceStatus.play, Status<DESdiceStatus>("dice"));
		Assert.Equal(DEScarStatus.play, Status<DEScarStatus>("car"));
		Assert.Equal(DESyellowGiftStatus.play, Status<DESyellowGiftStatus>("gift"));
		Host.Wait(0.5f);
		Assert.True(car.localPosition.x < -0.3f);
		Assert.True(gift.localPosition.y > 0.05f);
		// A second tap on each toy while it plays starts no new clip: there are only the three
		// play lines from the first taps.
		foreach (string toy in new[] { "dice", "car", "gift" }) Host.Tap(toy);
		Assert.Equal(3, Lines().Count(l => l.StartsWith("play dice ") || l.StartsWith("play car ") || l.StartsWith("play gift ")));

		Host.Wait(2f);
		// Each clip ends by itself within 2 s, one end line per toy, and all three statuses return
		// to idle.
		Assert.Equal(3, Lines().Count(l => l.StartsWith("end dice ") || l.StartsWith("end car ") || l.StartsWith("end gift ")));
		Assert.Equal(DESdiceStatus.idle, Status<DESdiceStatus>("dice"));
		Assert.Equal(DEScarStatus.idle, Status<DEScarStatus>("car"));
		Assert.Equal(DESyellowGiftStatus.idle, Status<DESyellowGiftStatus>("gift"));
		Assert.Equal(0f, dice.localEulerAngles.z, 3);
	}

	[Fact]
	public void Light_switch_brings_the_playing_figures_back_to_rest()
	{
		Enter();
		Transform dice = Part("diceContainer"), car = Part("car/all");
		foreach (string figure in new[] { "cat", "moose", "dice", "car" }) Host.Tap(figure);
		Host.Wait(0.5f);
		// The car's x after half a second of driving is the reference for the check that the
		// switch moves it back.
		float carX = car.localPosition.x;

		Mark();
		// The switch is tapped by its room-qualified name; the cat, moose and dice must be idle
		// half a second later.
		Host.Tap("Living/switch");
		Host.Wait(0.5f);
		Assert.Equal(DEScatStatus.idle, Status<DEScatStatus>("cat"));
		Assert.Equal(DESmooseStatus.idle, Status<DESmooseStatus>("moose"));
		Assert.Equal(DESdiceStatus.idle, Status<DESdiceStatus>("dice"));
		Assert.Contains("stop cat cat_step01_loop", Lines());
		Assert.Contains("anim moose/drummer none", Lines());
		Assert.Equal(0f, dice.localEulerAngles.z);
		Assert.True(car.localPosition.x > carX);
	}

	[Fact]
	public void Leaving_the_room_stops_and_resets_its_figures()
	{
		Enter();
		foreach (string figure in new[] { "cat", "squirrel", "headphone", "frog" }) Host.Tap(figure);
		Host.Wait(1f);
		Transform frog = Part("frog/body"), bounce = Part("squirrel/bounce");
		// Figure components are fetched before leaving, while the objects are still active.
		var figures = new[] { "cat", "squirrel", "headphone", "frog" }.Select(n => Host.Find(n).GetComponent<DESfigure>()).ToArray();

		Mark();
		Host.Visit(1);
		// Reading every status as int 0 checks all four figures without naming each status enum.
		Assert.All(figures, f => Assert.Equal(0, f.GetStatus().GetValue<int>()));
		Assert.All(figures, f => Assert.False(f.gameObject.activeSelf));
		Assert.Contains("stop cat cat_step01_loop", Lines());
		Assert.Contains("stop squirrel squirrel_song_loop", Lines());
		// The last snapshot line since the mark must select "clean", whatever the headphone had
		// switched to before.
		Assert.Equal("snapshot Living mixer clean", Lines().Last(l => l.StartsWith("snapshot Living")));
		Assert.Equal(0f, bounce.localPosition.y);
	}
}
