// The bath's figures, built in code as the bath scene would hold them: duck, porthole, mirror
// with its octopus, mouse, shelf, shower, singer, toilet with its flush, tub and walrus. Only what
// their code looks up is here; art and sound are blank placeholders.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using landaRia.Project;
using landaRia.Project.Bath;
using landaRia.Utilities.Audio;
using landaRia.Utilities.Manager;

namespace landaRia.Host
{
	public static partial class House
	{
		/// <remarks>
		/// Bodies the stand-in would let fall through what they lie on (it resolves no contacts)
		/// hang on a hinge instead (Build.Hinge), and the limit they rest on stands for it.
		/// </remarks>
		static partial void BuildBath(Transform scene, DESroom room)
		{
			// The room's master track loops, so its clients hear each pass begin again.
			room.GetComponent<AudioSource>().loop = true;
			// Copies of these are made while the figures run; their holder stays inactive so the
			// originals never run themselves.
			var prefabs = Build.Object(scene, "prefabs");
			prefabs.SetActive(false);

			BathDuck(scene);
			// Only the porthole and the walrus make copies, so only they are handed the prefab
			// holder.
			BathHole(scene, prefabs.transform);
			BathMirror(scene);
			BathMouse(scene);
			BathShelf(scene);
			BathShower(scene);
			BathSinger(scene);
			BathToilet(scene);
			BathTub(scene);
			BathWalrus(scene, prefabs.transform);
		}


		/// <summary>Notes as the inspector holds them: one "note, start, end" line (tabs between) per note.</summary>
		static string Notes(params (int note, float start, float end)[] notes) =>
			string.Join("\n", notes.Select(n => n.note + "\t" + n.start.ToString(CultureInfo.InvariantCulture) + "\t" + n.end.ToString(CultureInfo.InvariantCulture)));


		/// <summary>A short four-note phrase, repeated over the seconds.</summary>
		static string Phrase(float seconds)
		{
			var notes = new List<(int, float, float)>();
			// The pitches cycle with i % 4, so a phrase longer than four notes starts over at 60.
			int[] pitches = { 60, 64, 67, 72 };
			// One note every half second, each 0.25 long, while the note's end plus 0.1 still
			// falls inside the seconds. Phrase(4f) gives 8 notes (the last 3.55 to 3.8),
			// Phrase(3f) gives 6 and Phrase(6f) gives 12. For 0.4 seconds or less no note is
			// added.
			for (int i = 0; i * 0.5f + 0.4f < seconds; i++) notes.Add((pitches[i % 4], i * 0.5f + 0.05f, i * 0.5f + 0.3f));
			// Notes writes every time with the invariant culture, so a locale that uses a decimal
			// comma still writes "0.05".
			return Notes(notes.ToArray());
		}

		static void BathDuck(Transform scene)
		{
			var duck = Build.Object<DESduck>(scene, "duck", -4f, 2.5f);
			// The duck, the porthole and the toilet end a running reaction on the light switch themselves.
			duck.switchFirst = false;
			Build.Audio(duck.gameObject, false, ("Bath/duck_salto", 1.2f), ("Bath/duck_moo", 1f), ("Bath/duck_dive", 1.4f), ("Bath/duck_xmas", 1f));
			Build.Touch(duck.transform, "touch", 0f, 0f, 1f, 0.8f);
			var anim = Build.Object<DESduckAnim>(duck.transform, "duck_anim");
			var controller = Build.Animator(anim.gameObject, "duck", ("none", 1f, null, true), ("salto", 1.5f, "none", false), ("moo", 1.2f, "none", false),
				("dive", 2f, "none", false), ("xmas", 1.5f, "none", false));
			// The tricks carry the mecanim events; leaving the rest state must not end a trick.
			controller.behaviourTypes.Clear();
			foreach (AnimatorState state in controller.states.Where(s => s.name != "none")) state.behaviours.Add(ScriptableObject.CreateInstance<DESmecanimEvent>());
			Build.Sprite(anim.transform, "duck_corpus", 0f, 0f, 1f, 0.8f);
			var xmas = Build.Object<DESduckXmas>(anim.transform, "duck_xmas");
			Build.Sprite(xmas.transform, "duck_xmas_cap", 0f, 0.4f, 0.4f, 0.3f);
			Build.Sprite(xmas.transform, "duck_xmas_collar", 0f, 0f, 0.5f, 0.1f);
		}

