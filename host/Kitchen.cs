// The kitchen's figures, built in code as the kitchen scene would hold them: each figure with its
// parts and only what their code looks up (named children, "touch" colliders, sprites named after
// the code's enums, bodies, animator states, audio tracks, note lists). Art and sound are blank
// placeholders; prefabs sit under an inactive holder so only their copies run.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using landaRia.Project;
using landaRia.Project.Kitchen;
using landaRia.Utilities.Audio;
using landaRia.Utilities.Base;
using landaRia.Utilities.Manager;

namespace landaRia.Host
{
	public static partial class House
	{
		/// <summary>
		/// Order matters here: the layer names are set before any figure is built, because Crockery
		/// turns "ColliderObject" into a layer number while it builds. Beat counting is added to
		/// the room next. The inactive holder is created before the figures that copy from it, and
		/// each figure then goes under the scene transform at its own local place.
		/// </summary>
		static partial void BuildKitchen(Transform scene, DESroom room)
		{
			// The project's layers, as its settings name them (the falling dishes change layer).
			LayerMask.SetName(8, "ColliderObject");
			// LayerMask.NameToLayer gives -1 for a name it does not know. Without these two names
			// the dishes would get an invalid layer, and the shelf's pass layer would match
			// nothing.
			LayerMask.SetName(9, "ColliderExtra");

			// The room master loops its track and counts beats ("beat", a quarter at 120 BPM) for the clock and the cow.
			var counter = new DESbeatCounter { name = "beat" }.Set("beatValue", DESbeatCounter.DESbeatValue.QuarterBeat);
			// At 120 BPM a quarter beat lasts 60 / 120 = 0.5 s. The single counter goes in as a
			// one-element array.
			room.gameObject.AddComponent<DESbeat>().Set("audioBpm", 120f).Set("beatCounter", new[] { counter });
			room.GetComponent<AudioSource>().loop = true;

			// The holder has a null parent, so it is a root object outside the scene transform.
			// The figure positions below are therefore not applied to the prefabs.
			var prefabs = Build.Object(null, "kitchen prefabs");
			prefabs.SetActive(false);

			// The figures sit on a grid local to the scene: columns at x -4.2, -2.4, -0.6, 1.2 and
			// 3, and rows at y 2.8, 0.9, -1.5 and -3. For example, the clock is at (-4.2, 2.8) and
			// the table place is at (1.2, -3).
			Clock(scene);
			Window(scene);
			Owl(scene);
			Pipe(scene);
			Ladles(scene);
			Crockery(scene);
			Fly(scene);
			Mouse(scene);
			Fridge(scene);
			Knife(scene);
			// Only Baby, Sink and Dragon take the holder. Their spawners are given items built
			// under it as their prefab arrays.
			Baby(scene, prefabs.transform);
			Bowl(scene);
			Chef(scene);
			Pot(scene);
			Sink(scene, prefabs.transform);
			Dragon(scene, prefabs.transform);
			Stove(scene);
			Table(scene);
		}


		/// <summary>
		/// The baby is built in three parts: its own object, with walk and run clips and a 1.2 by
		/// 1.2 touch area; an "anim" child holding the animator, with a nested "run" part; and an
		/// eyes part with a "pupil" child. A flake spawner's only prefab is a small dynamic body
		/// made under the inactive holder.
		/// </summary>
		static void Baby(Transform scene, Transform prefabs)
		{
			var baby = Build.Object<DESbaby>(scene, "baby", -4.2f, -1.5f);
			Build.Audio(baby.gameObject, false, ("Kitchen/baby_walk", 3f), ("Kitchen/baby_run", 3f));
			Build.Touch(baby.transform, "touch", 0f, 0f, 1.2f, 1.2f);

			var anim = Build.Object<DESbabyAnim>(baby.transform, "anim");
			Build.Animator(anim.gameObject, "baby", ("none", 1f, null, false), ("walk", 1f, null, true));
			Build.Sprites(anim.transform, 0.3f, 0.3f, "baby_idle", "baby_walk");
			var run = Build.Object<DESbabyRun>(anim.transform, "run");
			Build.Sprites(run.transform, 0.3f, 0.3f, "baby_headDown");

			var eyes = Build.Object<DESbabyEyes>(baby.transform, "eyes", 0f, 0.3f);
			Build.Sprites(eyes.transform, 0.3f, 0.3f, "closed", "open");
			Build.Object(eyes.transform, "pupil");

			var flake = Build.Object<DESbabyFlake>(baby.transform, "flake", 0f, 0.5f);
			var item = Build.Sprite(prefabs, "flake", 0f, 0f, 0.1f, 0.1f);
			var body = item.gameObject.AddComponent<Rigidbody2D>();
			body.mass = 20f;
			body.drag = 2f;
			// The radius of 0.05 is half of the 0.1 by 0.1 size given to the flake sprite, so the
			// circle spans the sprite.
			item.gameObject.AddComponent<CircleCollider2D>().radius = 0.05f;
			item.gameObject.AddComponent<DESbabyFlakeItem>();
			// The spawner gets a one-element array, so every copy it makes comes from this same
			// flake.
			flake.prefab = new[] { item.gameObject };
			flake.maxCount = 20;
		}

