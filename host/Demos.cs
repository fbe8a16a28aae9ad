// The Devel demo scenes, each built in code as a developer would open it on its own: a main
// camera, the touch input where the demo listens to touches, and the objects the demo script or
// helper looks up (named children, prefabs, paths, colliders, sprites). `scene NAME` loads one.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using HedgehogTeam.EasyTouch;
using landaRia.Devel.Beat;
using landaRia.Devel.Coroutine;
using landaRia.Devel.Invoke;
using landaRia.Devel.Query;
using landaRia.Devel.Templ;
using landaRia.Devel.Tween;
using landaRia.Project;
using landaRia.Project.Corridor;
using landaRia.System.Client;
using landaRia.System.Frame;
using landaRia.Utilities.Android;
using landaRia.Utilities.Audio;
using landaRia.Utilities.Base;
using landaRia.Utilities.Devel;

namespace landaRia.Host
{
	public static partial class House
	{
		/// <summary>The demo scenes by name.</summary>
		public static readonly string[] Demos =
		{
			"tweenMain1", "tweenMain2", "tweenMain3", "easingMain", "pathMain", "queryMain",
			"invokeDelay", "invokeQueue", "invokeRepeat", "coroutineMain", "beat", "managerMain", "templMain",
			"follow", "ratio", "slider", "editor", "gizmos", "plugins", "tvos", "parser"
		};

		static partial void RegisterDemos()
		{
			SceneManager.Register("tweenMain1", () => Tween<DEStweenMain1>("tweenMain1", "circle 360", "rotate 360", "pos shake", "rotZ full", "rotZ center", "rotZ half", "posY target", "posY change", "scaleX target", "scaleX change"));
			SceneManager.Register("tweenMain2", () => Tween<DEStweenMain2>("tweenMain2", "pos 1"));
			SceneManager.Register("tweenMain3", () => Tween<DEStweenMain3>("tweenMain3", "posY"));
			SceneManager.Register("easingMain", EasingMain);
			SceneManager.Register("pathMain", PathMain);
			SceneManager.Register("queryMain", QueryMain);
			SceneManager.Register("invokeDelay", () => Demo<DESinvokeDelay>("invokeDelay"));
			SceneManager.Register("invokeQueue", () => Demo<DESinvokeQueue>("invokeQueue"));
			SceneManager.Register("invokeRepeat", () => Demo<DESinvokeRepeat>("invokeRepeat"));
			SceneManager.Register("coroutineMain", () => Demo<DEScoroutineMain>("coroutineMain"));
			SceneManager.Register("beat", Beat);
			SceneManager.Register("managerMain", ManagerMain);
			SceneManager.Register("templMain", TemplMain);
			SceneManager.Register("follow", Follow);
			SceneManager.Register("ratio", Ratio);
			SceneManager.Register("slider", Slider);
			SceneManager.Register("editor", Editor);
			SceneManager.Register("gizmos", Gizmos);
			SceneManager.Register("plugins", Plugins);
			SceneManager.Register("tvos", Tvos);
			SceneManager.Register("parser", Parser);
		}

		/// <summary>The main camera of a demo scene (7.68 units high) and, for demos that take touches, the input.</summary>
		static Camera DemoCamera(bool touch = false)
		{
			var camera = Build.Object<Camera>(null, "camera", 0f, 0f, -10f);
			camera.tag = "MainCamera";
			camera.orthographicSize = 3.84f;
			if (touch)
			{
				Build.Object<DESinput>(null, "input");
				Build.Object<EasyTouch>(null, "easytouch");
			}
			return camera;
		}

		/// <summary>A demo script on its own object.</summary>
		static T Demo<T>(string name, bool touch = false) where T : Component
		{
			DemoCamera(touch);
			return Build.Object<T>(null, name);
		}

		/// <summary>Sprites of these names in one blank collection (the demos pick them by name).</summary>
		static tk2dSpriteCollectionData Collection(string name, params string[] sprites)
		{
			var collection = Build.Object<tk2dSpriteCollectionData>(null, name);
			collection.gameObject.SetActive(false);
			collection.spriteDefinitions = sprites.Select(s => new tk2dSpriteDefinition { name = s }).ToArray();
			return collection;
		}

		/// <summary>A prefab: a blank sprite kept out of the scene under an inactive holder, copied by the demo.</summary>
		static GameObject Prefab(string name, tk2dSpriteCollectionData collection = null)
		{
			var holder = Build.Object(null, "prefabs");
			holder.SetActive(false);
			var sprite = Build.Sprite(holder.transform, name, 0f, 0f, 0.5f, 0.5f);
			if (collection != null) sprite.SetSprite(collection, 0);
			return sprite.gameObject;
		}

