// The roof's figures, built into the roof scene as Unity would load them: each figure with its
// parts, and only what their code looks up (named children, touch colliders, sprites named after
// the enums, bodies, animator states, audio tracks, note lists). Art and sound are blank.
using UnityEngine;
using landaRia.Project;
using landaRia.Project.Bath;
using landaRia.Project.Roof;
using landaRia.Utilities.Audio;
using landaRia.Utilities.Base;

namespace landaRia.Host
{
	public static partial class House
	{
		/// <summary>
		/// Hands the roof scene its figures: the room's music and beat settings first, then each
		/// figure as a child of the scene transform.
		/// </summary>
		static partial void BuildRoof(Transform scene, DESroom room)
		{
			// The room's music loops, and its beat counts quarters ("beat") and bars ("bar").
			room.GetComponent<AudioSource>().loop = true;
			// DESbeat is set through Set by field name, so a renamed field in DESbeat is not
			// caught at compile time. At 120 beats per minute a quarter falls every 0.5 s and a
			// whole bar every 2 s.
			var beat = room.gameObject.AddComponent<DESbeat>();
			beat.Set("audioBpm", 120f);
			beat.Set("beatCounter", new[] { Counter("beat", DESbeatCounter.DESbeatValue.QuarterBeat), Counter("bar", DESbeatCounter.DESbeatValue.WholeBeat) });

			Balloon(scene);
			Bat(scene);
			Chest(scene);
			Dummies(scene);
			Fan(scene);
			Ghost(scene);
			Hatbox(scene);
			Machine(scene);
			Pilot(scene);
			Poster(scene);
			Puppet(scene);
			Cleaner(scene);
			Spider(scene);
		}

		/// <summary>The balloon behind its blind, flying its path; its burner; the sky in the window.</summary>
		static void Balloon(Transform scene)
		{
			// The balloon's children are placed in the balloon's local space. The blind sprite and
			// the heaven object share the point (4.52, 1.19), so the sky covers the blind.
			var balloon = Build.Object<DESballoon>(scene, "balloon", -1.5f, -1.5f);
			Build.Audio(balloon.gameObject, false, ("Roof/balloon_fire", 1.5f), ("Roof/balloon_blind", 1.2f), ("Roof/balloon_restore", 1.2f));
			Build.Sprite(balloon.transform, "blind", 4.52f, 1.19f, 1.2f, 1.2f);
			// The corpus starts at (5.13, 2.37), which is also the first point of the path built
			// below, so the flight begins where the corpus already stands.
			var corpus = Build.Object(balloon.transform, "corpus", 5.13f, 2.37f, 2f);
			var gravity = Build.Object(corpus.transform, "gravity");
			Build.Sprite(gravity.transform, "balloon_corpus", 0f, 0f, 0.8f, 1f);
			// The corpus touch area is 0.8 by 0.8, a little shorter than the 0.8 by 1 corpus
			// sprite, so the top and bottom edges of the sprite do not respond.
			Build.Touch(gravity.transform, "# touch corpus", 0f, 0f, 0.8f, 0.8f);
			var fire = Build.Object<DESballoonFire>(gravity.transform, "fire", 0f, -0.6f);
			Build.Sprites(fire.transform, 0.2f, 0.3f, "balloon_light", "balloon_fire");
			// Four points lead the balloon leftward and up, from x 5.13 to x -3.2, peaking at y
			// 3.6.
			Build.Path(balloon.transform, "# path", false, new Vector2(5.13f, 2.37f), new Vector2(2.5f, 3.6f), new Vector2(-1.5f, 3.6f), new Vector2(-3.2f, 2.8f));
			var heaven = Build.Object<DESballoonHeaven>(balloon.transform, "heaven", 4.52f, 1.19f);
			Build.Audio(heaven.gameObject, false, ("Roof/balloon_heaven", 0.8f));
			Build.Sprites<DESballoonHeaven.DESballoonSprites>(heaven.transform, 1.2f, 1.2f);
			// This touch area takes the default size on the heaven object, which sits on the
			// blind, hence its name.
			Build.Touch(heaven.transform, "# touch blind");
		}