		/// <summary>
		/// The spider sprite sits inside the bowl's "anim" part, and its eyes and legs are nested
		/// under the spider. The bowl corpus sprite is added after it, 0.3 below the anim origin.
		/// </summary>
		static void Bowl(Transform scene)
		{
			var bowl = Build.Object<DESbowl>(scene, "bowl", -2.4f, -1.5f);
			Build.Audio(bowl.gameObject, false, ("Kitchen/bowl_spiderA", 2f), ("Kitchen/bowl_spiderB", 2.2f), ("Kitchen/bowl_spiderC", 1.8f));
			Build.Touch(bowl.transform, "touch", 0f, 0f, 1.2f, 1.2f);

			var anim = Build.Object<DESbowlAnim>(bowl.transform, "anim");
			var spider = Build.Sprite(anim.transform, "spider", 0.1f, -0.15f, 0.3f, 0.3f).transform;
			var eyes = Build.Object<DESbowlEyes>(spider, "eyes");
			Build.Sprites(eyes.transform, 0.3f, 0.3f, "open", "closed");
			var legs = Build.Object<DESbowlLegs>(spider, "legs");
			// There are six leg sprites, three per side, named L1 to L3 and R1 to R3.
			Build.Sprites(legs.transform, 0.3f, 0.3f, "spider_legL1", "spider_legL2", "spider_legL3", "spider_legR1", "spider_legR2", "spider_legR3");
			Build.Sprite(anim.transform, "bowl_corpus", 0f, -0.3f, 1f, 0.5f);
		}

		static void Chef(Transform scene)
		{
			// Host.Press chooses among the child colliders whose names contain "touch". For the
			// chef, that is the 1.2 by 1.2 box built on the next line.
			var chef = Build.Object<DESchef>(scene, "chef", -0.6f, -1.5f);
			Build.Audio(chef.gameObject, false, ("Kitchen/chef_throwA", 0.6f), ("Kitchen/chef_throwB", 0.7f));
			Build.Touch(chef.transform, "touch", 0f, 0f, 1.2f, 1.2f);
			// The throw's flight from the chef's hand into the pot.
			Build.Path(chef.transform, "# path", false, new Vector2(0.4f, 0.3f), new Vector2(0.8f, 1.3f), new Vector2(1.4f, 1.3f), new Vector2(1.8f, 0.3f));

			var anim = Build.Object<DESchefAnim>(chef.transform, "anim");
			Build.Animator(anim.gameObject, "chef", ("none", 1f, null, false), ("idle", 4f, null, true), ("play", 2.5f, null, false));
			Build.Object(anim.transform, "chef_armR", 0.4f, 0.2f);
			var hurl = Build.Object<DESchefThrow>(anim.transform, "throw", 0f, 0f, 4f);
			// The throw part holds eleven frame sprites, named chef_throwA through chef_throwK.
			Build.Sprites(hurl.transform, 0.3f, 0.3f, "chef_throwA", "chef_throwB", "chef_throwC", "chef_throwD", "chef_throwE", "chef_throwF",
				"chef_throwG", "chef_throwH", "chef_throwI", "chef_throwJ", "chef_throwK");
			var ears = Build.Object<DESchefEars>(anim.transform, "ears");
			Build.Sprite(ears.transform, "chef_earL", -0.46f, 0.3f, 0.2f, 0.2f);
			Build.Sprite(ears.transform, "chef_earR", 0.32f, 0.35f, 0.2f, 0.2f);
			var eyes = Build.Object<DESchefEyes>(anim.transform, "eyes", 0f, 0.2f);
			Build.Sprites(eyes.transform, 0.3f, 0.3f, "closed", "open");
			Build.Object(eyes.transform, "chef_eyePupilL", -0.1f, 0f);
			Build.Object(eyes.transform, "chef_eyePupilR", 0.1f, 0f);
			var mouth = Build.Object<DESchefMouth>(anim.transform, "mouth", 0f, -0.1f);
			Build.Sprites(mouth.transform, 0.3f, 0.3f, "chef_mouthRegular", "chef_mouthSmile", "chef_mouthOpen", "chef_nose");
		}

		static void Pot(Transform scene)
		{
			var pot = Build.Object<DESpot>(scene, "pot", 1.2f, -1.5f);
			// Each note list passed to Build.Midi has one line per note, made of three
			// tab-separated fields: the pitch, the start time and the end time in seconds. The
			// levels quoted in the comments match (pitch − lowest) / (highest − lowest).
			Build.Audio(pot.gameObject, false, ("Kitchen/pot_loop", 4f)).GetComponent<AudioSource>().loop = true;
			// Notes evenly apart, so the plugin reads 0, 0.5 and 1: the kicks of two and four extra beats.
			Build.Midi(pot.gameObject, "60\t0.2\t0.5\n64\t1.0\t1.3\n68\t2.0\t2.3\n64\t3.0\t3.3\n");
			Build.Touch(pot.transform, "touch", 0f, 0f, 1.2f, 1.2f);

			var anim = Build.Object<DESpotAnim>(pot.transform, "anim");
			// The rest box runs from y -0.5 to 2.5. The corpus is 0.6 high, so with a half height
			// of 0.3 it rests at -0.5 + 0.3 = -0.2, which is the height it is built at. The lid is
			// static, so the hold never moves it.
			var corpus = Build.Body(anim.transform, "pot_corpus", 0f, -0.2f, RigidbodyType2D.Dynamic, 1f, 0.6f);
			var lid = Build.Body(anim.transform, "pot_lid", 0f, 0.2f, RigidbodyType2D.Static, 1f, 0.2f);
			Build.Sprite(anim.transform, "top", 0.02f, 0.9f, 0.3f, 0.2f);
			// The stove top under the pot and the rim that holds the lid.
			KitchenHold(anim.transform, "rest", new Rect(-0.6f, -0.5f, 1.2f, 3f), true, null, corpus, lid);
		}

