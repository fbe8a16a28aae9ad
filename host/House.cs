// The house's scenes, built in code as Unity would load them: the first scene (root, house and
// its scene list, snap camera, input, licence, EasyTouch), the preload scene (hourglass, intro
// walrus and letters, the rooms' preload pictures) and one scene per room (the room, its audio,
// master, mixer and light switch). Each room's figures are built by its own file.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using HedgehogTeam.EasyTouch;
using landaRia.Project;
using landaRia.Project.Corridor;
using landaRia.Project.Preload;
using landaRia.Project.Roof;
using landaRia.System.Client;
using landaRia.System.Frame;
using landaRia.Utilities.Audio;
using landaRia.Utilities.Base;

namespace landaRia.Host
{
	public static partial class House
	{
		/// <summary>The scene list: the preload scene, then the rooms from the top of the house down.</summary>
		public static readonly string[] Scenes = { "Preload", "Corridor", "Kitchen", "Bath", "Living", "Roof" };

		/// <summary>Scenes loaded one after another at the start; the others load when the camera arrives.</summary>
		static readonly bool[] LoadAtStart = { true, true, false, false, false, false };

		/// <summary>
		/// Rooms are one screen apart, the preload scene on top. DEShouse limits the camera to
		/// y -35.57..4.18 less half a screen; one screen of 7.95 units fits the six scenes in it.
		/// </summary>
		public const float RoomHeight = 7.95f;

		public static float RoomY(int index) => 4.18f - RoomHeight / 2f - RoomHeight * index;

		public static void Register()
		{
			SceneManager.Register("House", First);
			SceneManager.Register("Preload", Preload);
			Register("Corridor", typeof(DEScorridor), BuildCorridor);
			Register("Kitchen", typeof(DESkitchen), (s, r) => BuildKitchen(s, r));
			Register("Bath", Type.GetType("landaRia.Project.Bath.DESbath, landaRia") ?? typeof(DESroom), (s, r) => BuildBath(s, r));
			Register("Living", Type.GetType("landaRia.Project.Living.DESliving, landaRia") ?? typeof(DESroom), (s, r) => BuildLiving(s, r));
			Register("Roof", typeof(DESroof), (s, r) => BuildRoof(s, r));
			RegisterDemos();
		}

		static partial void BuildKitchen(Transform scene, DESroom room);
		static partial void BuildBath(Transform scene, DESroom room);
		static partial void BuildLiving(Transform scene, DESroom room);
		static partial void BuildRoof(Transform scene, DESroom room);
		static partial void RegisterDemos();

		static void BuildCorridor(Transform scene, DESroom room) { }

		/// <summary>The first scene: what Unity loads before anything else.</summary>
		static void First()
		{
			var root = Build.Object<DESroot>(null, "root");
			var house = Build.Object<DEShouse>(root.transform, "house");
			Type configType = typeof(DESstart).GetNestedType("DESsceneConfig", global::System.Reflection.BindingFlags.NonPublic);
			Array list = Array.CreateInstance(configType, Scenes.Length);
			for (int i = 0; i < Scenes.Length; i++)
			{
				object config = Activator.CreateInstance(configType, true);
				config.Set("name", Scenes[i]).Set("load", LoadAtStart[i]).Set("async", true);
				list.SetValue(config, i);
			}
			house.Set("sceneList", list);

			var camera = Build.Object<Camera>(root.transform, "camera", 0f, RoomY(0), -10f);
			camera.tag = "MainCamera";
			camera.orthographicSize = RoomHeight / 2f;

			var snap = Build.Object<DESsnap>(root.transform, "snap");
			snap.snapReverse = true;
			snap.snapPoints = Enumerable.Range(0, Scenes.Length).Select(i => new Vector3(0f, RoomY(Scenes.Length - 1 - i), -10f)).ToArray();

			Build.Object<DESinput>(root.transform, "input");
			Build.Object<DESlicense>(root.transform, "license");
			Build.Object<EasyTouch>(root.transform, "easytouch");
		}