		/// <summary>The bat: a swaying body with eyes, torso with garments and a head.</summary>
		static void Bat(Transform scene)
		{
			var bat = Build.Object<DESbat>(scene, "bat", -4f, 2.5f);
			// The garment names serve twice: as sprite names on the torso and, with the prefix
			// "Roof/", as track names.
			string[] garments = { "bat_garmentNone", "bat_garmentSuit", "bat_garmentBikini", "bat_garmentSheep", "bat_garmentBee", "bat_garmentXmas" };
			// The tracks array has one slot more than the garments. Track i carries garment i for
			// i 0 to 5, and bat_close fills slot 6.
			var tracks = new (string, float)[garments.Length + 1];
			for (int i = 0; i < garments.Length; i++) tracks[i] = ("Roof/" + garments[i], 1.5f);
			tracks[garments.Length] = ("Roof/bat_close", 0.5f);
			Build.Audio(bat.gameObject, false, tracks);
			Build.Touch(bat.transform);
			var position = Build.Object(bat.transform, "position");
			var torso = Build.Object<DESbatTorso>(position.transform, "torso");
			// The torso holds two looks, closed and open, plus six garment sprites, all on the
			// same transform.
			Build.Sprites(torso.transform, 0.8f, 0.8f, "closed", "open");
			Build.Sprites(torso.transform, 0.6f, 0.6f, garments);
			var eyes = Build.Object<DESbatEyes>(position.transform, "eyes", 0f, 0.2f);
			Build.Sprites(eyes.transform, 0.3f, 0.1f, "closed", "open");
			var head = Build.Object<DESbatHead>(position.transform, "head", 0f, 0.4f);
			// Each tuple gives a state's name, length, next state and looping flag. A null next
			// keeps the state until another is played. 'none' comes first, and the stub animator
			// enters its first state as the default when it is enabled.
			Build.Animator(head.gameObject, "bat", ("none", 1f, null, true), ("play", 2f, null, true));
		}

		/// <summary>The chest: a lid opened and closed by the notes of its tune.</summary>
		static void Chest(Transform scene)
		{
			var chest = Build.Object<DESchest>(scene, "chest", -2.5f, 2.5f);
			Build.Audio(chest.gameObject, true, ("Roof/chest_loop", 4f), ("Roof/chest_open", 0.5f));
			// Each line of a note list holds three tab-separated fields: note number, start and
			// end. For example, "64\t1.0\t1.4" sounds note 64 from 1.0 to 1.4, lasting 0.4. The
			// last note ends at 3.5, inside the 4-unit loop track. There are two lists, as there
			// are two tracks.
			Build.Midi(chest.gameObject, "60\t0.2\t0.6\n64\t1.0\t1.4\n67\t2.0\t2.6\n64\t3.0\t3.5", "60\t0.1\t0.3");
			// The lid gets two sprites, open and closed, which the notes switch between.
			Build.Sprites(chest.transform, 1f, 0.3f, "chest_lidOpen", "chest_lidClosed");
			Build.Touch(chest.transform);
		}