		/// <summary>
		/// All five clock clips go into one audio setup. Four of them are 8 s loops, named step01
		/// to step04.
		/// </summary>
		static void Clock(Transform scene)
		{
			var clock = Build.Object<DESclock>(scene, "clock", -4.2f, 2.8f);
			Build.Audio(clock.gameObject, true, ("Kitchen/clock_show", 1f), ("Kitchen/clock_step01_loop", 8f), ("Kitchen/clock_step02_loop", 8f),
				("Kitchen/clock_step03_loop", 8f), ("Kitchen/clock_step04_loop", 8f));
			Build.Touch(clock.transform, "touch", 0f, 0f, 1.2f, 1.2f);

			var anim = Build.Object<DESclockAnim>(clock.transform, "anim");
			Build.Sprites(anim.transform, 0.3f, 0.3f, "clock_idle", "clock_backA", "clock_backB", "clock_backC", "clock_backD");
			Build.Sprite(anim.transform, "clock_hand_big", 0f, 0f, 0.05f, 0.4f);
			Build.Sprite(anim.transform, "clock_hand_small", 0f, 0f, 0.05f, 0.25f);
		}

		/// <summary>
		/// The crockery's own object carries the fall and shake clips, while its "anim" child
		/// carries the landing clips. The dishes, the shelf hold and the bottom collider are all
		/// built below.
		/// </summary>
		static void Crockery(Transform scene)
		{
			var crockery = Build.Object<DEScrockery>(scene, "crockery", -4.2f, 0.9f);
			Build.Audio(crockery.gameObject, false, ("Kitchen/crockery_fall", 1f), ("Kitchen/crockery_shakeA", 0.5f), ("Kitchen/crockery_shakeB", 0.5f),
				("Kitchen/crockery_shakeC", 0.5f), ("Kitchen/crockery_shakeD", 0.5f));
			Build.Touch(crockery.transform, "touch", 0f, -0.5f, 1.2f, 1.2f);

			var anim = Build.Object<DEScrockeryAnim>(crockery.transform, "anim");
			Build.Audio(anim.gameObject, false, ("Kitchen/crockery_landA", 0.4f), ("Kitchen/crockery_landB", 0.4f));
			Build.Sprites(anim.transform, 0.3f, 0.3f, "drawer_open");
			// A stack of six dishes, the top one first; the spares wait in the drawer (0, -1) and rise to the bottom place (0, -0.7).
			var dishes = new List<Rigidbody2D>();
			for (int i = 1; i <= 8; i++)
			{
				// For i = 1 the formula gives y = -0.7 + 5 × 0.2 = 0.3, and for i = 6 it gives
				// -0.7. With the shelf floor at -0.8 and each dish 0.1 high at the half, dish 6
				// rests at -0.7 and each dish above rests 0.2 higher.
				float y = i <= 6 ? -0.7f + (6 - i) * 0.2f : -1f;
				var body = Build.Body(anim.transform, "+ crockery_object " + i, 0f, y, RigidbodyType2D.Dynamic, 0.6f, 0.2f);
				// This sets layer 8, as named at the top of BuildKitchen. The shelf lets a dish
				// drop only when any collider under it is on "ColliderExtra".
				body.gameObject.layer = LayerMask.NameToLayer("ColliderObject");
				Build.Sprite(body.transform, "crockery_dish" + i, 0f, 0f, 0.6f, 0.2f);
				var dish = body.gameObject.AddComponent<DEScrockeryObject>();
				dish.moveForce = 1.5f;
				// Only dishes 7 and 8 get disableInit. They are the two spares built at y -1.
				dish.disableInit = i > 6;
				dishes.Add(body);
			}
			// The shelf holds the stack; a dish on the layer ColliderExtra falls through it onto the bottom.
			KitchenHold(anim.transform, "shelf", new Rect(-0.6f, -0.8f, 1.2f, 4f), true, "ColliderExtra", dishes.ToArray());
			// The bottom box is not part of the shelf hold. It sits 1.5 below the crockery, is 2
			// wide and 0.2 high, and carries its own DEScollision.
			var bottom = Build.Object<BoxCollider2D>(crockery.transform, "bottom", 0f, -1.5f);
			bottom.size = new Vector2(2f, 0.2f);
			bottom.gameObject.AddComponent<DEScollision>();
		}

		/// <summary>
		/// The dragon's "fire" state, 3.6 s long, names "idle" where the other figures give null.
		/// Its spawner copies a flame built under the inactive holder.
		/// </summary>
		static void Dragon(Transform scene, Transform prefabs)
		{
			var dragon = Build.Object<DESdragon>(scene, "dragon", -2.4f, -3f);
			Build.Audio(dragon.gameObject, false, ("Kitchen/dragon_fire", 2.5f));
			Build.Touch(dragon.transform, "touch", 0f, 0f, 1f, 1f);

			var anim = Build.Object<DESdragonAnim>(dragon.transform, "anim");
			Build.Animator(anim.gameObject, "dragon", ("none", 1f, null, false), ("idle", 3f, null, true), ("fire", 3.6f, "idle", false));
			var eyes = Build.Object<DESdragonEyes>(anim.transform, "eyes", 0f, 0.3f);
			Build.Sprites(eyes.transform, 0.3f, 0.3f, "closed", "open");
			var fire = Build.Object<DESdragonFire>(anim.transform, "fire", 0.5f, 0f);
			var flame = Build.Sprite(prefabs, "flame", 0f, 0f, 0.3f, 0.2f);
			flame.gameObject.AddComponent<DESdragonFireItem>();
			fire.prefab = new[] { flame.gameObject };
			fire.maxCount = 15;
		}