		/// <summary>The preload scene: hourglass, intro walrus with its letters, and a picture of each room.</summary>
		static void Preload()
		{
			var root = Build.Object<DESroot>(null, "preload root");
			var scene = Build.Object<DESscene>(root.transform, "Preload", 0f, RoomY(0)).transform;
			var room = Build.Object<DESpreload>(scene, "preload room");
			Build.Source(room.transform, "atmo", "preload_atmo_loop", 20f, true);

			// The pictures shown until each room has loaded, faded out by the room's routine.
			foreach (string picture in new[] { "preload", "corridor", "kitchen", "bath", "living", "roof" })
			{
				int index = Math.Max(0, Array.IndexOf(Scenes, char.ToUpper(picture[0]) + picture.Substring(1)));
				var sprite = Build.Sprite(scene, picture, 0f, RoomY(index) - RoomY(0), 10f, RoomHeight);
				sprite.gameObject.AddComponent<DEStexture>().fileName = "preload_" + picture;
			}

			// The hourglass places itself at y = -(i-1)*8.68 from its parent, so the parent sits at room 1.
			var waits = Build.Object(scene, "waits", 0f, RoomY(1) - RoomY(0));
			var wait = Build.Object<DESwait>(waits.transform, "wait");
			var scale = Build.Object(wait.transform, "scale");
			Build.Sprites<DESwaitSprites>(scale.transform, 0.5f, 0.8f);
			var badge = Build.Object(wait.transform, "badge");
			Build.Touch(badge.transform, "touch", 0f, 0f, 2f, 1f);
			Build.Sprite(badge.transform, "preload_android_crate");

			var intro = Build.Object<DESintro>(scene, "walrus", -2f, -1f);
			Build.Audio(intro.gameObject, false, ("Preload/intro_fall", 3f), ("Preload/intro_giggle", 1.5f));
			Build.Sprites<DESintroEyes>(intro.transform, 0.4f, 0.2f);
			Build.Touch(intro.transform, "touch", 0f, 0f, 2f, 2.5f);
			Build.Body(intro.transform, "walrus_hat", 0f, 1.4f, RigidbodyType2D.Static, 0.8f, 0.4f);
			Build.Path(intro.transform, "path", false, new Vector2(0f, 0f), new Vector2(0.3f, 0.8f), new Vector2(0.7f, 0.2f), new Vector2(1f, 1f));

			var letters = Build.Object<DESintroAll>(intro.transform, "letters", 3f, 1.5f);
			letters.clipList = Enumerable.Range(1, 4).Select(i => new AudioClip("intro_letter" + i, 0.4f)).ToArray();
			Build.Sprite(letters.transform, "writing", 0f, 0f, 4f, 1f);
			var controller = Build.Animator(letters.gameObject, "intro", ("play", 4f, null, false));
			Build.Event(controller, "play", 1.0f, "OnFall");
			Build.Event(controller, "play", 1.5f, "OnFlatter");
			Build.Event(controller, "play", 2.5f, "OnGiggle");
			Build.Event(controller, "play", 3.5f, "OnCursor");
			Build.Body(letters.transform, "hanger", 0f, 0.5f, RigidbodyType2D.Static, 4f, 0.1f);
			string word = "landaria";
			for (int i = 0; i < word.Length; i++)
			{
				var letter = Build.Body(letters.transform, "letter_" + i + "_" + word[i], -1.75f + i * 0.5f, 0f, RigidbodyType2D.Static, 0.4f, 0.5f);
				letter.gameObject.AddComponent<AudioSource>();
				letter.gameObject.AddComponent<DESintroLetter>();
			}
			// The sill the falling letters land on.
			Build.Object<BoxCollider2D>(intro.transform, "sill", 3f, -1.5f).size = new Vector2(6f, 0.2f);
		}

		static void Register(string name, Type roomType, Action<Transform, DESroom> figures)
		{
			SceneManager.Register(name, () => Room(name, roomType, figures));
		}

		/// <summary>A room scene: the room with its master, mixer and audio, the light switch, then its figures.</summary>
		static void Room(string name, Type roomType, Action<Transform, DESroom> figures)
		{
			int index = Array.IndexOf(Scenes, name);
			var root = Build.Object<DESroot>(null, name + " root");
			var scene = Build.Object<DESscene>(root.transform, name, 0f, RoomY(index)).transform;
			var room = (DESroom)Build.Object(scene, name.ToLower() + " room").AddComponent(roomType);
			var master = room.gameObject.AddComponent<DESmaster>();
			master.audioTracks = new[] { new AudioClip(name.ToLower() + "_master_loop", 8f) };
			var mixer = new AudioMixer { name = name + " mixer" };
			room.Set("roomMixer", mixer);
			Build.Source(room.transform, "atmo", name.ToLower() + "_atmo_loop", 20f, true);
			Build.Source(room.transform, "show", name.ToLower() + "_show", 2f);

			var light = Build.Object<DESswitch>(scene, "switch", 4.5f, 1f);
			Build.Audio(light.gameObject, false, ("Switch/switch_click", 0.5f));
			Build.Sprites<DESswitch.DESswitchSprites>(light.transform, 0.3f, 0.5f);
			Build.Touch(light.transform, "touch", 0f, 0f, 0.5f, 0.7f);
			light.roomClean = mixer.FindSnapshot("clean");
			light.roomSwtich = mixer.FindSnapshot("switch");

			figures(scene, room);
		}
	}
}