		/// <summary>The test figures: a toggle with a beat sprite, two steppers (one with a plugin sprite).</summary>
		static void Dummies(Transform scene)
		{
			var step1 = Build.Object<DESdummyStep1>(scene, "dummy1", -4f, -1.5f);
			Build.Audio(step1.gameObject, true, ("Roof/dummy_loop", 8f));
			// Build.Audio puts an AudioSource on the object, which this line then sets to loop.
			// Later figures chain the same setting onto the value Build.Audio returns.
			step1.GetComponent<AudioSource>().loop = true;
			Build.Touch(step1.transform);
			var beat = Build.Object<DESdummyBeat>(step1.transform, "beat", 0f, 0.6f);
			Build.Sprites(beat.transform, 0.3f, 0.3f, "open", "closed");

			var step2 = Build.Object<DESdummyStep2>(scene, "dummy2", -2.5f, -1.5f);
			Build.Audio(step2.gameObject, false, ("Roof/dummy_step01", 2f), ("Roof/dummy_step02", 2f)).GetComponent<AudioSource>().loop = true;
			// Notes 60 and 72 are an octave apart and alternate in steps of 0.3, for example 0.2
			// to 0.5, then 0.6 to 0.9. The value Build.Midi returns takes a thresholdMin of 0.5 by
			// field name.
			Build.Midi(step2.gameObject, "60\t0.2\t0.5\n72\t0.6\t0.9\n60\t1.0\t1.3\n72\t1.4\t1.7", "72\t0.2\t0.5\n60\t0.6\t0.9").Set("thresholdMin", 0.5f);
			Build.Touch(step2.transform);
			var plugin = Build.Object<DESdummyPlugin>(step2.transform, "plugin", 0f, 0.6f);
			Build.Sprites(plugin.transform, 0.3f, 0.3f, "open", "closed");

			var step3 = Build.Object<DESdummyStep3>(scene, "dummy3", -1f, -1.5f);
			// The third dummy has three step tracks of 2 each and no note list, unlike the second.
			Build.Audio(step3.gameObject, false, ("Roof/dummy_step1", 2f), ("Roof/dummy_step2", 2f), ("Roof/dummy_step3", 2f)).GetComponent<AudioSource>().loop = true;
			Build.Touch(step3.transform);
		}

		/// <summary>The fan: a rotor spun up and down with the volume of its hum.</summary>
		static void Fan(Transform scene)
		{
			var fan = Build.Object<DESfan>(scene, "fan", -1f, 2.5f);
			Build.Audio(fan.gameObject, false, ("Roof/fan_loop", 2f));
			fan.GetComponent<AudioSource>().loop = true;
			Build.Sprite(fan.transform, "fan_rotor", 0f, 0f, 0.8f, 0.8f);
			Build.Touch(fan.transform);
		}

		/// <summary>The ghost: open and closed looks, a drifting body with eyes, a rattling chain.</summary>
		static void Ghost(Transform scene)
		{
			var ghost = Build.Object<DESghost>(scene, "ghost", 0.5f, 2.5f);
			// Two 8-unit tracks on a looping source, with open and closed looks on the ghost's own
			// transform.
			Build.Audio(ghost.gameObject, true, ("Roof/ghost_step01", 8f), ("Roof/ghost_step02", 8f)).GetComponent<AudioSource>().loop = true;
			Build.Sprites(ghost.transform, 0.8f, 0.8f, "open", "closed");
			Build.Touch(ghost.transform);
			var drift = Build.Object(ghost.transform, "ghost path");
			// The drift points are offsets from the ghost, and the first is (0, 0), so the body
			// starts the path at the ghost's own origin.
			Vector2[] points = { new Vector2(0f, 0f), new Vector2(0.3f, 0.2f), new Vector2(0.6f, 0.1f), new Vector2(0.5f, -0.2f), new Vector2(0.3f, -0.4f), new Vector2(-0.2f, -0.3f) };
			for (int i = 0; i < points.Length; i++) Build.Object(drift.transform, "point" + i, points[i].x, points[i].y);
			var body = Build.Object<DESghostBody>(ghost.transform, "body");
			// DESpath reads its points from the children of pathParent: point0 to point5, built
			// just above. That is why the drift object must be filled before this.
			var path = body.gameObject.AddComponent<DESpath>();
			path.pathParent = drift.transform;
			path.pathDebug = false;
			Build.Sprite(body.transform, "ghost_body", 0f, 0f, 0.9f, 1.1f);
			var eyes = Build.Object<DESghostEyes>(body.transform, "eyes", 0f, 0.3f);
			Build.Sprites(eyes.transform, 0.4f, 0.1f, "open", "closed");
			var chain = Build.Object<DESghostChain>(ghost.transform, "chain", 0.4f, -0.6f);
			// The rattle hangs from a hinge. Mass 40 and angular drag 3 make it heavy and damped,
			// so a shake swings it slowly and it settles.
			var rattle = Build.Hinge(Build.Body(chain.transform, "ghost_rattle", 0f, 0f, RigidbodyType2D.Dynamic, 0.2f, 0.6f), 0f, 0.3f, 0f, 0f);
			rattle.mass = 40f;
			rattle.angularDrag = 3f;
		}