		/// <summary>
		/// The fly is built as five child parts (beak, corpus, eyes, legs and wing), each with its
		/// own sprites. A 1.2 by 1.2 touch box sits on the fly object itself.
		/// </summary>
		static void Fly(Transform scene)
		{
			var fly = Build.Object<DESfly>(scene, "fly", -2.4f, 0.9f);
			Build.Audio(fly.gameObject, false, ("Kitchen/fly_play", 3.6f));
			Build.Touch(fly.transform, "touch", 0f, 0f, 1.2f, 1.2f);

			var beak = Build.Object<DESflyBeak>(fly.transform, "beak", 0.3f, 0f);
			Build.Sprites(beak.transform, 0.3f, 0.3f, "fly_fluidA", "fly_fluidB", "fly_fluidC", "fly_fluidFront", "fly_beakCorpus", "fly_beakTip");
			var corpus = Build.Object<DESflyCorpus>(fly.transform, "corpus");
			Build.Sprites(corpus.transform, 0.3f, 0.3f, "fly_corpus");
			var eyes = Build.Object<DESflyEyes>(fly.transform, "eyes", 0f, 0.2f);
			Build.Sprites(eyes.transform, 0.3f, 0.3f, "fly_eyesPupilL", "fly_eyesPupilR");
			var legs = Build.Object<DESflyLegs>(fly.transform, "legs", 0f, -0.3f);
			Build.Sprites(legs.transform, 0.3f, 0.3f, "legA", "legB", "legC", "legD");
			var wing = Build.Object<DESflyWing>(fly.transform, "wing", 0f, 0.3f);
			Build.Sprites(wing.transform, 0.3f, 0.3f, "fly_wingL", "fly_wingR");
		}

		/// <summary>
		/// The fridge object has the door sounds and touch box. Its children are the door, a
		/// singing cow with its note list and animator, and two hens.
		/// </summary>
		static void Fridge(Transform scene)
		{
			var fridge = Build.Object<DESfridge>(scene, "fridge", 1.2f, 0.9f);
			Build.Audio(fridge.gameObject, false, ("Kitchen/fridge_open", 0.8f), ("Kitchen/fridge_close", 0.6f));
			Build.Touch(fridge.transform, "touch", 0f, 0f, 1.2f, 1.2f);

			var door = Build.Object<DESfridgeDoor>(fridge.transform, "door");
			Build.Sprites(door.transform, 0.3f, 0.3f, "fridge_doorClosed", "fridge_doorOpen");

			var cow = Build.Object<DESfridgeCow>(fridge.transform, "cow", 0f, 0.2f);
			Build.Audio(cow.gameObject, true, ("Kitchen/fridge_cow_song", 4f)).GetComponent<AudioSource>().loop = true;
			Build.Midi(cow.gameObject, "48\t0.1\t0.6\n55\t0.8\t1.4\n52\t1.6\t2.4\n48\t2.6\t3.5\n");
			Build.Animator(cow.gameObject, "cow", ("none", 1f, null, false), ("play", 2f, null, true));
			Build.Sprite(cow.transform, "fridge_cowHead", 0f, 0f, 0.5f, 0.4f);
			var cowEyes = Build.Object<DESfridgeCowEyes>(cow.transform, "eyes", 0f, 0.1f);
			Build.Sprites(cowEyes.transform, 0.3f, 0.3f, "closed", "open");
			var mouth = Build.Object<DESfridgeCowMouth>(cow.transform, "mouth", 0f, -0.1f);
			Build.Sprite(mouth.transform, "fridge_cowSnout", 0f, 0f, 0.3f, 0.2f);
			Build.Sprite(mouth.transform, "fridge_cowMouth", -0.06f, -0.05f, 0.2f, 0.1f);
			var udder = Build.Object<DESfridgeCowUdder>(cow.transform, "udder", 0f, -0.3f);
			Build.Sprites(udder.transform, 0.3f, 0.3f, "fridge_cowUdder");

			// One loop body builds both hens, 0.6 apart. henL's notes rise from 60 to 67 and
			// henR's fall from 67 to 60. Each note lasts 0.2 s, with 0.1 s between notes.
			foreach (var (name, x, notes) in new[] {
				("henL", -0.3f, "60\t0.1\t0.3\n62\t0.4\t0.6\n64\t0.7\t0.9\n65\t1.0\t1.2\n67\t1.3\t1.5\n"),
				("henR", 0.3f, "67\t0.2\t0.4\n65\t0.5\t0.7\n64\t0.8\t1.0\n62\t1.1\t1.3\n60\t1.4\t1.6\n") })
			{
				var hen = Build.Object<DESfridgeHen>(fridge.transform, name, x, -0.3f);
				Build.Audio(hen.gameObject, false, ("Kitchen/fridge_" + name + "_song", 2f)).GetComponent<AudioSource>().loop = true;
				Build.Midi(hen.gameObject, notes);
				var neckAll = Build.Object(hen.transform, "hen_neck_all");
				var neck = Build.Sprite(neckAll.transform, "hen_neck", 0f, 0.1f, 0.1f, 0.2f).transform;
				var beak = Build.Object<DESfridgeHenBeak>(neck, "beak", 0.05f, 0.1f);
				Build.Sprites(beak.transform, 0.3f, 0.3f, "closed", "open");
				var eyes = Build.Object<DESfridgeHenEyes>(neck, "eyes", 0f, 0.15f);
				Build.Sprites(eyes.transform, 0.3f, 0.3f, "henL_eyePupilL", "henL_eyePupilR");
				var tail = Build.Object<DESfridgeHenTail>(hen.transform, "tail", -0.1f, 0f);
				Build.Sprites(tail.transform, 0.3f, 0.3f, "fridge_henTail");
			}
		}