		static void BathHole(Transform scene, Transform prefabs)
		{
			var hole = Build.Object<DEShole>(scene, "hole", -1.5f, 2.5f);
			// Like the duck, the porthole ends a running switch reaction itself.
			hole.switchFirst = false;
			Build.Audio(hole.gameObject, false, ("Bath/hole_boat", 1.5f), ("Bath/hole_fish", 1.2f), ("Bath/hole_island", 1.8f));
			Build.Touch(hole.transform, "touch", 0f, 0f, 1.6f, 1.6f);
			var anim = Build.Object<DESholeAnim>(hole.transform, "hole_anim");
			var sealine = Build.Object<DESholeSealine>(anim.transform, "sealine", 0f, 0f);
			Build.Sprite(sealine.transform, "hole_sea", 0f, -0.5f, 1.6f, 1f);

			(string state, float seconds, string next, bool loop)[] states = { ("none", 1f, null, true), ("show", 1f, "play", false), ("play", 4f, null, true), ("hide", 1f, "none", false) };

			// The boat, the fish and the island share the state list above. Show runs once and
			// leads into the looping play; hide runs once and leads back to none.
			var boat = Build.Object<DESholeClip>(anim.transform, "boat");
			boat.Set("seaLevel", DESholeLevel.swim).Set("audioTime", 0.1f);
			Build.Animator(boat.gameObject, "hole_boat", states);
			Build.Sprite(boat.transform, "boat_corpus", 0f, 0f, 0.8f, 0.5f);
			var smoke = Build.Object<DESholeBoatSmoke>(boat.transform, "boat_smoke", 0.2f, 0.4f);
			Build.Animator(smoke.gameObject, "boat_smoke", ("none", 1f, null, true), ("play", 1.5f, null, true));
			Build.Sprite(smoke.transform, "smoke", 0f, 0f, 0.3f, 0.3f);

			var fish = Build.Object<DESholeClip>(anim.transform, "fish");
			fish.Set("seaLevel", DESholeLevel.dive).Set("audioTime", 0.2f);
			Build.Animator(fish.gameObject, "hole_fish", states);
			Build.Sprite(fish.transform, "fish_corpus", 0f, 0f, 0.8f, 0.4f);
			var eyes = Build.Object<DESholeFishEyes>(fish.transform, "fish_eyes", 0.25f, 0.05f);
			Build.Sprite(eyes.transform, "open", 0f, 0f, 0.1f, 0.1f);
			Build.Sprite(eyes.transform, "closed", 0f, 0f, 0.1f, 0.05f);
			var fin = Build.Object<DESholeFishFin>(fish.transform, "fish_fin", -0.1f, 0.2f);
			Build.Sprite(fin.transform, "fin", 0f, 0.1f, 0.2f, 0.2f);
			var mouth = Build.Object<DESholeFishMouth>(fish.transform, "fish_mouth", 0.4f, -0.05f);
			Build.Sprite(mouth.transform, "closed", 0f, 0f, 0.1f, 0.05f);
			Build.Sprite(mouth.transform, "open", 0f, 0f, 0.1f, 0.1f);
			// The bubble lies under the inactive holder, so only the copies made from it while the
			// mouth runs are live.
			var bubble = Build.Sprite(prefabs, "fish_bubble", 0f, 0f, 0.1f, 0.1f);
			bubble.gameObject.AddComponent<DESholeFishBubble>();
			mouth.mouthBubble = bubble.gameObject;

			var island = Build.Object<DESholeIsland>(anim.transform, "island");
			island.Set("seaLevel", DESholeLevel.fly).Set("audioTime", 0.3f);
			Build.Animator(island.gameObject, "hole_island", states);
			Build.Sprite(island.transform, "corpus", 0f, 0f, 0.8f, 0.4f);
			Build.Sprite(island.transform, "submarine", 0.3f, -0.3f, 0.4f, 0.2f);
		}