		/// <summary>
		/// The tween demos: the first child "dots" holds the trace marks (cleared on each start),
		/// the other children are the transforms the chain names with SetTrans.
		/// </summary>
		static void Tween<T>(string name, params string[] targets) where T : Component
		{
			var demo = Demo<T>(name).transform;
			Build.Object(demo, "dots");
			for (int i = 0; i < targets.Length; i++) Build.Sprite(demo, targets[i], -4f + 8f * i / targets.Length, 0f, 0.3f, 0.3f);
		}

		static void EasingMain()
		{
			var easing = Demo<DESeasingMain>("easingMain");
			easing.prefabType = Prefab("easing");
			easing.propertyList = new[] { DESeasingMain.DESeasingType.ElasticOut, DESeasingMain.DESeasingType.BounceOut, DESeasingMain.DESeasingType.BackIn };
		}

		static void PathMain()
		{
			var demo = Demo<DESpathMain>("pathMain").transform;
			// Two segments, and the path's debug mode at its default (on), as the developer's demo has it.
			Build.Path(demo, "path", false, new Vector2(-4f, -2f), new Vector2(-3f, 2f), new Vector2(-1f, 2f), new Vector2(0f, 0f),
				new Vector2(1f, -2f), new Vector2(3f, -2f), new Vector2(4f, 2f)).pathDebug = true;
			Build.Sprite(demo, "tween", 0f, 0f, 0.3f, 0.3f);
		}

		static void QueryMain()
		{
			var query = Demo<DESqueryMain>("queryMain");
			query.prefabType = Prefab("helper", Collection("helper sprites", "helper_1", "helper_2", "helper_3", "helper_4", "helper_5"));
		}

		/// <summary>
		/// The beat demo: "beatMaster" (master, beat counters and the "collider" that toggles it)
		/// and beside it "beatObserve" with the five sprites that shake on their beats.
		/// </summary>
		static void Beat()
		{
			DemoCamera(true);
			var beat = Build.Object(null, "beat").transform;
			var master = Build.Object<DESbeatMaster>(beat, "beatMaster", 0f, -2.5f);
			var source = master.gameObject.AddComponent<AudioSource>();
			source.loop = true;
			master.gameObject.AddComponent<DESmaster>().audioTracks = new[] { new AudioClip("beat_loop", 8f) };
			var counter = master.gameObject.AddComponent<DESbeat>().Set("audioBpm", 120f);
			counter.Set("beatCounter", new[]
			{
				Counter("whole", DESbeatCounter.DESbeatValue.WholeBeat),
				Counter("half", DESbeatCounter.DESbeatValue.HalfBeat),
				Counter("quarter1", DESbeatCounter.DESbeatValue.QuarterBeat),
				Counter("quarter2", DESbeatCounter.DESbeatValue.QuarterBeat).Set("beatOffset", DESbeatCounter.DESbeatValue.EighthBeat),
				Counter("double", DESbeatCounter.DESbeatValue.EighthBeat)
			});
			Build.Touch(master.transform, "collider", 0f, 0f, 2f, 1f);

			var observe = Build.Object<DESbeatObserve>(beat, "beatObserve", 0f, 0.5f).transform;
			Build.Sprite(observe, "sprite_top", 0f, 1.5f);
			Build.Sprite(observe, "sprite_right", 1.5f, 0f);
			Build.Sprite(observe, "sprite_bottom", 0f, -1.5f);
			Build.Sprite(observe, "sprite_left", -1.5f, 0f);
			Build.Sprite(observe, "sprite_center");
		}

		static DESbeatCounter Counter(string name, DESbeatCounter.DESbeatValue value)
		{
			return new DESbeatCounter { name = name }.Set("beatValue", value);
		}

		static void ManagerMain()
		{
			var demo = Demo<DESmanagerMain>("managerMain").transform;
			Build.Sprites<DESmanagerSprites>(demo);
		}

		static void TemplMain()
		{
			var demo = Demo<DEStemplMain>("templMain", true).transform;
			Build.Touch(demo, "collider", 0f, 0f, 2f, 2f);
		}

		/// <summary>The cursor that follows the pointer: a "move" sprite, and a "touch" sprite shown while pressed.</summary>
		static void Follow()
		{
			DemoCamera();
			Build.Object<EasyTouch>(null, "easytouch");
			var follow = Build.Object<DESfollow>(null, "follow");
			follow.enableFollow = true;
			Build.Sprite(follow.transform, "move", 0f, 0f, 0.3f, 0.3f);
			Build.Sprite(follow.transform, "touch", 0f, 0f, 0.4f, 0.4f);
		}

		/// <summary>An object placed by the screen's aspect: 4:3, 16:10, 16:9.</summary>
		static void Ratio()
		{
			DemoCamera();
			Build.Sprite(null, "ratio").gameObject.AddComponent<DESratio>().positions = new[] { new Vector3(-2f, 0f, 0f), new Vector3(0f, 1f, 0f), new Vector3(2f, 0f, 0f) };
		}

