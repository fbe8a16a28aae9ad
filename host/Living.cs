// The living room's figures, built in code as the room's scene would hold them: each figure with
// its parts and only what their code looks up (named children, "touch" colliders, sprites named
// after the enums, bodies, animators, audio tracks with their typed MIDI notes). Blank art.
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Audio;
using landaRia.Project;
using landaRia.Project.Living;
using landaRia.Utilities.Audio;
using landaRia.Utilities.Base;

namespace landaRia.Host
{
	public static partial class House
	{
		static partial void BuildLiving(Transform scene, DESroom room)
		{
			// The room's master track loops, as in the other rooms.
			room.GetComponent<AudioSource>().loop = true;
			AudioMixer mixer = scene.GetComponentInChildren<DESswitch>().roomClean.audioMixer;
			LivingFigures.Cat(scene);
			LivingFigures.Dresser(scene);
			LivingFigures.Frog(scene);
			LivingFigures.Girl(scene);
			LivingFigures.Headphone(scene, mixer);
			LivingFigures.Luster(scene);
			LivingFigures.Moose(scene);
			LivingFigures.Piano(scene);
			LivingFigures.Picture(scene);
			LivingFigures.Squirrel(scene);
			LivingFigures.Toys(scene);
		}

		/// <summary>The living room's figures, one builder each.</summary>
		static class LivingFigures
		{
			/// <summary>
			/// One track's notes as typed in the inspector ("note\tstart\tend" a line): phrases of
			/// four notes of 0.3 s, 0.1 s apart, with a 0.6 s rest after each phrase.
			/// </summary>
			static string Notes(float seconds, params int[] pitches)
			{
				var text = new StringBuilder();
				float start = 0.1f;
				for (int i = 0; start + 0.3f < seconds; i++)
				{
					text.Append(pitches[i % pitches.Length]).Append('\t')
						.Append(start.ToString("0.00", CultureInfo.InvariantCulture)).Append('\t')
						.Append((start + 0.3f).ToString("0.00", CultureInfo.InvariantCulture)).Append('\n');
					start += i % 4 == 3 ? 0.9f : 0.4f;
				}
				return text.ToString();
			}


			/// <summary>
			/// A figure's touch area, a trigger as it only takes taps: a body passing through it
			/// (the jumping frog, the piano keys) gets no collision from it.
			/// </summary>
			static void Touch(Transform figure, string name, float x, float y, float width, float height) => Build.Touch(figure, name, x, y, width, height).isTrigger = true;

			/// <summary>A figure or part object under the parent.</summary>
			static T Part<T>(Transform parent, string name, float x = 0f, float y = 0f) where T : Component => Build.Object<T>(parent, name, x, y);

			// CAT: tap idle → step01 → step02 → idle; arms bow with the notes, eyes glance at the girl and the moose.
			public static void Cat(Transform scene)
			{
				var cat = Part<DEScat>(scene, "cat", -3.6f, -1.2f);
				Touch(cat.transform, "touch", 0f, 0f, 1.2f, 1.4f);
				Build.Audio(cat.gameObject, true, ("Living/cat_step01_loop", 8f), ("Living/cat_step02_loop", 8f));
				cat.GetComponent<AudioSource>().loop = true;
				Build.Midi(cat.gameObject, Notes(8f, 55, 59, 62, 67), Notes(8f, 60, 64, 67, 72, 67, 64));

				var all = Part<DEScatAll>(cat.transform, "all");
				Build.Animator(all.gameObject, "cat", ("none", 1f, null, false), ("idle", 2f, null, true), ("walk", 2f, null, true), ("run", 1f, null, true));

				var corpus = Part<DEScatCorpus>(all.transform, "corpus");
				Build.Sprite(corpus.transform, "cat_corpus", 0f, 0f, 1f, 1.2f);

				var tail = Part<DEScatTail>(all.transform, "tail", 0.5f, -0.4f);
				tail.rotFactor = 25f;
				Build.Sprite(tail.transform, "cat_tail", 0f, 0f, 0.6f, 0.2f);

				var armL = Part<DEScatArmL>(all.transform, "armL", -0.3f, 0.1f);
				var armLimb = Build.Sprite(armL.transform, "cat_armL", 0f, 0f, 0.2f, 0.5f);
				Build.Sprite(armLimb.transform, "cat_bow", 0f, 0.3f, 0.8f, 0.05f);

				var armR = Part<DEScatArmR>(all.transform, "armR", 0.3f, 0.1f);
				var armRLimb = Build.Object(armR.transform, "cat_armR");
				Build.Sprite(armRLimb.transform, "idle", 0f, 0f, 0.2f, 0.2f);
				Build.Sprite(armRLimb.transform, "play", 0f, 0f, 0.2f, 0.2f);

				var eyes = Part<DEScatEyes>(all.transform, "eyes", 0f, 0.4f);
				var open = Build.Sprite(eyes.transform, "open", 0f, 0f, 0.5f, 0.2f);
				Build.Sprite(open.transform, "cat_eyeOpenPupilL", -0.1f, 0.8f, 0.05f, 0.05f);
				Build.Sprite(open.transform, "cat_eyeOpenPupilR", 0.5f, 0.7f, 0.05f, 0.05f);
				Build.Sprite(eyes.transform, "closed", 0f, 0f, 0.5f, 0.1f);
			}