		static void BathMirror(Transform scene)
		{
			var mirror = Build.Object<DESmirror>(scene, "mirror", 1.5f, 2.5f);
			var audio = Build.Audio(mirror.gameObject, true, ("Bath/mirror_concertina", 6f));
			audio.GetComponent<AudioSource>().loop = true;
			// Phrase(6f) fills the 6-second track with 12 notes; the last one ends at 5.8.
			Build.Midi(mirror.gameObject, Phrase(6f));
			Build.Touch(mirror.transform, "touch", 0f, 0f, 1.4f, 1.8f);
			var anim = Build.Object<DESmirrorAnim>(mirror.transform, "mirror_anim");
			Build.Sprite(anim.transform, "mirror_frame", 0f, 0f, 1.4f, 1.8f);

			var octopus = Build.Object<DESmirrorOctopusAll>(anim.transform, "octopus");
			var body = Build.Sprite(octopus.transform, "octopus", 0f, 0f, 1f, 1f);
			Build.Sprite(octopus.transform, "concertina", 0f, -0.5f, 0.6f, 0.3f);
			// The eyes sit inside the octopus sprite; they are taken out of its sprite group.
			var eyes = Build.Object<DESmirrorOctopusEyes>(body.transform, "octopus_eyes", 0f, 0.2f);
			Build.Sprite(eyes.transform, "open", 0f, 0f, 0.4f, 0.15f);
			Build.Sprite(eyes.transform, "closed", 0f, 0f, 0.4f, 0.05f);
			for (int i = 0; i < 2; i++)
			{
				// x = -0.1 + 0.2 * i puts the two pupils at -0.1 and 0.1. They sit on the octopus
				// itself, not under the eyes object.
				var pupil = Build.Object<DESmirrorOctopusPupil>(octopus.transform, "octopus_pupil" + i, -0.1f + 0.2f * i, 0.2f);
				Build.Sprite(pupil.transform, "pupil", 0f, 0f, 0.05f, 0.05f);
			}
			var arm = Build.Object<DESmirrorOctopusArm>(octopus.transform, "octopus_arm", 0.3f, -0.3f);
			Build.Animator(arm.gameObject, "octopus_arm", ("none", 1f, null, true), ("play", 2f, null, true));

			var concertina = Build.Object<DESmirrorConcertina>(octopus.transform, "mirror_concertina", 0f, -0.5f);
			Build.Sprite(concertina.transform, "concertina_open", 0f, 0f, 0.6f, 0.3f);
			Build.Sprite(concertina.transform, "concertina_closed", 0f, 0f, 0.4f, 0.3f);
		}

		static void BathMouse(Transform scene)
		{
			var mouse = Build.Object<DESmouse>(scene, "mouse", -4.5f, -3f);
			Build.Audio(mouse.gameObject, false, ("Bath/mouse_popp", 0.5f), ("Bath/mouse_whip", 0.4f));
			Build.Touch(mouse.transform, "touch", 0f, 0f, 0.8f, 0.6f);
			var anim = Build.Object<DESmouseAnim>(mouse.transform, "mouse_anim");
			Build.Animator(anim.gameObject, "mouse", ("none", 1f, null, true), ("show", 1f, "play", false), ("play", 2f, null, true), ("hide", 1.2f, "none", false));
			Build.Sprite(anim.transform, "mouse_corpus", 0f, 0f, 0.6f, 0.4f);
		}

		static void BathShelf(Transform scene)
		{
			var shelf = Build.Object<DESshelve>(scene, "shelf", -2.5f, 1f);
			Build.Touch(shelf.transform, "touch", 0f, 0.35f, 2.2f, 0.7f);
			// The board turns down about its right end and is motored back up.
			var board = Build.Body(shelf.transform, "shelf_board", 0f, 0f, RigidbodyType2D.Static, 2f, 0.1f);
			board.mass = 2f;
			board.gameObject.AddComponent<DESshelveBoard>();
			// The anchor at x 1 is the right end of the 2-wide board.
			var hinge = Build.Hinge(board, 1f, 0f, 0f, 75f).GetComponent<HingeJoint2D>();
			hinge.motor = new JointMotor2D { motorSpeed = -60f, maxMotorTorque = 1000f };
			Build.Sprite(board.transform, "board", 0f, 0f, 2f, 0.1f);
			string[] objects = { "shelf_bottle", "shelf_sponge", "shelf_brush" };
			for (int i = 0; i < objects.Length; i++)
			{
				// x = -0.7 + 0.6 * i sets the bottle, sponge and brush at -0.7, -0.1 and 0.5 along
				// the board.
				var item = Build.Body(shelf.transform, objects[i], -0.7f + 0.6f * i, 0.3f, RigidbodyType2D.Static, 0.3f, 0.5f);
				item.gameObject.AddComponent<DESshelveObject>();
				Build.Audio(item.gameObject, false, ("Bath/shelf_splash", 0.6f), ("Bath/shelf_ping", 0.3f));
				Build.Sprite(item.transform, objects[i] + "_sprite", 0f, 0f, 0.3f, 0.5f);
			}
		}