		/// <summary>The hatbox with its hinged lid, and the moth hanging under the lid.</summary>
		static void Hatbox(Transform scene)
		{
			var hatbox = Build.Object<DEShatbox>(scene, "hatbox", 2f, 2.5f);
			Build.Audio(hatbox.gameObject, true, ("Roof/hatbox_loop", 4f), ("Roof/hatbox_open", 0.6f));
			Build.Midi(hatbox.gameObject, "60\t0.2\t0.5\n72\t0.6\t0.9\n60\t1.4\t1.7\n72\t1.8\t2.1\n60\t2.6\t2.9\n72\t3.0\t3.3", "60\t0.1\t0.3").Set("thresholdMin", 0.5f);
			// The touch area is moved down 0.4 onto the box, so touches high on the figure meet
			// the box's area only in its top edge, not the lid above it.
			Build.Touch(hatbox.transform, "touch", 0f, -0.4f, 1f, 0.6f);
			// Build.Hinge returns the Rigidbody2D, which is why mass and drag can be set on it.
			// The lid's mass is 2.
			var lid = Build.Hinge(Build.Body(hatbox.transform, "hatbox_lid", 0f, 0f, RigidbodyType2D.Dynamic, 1f, 0.15f), -0.5f, 0f, 0f, 75f);
			lid.mass = 2f;

			// The moth is built at scene level, next to the hatbox at (2.3, 2.4). The lid passed
			// as the last argument to its hinge is what ties it to the hatbox.
			var moth = Build.Object<DESmoth>(scene, "moth", 2.3f, 2.4f);
			var body = Build.Body(moth.transform, "moth_body", 0f, 0f, RigidbodyType2D.Dynamic, 0.3f, 0.15f);
			body.gameObject.AddComponent<DESmothBody>();
			// Hinged to the lid's body, the moth moves when the lid moves. Angular drag 3 damps
			// its swing.
			Build.Hinge(body, 0f, 0.1f, 0f, 0f, lid).angularDrag = 3f;
			var wings = Build.Object<DESmothWing>(body.transform, "wings");
			Build.Sprite(wings.transform, "hatbox_mothWingTop", 0f, 0.05f, 0.2f, 0.1f);
			Build.Sprite(wings.transform, "hatbox_mothWingBottom", 0f, -0.05f, 0.2f, 0.1f);
		}

		/// <summary>The music machine: three bulbs, two eyes and an eight-part mouth.</summary>
		static void Machine(Transform scene)
		{
			var machine = Build.Object<DESmachine>(scene, "machine", 0.5f, 0.5f);
			Build.Audio(machine.gameObject, false, ("Roof/machine_dragon", 2f), ("Roof/machine_baby", 2f), ("Roof/machine_child", 2f), ("Roof/machine_police", 2f), ("Roof/machine_xmas", 2f));
			Build.Touch(machine.transform);
			foreach (string side in new[] { "left", "middle", "right" })
			{
				// The bulbs sit at x -0.3 for left, 0 for middle and 0.3 for right, all at height
				// 0.45, and each holds red, blue and green sprites.
				var bulb = Build.Object<DESmachineBulb>(machine.transform, "bulb " + side, side == "left" ? -0.3f : side == "right" ? 0.3f : 0f, 0.45f);
				Build.Sprites(bulb.transform, 0.15f, 0.15f, "machine_bulbRed", "machine_bulbBlue", "machine_bulbGreen");
			}
			foreach (string side in new[] { "left", "right" })
			{
				var eyes = Build.Object<DESmachineEyes>(machine.transform, "eyes " + side, side == "left" ? -0.2f : 0.2f, 0.15f);
				Build.Sprites(eyes.transform, 0.2f, 0.2f, "machine_eyesPupil", "machine_eyesDisc", "machine_eyesCenter");
			}
			var mouth = Build.Object<DESmachineMouth>(machine.transform, "mouth", 0f, -0.2f);
			// Four columns at x = -0.15 + i * 0.1, that is -0.15, -0.05, 0.05 and 0.15. Each
			// column gets a "t" sprite at y -0.15 and a "b" sprite at y 0.15: eight parts in all.
			for (int i = 0; i < 4; i++)
			{
				Build.Sprite(mouth.transform, "t" + i, -0.15f + i * 0.1f, -0.15f, 0.1f, 0.05f);
				Build.Sprite(mouth.transform, "b" + i, -0.15f + i * 0.1f, 0.15f, 0.1f, 0.05f);
			}
		}