			// DRESSER: tap idle → play: a pair of puppets dealt without repeats, shown and played, then idle.
			public static void Dresser(Transform scene)
			{
				var dresser = Part<DESdresser>(scene, "dresser", -4.2f, -3f);
				Touch(dresser.transform, "touch", 0f, 0f, 1.2f, 1f);
				Build.Sprite(dresser.transform, "dresser_stage", 0f, 0.3f, 1.2f, 0.6f);
				var theatre = Part<DESdresserTheatre>(dresser.transform, "theatre", 0f, 0.3f);
				// Dealt by index: pairs 0-1, 0-3, 0-5, 2-1, 2-5, 4-1, 4-3; 1 and 4 are crocs, so
				// 4-1 is two crocs, 0-1, 2-1 and 4-3 are mixed and the rest two humans.
				string[] puppets = { "boyL", "crocR", "girlL", "grandpaR", "crocL", "grannyR" };
				for (int i = 0; i < puppets.Length; i++) Puppet(theatre.transform, puppets[i], i % 2 == 0 ? -0.3f : 0.3f);
			}

			static void Puppet(Transform theatre, string name, float x)
			{
				var puppet = Part<DESdresserPuppet>(theatre, name, x, 0f);
				string body = name.Substring(0, name.Length - 1);
				Build.Audio(puppet.gameObject, false,
					("Living/dresser_" + body + "_show", 0.8f), ("Living/dresser_" + body + "_scream1", 0.6f), ("Living/dresser_" + body + "_scream2", 0.6f),
					("Living/dresser_" + body + "_laugh", 0.6f), ("Living/dresser_" + body + "_hide1", 0.5f), ("Living/dresser_" + body + "_hide2", 0.5f));

				// "front": the puppet rising into view (version 0 on stage, 1 below it).
				var front = Part<DESprops>(puppet.transform, "front");
				var frontBody = Build.Sprite(front.transform, body + "1", 0f, -0.6f, 0.3f, 0.5f);
				var head = Build.Sprite(frontBody.transform, body + "Head", 0f, 0.3f, 0.25f, 0.25f);
				Build.Sprite(head.transform, body + "EyePupil", 0f, 0f, 0.04f, 0.04f);
				front.target = frontBody.transform;
				front.Set("config", new[]
				{
					new DESpropsConfig { name = body + "1", trans = frontBody.transform, position = new Vector3(0f, 0f, 0f) },
					new DESpropsConfig { name = "# " + body + "1", position = new Vector3(0f, -0.6f, 0f) },
				}.ToList());

				// "side": the puppet turned to its partner (versions 0..3 for its moves).
				var side = Part<DESprops>(puppet.transform, "side");
				var sideBody = Build.Sprite(side.transform, body + "Side1", 0f, -0.6f, 0.3f, 0.5f);
				Build.Sprite(sideBody.transform, body + "SideHead", 0f, 0.3f, 0.3f, 0.25f);
				float toward = x < 0f ? 1f : -1f;
				side.target = sideBody.transform;
				side.Set("config", new[]
				{
					new DESpropsConfig { name = body + "Side1", trans = sideBody.transform, position = new Vector3(0f, 0f, 0f) },
					new DESpropsConfig { name = "# " + body + "Side1", position = new Vector3(0f, -0.1f, 0f) },
					new DESpropsConfig { name = "# " + body + "Side1", position = new Vector3(0.1f * toward, 0.05f, 0f), rotation = new Vector3(0f, 0f, 10f * toward) },
					new DESpropsConfig { name = "# " + body + "Side1", position = new Vector3(0f, -0.6f, 0f) },
				}.ToList());
			}