		static void BathShower(Transform scene)
		{
			var shower = Build.Object<DESshower>(scene, "shower", 3f, 2.8f);
			var audio = Build.Audio(shower.gameObject, false, ("Bath/shower_sieve", 4f), ("Bath/shower_can", 4f), ("Bath/shower_umbrella", 4f));
			audio.GetComponent<AudioSource>().loop = true;
			Build.Touch(shower.transform, "touch", 0f, 0f, 1f, 0.8f);
			Build.Sprite(shower.transform, "head_sprinkler", 0f, 0f, 0.6f, 0.4f);
			var particle = Build.Object<DESshowerParticle>(shower.transform, "shower_particle");
			foreach (string head in new[] { "sieve", "can", "umbrella" })
			{
				Transform parent;
				if (head == "can")
				{
					// The can hangs from its handle and swings when it is kicked.
					var can = Build.Body(particle.transform, "head_can", 0f, -0.2f, RigidbodyType2D.Static, 0.4f, 0.4f);
					can.mass = 20f;
					can.angularDrag = 1f;
					// The anchor 0.3 above the centre lies above the top of the 0.4-high can
					// (0.2), so the can hangs below its pivot. The last two figures bound the
					// swing to 60 degrees either way.
					Build.Hinge(can, 0f, 0.3f, -60f, 60f);
					can.gameObject.AddComponent<tk2dSprite>();
					parent = can.transform;
				}
				else parent = Build.Sprite(particle.transform, "head_" + head, 0f, 0f, 0.6f, 0.3f).transform;
				// The emission module is a handle onto the particle system, so setting the rate on
				// this local copy takes effect. At 0 the head emits nothing over time.
				ParticleSystem.EmissionModule emission = Build.Object<ParticleSystem>(parent, "particle_" + head, 0f, -0.3f).emission;
				emission.rateOverTime = 0f;
			}
		}

		static void BathSinger(Transform scene)
		{
			var singer = Build.Object<DESsinger>(scene, "singer", 1f, 0.3f);
			Build.Audio(singer.gameObject, false, ("Bath/singer_foam", 3f), ("Bath/singer_mask", 3f), ("Bath/singer_bell", 3f)).GetComponent<AudioSource>().loop = true;
			// There is one note list per looping track. Each Phrase(3f) is 6 notes within its 3
			// seconds.
			Build.Midi(singer.gameObject, Phrase(3f), Phrase(3f), Phrase(3f));
			Build.Touch(singer.transform, "touch", 0f, 0f, 1.2f, 1.6f);
			Build.Sprite(singer.transform, "singer_foam", 0f, 0.6f, 0.8f, 0.4f);
			Build.Sprite(singer.transform, "singer_mask", 0f, 0.3f, 0.6f, 0.3f);
			var bell = Build.Sprite(singer.transform, "singer_bell", 0.4f, 0.6f, 0.3f, 0.3f);
			Build.Object<Collider>(bell.transform, "bell_collider").enabled = false;
			var body = Build.Object<DESsingerBody>(singer.transform, "singer_body");
			Build.Animator(body.gameObject, "singer_body", ("none", 1f, null, true), ("idle", 2f, null, true), ("play", 1f, null, true));
			var eyes = Build.Object<DESsingerEyes>(singer.transform, "singer_eyes", 0f, 0.4f);
			Build.Sprite(eyes.transform, "open", 0f, 0f, 0.4f, 0.1f);
			Build.Sprite(eyes.transform, "closed", 0f, 0f, 0.4f, 0.05f);
			var mouth = Build.Object<DESsingerMouth>(singer.transform, "singer_mouth", 0f, 0.1f);
			mouth.scaleFactor = 0.5f;
			mouth.scaleMinimum = 0.3f;
			Build.Sprite(mouth.transform, "singer_mouthClosed", 0f, 0f, 0.3f, 0.05f);
			Build.Sprite(mouth.transform, "singer_mouthOpen", 0f, 0f, 0.3f, 0.2f);
		}

