/*
 * Drives the bath room through the host, frame by frame: each test starts the house, visits room
 * 3, taps figures by their path under Bath and waits game seconds. It then checks the figures'
 * statuses, the parts' transforms and bodies, and the trace lines written since a mark. Bath
 * clears the trace once the room is built, so a mark taken with Trace.Lines.Count splits off the
 * lines of one step. Since, Has and Count then match those lines by their opening word and their
 * ending. Being in the host collection, these tests are run by xUnit one after another with the
 * other tests of that collection, not alongside them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using landaRia.Host;
using landaRia.Project;
using landaRia.Project.Bath;

/// <summary>The bath's figures, run through the host's scene building: tap, wait, read the trace and the status.</summary>
[Collection("host")]
public class BathTests : HostTest
{
	/// <summary>Starts the house and goes to the bath; the trace is cleared once the room is shown.</summary>
	static void Bath(int seed = 0)
	{
		Host.Start(seed);
		Host.Visit(3);
		// The room must exist before the trace is cleared, so no test goes on in a bath that was
		// never built.
		Assert.NotNull(Host.Find("Bath/duck"));
		Trace.Lines.Clear();
	}

	/// <summary>
	/// Gets the figure's script of type T from the object at Bath/name.
	/// </summary>
	static T Figure<T>(string name) where T : Component => Host.Find("Bath/" + name).GetComponent<T>();

	/// <summary>
	/// Reads the figure's current status and converts it to the enum the caller names, so each test
	/// compares against its own figure's status type.
	/// </summary>
	static TEnum Status<TEnum>(DESfigure figure) => figure.GetStatus().GetValue<TEnum>();

	/// <summary>The trace lines from the mark on.</summary>
	static List<string> Since(int mark) => Trace.Lines.Skip(mark).ToList();

	/// <summary>
	/// Only the start and the end of a line are matched and the text between them is not checked,
	/// e.g. start "play " and end "duck duck_salto".
	/// </summary>
	static bool Has(List<string> lines, string start, string end) => lines.Any(l => l.StartsWith(start) && l.EndsWith(end));

	[Fact]
	public void DuckDoesARandomTrickWithItsSoundAndComesBackToRest()
	{
		Bath();
		var duck = Figure<DESduck>("duck");
		Assert.Equal(DESduckStatus.none, Status<DESduckStatus>(duck));
		var tricks = new List<DESduckStatus>();
		for (int i = 0; i < 4; i++)
		{
			// Each round takes its own mark, so the checks below see only that round's lines.
			int mark = Trace.Lines.Count;
			Host.Tap("Bath/duck");
			// The first tap starts a trick at once; the status is read with no wait.
			DESduckStatus trick = Status<DESduckStatus>(duck);
			Assert.Contains(trick, new[] { DESduckStatus.salto, DESduckStatus.moo, DESduckStatus.dive });
			// A second tap during the trick must not change it: the status is still the same trick
			// afterwards.
			Host.Tap("Bath/duck");
			Assert.Equal(trick, Status<DESduckStatus>(duck));
			// 2.5 seconds is expected to be enough for the trick to finish and the duck to return
			// to none.
			Host.Wait(2.5f);
			List<string> lines = Since(mark);
			// The animation and the sound are both named by the status value, e.g. "duck_anim moo"
			// and "duck duck_moo".
			Assert.True(Has(lines, "anim ", "duck_anim " + trick));
			Assert.True(Has(lines, "play ", "duck duck_" + trick));
			// The last line naming duck_anim must be an anim line ending in none, so the duck is
			// put back at rest after the trick and nothing follows it.
			Assert.Equal("anim", lines.Last(l => l.Contains("duck_anim")).Split(' ')[0]);
			Assert.EndsWith("duck_anim none", lines.Last(l => l.StartsWith("anim") && l.Contains("duck_anim")));
			Assert.Equal(DESduckStatus.none, Status<DESduckStatus>(duck));
			tricks.Add(trick);
		}
		// Two rounds in a row never get the same trick; with three tricks, the first and the third
		// round may still match.
		for (int i = 1; i < tricks.Count; i++) Assert.NotEqual(tricks[i - 1], tricks[i]);
		// No line since the room was shown names duck_xmas.
		Assert.DoesNotContain(Trace.Lines, l => l.Contains("duck_xmas"));
	}

	/// <summary>
	/// Paths may hold spaces and plus signs as they stand, e.g. "tub/+ tub_corpus".
	/// </summary>
	static Transform Part(string path) => Host.Find("Bath/" + path).transform;

	/// <summary>
	/// Counts matching lines; used where a clip, step or sprite change must happen an exact number
	/// of times.
	/// </summary>
	static int Count(List<string> lines, string start, string end) => lines.Count(l => l.StartsWith(start) && l.EndsWith(end));

	[Fact]
	public void PortholeShowsBoatFishIslandInTurnOnEachTap()
	{
		Bath();
		var hole = Figure<DEShole>("hole");
		// The sea line rests at 0: one lower for the boat, one higher for the fish.
		Transform sealine = Part("hole/hole_anim/sealine");
		// The porthole starts on the boat.
		Assert.Equal(DESholeStatus.boat, Status<DESholeStatus>(hole));
		int mark = Trace.Lines.Count;
		// Each pair is the scene showing before two taps and the status expected after them and 2
		// seconds: boat to fish, fish to island, island back to boat.
		foreach (var (scene, next) in new[] { ("boat", DESholeStatus.fish), ("fish", DESholeStatus.island), ("island", DESholeStatus.boat) })
		{
			Host.Tap("Bath/hole");
			Host.Tap("Bath/hole");
			Host.Wait(2f);
			Assert.Equal(next, Status<DESholeStatus>(hole));
			if (next == DESholeStatus.fish)
			{
				// With the fish showing, the sea line is at 1, to two decimal places.
				Assert.Equal(1f, sealine.localPosition.y, 2);
				// The fin twitches at most 30 degrees off its rest and is put back.
				Transform fin = Part("hole/hole_anim/fish/fish_fin/fin");
				// Twelve samples half a second apart cover 6 seconds; DeltaAngle turns a z of 350
				// into -10, so the range check holds across the wrap at 360.
				for (int i = 0; i < 12; i++)
				{
					Host.Wait(0.5f);
					Assert.InRange(Mathf.DeltaAngle(0f, fin.localEulerAngles.z), -30f, 30f);
				}
				// Bubbles exist as scripts somewhere under hole_anim while the fish is showing.
				Assert.NotEmpty(Part("hole/hole_anim").GetComponentsInChildren<DESholeFishBubble>());
			}
		}
		List<string> lines = Since(mark);
		foreach (string scene in new[] { "boat", "fish", "island" })
		{
			// Over the whole cycle each scene is hidden exactly once, and its animation is also
			// set to none at some point.
			Assert.Equal(1, Count(lines, "anim ", "hole_anim/" + scene + " hide"));
			Assert.True(Has(lines, "anim ", "hole_anim/" + scene + " none"));
			Assert.True(Has(lines, "play ", "hole hole_" + scene));
		}
		Assert.True(Has(lines, "show ", "fish_mouth/open"));
		Assert.True(Has(lines, "show ", "island/submarine"));
		Assert.True(Has(lines, "hide ", "island/corpus"));
		Assert.True(Has(lines, "anim ", "boat_smoke none"));
		// The last boat_smoke line ends in play: the smoke runs again once the boat is back.
		Assert.EndsWith("boat_smoke play", lines.Last(l => l.Contains("boat_smoke")));
		// After the full cycle, back on the boat, the sea line is at -1.
		Assert.Equal(-1f, sealine.localPosition.y, 2);
		// Away and back: the boat lowers the sea line again.
		Host.Visit(2);
		Host.Visit(3);
		Assert.Equal(DESholeStatus.boat, Status<DESholeStatus>(hole));
		Assert.Equal(-1f, sealine.localPosition.y, 2);
	}

	[Fact]
	public void MirrorTogglesTheOctopusConcertinaWithTheSound()
	{
		Bath();
		var mirror = Figure<DESmirror>("mirror");
		Transform pupil = Part("mirror/mirror_anim/octopus/octopus_pupil0/pupil");
		// The pupil's rest position is kept to check later that the eye moved while the concertina
		// played.
		Vector3 rest = pupil.localPosition;
		int mark = Trace.Lines.Count;
		Host.Tap("Bath/mirror");
		Assert.Equal(DESmirrorStatus.play, Status<DESmirrorStatus>(mirror));
		// In 7 seconds each concertina sprite must be shown more than three times, so it keeps
		// switching between closed and open.
		Host.Wait(7f);
		List<string> lines = Since(mark);
		Assert.True(Has(lines, "play ", "mirror mirror_concertina"));
		Assert.True(Has(lines, "show ", "octopus/octopus"));
		Assert.True(Has(lines, "anim ", "octopus_arm play"));
		Assert.True(Count(lines, "show ", "concertina_closed") > 3);
		Assert.True(Count(lines, "show ", "concertina_open") > 3);
		Assert.NotEqual(rest, pupil.localPosition);
		// A new mark, so the stop checks see only the lines after the second tap.
		mark = Trace.Lines.Count;
		Host.Tap("Bath/mirror");
		Host.Wait(1f);
		lines = Since(mark);
		Assert.Equal(DESmirrorStatus.idle, Status<DESmirrorStatus>(mirror));
		Assert.True(Has(lines, "stop ", "mirror mirror_concertina"));
		Assert.True(Has(lines, "hide ", "octopus/octopus"));
		Assert.True(Has(lines, "anim ", "octopus_arm none"));
		// After the second tap no line shows any concertina sprite.
		Assert.DoesNotContain(lines, l => l.StartsWith("show") && l.Contains("concertina"));
	}

	[Fact]
	public void MouseStepsShowPlayHideIdleWithItsClips()
	{
		Bath();
		var mouse = Figure<DESmouse>("mouse");
		int mark = Trace.Lines.Count;
		Host.Tap("Bath/mouse");
		Host.Tap("Bath/mouse");
		Assert.Equal(DESmouseStatus.show, Status<DESmouseStatus>(mouse));
		// After 1.2 seconds the mouse has moved from show to play with no tap.
		Host.Wait(1.2f);
		Assert.Equal(DESmouseStatus.play, Status<DESmouseStatus>(mouse));
		// Two more taps during play start the hide.
		Host.Tap("Bath/mouse");
		Host.Tap("Bath/mouse");
		Assert.Equal(DESmouseStatus.hide, Status<DESmouseStatus>(mouse));
		// 0.7 seconds into hide the whip has not played; with the count of one below, it plays
		// between 0.7 and 1.3 seconds after the hide taps.
		Host.Wait(0.7f);
		Assert.False(Has(Since(mark), "play ", "mouse_whip"));
		Host.Wait(0.6f);
		List<string> lines = Since(mark);
		Assert.Equal(DESmouseStatus.idle, Status<DESmouseStatus>(mouse));
		// The mouse_anim lines, by their last word, must be exactly show, play, hide, none in that
		// order.
		Assert.Equal(new[] { "show", "play", "hide", "none" }, lines.Where(l => l.StartsWith("anim ") && l.Contains("mouse_anim")).Select(l => l.Split(' ').Last()));
		Assert.Equal(1, Count(lines, "play ", "mouse mouse_popp"));
		Assert.Equal(1, Count(lines, "play ", "mouse mouse_whip"));
	}

	[Fact]
	public void ShelfBoardFallsWithItsObjectsAndIsMotoredBack()
	{
		Bath();
		var shelf = Figure<DESshelve>("shelf");
		var board = Part("shelf/shelf_board").GetComponent<Rigidbody2D>();
		Transform bottle = Part("shelf/shelf_bottle");
		Vector3 rest = bottle.localPosition;
		int mark = Trace.Lines.Count;
		Host.Tap("Bath/shelf");
		// One second after the tap the board must hang at 75 degrees, to one decimal place, as a
		// dynamic body.
		Host.Wait(1f);
		Assert.Equal(DESshelveStatus.fall, Status<DESshelveStatus>(shelf));
		Assert.Equal(RigidbodyType2D.Dynamic, board.bodyType);
		Assert.Equal(75f, board.rotation, 1);
		// The bottle has dropped more than 3 units below its rest.
		Assert.True(bottle.localPosition.y < rest.y - 3f);
		List<string> lines = Since(mark);
		// Exactly three splash sounds play during the fall, besides the bottle's ping.
		Assert.Equal(3, Count(lines, "play ", "shelf_splash"));
		Assert.True(Has(lines, "play ", "shelf_bottle shelf_ping"));
		Host.Tap("Bath/shelf");
		Host.Tap("Bath/shelf");
		// Two taps during the fall start the reset.
		Assert.Equal(DESshelveStatus.reset, Status<DESshelveStatus>(shelf));
		Host.Wait(0.5f);
		// Half a second into the reset the board is on its way back, between 10 and 70 degrees.
		Assert.InRange(board.rotation, 10f, 70f);
		Host.Wait(2f);
		Assert.Equal(DESshelveStatus.idle, Status<DESshelveStatus>(shelf));
		// At idle the board is static again at 0 degrees and the bottle is exactly back at its
		// rest.
		Assert.Equal(RigidbodyType2D.Static, board.bodyType);
		Assert.Equal(0f, board.rotation, 1);
		Assert.Equal(rest, bottle.localPosition);
		// Left alone, the fall ends by itself after 5 to 10 seconds.
		Host.Tap("Bath/shelf");
		Host.Wait(12f);
		Assert.Equal(DESshelveStatus.idle, Status<DESshelveStatus>(shelf));
		Assert.Equal(rest, bottle.localPosition);
		Since(mark);
	}

	[Fact]
	public void ShowerRainsFromARandomHeadAndFadesAfterItsTime()
	{
		Bath();
		var shower = Figure<DESshower>("shower");
		var source = shower.GetComponent<AudioSource>();
		var heads = new[] { "sieve", "can", "umbrella" };
		var can = Part("shower/shower_particle/head_can").GetComponent<Rigidbody2D>();
		int mark = Trace.Lines.Count;
		var chosen = new List<string>();
		// Three rounds; since the sorted choices must equal the sorted heads, each head is chosen
		// exactly once.
		for (int i = 0; i < 3; i++)
		{
			int at = Trace.Lines.Count;
			Host.Tap("Bath/shower");
			Assert.Equal(DESshowerStatus.rain, Status<DESshowerStatus>(shower));
			Host.Wait(0.6f);
			// Single fails unless exactly one of the three heads is shown in this round.
			string head = heads.Single(h => Has(Since(at), "show ", "head_" + h));
			chosen.Add(head);
			Assert.True(Has(Since(at), "play ", "shower shower_" + head));
			// While raining the volume is 1, and the chosen head's particle system emits 750 per
			// second.
			Assert.Equal(1f, source.volume, 2);
			Assert.Equal(750f, Part("shower/shower_particle/head_" + head + "/particle_" + head).GetComponent<ParticleSystem>().emission.rateOverTime.constant);
			// Only the can is checked for tilt; after each round it is back at 0.
			if (head == "can") Assert.NotEqual(0f, can.rotation);
			Host.Tap("Bath/shower");
			Host.Wait(0.6f);
			// A second tap and 0.6 seconds give idle, silence and a stopped source.
			Assert.Equal(DESshowerStatus.idle, Status<DESshowerStatus>(shower));
			Assert.Equal(0f, source.volume, 2);
			Assert.False(source.isPlaying);
			Assert.Equal(0f, can.rotation);
		}
		Assert.Equal(heads.OrderBy(h => h), chosen.OrderBy(h => h));
		List<string> lines = Since(mark);
		// Each round hides the sprinkler head once and shows it once again.
		Assert.Equal(3, Count(lines, "hide ", "head_sprinkler"));
		Assert.Equal(3, Count(lines, "show ", "head_sprinkler"));
		// Left alone, the rain lasts past 45.5 seconds and is then fading; 3.2 seconds more and
		// the shower is idle with all emission at 0.
		Host.Tap("Bath/shower");
		Host.Wait(45.5f);
		Assert.Equal(DESshowerStatus.fade, Status<DESshowerStatus>(shower));
		Host.Wait(3.2f);
		Assert.Equal(DESshowerStatus.idle, Status<DESshowerStatus>(shower));
		Assert.False(source.isPlaying);
		Assert.All(heads, h => Assert.Equal(0f, Part("shower/shower_particle/head_" + h + "/particle_" + h).GetComponent<ParticleSystem>().emission.rateOverTime.constant));
		Since(mark);
	}

	[Fact]
	public void SingerCyclesFoamMaskBellWithTheMouthOnTheNotes()
	{
		Bath();
		var singer = Figure<DESsinger>("singer");
		var bell = Part("singer/singer_bell").GetComponentInChildren<Collider>();
		Transform mouth = Part("singer/singer_mouth/singer_mouthOpen");
		int mark = Trace.Lines.Count;
		// Each tap moves to the next of foam, mask and bell; one second later the status, its
		// sprite, its clip and both mouth sprites are checked.
		foreach (var status in new[] { DESsingerStatus.foam, DESsingerStatus.mask, DESsingerStatus.bell })
		{
			int at = Trace.Lines.Count;
			Host.Tap("Bath/singer");
			Host.Wait(1f);
			List<string> lines = Since(at);
			Assert.Equal(status, Status<DESsingerStatus>(singer));
			Assert.True(Has(lines, "show ", "singer/singer_" + status));
			Assert.True(Has(lines, "play ", "singer singer_" + status));
			Assert.True(Has(lines, "show ", "singer_mouthOpen"));
			Assert.True(Has(lines, "show ", "singer_mouthClosed"));
			// The bell's collider is enabled only in the bell status.
			Assert.Equal(status == DESsingerStatus.bell, bell.enabled);
		}
		// After the bell step the open mouth's y scale lies between 0.3 and 0.81.
		Assert.InRange(mouth.localScale.y, 0.3f, 0.81f);
		Host.Wait(2.5f);
		// 2.5 seconds later the song is still playing.
		Assert.True(singer.GetComponent<AudioSource>().isPlaying);
		// A fourth tap returns to idle and stops the sound.
		Host.Tap("Bath/singer");
		Host.Wait(0.5f);
		List<string> all = Since(mark);
		Assert.Equal(DESsingerStatus.idle, Status<DESsingerStatus>(singer));
		Assert.False(bell.enabled);
		Assert.False(singer.GetComponent<AudioSource>().isPlaying);
		// singer_body is set to play and then to idle, once each, over the whole run.
		Assert.Equal(new[] { "play", "idle" }, all.Where(l => l.StartsWith("anim ") && l.Contains("singer_body")).Select(l => l.Split(' ').Last()));
		// The last line naming singer/singer_bell must be a hide of it: the bell ends hidden.
		Assert.EndsWith("singer_bell", all.Last(l => l.Contains("singer/singer_bell")));
		Assert.StartsWith("hide", all.Last(l => l.Contains("singer/singer_bell")));
	}

	[Fact]
	public void ToiletOpensAndTheFlushBringsTheCreatureBackToPlay()
	{
		Bath();
		var toilet = Figure<DEStoilet>("toilet");
		var flush = Figure<DESflush>("flush");
		var handle = Part("flush/content/flush_chain/flush_handle").GetComponent<Rigidbody2D>();
		int mark = Trace.Lines.Count;
		Host.Tap("Bath/toilet");
		Host.Tap("Bath/toilet");
		// Two taps give show; half a second later the toilet is in play.
		Assert.Equal(DEStoiletStatus.show, Status<DEStoiletStatus>(toilet));
		Host.Wait(0.5f);
		Assert.Equal(DEStoiletStatus.play, Status<DEStoiletStatus>(toilet));
		Host.Wait(2f);
		List<string> lines = Since(mark);
		// The first two toilet_lid show lines, by their last path part, are toilet_closed then
		// toilet_open.
		Assert.Equal(new[] { "toilet_closed", "toilet_open" }, lines.Where(l => l.StartsWith("show ") && l.Contains("toilet_lid")).Take(2).Select(l => l.Split('/').Last()));
		Assert.True(Has(lines, "play ", "toilet toilet_show"));
		Assert.True(Has(lines, "play ", "toilet toilet_loop"));
		Assert.True(Has(lines, "show ", "toilet_half"));
		mark = Trace.Lines.Count;
		// Tapping the flush sets the toilet to flush and the flush to force at once.
		Host.Tap("Bath/flush");
		Host.Tap("Bath/flush");
		Assert.Equal(DEStoiletStatus.flush, Status<DEStoiletStatus>(toilet));
		Assert.Equal(DESflushStatus.force, Status<DESflushStatus>(flush));
		Host.Wait(0.5f);
		// The handle's body has turned half a second after the pull.
		Assert.NotEqual(0f, handle.rotation);
		Host.Wait(3f);
		lines = Since(mark);
		Assert.Equal(1, Count(lines, "play ", "flush flush_pull"));
		Assert.True(Has(lines, "stop ", "toilet toilet_loop"));
		Assert.True(Has(lines, "anim ", "toilet_creature play"));
		Assert.True(Has(lines, "play ", "toilet_creature toilet_creature"));
		Assert.True(Has(lines, "anim ", "toilet_creature none"));
		Assert.Equal(DEStoiletStatus.play, Status<DEStoiletStatus>(toilet));
		Assert.Equal(DESflushStatus.idle, Status<DESflushStatus>(flush));
		// Since the flush mark, toilet_loop plays exactly once: it is stopped for the creature and
		// started once again when the toilet is back in play.
		Assert.Equal(1, Count(lines, "play ", "toilet toilet_loop"));
		Host.Tap("Bath/toilet");
		Host.Wait(0.2f);
		// In play a single tap gives idle within 0.2 seconds, and the sound stops.
		Assert.Equal(DEStoiletStatus.idle, Status<DEStoiletStatus>(toilet));
		Assert.False(toilet.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void TubAndWalrusStepThroughTheirTracks()
	{
		Bath();
		var tub = Figure<DEStub>("tub");
		var walrus = Figure<DESwalrus>("bath_walrus");
		Transform corpus = Part("tub/+ tub_corpus");
		var hat = Part("bath_walrus/walrus_hat_anim/walrus_hat").GetComponent<Rigidbody2D>();
		Transform foam = Part("bath_walrus/walrus_foam");
		// The corpus height at rest, to see it rise during show.
		float floor = corpus.localPosition.y;
		int mark = Trace.Lines.Count;
		Host.Tap("Bath/tub");
		Host.Tap("Bath/tub");
		Assert.Equal(DEStubStatus.show, Status<DEStubStatus>(tub));
		Host.Wait(0.2f);
		// 0.2 seconds into show the body is more than 0.2 above its rest; 0.8 seconds in, the tub
		// has reached step01.
		Assert.True(corpus.localPosition.y > floor + 0.2f);
		Host.Wait(0.6f);
		Assert.Equal(DEStubStatus.step01, Status<DEStubStatus>(tub));
		Host.Tap("Bath/bath_walrus");
		Host.Wait(0.2f);
		Assert.Equal(DESwalrusStatus.step01, Status<DESwalrusStatus>(walrus));
		// The walrus hat's body is turned between 1 and 60 degrees during step01.
		Assert.InRange(hat.rotation, 1f, 60f);
		Host.Wait(2f);
		Host.Tap("Bath/tub");
		Host.Tap("Bath/bath_walrus");
		Host.Wait(2f);
		// A further tap on each moves both to step02.
		Assert.Equal(DEStubStatus.step02, Status<DEStubStatus>(tub));
		Assert.Equal(DESwalrusStatus.step02, Status<DESwalrusStatus>(walrus));
		// Foam items exist under walrus_foam during step02 and are all gone after idle.
		Assert.NotEmpty(foam.GetComponentsInChildren<DESwalrusFoamItem>());
		List<string> lines = Since(mark);
		Assert.True(Has(lines, "play ", "tub_corpus tub_show"));
		Assert.True(Has(lines, "play ", "tub_corpus tub_loop"));
		foreach (string side in new[] { "left", "right" })
		{
			// Each side plays its own step01 and step02 clips.
			Assert.True(Has(lines, "play ", "+ tub_" + side + " tub_" + side + "_step01"));
			Assert.True(Has(lines, "play ", "+ tub_" + side + " tub_" + side + "_step02"));
		}
		Assert.True(Has(lines, "play ", "bath_walrus walrus_step01"));
		Assert.True(Has(lines, "play ", "bath_walrus walrus_step02"));
		// walrus_body is set to walk and then run, and nothing else.
		Assert.Equal(new[] { "walk", "run" }, lines.Where(l => l.StartsWith("anim ") && l.Contains("walrus_body")).Select(l => l.Split(' ').Last()));
		Assert.True(Has(lines, "anim ", "walrus_arm play"));
		mark = Trace.Lines.Count;
		Host.Tap("Bath/tub");
		Host.Tap("Bath/bath_walrus");
		Host.Wait(1f);
		lines = Since(mark);
		Assert.Equal(DEStubStatus.idle, Status<DEStubStatus>(tub));
		Assert.Equal(DESwalrusStatus.idle, Status<DESwalrusStatus>(walrus));
		Assert.True(Has(lines, "stop ", "tub_corpus tub_loop"));
		Assert.True(Has(lines, "stop ", "bath_walrus walrus_step02"));
		Assert.True(Has(lines, "anim ", "walrus_body idle"));
		Assert.True(Has(lines, "anim ", "walrus_arm idle"));
		Assert.Empty(foam.GetComponentsInChildren<DESwalrusFoamItem>());
	}

	[Fact]
	public void TubFeetLiftAndLandInStep02()
	{
		Bath();
		var tub = Figure<DEStub>("tub");
		var corpus = Part("tub/+ tub_corpus").GetComponent<Rigidbody2D>();
		Transform[] feet = { Part("tub/+ tub_corpus/+ tub_left/tub_foot"), Part("tub/+ tub_corpus/+ tub_right/tub_foot") };
		Host.Tap("Bath/tub");
		Host.Tap("Bath/tub");
		Host.Wait(1.5f);
		Host.Tap("Bath/tub");
		// Two taps and 1.5 seconds, then a third tap, must give step02.
		Assert.Equal(DEStubStatus.step02, Status<DEStubStatus>(tub));
		// A hop turns the body up on its lever: the feet leave the ground and wobble off their
		// 8 degrees; back on the floor they stand at 8 again.
		bool lifted = false, landed = false;
		// Up to 400 steps of 0.02 seconds, 8 seconds in all, to see a lift and then a landing; the
		// status must stay step02 throughout.
		for (int i = 0; i < 400 && !landed; i++)
		{
			Host.Wait(0.02f);
			Assert.Equal(DEStubStatus.step02, Status<DEStubStatus>(tub));
			// Lifted: the corpus below -0.5 degrees and both feet more than 3 degrees off 8.
			// Landed counts only after a lift: the corpus above -0.01 and both feet within 0.1 of
			// 8.
			if (corpus.rotation < -0.5f && feet.All(f => Mathf.Abs(Mathf.DeltaAngle(8f, f.localEulerAngles.z)) > 3f)) lifted = true;
			else if (lifted && corpus.rotation > -0.01f && feet.All(f => Mathf.Abs(Mathf.DeltaAngle(8f, f.localEulerAngles.z)) < 0.1f)) landed = true;
		}
		Assert.True(lifted);
		Assert.True(landed);
		// Back to idle in mid-air: the feet are put back at 8 degrees.
		for (int i = 0; i < 400 && feet.Any(f => Mathf.Abs(Mathf.DeltaAngle(8f, f.localEulerAngles.z)) < 3f); i++) Host.Wait(0.02f);
		Host.Tap("Bath/tub");
		Assert.Equal(DEStubStatus.idle, Status<DEStubStatus>(tub));
		Assert.All(feet, f => Assert.Equal(8f, f.localEulerAngles.z, 1));
	}

	[Fact]
	public void LightSwitchCutsTheRunningTrickSceneAndFlush()
	{
		Bath();
		var toilet = Figure<DEStoilet>("toilet");
		// The toilet is opened, the flush pulled, a duck trick and the porthole's change started,
		// then the switch is tapped.
		Host.Tap("Bath/toilet");
		Host.Wait(1f);
		Host.Tap("Bath/flush");
		Host.Wait(0.5f);
		Host.Tap("Bath/duck");
		Host.Tap("Bath/hole");
		int mark = Trace.Lines.Count;
		Host.Tap("Bath/switch");
		Host.Wait(0.5f);
		List<string> lines = Since(mark);
		// Within half a second the duck is back at none.
		Assert.Equal(DESduckStatus.none, Status<DESduckStatus>(Figure<DESduck>("duck")));
		Assert.True(Has(lines, "anim ", "duck_anim none"));
		// The porthole's hide runs five times faster: the fish is already coming.
		Assert.Equal(DESholeStatus.fish, Status<DESholeStatus>(Figure<DEShole>("hole")));
		Assert.True(Has(lines, "anim ", "hole_anim/fish show"));
		// The toilet is idle and its creature's animation is set to none.
		Assert.Equal(DEStoiletStatus.idle, Status<DEStoiletStatus>(toilet));
		Assert.True(Has(lines, "anim ", "toilet_creature none"));
		// Three seconds on, nothing restarts: neither the creature's sound nor the toilet loop
		// plays after the switch.
		Host.Wait(3f);
		lines = Since(mark);
		Assert.Equal(DEStoiletStatus.idle, Status<DEStoiletStatus>(toilet));
		Assert.False(Has(lines, "play ", "toilet_creature"));
		Assert.False(Has(lines, "play ", "toilet toilet_loop"));
	}

	[Fact]
	public void TubAndWalrusPartsComeBackToRestWithIdle()
	{
		Bath();
		var torso = Part("bath_walrus/walrus_torso").GetComponent<Animator>();
		Transform tail = Part("bath_walrus/walrus_tail/tail");
		var hat = Part("bath_walrus/walrus_hat_anim/walrus_hat").GetComponent<Rigidbody2D>();
		Transform foot = Part("tub/+ tub_corpus/+ tub_right/tub_foot");
		// Three taps, two seconds apart, set the walrus torso's animator speed to 2, then 4, then
		// 1.
		foreach (float speed in new[] { 2f, 4f, 1f })
		{
			Host.Tap("Bath/bath_walrus");
			Host.Wait(2f);
			Assert.Equal(speed, torso.speed);
		}
		Host.Wait(2f);
		// Two seconds later the tail is at 0 degrees, to one decimal place.
		Assert.Equal(0f, tail.localEulerAngles.z, 1);
		// For six seconds the hat's body stays at 0 degrees.
		for (int i = 0; i < 30; i++)
		{
			Host.Wait(0.2f);
			Assert.Equal(0f, hat.rotation, 1);
		}
		// Left at idle, the tail only twitches a few degrees now and then.
		for (int i = 0; i < 30; i++)
		{
			Host.Wait(1f);
			Assert.InRange(Mathf.DeltaAngle(0f, tail.localEulerAngles.z), -20f, 20f);
		}
		// The foot stands at its own angle while grounded and is put back to it at rest.
		Host.Tap("Bath/tub");
		// Here a single tap and 1.5 seconds reach step01, with the foot at 8 degrees.
		Host.Wait(1.5f);
		Assert.Equal(DEStubStatus.step01, Status<DEStubStatus>(Figure<DEStub>("tub")));
		Assert.Equal(8f, foot.localEulerAngles.z, 1);
		// Two more taps and half a second later the foot is still at 8.
		Host.Tap("Bath/tub");
		Host.Tap("Bath/tub");
		Host.Wait(0.5f);
		Assert.Equal(8f, foot.localEulerAngles.z, 1);
		Since(0);
	}
}