			// FROG: tap at rest → a jump (high when the tap count reaches its maximum) with sound and sprite; it lands and sits.
			public static void Frog(Transform scene)
			{
				var frog = Part<DESfrog>(scene, "frog", 0.3f, -3f);
				Touch(frog.transform, "touch", 0f, 0.1f, 0.8f, 0.7f);
				Build.Audio(frog.gameObject, false, ("Living/frog_jump", 0.6f));
				// The floor the frog sits on; it lands on it again.
				Build.Object<BoxCollider2D>(frog.transform, "floor", 0f, -0.35f).size = new Vector2(3f, 0.2f);

				var body = Build.Body(frog.transform, "body", 0f, 0f, RigidbodyType2D.Static, 0.6f, 0.5f);
				body.mass = 5f;
				body.gameObject.AddComponent<DESfrogJump>();
				var spring = Part<DESfrogSpring>(body.transform, "spring");
				var sit = Build.Sprite(spring.transform, "sit", 0f, 0f, 0.6f, 0.5f);
				Build.Sprite(spring.transform, "jump", 0f, 0f, 0.6f, 0.7f);
				var eyes = Part<DESfrogEyes>(sit.transform, "eyes", 0f, 0.15f);
				Build.Sprite(eyes.transform, "open", 0f, 0f, 0.3f, 0.1f);
				Build.Sprite(eyes.transform, "closed", 0f, 0f, 0.3f, 0.05f);
			}

			// GIRL: tap idle → sing → whistle → idle with tracks; the mouth follows the notes.
			public static void Girl(Transform scene)
			{
				var girl = Part<DESgirl>(scene, "girl", -1.6f, -1.2f);
				Touch(girl.transform, "touch", 0f, 0f, 1f, 1.6f);
				Build.Audio(girl.gameObject, true, ("Living/girl_sing_loop", 8f), ("Living/girl_whistle_loop", 8f));
				girl.GetComponent<AudioSource>().loop = true;
				Build.Midi(girl.gameObject, Notes(8f, 64, 67, 69, 72), Notes(8f, 76, 79, 81, 84));

				var all = Part<DESgirlAll>(girl.transform, "all");
				Build.Animator(all.gameObject, "girl", ("idle", 2f, null, true), ("walk", 2f, null, true));
				Build.Sprite(all.transform, "girl_beard", 0f, 0.3f, 0.3f, 0.2f);

				var eyes = Part<DESgirlEyes>(all.transform, "eyes", 0f, 0.55f);
				Build.Sprite(eyes.transform, "open", 0f, 0f, 0.3f, 0.1f);
				Build.Sprite(eyes.transform, "closed", 0f, 0f, 0.3f, 0.05f);

				var mouth = Part<DESgirlMouth>(all.transform, "mouth", 0f, 0.35f);
				mouth.scaleFactor = 0.6f;
				mouth.scaleMinimum = 0.3f;
				Build.Sprite(mouth.transform, "closed", 0f, 0f, 0.15f, 0.03f);
				var open = Build.Object(mouth.transform, "open");
				Build.Sprite(open.transform, "girl_mouthOpen", 0f, 0f, 0.15f, 0.1f);
				var whistle = Build.Object(mouth.transform, "whistle");
				Build.Sprite(whistle.transform, "girl_mouthWhistle", 0f, 0f, 0.08f, 0.08f);
			}