		static void BathToilet(Transform scene)
		{
			var toilet = Build.Object<DEStoilet>(scene, "toilet", 3f, -1.8f);
			toilet.switchFirst = false;
			Build.Audio(toilet.gameObject, true, ("Bath/toilet_loop", 4f), ("Bath/toilet_show", 0.6f));
			// There is one note list per track: Phrase(4f), 8 notes, for the 4-second loop, and a
			// single note from 0.1 to 0.3 s for the 0.6-second show.
			Build.Midi(toilet.gameObject, Phrase(4f), Notes((60, 0.1f, 0.3f)));
			Build.Touch(toilet.transform, "touch", 0f, 0f, 1.2f, 1.4f);
			var lid = Build.Object<DEStoiletLid>(toilet.transform, "toilet_lid", 0f, 0.6f);
			Build.Sprite(lid.transform, "toilet_closed", 0f, 0f, 1f, 0.2f);
			Build.Sprite(lid.transform, "toilet_open", 0f, 0.4f, 1f, 0.6f);
			Build.Sprite(lid.transform, "toilet_half", 0f, 0.2f, 1f, 0.4f);
			var creature = Build.Object<DEStoiletCreature>(toilet.transform, "toilet_creature", 0f, 0.5f);
			Build.Audio(creature.gameObject, false, ("Bath/toilet_creature", 1.5f));
			Build.Animator(creature.gameObject, "creature", ("none", 1f, null, true), ("play", 3f, "none", false));
			Build.Sprite(creature.transform, "creature", 0f, 0f, 0.6f, 0.6f);

			var flush = Build.Object<DESflush>(scene, "flush", 4.2f, -0.6f);
			Build.Audio(flush.gameObject, false, ("Bath/flush_pull", 1.2f));
			// The touch area is centred 0.6 below the flush, over the handle, rather than at the
			// chain's origin.
			Build.Touch(flush.transform, "touch", 0f, -0.6f, 0.4f, 0.5f);
			var content = Build.Object(flush.transform, "content");
			var chain = Build.Object<DESflushChain>(content.transform, "flush_chain");
			// The handle hangs from the top of the chain.
			var handle = Build.Body(chain.transform, "flush_handle", 0f, -0.6f, RigidbodyType2D.Static, 0.2f, 0.3f);
			handle.mass = 5f;
			handle.angularDrag = 1f;
			// The anchor 1.2 above the handle's centre is its pivot, and the handle swings between
			// -45 and 45 degrees.
			Build.Hinge(handle, 0f, 1.2f, -45f, 45f);
			Build.Sprite(handle.transform, "handle", 0f, 0f, 0.2f, 0.3f);
		}

		static void BathTub(Transform scene)
		{
			var tub = Build.Object<DEStub>(scene, "tub", -2.5f, -2.2f);
			Build.Touch(tub.transform, "touch", 1.1f, 0f, 0.6f, 0.8f);
			var ground = Build.Touch(tub.transform, "ground", 0f, -1f, 3.6f, 0.2f);
			// The strip is 0.2 high and centred 1 below the tub, so its top lies at -0.9.
			ground.tag = "ground";
			// The tub rests on a long lever whose lower limit is the floor.
			var corpus = Build.Body(tub.transform, "+ tub_corpus", 0f, 0f, RigidbodyType2D.Dynamic, 3f, 1.2f);
			corpus.mass = 5f;
			// At 8 from the pivot, the 10 degrees between the limits move the tub by about 8 x
			// 0.17, roughly 1.4.
			Build.Hinge(corpus, 8f, 0f, -10f, 0f);
			corpus.gameObject.AddComponent<DEStubCorpus>();
			Build.Audio(corpus.gameObject, true, ("Bath/tub_loop", 4f), ("Bath/tub_show", 1f));
			// As at the toilet: 8 notes for the 4-second loop and one note for the show.
			Build.Midi(corpus.gameObject, Phrase(4f), Notes((60, 0.1f, 0.3f))).Set("thresholdMin", 0.5f);
			Build.Sprite(corpus.transform, "tub_sprite", 0f, 0f, 3f, 1.2f);
			foreach (string side in new[] { "left", "right" })
			{
				var foot = Build.Object<DEStubFoot>(corpus.transform, "+ tub_" + side, side == "left" ? -1.1f : 1.1f, -0.75f);
				foot.Set("thresholdJump", 0.6f);
				Build.Audio(foot.gameObject, false, ("Bath/tub_" + side + "_step01", 4f), ("Bath/tub_" + side + "_step02", 4f)).GetComponent<AudioSource>().loop = true;
				Build.Midi(foot.gameObject, Phrase(4f), Phrase(4f));
				Build.Sprite(foot.transform, "tub_foot", 0f, 0f, 0.3f, 0.3f).transform.localEulerAngles = new Vector3(0f, 0f, 8f);
				// The trigger sits on the foot itself, where DEStubFoot hears the ground.
				var trigger = foot.gameObject.AddComponent<BoxCollider2D>();
				// The foot sits at -0.75, the offset adds -0.1 and the half size is 0.15, so the
				// trigger spans -1.0 to -0.7 on the tub. At rest it reaches past the ground
				// strip's top at -0.9.
				trigger.offset = new Vector2(0f, -0.1f);
				trigger.size = new Vector2(0.3f, 0.3f);
				trigger.isTrigger = true;
			}
		}