		/// <summary>The pilot dog: outfits on body and head, eyes and mouth per outfit, and the moving parts.</summary>
		static void Pilot(Transform scene)
		{
			var pilot = Build.Object<DESpilot>(scene, "pilot", -4f, 0.5f);
			Build.Audio(pilot.gameObject, false, ("Roof/pilot_voice", 2.5f), ("Roof/pilot_astronaut", 5f)).GetComponent<AudioSource>().loop = true;
			Build.Midi(pilot.gameObject, "60\t0.1\t0.4\n64\t0.45\t0.7\n67\t1.2\t1.6", "60\t0.2\t0.5\n67\t1.0\t1.5\n64\t2.0\t2.4");
			Build.Touch(pilot.transform, "touch", 0f, 0f, 1f, 1.2f);
			// A second touch area, 0.6 by 0.6, sits at height 1, above the main 1 by 1.2 one.
			Build.Touch(pilot.transform, "# touch astronaut", 0f, 1f, 0.6f, 0.6f);
			var all = Build.Object<DESpilotAll>(pilot.transform, "all");
			Build.Animator(all.gameObject, "pilot", ("none", 1f, null, true), ("play", 2f, null, true));
			var levitate = Build.Object<DESpilotLevitate>(pilot.transform, "levitate");
			Build.Animator(levitate.gameObject, "levitate", ("none", 1f, null, true), ("walk", 1f, null, true));
			var body = Build.Object<DESpilotBody>(levitate.transform, "body", 0f, -0.2f);
			// Body and head both get the DESpilotSprites set, so each carries one child per
			// outfit.
			Build.Sprites<DESpilotSprites>(body.transform, 0.8f, 0.6f);
			var head = Build.Object<DESpilotHead>(levitate.transform, "head", 0f, 0.3f);
			Build.Sprites<DESpilotSprites>(head.transform, 0.6f, 0.5f);
			foreach (string outfit in new[] { "idle", "astronaut" })
			{
				Transform face = head.transform.Find(outfit);
				var eyes = Build.Object<DESpilotEyes>(face, "eyes", 0f, 0.1f);
				Build.Sprites(eyes.transform, 0.3f, 0.1f, "open", "closed");
				var mouth = Build.Object<DESpilotMouth>(face, "mouth", 0f, -0.1f);
				// Each outfit's face gets its own eyes and mouth, with the same mouth settings for
				// both.
				mouth.scaleFactor = 0.5f;
				mouth.scaleMinimum = 0.3f;
				Build.Sprites(mouth.transform, 0.2f, 0.1f, "pilot_mouthClosed", "pilot_mouthOpen");
			}
			var ear = Build.Object<DESpilotEar>(levitate.transform, "ear", 0.25f, 0.5f);
			Build.Sprite(ear.transform, "pilot_ear", 0f, 0f, 0.1f, 0.3f);
			var fire = Build.Object<DESpilotFire>(levitate.transform, "fire", 0f, -0.6f);
			Build.Sprite(fire.transform, "pilot_fire", 0f, 0f, 0.2f, 0.3f);
			var nose = Build.Object<DESpilotNose>(levitate.transform, "nose", 0f, 0.25f);
			Build.Sprite(nose.transform, "pilot_nose", 0f, 0f, 0.1f, 0.1f);
			var tail = Build.Object<DESpilotTail>(levitate.transform, "tail", -0.4f, -0.3f);
			Build.Animator(tail.gameObject, "tail", ("none", 1f, null, true), ("play", 1f, null, true));
			Build.Sprite(tail.transform, "pilot_tail", 0f, 0f, 0.3f, 0.1f);
		}