			// HEADPHONES: tap at rest → show (the worm) → mute (snapshot); tap → hide, clean snapshot, idle.
			public static void Headphone(Transform scene, AudioMixer mixer)
			{
				var headphone = Part<DESheadphone>(scene, "headphone", 2.6f, 2.6f);
				Touch(headphone.transform, "touch", 0f, 0f, 1f, 0.8f);
				headphone.roomClean = mixer.FindSnapshot("clean");
				headphone.roomHeadphone = mixer.FindSnapshot("headphone");
				Build.Sprite(headphone.transform, "headphone_worm", 0f, 0.4f, 0.4f, 0.3f);
				var all = Part<DESheadphoneAll>(headphone.transform, "all");
				Build.Animator(all.gameObject, "headphone", ("none", 1f, null, false), ("show", 0.6f, "play", false), ("play", 1f, null, true), ("hide", 0.6f, "none", false));
			}

			// CHANDELIER: tap at rest → bell, gramophone or trumpet at random with its track; the shade comes back at clip end.
			public static void Luster(Transform scene)
			{
				var luster = Part<DESluster>(scene, "luster", 0f, 3f);
				Touch(luster.transform, "touch", 0f, 0f, 1.6f, 0.8f);
				Build.Audio(luster.gameObject, false, ("Living/luster_bell", 3f), ("Living/luster_gramophone", 4f), ("Living/luster_trumpet", 4f));
				Build.Midi(luster.gameObject, Notes(3f, 72, 76, 79), Notes(4f, 60, 48, 55, 52), Notes(4f, 67, 60, 62, 64));
				Build.Sprite(luster.transform, "luster_shade", 0f, 0f, 1.4f, 0.6f);

				var bell = Part<DESlusterBell>(luster.transform, "bell", 0f, -0.3f);
				foreach (string side in new[] { "L", "M", "R" })
				{
					float x = side == "L" ? -0.5f : side == "M" ? 0f : 0.5f;
					var corpus = Build.Sprite(bell.transform, "luster_bellCorpus" + side, x, 0f, 0.2f, 0.25f);
					Build.Sprite(corpus.transform, "luster_bellBeater" + side, 0f, -0.1f, 0.05f, 0.1f);
				}
				foreach (string horn in new[] { "gramophone", "trumpet" })
				{
					var part = horn == "gramophone" ? (Component)Part<DESlusterGramophone>(luster.transform, horn, 0f, -0.3f) : Part<DESlusterTrumpet>(luster.transform, horn, 0f, -0.3f);
					Build.Sprite(part.transform, "luster_" + horn + "L", -0.5f, 0f, 0.25f, 0.25f);
					Build.Sprite(part.transform, "luster_" + horn + "M", 0f, 0f, 0.25f, 0.25f);
					Build.Sprite(part.transform, "luster_" + horn + "R", 0.5f, 0f, 0.25f, 0.25f);
				}
			}