		static void Knife(Transform scene)
		{
			var knife = Build.Object<DESknife>(scene, "knife", 3f, 0.9f);
			Build.Audio(knife.gameObject, false, ("Kitchen/knife_loop", 4f)).GetComponent<AudioSource>().loop = true;
			// Gaps of 1.0, 0.8, 0.5 and 0.3 s to the next note: a sprint, a run, a walk and a slide.
			Build.Midi(knife.gameObject, "60\t0.1\t0.3\n62\t1.1\t1.3\n64\t1.9\t2.1\n65\t2.4\t2.6\n67\t2.7\t2.9\n");
			// The knife's touch box is 1 wide and 1.2 high, narrower than the 1.2 square used by
			// most figures.
			Build.Touch(knife.transform, "touch", 0f, 0f, 1f, 1.2f);

			// The sprites hang two levels down, anim → horizontal → vertical, so each axis can be
			// moved on its own transform.
			var anim = Build.Object<DESknifeAnim>(knife.transform, "anim");
			var horizontal = Build.Object(anim.transform, "horizontal");
			var vertical = Build.Object(horizontal.transform, "vertical");
			Build.Sprites(vertical.transform, 0.3f, 0.3f, "knife_idle", "knife_play");
		}

		static void Ladles(Transform scene)
		{
			var ladles = Build.Object<DESladles>(scene, "ladles", 3f, 2.8f);
			string[] names = { "ladleA", "ladleB", "ladleC", "ladleMonkey" };
			for (int i = 0; i < names.Length; i++)
			{
				// This gives x = -0.9, -0.3, 0.3 and 0.9, so the four hooks are 0.6 apart.
				float x = -0.9f + i * 0.6f;
				GameObject game = Build.Object(ladles.transform, "+ " + names[i], x, 0f);
				// The first three get DESladlesAnim and the fourth gets DESladlesMonkey. The
				// Rigidbody2D added next is dynamic, the default body type.
				var ladle = i < 3 ? game.AddComponent<DESladlesAnim>() : game.AddComponent<DESladlesMonkey>();
				var body = game.AddComponent<Rigidbody2D>();
				// Each ladle hangs from its hook, 0.4 above its middle.
				var hinge = game.AddComponent<HingeJoint2D>();
				hinge.anchor = new Vector2(0f, 0.4f);
				Build.Audio(game, false, ("Kitchen/ladles_" + names[i], 1.2f));
				// The collider name "touch ladleA" and so on still contains "touch", which is what
				// Host.Press prefers among child colliders.
				Build.Touch(game.transform, "touch " + names[i], 0f, 0f, 0.4f, 0.9f);
				if (i == 3) Build.Sprites(game.transform, 0.3f, 0.3f, "tail", "monkey");
				else Build.Sprite(game.transform, names[i], 0f, 0f, 0.2f, 0.8f);
			}
		}

		/// <summary>
		/// The curtain sprites sit on the mouse object itself. The runs and light states live on
		/// the "anim" child, where each run state names "none" as the state that follows it.
		/// </summary>
		static void Mouse(Transform scene)
		{
			var mouse = Build.Object<DESmouse>(scene, "mouse", -0.6f, 0.9f);
			Build.Audio(mouse.gameObject, false, ("Kitchen/mouse_lightOn", 0.6f), ("Kitchen/mouse_lightOff", 0.6f),
				("Kitchen/mouse_escape", 2f), ("Kitchen/mouse_train", 2f), ("Kitchen/mouse_balloon", 2f));
			Build.Sprites(mouse.transform, 0.3f, 0.3f, "mouse_curtainDark", "mouse_curtainLight");
			Build.Touch(mouse.transform, "touch", 0f, 0f, 1.2f, 1.2f);

			var anim = Build.Object<DESmouseAnim>(mouse.transform, "anim");
			var controller = Build.Animator(anim.gameObject, "mouse", ("none", 1f, null, false), ("escape", 2.2f, "none", false),
				("train", 2.2f, "none", false), ("balloon", 2.2f, "none", false));
			// Only the three runs report their exit (the end of a run turns the light off), not the rest state.
			controller.behaviourTypes.Clear();
			// The "none" state is filtered out by name, so exactly three states receive a
			// DESmecanimEvent.
			foreach (var state in controller.states.Where(s => s.name != "none")) state.behaviours.Add(new DESmecanimEvent());
			Build.Sprites(anim.transform, 0.3f, 0.3f, "idle", "lightOn", "escape", "train", "balloon", "lightOff");
		}