		static void BathWalrus(Transform scene, Transform prefabs)
		{
			var walrus = Build.Object<DESwalrus>(scene, "bath_walrus", -0.3f, -1.2f);
			Build.Audio(walrus.gameObject, true, ("Bath/walrus_step01", 8f), ("Bath/walrus_step02", 8f)).GetComponent<AudioSource>().loop = true;
			Build.Touch(walrus.transform, "touch", 0f, 0.4f, 1f, 1f);
			var torso = Build.Object<DESwalrusTorso>(walrus.transform, "walrus_torso");
			Build.Animator(torso.gameObject, "walrus_torso", ("none", 1f, null, true), ("idle", 2f, null, true));
			Build.Sprite(torso.transform, "torso", 0f, 0f, 1f, 1f);
			var body = Build.Object<DESwalrusBody>(walrus.transform, "walrus_body");
			Build.Animator(body.gameObject, "walrus_body", ("none", 1f, null, true), ("idle", 2f, null, true), ("walk", 2f, null, true), ("run", 2f, null, true));
			var arm = Build.Object<DESwalrusArm>(walrus.transform, "walrus_arm", 0.5f, 0f);
			Build.Animator(arm.gameObject, "walrus_arm", ("none", 1f, null, true), ("idle", 2f, null, true), ("play", 1f, null, true));
			var eyes = Build.Object<DESwalrusEyes>(walrus.transform, "walrus_eyes", 0f, 0.6f);
			Build.Sprite(eyes.transform, "open", 0f, 0f, 0.5f, 0.1f);
			Build.Sprite(eyes.transform, "closed", 0f, 0f, 0.5f, 0.05f);
			for (int i = 0; i < 2; i++)
			{
				var pupil = Build.Object<DESwalrusPupil>(eyes.transform, "walrus_pupil" + i, -0.15f + 0.3f * i, 0f);
				Build.Sprite(pupil.transform, "pupil", 0f, 0f, 0.05f, 0.05f);
			}
			var tail = Build.Object<DESwalrusTail>(walrus.transform, "walrus_tail", -0.6f, -0.3f);
			Build.Sprite(tail.transform, "tail", 0f, 0f, 0.4f, 0.2f);
			// The hat is hinged at its back brim: a kick tips it up, and it falls back onto the head.
			var hat = Build.Object<DESwalrusHat>(walrus.transform, "walrus_hat_anim", 0f, 0.95f);
			var hatBody = Build.Body(hat.transform, "walrus_hat", 0f, 0f, RigidbodyType2D.Dynamic, 0.6f, 0.3f);
			hatBody.mass = 2f;
			// (-0.3, -0.15) is the lower back corner of the 0.6 x 0.3 hat: half its width back and
			// half its height down.
			Build.Hinge(hatBody, -0.3f, -0.15f, 0f, 60f);
			var foam = Build.Object<DESwalrusFoam>(walrus.transform, "walrus_foam", 0f, -0.6f);
			foam.maxCount = 12;
			// Both puffs, 0.3 and 0.6 wide, lie under the inactive holder, so only copies of them
			// run.
			foam.prefab = new[] { "foam_small", "foam_large" }.Select(n =>
			{
				var puff = Build.Sprite(prefabs, n, 0f, 0f, n == "foam_small" ? 0.3f : 0.6f, 0.3f);
				puff.gameObject.AddComponent<DESwalrusFoamItem>();
				return puff.gameObject;
			}).ToArray();
		}
	}
}