			// MOOSE: tap idle → show → step01, tap → step02, tap → hide → idle; arms, eyes, glasses and head follow.
			public static void Moose(Transform scene)
			{
				var moose = Part<DESmoose>(scene, "moose", 0.6f, -1f);
				Touch(moose.transform, "touch", 0f, 0f, 1.4f, 1.8f);
				Build.Audio(moose.gameObject, true, ("Living/moose_step01_loop", 8f), ("Living/moose_step02_loop", 8f));
				moose.GetComponent<AudioSource>().loop = true;
				// Low notes strike the bongos with the hands, the highest swings the tail.
				Build.Midi(moose.gameObject, Notes(8f, 52, 40, 45, 40), Notes(8f, 40, 52, 43, 45, 52, 45));

				var head = Part<DESmooseHead>(moose.transform, "head", 0f, 0.5f);
				Build.Animator(head.gameObject, "moosehead", ("none", 1f, null, false), ("idle", 2f, null, true), ("walk", 1f, null, true), ("run", 0.5f, null, true));
				Build.Sprite(head.transform, "moose_horns", 0f, 0.5f, 1.2f, 0.4f);
				var eyes = Part<DESmooseEyes>(head.transform, "eyes", 0f, 0.1f);
				Build.Sprite(eyes.transform, "closedL", -0.12f, 0f, 0.1f, 0.03f);
				Build.Sprite(eyes.transform, "closedR", 0.12f, 0f, 0.1f, 0.03f);
				Build.Sprite(eyes.transform, "openL", -0.12f, 0f, 0.1f, 0.1f);
				Build.Sprite(eyes.transform, "openR", 0.12f, 0f, 0.1f, 0.1f);
				var glasses = Part<DESmooseGlasses>(head.transform, "glasses", 0f, 0.1f);
				Build.Sprite(glasses.transform, "moose_glasses", 0f, 0f, 0.4f, 0.12f);
				Build.Sprite(glasses.transform, "moose_elvis", 0f, 0f, 0.45f, 0.15f);

				// The mouse drummer on the moose: hidden at rest, in its costume while playing.
				var drummer = Part<DESmooseDrummer>(moose.transform, "drummer", 0f, -0.4f);
				Build.Animator(drummer.gameObject, "drummer", ("none", 1f, null, false), ("show", 0.8f, "walk", false), ("walk", 1f, null, true), ("run", 0.5f, null, true), ("hide", 0.8f, "none", false));
				var body = Build.Sprite(drummer.transform, "moose_mouseBody", 0f, 0f, 0.4f, 0.5f);
				Build.Sprite(drummer.transform, "moose_bongos", 0f, -0.2f, 0.6f, 0.3f);
				Build.Sprite(drummer.transform, "moose_mouseEars", 0f, 0.3f, 0.3f, 0.15f);
				var mouseGlasses = Part<DESmooseGlasses>(body.transform, "mouseGlasses", 0f, 0.15f);
				mouseGlasses.isMouse = true;
				Build.Sprite(mouseGlasses.transform, "moose_glasses", 0f, 0f, 0.2f, 0.06f);
				Build.Sprite(mouseGlasses.transform, "moose_elvis", 0f, 0f, 0.22f, 0.08f);
				var arm = Part<DESmooseArm>(drummer.transform, "arm");
				Build.Sprite(arm.transform, "moose_mouseArmL", -0.15f, 0f, 0.05f, 0.2f);
				Build.Sprite(arm.transform, "moose_mouseArmR", 0.15f, 0f, 0.05f, 0.2f);
				Build.Sprite(arm.transform, "moose_mouseTail", 0.2f, -0.2f, 0.3f, 0.05f);
			}

			// PIANO: tap idle → play: the keys are pushed and each key collision plays a note; taps push keys again; silence, then idle.
			public static void Piano(Transform scene)
			{
				var piano = Part<DESpiano>(scene, "piano", 3.2f, -1.6f);
				Touch(piano.transform, "touch", 0f, -0.6f, 2.2f, 0.5f);
				AudioClip[] Clips(string step) => Enumerable.Range(1, 4).Select(i => new AudioClip("piano_" + step + "_" + i, 0.8f)).ToArray();
				piano.step01Clips = Clips("step01");
				piano.step02Clips = Clips("step02");
				piano.step03Clips = Clips("step03");
				Build.Sprite(piano.transform, "idle", 0f, 0f, 2.2f, 1.2f);
				Build.Sprite(piano.transform, "play", 0f, 0f, 2.2f, 1.2f);
				for (int i = 1; i <= 7; i++)
				{
					// Keys stand on the piano without gravity and glide to a stop when pushed (no contact resolution here).
					var key = Build.Body(piano.transform, "key" + i, -0.9f + (i - 1) * 0.3f, 0.1f, RigidbodyType2D.Static, 0.25f, 0.5f);
					key.mass = 10f;
					key.gravityScale = 0f;
					key.drag = 1f;
					key.gameObject.AddComponent<AudioSource>();
					Build.Sprite(key.transform, "key" + i + "_sprite", 0f, 0f, 0.25f, 0.5f);
					key.gameObject.AddComponent<DESpianoKey>();
				}
			}