		/// <summary>The poster: a bobbing body, an arm fading in and a spinning rotor.</summary>
		static void Poster(Transform scene)
		{
			var poster = Build.Object<DESposter>(scene, "poster", -2.5f, 0.5f);
			Build.Audio(poster.gameObject, false, ("Roof/poster_song", 3f));
			Build.Touch(poster.transform);
			Build.Sprite(poster.transform, "poster_corpus", 0f, 0f, 0.8f, 1f);
			var arm = Build.Object<DESposterArm>(poster.transform, "arm", 0.3f, 0f);
			Build.Sprite(arm.transform, "poster_arm", 0f, 0f, 0.1f, 0.4f);
			var rotor = Build.Object<DESposterRotor>(poster.transform, "rotor", 0f, 0.5f);
			Build.Sprite(rotor.transform, "poster_rotor", 0f, 0f, 0.4f, 0.05f);
		}

		/// <summary>The puppet in its box: the box hops on its corner, the windwheel spins, the face reacts.</summary>
		static void Puppet(Transform scene)
		{
			var puppet = Build.Object<DESpuppet>(scene, "puppet", -1f, 0.5f);
			Build.Audio(puppet.gameObject, false, ("Roof/puppet_wakeup", 2.5f), ("Roof/puppet_sneeze", 1.5f));
			Build.Touch(puppet.transform);
			// The box hangs from a point above it, so a kick swings it out and its weight brings it back.
			var box = Build.Hinge(Build.Body(puppet.transform, "box", 0f, -0.2f, RigidbodyType2D.Dynamic, 0.6f, 0.6f), 0f, 1.2f, 0f, 0f);
			// Mass 1.5 and angular drag 1 let the box swing further and longer than the heavier,
			// more damped ghost chain.
			box.mass = 1.5f;
			box.angularDrag = 1f;
			box.gameObject.AddComponent<DESpuppetBox>();
			var torso = Build.Object<DESpuppetTorso>(box.transform, "torso", 0f, 0.4f);
			Build.Sprite(torso.transform, "puppet_torso", 0f, 0f, 0.4f, 0.4f);
			Build.Sprite(torso.transform, "puppet_armL", -0.25f, 0f, 0.1f, 0.3f);
			var head = Build.Object<DESpuppetHead>(torso.transform, "head", 0f, 0.35f);
			var eyes = Build.Object<DESpuppetEyes>(head.transform, "eyes", 0f, 0.05f);
			Build.Sprites(eyes.transform, 0.2f, 0.05f, "closed", "open");
			var mouth = Build.Object<DESpuppetMouth>(head.transform, "mouth", 0f, -0.08f);
			Build.Sprites(mouth.transform, 0.1f, 0.05f, "puppet_mouthClosed", "puppet_mouthOpen", "puppet_mouthSneeze");
			// The windwheel is a body inside the box at (0.2, 0.5), hinged with zero offsets. Its
			// mass of 20 outweighs the 1.5 box it sits on.
			var wheel = Build.Hinge(Build.Body(box.transform, "windwheel", 0.2f, 0.5f, RigidbodyType2D.Dynamic, 0.3f, 0.3f), 0f, 0f, 0f, 0f);
			wheel.mass = 20f;
			wheel.gameObject.AddComponent<DESpuppetWindwheel>();
		}