		static void Owl(Transform scene)
		{
			var owl = Build.Object<DESowl>(scene, "owl", -0.6f, 2.8f);
			// The owl's notes run from 60 to 80, so 63 maps to 3 / 20 = 0.15 and 71 maps to 11 /
			// 20 = 0.55.
			Build.Audio(owl.gameObject, false, ("Kitchen/owl_loop", 4f)).GetComponent<AudioSource>().loop = true;
			// The song's level as the plugin reads it: 0, 0.15, 0.25, 0.5, 0.55, 0.75 and 1.
			Build.Midi(owl.gameObject, "60\t0.1\t0.4\n63\t0.5\t0.8\n65\t0.9\t1.2\n70\t1.3\t1.6\n71\t1.7\t2.0\n75\t2.1\t2.4\n80\t2.5\t2.8\n");
			Build.Touch(owl.transform, "touch", 0f, 0f, 1.2f, 1.2f);

			var anim = Build.Object<DESowlAnim>(owl.transform, "anim");
			Build.Sprite(anim.transform, "owl_corpus", 0f, 0f, 0.6f, 0.8f);
			Build.Sprite(anim.transform, "owl_wing_left", -0.35f, -0.1f, 0.2f, 0.4f);
			Build.Sprite(anim.transform, "owl_wing_right", 0.35f, -0.1f, 0.2f, 0.4f);
			var bottles = Build.Object(anim.transform, "owl_bottles", -0.03f, -0.22f);
			Build.Sprite(bottles.transform, "owl_bottleB", -0.1f, 0.02f, 0.1f, 0.3f);
			Build.Sprite(bottles.transform, "owl_bottleC", 0.1f, 0f, 0.1f, 0.3f);

			var pupils = Build.Object<DESowlPupil>(owl.transform, "pupils", 0f, 0.2f);
			// The pupils are Static, and KitchenHold moves only Dynamic bodies. The eye holds
			// therefore act on a pupil only while its body type is Dynamic.
			var left = Build.Body(pupils.transform, "owl_pupilL", -0.15f, 0f, RigidbodyType2D.Static, 0.06f, 0.06f);
			var right = Build.Body(pupils.transform, "owl_pupilR", 0.15f, 0f, RigidbodyType2D.Static, 0.06f, 0.06f);
			// The eyes' rims keep the pupils in.
			KitchenHold(pupils.transform, "eyeL", new Rect(-0.25f, -0.1f, 0.2f, 0.2f), false, null, left);
			// The right eye's box, x 0.05 to 0.25, is centred on the pupil at 0.15. The left eye's
			// box, x -0.25 to -0.05, is centred on -0.15.
			KitchenHold(pupils.transform, "eyeR", new Rect(0.05f, -0.1f, 0.2f, 0.2f), false, null, right);

			var shocks = Build.Object<DESowlShocks>(owl.transform, "shocks", 0f, 0.45f);
			Build.Sprite(shocks.transform, "owl_shockL", -0.2f, 0f, 0.1f, 0.2f);
			Build.Sprite(shocks.transform, "owl_shockR", 0.2f, 0f, 0.1f, 0.2f);
		}

		/// <summary>
		/// The pipe loop has a five-note list, and four flaps are built in a row.
		/// </summary>
		static void Pipe(Transform scene)
		{
			var pipe = Build.Object<DESpipe>(scene, "pipe", 1.2f, 2.8f);
			Build.Audio(pipe.gameObject, false, ("Kitchen/pipe_loop", 3f)).GetComponent<AudioSource>().loop = true;
			// Five notes read 0, 0.25, 0.5, 0.75 and 1: none to all four flaps closed.
			Build.Midi(pipe.gameObject, "60\t0.1\t0.4\n62\t0.5\t0.8\n64\t0.9\t1.2\n66\t1.3\t1.6\n68\t1.7\t2.0\n");
			Build.Touch(pipe.transform, "touch", 0f, 0f, 1.2f, 1.2f);

			var anim = Build.Object<DESpipeAnim>(pipe.transform, "anim");
			for (int i = 0; i < 4; i++)
			{
				// The flaps land at x = -0.45, -0.15, 0.15 and 0.45, so they are 0.3 apart and
				// centred on the anim.
				var flap = Build.Object<DESsprite>(anim.transform, "flap_" + i, -0.45f + i * 0.3f, 0f);
				Build.Sprites(flap.transform, 0.3f, 0.3f, "pipe_flapClosed", "pipe_flapOpen");
			}
		}

		/// <summary>
		/// The sink gets a tap, a foam spawner capped by a maxCount of 8, and a bubble spawner.
		/// Both spawners copy items built under the inactive holder. The bubble's maxCount is left
		/// at its default.
		/// </summary>
		static void Sink(Transform scene, Transform prefabs)
		{
			var sink = Build.Object<DESsink>(scene, "sink", 3f, -1.5f);
			Build.Audio(sink.gameObject, false, ("Kitchen/sink_flow_loop", 3f), ("Kitchen/sink_drain", 3.5f));
			Build.Touch(sink.transform, "touch", 0f, -0.3f, 1.2f, 0.6f);

			var tap = Build.Object<DESsinkTap>(sink.transform, "tap");
			Build.Sprites(tap.transform, 0.3f, 0.3f, "sink_jet");
			Build.Sprite(tap.transform, "sink_basin", 0f, -0.16f, 1f, 0.3f);

			var foam = Build.Object<DESsinkFoam>(sink.transform, "foam", 0f, 0f);
			var puff = Build.Sprite(prefabs, "foam", 0f, 0f, 0.2f, 0.1f);
			puff.gameObject.AddComponent<DESsinkFoamItem>();
			foam.prefab = new[] { puff.gameObject };
			foam.maxCount = 8;

			var bubbles = Build.Object<DESsinkBubbles>(sink.transform, "bubbles", 0f, 0.1f);
			var bubble = Build.Sprite(prefabs, "bubble", 0f, 0f, 0.2f, 0.2f);
			var body = bubble.gameObject.AddComponent<Rigidbody2D>();
			body.gravityScale = 0f;
			body.drag = 0.5f;
			// A gravityScale of 0 means a bubble is moved only by forces and drag. The radius of
			// 0.1 is half the 0.2 sprite size.
			bubble.gameObject.AddComponent<CircleCollider2D>().radius = 0.1f;
			Build.Audio(bubble.gameObject, false, ("Kitchen/sink_popA", 0.3f), ("Kitchen/sink_popB", 0.3f));
			bubble.gameObject.AddComponent<DESsinkBubblesItem>();
			bubbles.prefab = new[] { bubble.gameObject };
		}