			// PICTURE: tap idle → show → day, tap → night, tap → idle with tracks and sky.
			public static void Picture(Transform scene)
			{
				var picture = Part<DESpicture>(scene, "picture", -3.4f, 2.2f);
				Touch(picture.transform, "touch", 0f, 0f, 1.6f, 1.6f);
				Build.Audio(picture.gameObject, true, ("Living/picture_day_loop", 8f), ("Living/picture_night_loop", 8f), ("Living/picture_show", 1.2f));
				Build.Midi(picture.gameObject, Notes(8f, 60, 62, 64, 65, 67), Notes(8f, 55, 60, 64, 67), Notes(1.2f, 60, 67));

				foreach (string sky in new[] { "picture_skyIdle", "picture_skyDay", "picture_skyNight" }) Build.Sprite(picture.transform, sky, 0f, 0f, 1.5f, 1.5f);
				Build.Sprite(picture.transform, "day", 0f, -0.3f, 1.5f, 0.6f);
				var night = Build.Sprite(picture.transform, "night", 0f, -0.3f, 1.5f, 0.6f);
				Build.Sprite(picture.transform, "day_headAccessoires", 0f, 0.5f, 0.4f, 0.2f);
				Build.Sprite(picture.transform, "night_headAccessoires", 0f, 0.5f, 0.4f, 0.2f);
				var skyNight = Part<DESpictureSkyNight>(night.transform, "skyNight", 0f, 0.8f);
				Build.Sprite(skyNight.transform, "picture_skyStarA", -0.5f, 0f, 0.1f, 0.1f);
				Build.Sprite(skyNight.transform, "picture_skyStarB", 0f, 0.1f, 0.1f, 0.1f);
				Build.Sprite(skyNight.transform, "picture_skyStarC", 0.5f, 0f, 0.1f, 0.1f);
				var skyDay = Part<DESpictureSkyDay>(picture.transform, "skyDay", 0f, 0.3f);
				Build.Sprite(skyDay.transform, "picture_skyCloudA", 0f, 0.4f, 0.4f, 0.2f);
				Build.Sprite(skyDay.transform, "picture_skyCloudB", 0f, 0.7f, 0.4f, 0.2f);

				var head = Part<DESpictureHead>(picture.transform, "head", 0f, 0.2f);
				head.rotFactor = 12f;
				var headSprite = Build.Sprite(head.transform, "picture_head", 0f, 0f, 0.6f, 0.6f);
				var mouth = Part<DESpictureMouth>(headSprite.transform, "mouth", 0f, -0.15f);
				mouth.scaleFactor = 0.6f;
				mouth.scaleMinimum = 0.3f;
				Build.Sprite(mouth.transform, "picture_mouthClosed", 0f, 0f, 0.15f, 0.03f);
				Build.Sprite(mouth.transform, "picture_mouthOpen", 0f, 0f, 0.15f, 0.1f);
				var eyes = Part<DESpictureEyes>(headSprite.transform, "eyes", 0f, 0.1f);
				Build.Sprite(eyes.transform, "open", 0f, 0f, 0.3f, 0.08f);
				Build.Sprite(eyes.transform, "closed", 0f, 0f, 0.3f, 0.03f);
				var feather = Part<DESpictureFeather>(headSprite.transform, "feather", 0.2f, 0.3f);
				feather.rotFactor = 30f;
				Build.Sprite(feather.transform, "picture_feather", 0f, 0f, 0.1f, 0.4f);

				var dog = Part<DESpictureDog>(picture.transform, "dog", 0.5f, -0.5f);
				Build.Animator(dog.gameObject, "dog", ("none", 1f, null, false), ("idle", 2f, null, true));
			}