		/// <summary>The sideways switch: a track with its "button", 2 units of travel.</summary>
		static void Slider()
		{
			DemoCamera();
			Build.Object<EasyTouch>(null, "easytouch");
			var track = Build.Sprite(null, "slider", -1f, 0f, 3f, 0.5f);
			var button = Build.Sprite(track.transform, "button", 0f, 0f, 0.5f, 0.5f);
			var slider = track.gameObject.AddComponent<DESslider>();
			slider.sliderButton = button.transform;
			slider.sliderDistance = 2f;
			slider.sliderMinimum = 0.3f;
		}

		/// <summary>Under a root with its start, as in the game: a sketch tagged EditorOnly and a plain object, both with DESeditor.</summary>
		static void Editor()
		{
			DemoCamera();
			// The root holds a start with no scenes to load, as the game's first scene holds the house.
			var root = Build.Object<DESroot>(null, "editor root");
			Build.Object<DESstart>(root.transform, "start").Set("sceneList", global::System.Array.CreateInstance(typeof(DESstart).GetNestedType("DESsceneConfig", global::System.Reflection.BindingFlags.NonPublic), 0));
			var sketch = Build.Sprite(null, "sketch", -1f);
			sketch.gameObject.tag = "EditorOnly";
			sketch.gameObject.AddComponent<DESeditor>();
			Build.Sprite(null, "keep", 1f).gameObject.AddComponent<DESeditor>();
		}

		/// <summary>The editor overlays: stage boxes, collider outlines, mask sprite outlines, and a pivot.</summary>
		static void Gizmos()
		{
			DemoCamera().gameObject.AddComponent<tk2dCamera>();
			var gizmos = Build.Object<DESgizmos>(null, "gizmos");
			gizmos.colliderShow = true;
			// The box is on a touch layer, so it is outlined in the touch colour.
			LayerMask.SetName(8, "touch");
			Build.Touch(gizmos.transform, "box", -2f, 0f).gameObject.layer = 8;
			Build.Object<CircleCollider2D>(gizmos.transform, "circle", 0f, 0f).radius = 0.5f;
			Build.Object<PolygonCollider2D>(gizmos.transform, "polygon", 2f, 0f).points = new[] { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(0f, 1f) };
			var mask = Build.Sprite(gizmos.transform, "mask", 0f, 2f, 2f, 1f);
			mask.SetSprite(Collection("mask sprites", "mask"), 0);
			mask.CurrentSprite.material.shader = Shader.Find("landaRia/Mask-In");
			mask.CurrentSprite.material.SetFloat("_DepthOffset", 0.5f);
			Build.Object<DESpivot>(null, "pivot", 0f, -2f);
		}

		/// <summary>The three audio analysers, each on a DESaudio with a blank clip, played when the scene opens.</summary>
		static void Plugins()
		{
			DemoCamera();
			Build.Audio(Build.Object<DESpluginAmplitude>(null, "amplitude", -2f).gameObject, false, ("Devel/amplitude", 1f)).gameObject.AddComponent<PlayOnStart>();
			Build.Audio(Build.Object<DESpluginVolume>(null, "volume").gameObject, false, ("Devel/volume", 1f)).gameObject.AddComponent<PlayOnStart>();
			Build.Audio(Build.Object<DESpluginFrequency>(null, "frequency", 2f).gameObject, false, ("Devel/frequency", 1f)).gameObject.AddComponent<PlayOnStart>();
		}

		/// <summary>The plugins scene's starter: plays its object's DESaudio.</summary>
		class PlayOnStart : MonoBehaviour
		{
			void Start() => GetComponent<DESaudio>().SetPlay();
		}

		/// <summary>
		/// tvOS cursor targets in a room played on its own, on three dice: "cursor" under the dice "red", and
		/// "shuffle", which hands the touch to red, green and blue in turn.
		/// </summary>
		static void Tvos()
		{
			DemoCamera(true);
			var root = Build.Object<DESroot>(null, "tvos root");
			var scene = Build.Object<DESscene>(root.transform, "tvos").transform;
			Build.Object<DEScorridor>(scene, "tvos room");
			var figures = new[] { "red", "green", "blue" }.Select((name, i) => (DESfigure)LivingFigures.Dice(scene, name, -3f + 3f * i, 0f)).ToArray();
			var cursor = Build.Object<DEStvos>(figures[0].transform, "cursor");
			Build.Object(cursor.transform, "aim", 0f, 0.5f);
			Build.Object<DEStvos>(scene, "shuffle", 0f, -2f).randomList = figures;
		}

		/// <summary>The key parser, as a developer runs it, on a made-up RSA public key (ParserKey.txt beside the host).</summary>
		static void Parser()
		{
			DemoCamera();
			Build.Object<DESparser>(null, "parser").m_PublicKey_Base64 = new TextAsset(global::System.IO.File.ReadAllText(global::System.IO.Path.Combine(global::System.AppContext.BaseDirectory, "ParserKey.txt")));
		}
	}
}