		static void Stove(Transform scene)
		{
			var stove = Build.Object<DESstove>(scene, "stove", -0.6f, -3f);
			Build.Audio(stove.gameObject, false, ("Kitchen/stove_up", 1f), ("Kitchen/stove_right", 1f), ("Kitchen/stove_down", 1f), ("Kitchen/stove_left", 1f));
			Build.Touch(stove.transform, "touch", 0f, 0f, 1f, 1f);

			// The hops move the body about its rest place (0.1, -1.25) and the feet under it.
			var anim = Build.Object<DESstoveAnim>(stove.transform, "anim", -0.1f, 1.25f);
			// The anim is at (-0.1, 1.25) and the body at (0.1, -1.25) inside it, which puts the
			// body at the stove's own origin, (0, 0).
			var body = Build.Sprite(anim.transform, "stove_body", 0.1f, -1.25f, 0.8f, 0.6f).transform;
			Build.Sprite(body, "stove_footL", -0.5f, 0.08f, 0.1f, 0.2f);
			Build.Sprite(body, "stove_footR", 0.44f, 0.28f, 0.1f, 0.2f);
			var fire = Build.Object<DESstoveFire>(stove.transform, "fire", 0f, 0.4f);
			Build.Sprites(fire.transform, 0.3f, 0.3f, "stove_fireMiddleEmber", "stove_fireTop", "stove_fireMiddle", "stove_fireBottom");
		}

		/// <summary>
		/// The table is a light dynamic body (mass 0.05) under a fixed place object. The hold that
		/// gives it a floor is built on that place object, not on the table, so the box does not
		/// move with the table.
		/// </summary>
		static void Table(Transform scene)
		{
			// The table stands at its own zero, which its hop reads as being down.
			var place = Build.Object(scene, "table place", 1.2f, -3f);
			var table = Build.Object<DEStable>(place.transform, "table");
			var body = table.gameObject.AddComponent<Rigidbody2D>();
			body.mass = 0.05f;
			body.angularDrag = 2f;
			// The collider is 1.2 by 0.4, a half height of 0.2. With the floor box starting at
			// -0.2, the table rests at -0.2 + 0.2 = 0.
			body.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 0.4f);
			Build.Touch(table.transform, "touch", 0f, 0f, 1f, 0.8f);
			Build.Sprite(table.transform, "table_top", 0f, 0f, 1.2f, 0.4f);
			// The floor the table stands on.
			KitchenHold(place.transform, "table floor", new Rect(-0.7f, -0.2f, 1.4f, 6f), false, null, body);
		}

		/// <summary>
		/// The window has two looping clips and two note lists. The glass part swaps between four
		/// sprites, and a separate "window fly" part has a body, wings and a sill hold.
		/// </summary>
		static void Window(Transform scene)
		{
			var window = Build.Object<DESwindow>(scene, "window", -2.4f, 2.8f);
			Build.Audio(window.gameObject, false, ("Kitchen/window_step01", 4f), ("Kitchen/window_step02", 4f)).GetComponent<AudioSource>().loop = true;
			// Values 0, 0.5, 1 and 0.25: the body is tossed on those inside 0.4..1.
			Build.Midi(window.gameObject,
				"60\t0.1\t0.4\n64\t0.9\t1.2\n68\t1.7\t2.0\n62\t2.5\t2.8\n",
				"68\t0.1\t0.4\n60\t0.9\t1.2\n64\t1.7\t2.0\n");
			Build.Touch(window.transform, "touch", 0f, 0f, 1.2f, 1.2f);

			var glass = Build.Object<DESwindowGlass>(window.transform, "glass");
			Build.Sprites(glass.transform, 0.3f, 0.3f, "window_glassA", "window_glassB", "window_glassC", "window_glass_xmas");

			var fly = Build.Object<DESwindowFly>(window.transform, "window fly");
			// These two values are read by DESwindowFly. The existing comment on the note lists
			// gives their meaning.
			fly.minValue = 0.4f;
			fly.maxValue = 1f;
			// The body is 0.2 high, so on the sill box starting at -0.4 it rests at -0.4 + 0.1 =
			// -0.3, which is the height it is built at.
			var body = Build.Body(fly.transform, "window_body", 0f, -0.3f, RigidbodyType2D.Static, 0.3f, 0.2f);
			body.mass = 4f;
			Build.Sprite(body.transform, "window_fly", 0f, 0f, 0.3f, 0.2f);
			var wing = Build.Object<DESwindowWing>(fly.transform, "wing");
			Build.Sprite(wing.transform, "window_wingL", -0.15f, -0.2f, 0.1f, 0.1f);
			Build.Sprite(wing.transform, "window_wingR", 0.15f, -0.2f, 0.1f, 0.1f);
			// The sill the body falls back onto.
			KitchenHold(fly.transform, "sill", new Rect(-0.6f, -0.4f, 1.2f, 3f), false, null, body);
		}