			// SQUIRREL: tap toggles idle/play; the mouth follows the notes, the body bounces with them.
			public static void Squirrel(Transform scene)
			{
				var squirrel = Part<DESsquirrel>(scene, "squirrel", -0.8f, 1.4f);
				Touch(squirrel.transform, "touch", 0f, 0f, 0.8f, 1f);
				Build.Audio(squirrel.gameObject, true, ("Living/squirrel_song_loop", 8f));
				squirrel.GetComponent<AudioSource>().loop = true;
				Build.Midi(squirrel.gameObject, Notes(8f, 79, 67, 74, 71));

				var bounce = Build.Object(squirrel.transform, "bounce");
				var all = Part<DESsquirrelAll>(bounce.transform, "all", 0f, -0.25f);
				all.scaleFactor = 0.1f;
				all.posCorrect = 0f;
				var eyes = Part<DESsquirrelEyes>(all.transform, "eyes", 0f, 0.25f);
				Build.Sprite(eyes.transform, "closed", 0f, 0f, 0.25f, 0.03f);
				Build.Sprite(eyes.transform, "open", 0f, 0f, 0.25f, 0.08f);
				var mouth = Part<DESsquirrelMouth>(all.transform, "mouth", 0f, 0.1f);
				mouth.scaleFactor = 0.6f;
				mouth.scaleMinimum = 0.3f;
				Build.Sprite(mouth.transform, "closed", 0f, 0f, 0.1f, 0.02f);
				var open = Build.Object(mouth.transform, "open");
				Build.Sprite(open.transform, "squirrel_mouthOpen", 0f, 0f, 0.1f, 0.08f);
			}

			// TOYS: the dice shake, the car drives, the yellow gift jumps; each rests at its clip's end.
			// The festive figures remove themselves while the house is not festive: one tree shows it.
			public static void Toys(Transform scene)
			{
				Dice(scene, "dice", 1.6f, -3f);

				var car = Part<DEScar>(scene, "car", -2.2f, -3f);
				Touch(car.transform, "touch", 0f, 0f, 0.8f, 0.5f);
				Build.Audio(car.gameObject, false, ("Living/car_drive1", 1.5f), ("Living/car_drive2", 1.8f));
				// Rolls on the floor without gravity and slows down with drag (no contact resolution here).
				var carBody = Build.Body(car.transform, "all", 0f, 0f, RigidbodyType2D.Dynamic, 0.7f, 0.35f);
				carBody.gravityScale = 0f;
				carBody.drag = 2f;
				carBody.gameObject.AddComponent<DEScarAll>();

				var gift = Part<DESgiftYellow>(scene, "gift", 4.2f, -3f);
				Touch(gift.transform, "touch", 0f, 0f, 0.6f, 0.6f);
				Build.Audio(gift.gameObject, false, ("Living/gift_jump1", 1.2f), ("Living/gift_jump2", 1.4f));
				// Rises without gravity and slows down with drag (no contact resolution to land on).
				var giftBody = Build.Body(gift.transform, "all", 0f, 0f, RigidbodyType2D.Dynamic, 0.5f, 0.5f);
				giftBody.gravityScale = 0f;
				giftBody.drag = 3f;
				giftBody.gameObject.AddComponent<DESgiftYellowAll>();
				Build.Sprite(giftBody.transform, "living_gift_yellow_xmas", 0f, 0f, 0.5f, 0.5f);

				Build.Object<DEStree>(scene, "tree", -4.6f, 0.5f);
			}

			/// <summary>A small toy figure: the dice, which shakes when touched.</summary>
			public static DESdice Dice(Transform scene, string name, float x, float y)
			{
				var dice = Part<DESdice>(scene, name, x, y);
				Touch(dice.transform, "touch", 0f, 0f, 0.6f, 0.6f);
				Build.Audio(dice.gameObject, false, ("Living/dice_shake1", 1.4f), ("Living/dice_shake2", 1.6f));
				var diceAll = Part<DESdiceAll>(dice.transform, "all");
				Build.Sprite(diceAll.transform, "diceContainer", 0f, 0f, 0.4f, 0.4f);
				return dice;
			}
		}
	}
}