		/// <summary>The window cleaner: three windows it cleans or knocks at, and a fly.</summary>
		static void Cleaner(Transform scene)
		{
			var sky = Build.Object<DESsky>(scene, "cleaner", 4f, -2f);
			Build.Audio(sky.gameObject, true, ("Roof/sky_loop", 16f)).GetComponent<AudioSource>().loop = true;
			Build.Touch(sky.transform);
			foreach (DESskyPosition position in new[] { DESskyPosition.left, DESskyPosition.middle, DESskyPosition.right })
			{
				// The x position comes from the enum's integer value. With left, middle and right
				// as 0, 1 and 2, the windows fall at -1.5, -0.6 and 0.3, all at height 1.2.
				var window = Build.Object<DESskyWindow>(sky.transform, "window " + position, -1.5f + (int)position * 0.9f, 1.2f);
				// Each window is told its own position, which its name and x are also derived
				// from.
				window.positionCurrent = position;
				Build.Animator(window.gameObject, "window", ("none", 1f, null, true), ("idle", 1f, null, true), ("clean", 1f, null, true), ("knock", 1f, null, true));
			}
			var fly = Build.Object<DESskyFly>(sky.transform, "fly", -1f, 0.5f);
			Build.Sprite(fly.transform, "sky_fly", 0f, 0f, 0.1f, 0.1f);
		}

		/// <summary>The spider: wandering its idle path, dropping, and swinging on its liana.</summary>
		static void Spider(Transform scene)
		{
			var spider = Build.Object<DESspider>(scene, "spider", 2f, 0.5f);
			Build.Audio(spider.gameObject, false, ("Roof/spider_tarzan", 2f));
			Build.Sprite(spider.transform, "spider_liana", -1f, 0f, 0.05f, 2f);
			Build.Object(spider.transform, "# mask idle");
			// Only the idle mask is active at the start. The play mask is switched off until the
			// figure's code turns it on.
			Build.Object(spider.transform, "# mask play").SetActive(false);
			// Both paths begin at (-0.1, -0.6), the same point the content is placed at below, so
			// switching paths starts from where the spider stands. The idle path passes true and
			// the play path false.
			Build.Path(spider.transform, "# path idle", true, new Vector2(-0.1f, -0.6f), new Vector2(-0.3f, -0.4f), new Vector2(-0.5f, -0.3f), new Vector2(-0.4f, -0.1f), new Vector2(-0.2f, -0.2f), new Vector2(0f, -0.4f));
			Build.Path(spider.transform, "# path play", false, new Vector2(-0.1f, -0.6f), new Vector2(-0.8f, -1.3f), new Vector2(-1.8f, -1.1f), new Vector2(-2.3f, -0.3f));
			var content = Build.Object(spider.transform, "content", -0.1f, -0.6f, 2f);
			Build.Touch(content.transform, "touch", 0f, 0f, 0.6f, 0.6f);
			var rotate = Build.Object(content.transform, "rotate");
			Build.Sprite(rotate.transform, "spider_body", 0f, 0f, 0.4f, 0.3f);
			var eyes = Build.Object<DESspiderEyes>(rotate.transform, "eyes", 0f, 0.05f);
			Build.Sprites(eyes.transform, 0.15f, 0.05f, "open", "closed");
			foreach (float side in new[] { -1f, 1f })
			{
				// side mirrors the legs: the left leg sits at x -0.2 with rotZ -10, and the right
				// at x 0.2 with rotZ 10. Both share a duration of 0.4 and scaleX 0.1.
				var leg = Build.Object<DESspiderLeg>(rotate.transform, side < 0f ? "leg left" : "leg right", 0.2f * side, -0.05f);
				leg.duration = 0.4f;
				leg.rotZ = 10f * side;
				leg.scaleX = 0.1f;
				Build.Sprite(leg.transform, "spider_leg", 0f, 0f, 0.2f, 0.05f);
			}
		}
	}
}