		/// <summary>
		/// This helper builds a hold as a named child of parent, with no position given, and fills
		/// its four fields. The params array becomes the list of bodies the hold keeps in place.
		/// </summary>
		static KitchenHold KitchenHold(Transform parent, string name, Rect box, bool stack, string passLayer, params Rigidbody2D[] bodies)
		{
			// The box is read in this object's local space. That means it moves and scales with
			// whichever parent is passed in.
			var hold = Build.Object<KitchenHold>(parent, name);
			hold.box = box;
			hold.stack = stack;
			hold.passLayer = passLayer;
			hold.bodies = bodies;
			return hold;
		}
	}

	/// <summary>
	/// Stands in for the colliders that hold bodies in the kitchen scene (a shelf, a floor, a rim):
	/// the stand-in physics lets bodies pass through each other, so the listed bodies are kept
	/// inside the box (local to this object) and, stacked, rest on each other. A body whose
	/// collider is on the pass layer falls through, as the layer settings let it.
	/// </summary>
	public class KitchenHold : MonoBehaviour
	{
		/// <summary>
		/// Local coordinates. The y values are measured up from yMin, which acts as the floor.
		/// </summary>
		public Rect box;
		/// <summary>
		/// When this is true, each body's floor is raised to the top of any lower listed body whose
		/// horizontal span overlaps it.
		/// </summary>
		public bool stack;
		/// <summary>
		/// A null value means no body passes through.
		/// </summary>
		public string passLayer;
		/// <summary>
		/// A null entry, or a body that has been destroyed, is skipped on every step.
		/// </summary>
		public Rigidbody2D[] bodies;

		/// <summary>
		/// This runs once per physics step. Bodies are handled from lowest to highest, so the tops
		/// of lower bodies are known before the bodies above them are placed.
		/// </summary>
		void FixedUpdate()
		{
			// Only the two corners are transformed. The checks below treat them as an axis-aligned
			// box in world space.
			Vector3 min = transform.TransformPoint(new Vector3(box.xMin, box.yMin));
			Vector3 max = transform.TransformPoint(new Vector3(box.xMax, box.yMax));
			// Unity layers run from 0 to 31, and NameToLayer gives -1 for an unknown name. Either
			// -2 or -1 therefore matches no collider.
			int pass = passLayer == null ? -2 : LayerMask.NameToLayer(passLayer);
			// A body is dropped when any collider under it is on the pass layer, and on that step
			// it falls freely. The remaining bodies are sorted by y, lowest first.
			var held = bodies.Where(b => b != null && b.gameObject.activeInHierarchy && b.simulated)
				.Where(b => b.GetComponentsInChildren<Collider2D>().All(c => c.gameObject.layer != pass))
				.OrderBy(b => b.position.y).ToList();
			// Each entry holds a body's horizontal span and its top y. Static and kinematic bodies
			// are entered too, so dynamic bodies can rest on them.
			var tops = new List<(float xMin, float xMax, float y)>();
			foreach (Rigidbody2D body in held)
			{
				// Only the body's own object is searched for a collider. Without one, half stays
				// zero and the body is treated as a point.
				Collider2D shape = body.GetComponent<Collider2D>();
				// Bounds extents are world-space, axis-aligned half sizes. A tilted body therefore
				// reads as larger than its shape.
				Vector2 half = shape != null ? (Vector2)shape.bounds.extents : Vector2.zero;
				Vector2 p = body.position;
				if (body.bodyType == RigidbodyType2D.Dynamic)
				{
					float floor = min.y;
					// For example, dish 5 (x span -0.3 to 0.3) overlaps dish 6, whose top is at
					// -0.6. Its floor becomes -0.6, so it rests at -0.5.
					if (stack) foreach (var top in tops) if (top.xMax > p.x - half.x && top.xMin < p.x + half.x) floor = Mathf.Max(floor, top.y);
					Vector2 v = body.velocity;
					// The 0.01 tolerance keeps a resting body in contact. Requiring v.y <= 0 lets
					// a body that is rising leave the floor freely.
					if (p.y - half.y < floor + 0.01f && v.y <= 0f)
					{
						p.y = floor + half.y;
						if (v.y < 0f) v.y = 0f;
						// Each step in contact keeps 90% of the sideways speed, which acts as
						// friction.
						v.x *= 0.9f;
						// Resting on the floor it settles flat.
						body.angularVelocity *= 0.9f;
						// DeltaAngle maps 350° to -10°, and multiplying by 0.8 gives -8°. The tilt
						// shrinks toward flat on every resting step.
						body.rotation = Mathf.DeltaAngle(0f, body.rotation) * 0.8f;
					}
					// The ceiling and the walls zero only the velocity component pointing out of
					// the box. A body can still move inward.
					if (p.y + half.y > max.y) { p.y = max.y - half.y; if (v.y > 0f) v.y = 0f; }
					if (p.x - half.x < min.x) { p.x = min.x + half.x; if (v.x < 0f) v.x = 0f; }
					if (p.x + half.x > max.x) { p.x = max.x - half.x; if (v.x > 0f) v.x = 0f; }
					// The body's position and velocity are written back directly, overriding what
					// the physics step produced.
					body.position = p;
					body.velocity = v;
				}
				// The possibly corrected position is used here, so a body above sees this body
				// where it was just placed.
				tops.Add((p.x - half.x, p.x + half.x, p.y + half.y));
			}
		}
	}
}
