// Stand-in for Unity's 2D physics (Collider2D and its shapes, Rigidbody2D, HingeJoint2D,
// Physics2D): not Unity. Colliders answer point and overlap tests in world space; dynamic bodies
// integrate velocity, forces, torque and gravity each fixed step; OnCollisionEnter2D/Exit2D and
// OnTriggerEnter2D/Exit2D are sent when two colliders start or stop overlapping. There is no
// contact resolution: bodies pass through each other.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }
	public enum RigidbodyType2D { Dynamic, Kinematic, Static }
	public enum CollisionDetectionMode2D { Discrete, Continuous }

	public class Collider2D : Behaviour
	{
		internal static readonly List<Collider2D> all = new List<Collider2D>();

		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }
		public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

		internal override void OnAttached() => all.Add(this);
		internal override void EngineDestroy() => all.Remove(this);

		internal bool Simulated => Alive(this) && isActiveAndEnabled && (attachedRigidbody == null || attachedRigidbody.simulated);

		/// <summary>The shape in the collider's own space, as points; a circle answers itself.</summary>
		internal virtual Vector2[] LocalCorners() => new[] { offset };

		public Bounds bounds
		{
			get
			{
				Vector2[] corners = LocalCorners();
				var b = new Bounds(transform.TransformPoint(corners[0]), Vector3.zero);
				foreach (Vector2 c in corners) b.Encapsulate(transform.TransformPoint(c));
				return b;
			}
		}

		public virtual bool OverlapPoint(Vector2 point)
		{
			Vector3 local = transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z));
			return Inside(LocalCorners(), new Vector2(local.x, local.y));
		}

		static bool Inside(Vector2[] poly, Vector2 p)
		{
			bool inside = false;
			for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
			{
				if ((poly[i].y > p.y) != (poly[j].y > p.y) &&
					p.x < (poly[j].x - poly[i].x) * (p.y - poly[i].y) / (poly[j].y - poly[i].y) + poly[i].x)
				{
					inside = !inside;
				}
			}
			return inside;
		}

		/// <summary>
		/// Boxes and polygons are tested by their world-axis bounding boxes, so rotated shapes can
		/// report an overlap where Unity's exact shapes would not touch.
		/// </summary>
		internal virtual bool Overlaps(Collider2D other)
		{
			if (other is CircleCollider2D) return other.Overlaps(this);
			Bounds a = bounds, b = other.bounds;
			return a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;

		internal override Vector2[] LocalCorners()
		{
			Vector2 h = size * 0.5f;
			return new[] { offset + new Vector2(-h.x, -h.y), offset + new Vector2(h.x, -h.y), offset + new Vector2(h.x, h.y), offset + new Vector2(-h.x, h.y) };
		}
	}

	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points { get; set; } = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };

		internal override Vector2[] LocalCorners() => points.Select(p => p + offset).ToArray();
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;

		internal Vector2 Center => transform.TransformPoint(offset);
		internal float WorldRadius => radius * Mathf.Max(Mathf.Abs(transform.lossyScale.x), Mathf.Abs(transform.lossyScale.y));

		internal override Vector2[] LocalCorners()
		{
			return new[] { offset + new Vector2(-radius, -radius), offset + new Vector2(radius, -radius), offset + new Vector2(radius, radius), offset + new Vector2(-radius, radius) };
		}

		public override bool OverlapPoint(Vector2 point) => Vector2.Distance(point, Center) <= WorldRadius;

		internal override bool Overlaps(Collider2D other)
		{
			if (other is CircleCollider2D c) return Vector2.Distance(Center, c.Center) <= WorldRadius + c.WorldRadius;
			Bounds b = other.bounds;
			Vector2 center = Center;
			var nearest = new Vector2(Mathf.Clamp(center.x, b.min.x, b.max.x), Mathf.Clamp(center.y, b.min.y, b.max.y));
			return Vector2.Distance(nearest, center) <= WorldRadius;
		}
	}

	public class Rigidbody2D : Component
	{
		internal static readonly List<Rigidbody2D> all = new List<Rigidbody2D>();
		Vector2 force;
		float torque;

		RigidbodyType2D type = RigidbodyType2D.Dynamic;
		/// <summary>
		/// A body made static stops: its velocities and pending forces are dropped, as in Unity. A
		/// change of type is written to the trace ("body PATH TYPE").
		/// </summary>
		public RigidbodyType2D bodyType
		{
			get => type;
			set
			{
				if (type != value && !Player.Building) Trace.Write("body " + Trace.Path(this) + " " + value);
				type = value;
				if (value != RigidbodyType2D.Static) return;
				velocity = Vector2.zero;
				angularVelocity = 0f;
				force = Vector2.zero;
				torque = 0f;
			}
		}
		public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
		public bool simulated { get; set; } = true;
		public Vector2 velocity { get; set; }
		public float angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float gravityScale { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public bool freezeRotation { get; set; }
		public CollisionDetectionMode2D collisionDetectionMode { get; set; }

		internal override void OnAttached() => all.Add(this);

		public Vector2 position
		{
			get => transform.position;
			set => transform.position = new Vector3(value.x, value.y, transform.position.z);
		}

		public float rotation
		{
			get => Mathf.DeltaAngle(0f, transform.eulerAngles.z);
			set { Vector3 e = transform.eulerAngles; transform.eulerAngles = new Vector3(e.x, e.y, value); }
		}

		/// <summary>Moment of inertia of the first collider's outline about its centre, at this mass.</summary>
		public float inertia
		{
			// The first collider's world bounding box is treated as a rectangle, so a circle of
			// radius r gets two thirds of mass times r squared, where Unity, which uses the real
			// shape, gives half; unlike Unity, the value cannot be set.
			get
			{
				Collider2D c = GetComponentInChildren<Collider2D>();
				if (c == null) return mass;
				Vector3 s = c.bounds.size;
				return Mathf.Max(0.0001f, mass * (s.x * s.x + s.y * s.y) / 12f);
			}
		}

		public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
		{
			if (bodyType != RigidbodyType2D.Dynamic) return;
			if (mode == ForceMode2D.Impulse) velocity += f / mass;
			else force += f;
		}

		public void AddTorque(float t, ForceMode2D mode = ForceMode2D.Force)
		{
			if (bodyType != RigidbodyType2D.Dynamic || freezeRotation) return;
			if (mode == ForceMode2D.Impulse) angularVelocity += t / inertia * Mathf.Rad2Deg;
			else torque += t;
		}

		/// <summary>
		/// Sets the position at once; Unity applies MovePosition during the next physics step.
		/// </summary>
		public void MovePosition(Vector2 p) => position = p;
		public void MoveRotation(float angle) => rotation = angle;

		internal void Integrate(float dt)
		{
			if (!simulated || bodyType == RigidbodyType2D.Static || !gameObject.activeInHierarchy)
			{
				force = Vector2.zero;
				torque = 0f;
				return;
			}
			HingeJoint2D hinge = GetComponent<HingeJoint2D>();
			bool pinned = hinge != null && hinge.enabled;
			if (bodyType == RigidbodyType2D.Dynamic)
			{
				velocity += (Physics2D.gravity * gravityScale + force / mass) * dt;
				velocity *= 1f / (1f + dt * drag);
				if (!freezeRotation) angularVelocity += torque / (pinned ? hinge.Inertia(this) : inertia) * Mathf.Rad2Deg * dt;
				angularVelocity *= 1f / (1f + dt * angularDrag);
			}
			force = Vector2.zero;
			torque = 0f;
			if (pinned)
			{
				hinge.Step(this, dt);
				return;
			}
			position += velocity * dt;
			if (!freezeRotation) rotation += angularVelocity * dt;
		}
	}

	public struct JointMotor2D
	{
		public float motorSpeed { get; set; }
		public float maxMotorTorque { get; set; }
	}

	public struct JointAngleLimits2D
	{
		public float min { get; set; }
		public float max { get; set; }
	}

	/// <summary>
	/// Pins the body at its anchor, which stays where it is in the world or goes along with the
	/// connected body: the body turns about that point, driven by its motor, its angular velocity
	/// and the velocity it gains (gravity, forces, the connected body's pull), held along the arm.
	/// </summary>
	public class HingeJoint2D : Behaviour
	{
		public Vector2 anchor { get; set; }
		public Rigidbody2D connectedBody { get; set; }
		public bool useMotor { get; set; }
		public JointMotor2D motor { get; set; }
		public bool useLimits { get; set; }
		public JointAngleLimits2D limits { get; set; }
		float? restAngle;
		Vector3? connectedPoint;
		Vector3? lastPivot;
		Vector2 lastPivotVelocity;

		/// <summary>The body's moment of inertia about the pin.</summary>
		internal float Inertia(Rigidbody2D body) => body.inertia + body.mass * ((Vector2)(transform.position - transform.TransformPoint(anchor))).sqrMagnitude;

		public float jointAngle => Mathf.DeltaAngle(restAngle ?? transform.eulerAngles.z, transform.eulerAngles.z);

		internal void Step(Rigidbody2D body, float dt)
		{
			restAngle ??= transform.eulerAngles.z;
			Vector3 pivot = transform.TransformPoint(anchor);
			Vector2 gained = body.velocity;
			if (connectedBody != null)
			{
				connectedPoint ??= connectedBody.transform.InverseTransformPoint(pivot);
				pivot = connectedBody.transform.TransformPoint(connectedPoint.Value);
				// The pivot's acceleration is felt the other way, as a pendulum's on a moving hand.
				Vector2 pivotVelocity = lastPivot.HasValue ? (Vector2)(pivot - lastPivot.Value) / dt : Vector2.zero;
				gained -= pivotVelocity - lastPivotVelocity;
				lastPivot = pivot;
				lastPivotVelocity = pivotVelocity;
			}
			Vector2 arm = (Vector2)(transform.position - pivot);
			// What the body gained this step turns it about the pin.
			body.angularVelocity += (arm.x * gained.y - arm.y * gained.x) * body.mass / Inertia(body) * Mathf.Rad2Deg;
			// The motor sets the angular velocity outright and ignores maxMotorTorque; Unity's
			// motor can only reach its speed within that torque.
			if (useMotor) body.angularVelocity = motor.motorSpeed;
			float angle = jointAngle + body.angularVelocity * dt;
			if (useLimits && (angle < limits.min || angle > limits.max))
			{
				angle = Mathf.Clamp(angle, limits.min, limits.max);
				body.angularVelocity = 0f;
			}
			body.rotation = restAngle.Value + angle;
			transform.position += pivot - transform.TransformPoint(anchor);
			body.velocity = Vector2.zero;
		}
	}

	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public Collider2D otherCollider { get; internal set; }
		public Rigidbody2D rigidbody => collider.attachedRigidbody;
		public Rigidbody2D otherRigidbody => otherCollider.attachedRigidbody;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
		public Vector2 relativeVelocity { get; internal set; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Vector2 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform => collider?.transform;
		public Rigidbody2D rigidbody => collider?.attachedRigidbody;
		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	public static class Physics2D
	{
		public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);
		static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
		static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		internal static void Reset()
		{
			ignored.Clear();
			touching.Clear();
			Collider2D.all.Clear();
			Rigidbody2D.all.Clear();
		}

		public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore = true)
		{
			if (ignore)
			{
				ignored.Add((a, b));
				ignored.Add((b, a));
			}
			else
			{
				ignored.Remove((a, b));
				ignored.Remove((b, a));
			}
		}

		public static bool GetIgnoreCollision(Collider2D a, Collider2D b) => ignored.Contains((a, b));

		/// <summary>
		/// Every collider the ray meets in the plane. A ray along z (from the camera) meets the
		/// colliders under its origin, the topmost (lowest z) first.
		/// </summary>
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
		{
			var hits = new List<RaycastHit2D>();
			foreach (Collider2D c in Collider2D.all.Where(c => c.Simulated))
			{
				if (direction.sqrMagnitude < 1E-10f)
				{
					if (c.OverlapPoint(origin)) hits.Add(new RaycastHit2D { collider = c, point = origin });
					continue;
				}
				Vector2 dir = direction.normalized;
				float step = 0.01f;
				// The ray is sampled every 0.01 units and never past 100, so colliders thinner
				// than a step can be missed, farther ones are never hit, and each hit point may
				// lie up to one step inside the collider; Unity casts exactly and to any distance.
				for (float d = 0f; d <= Mathf.Min(distance, 100f); d += step)
				{
					if (c.OverlapPoint(origin + dir * d))
					{
						hits.Add(new RaycastHit2D { collider = c, point = origin + dir * d, distance = d });
						break;
					}
				}
			}
			return hits.OrderBy(h => h.distance).ThenBy(h => h.collider.transform.position.z).ToArray();
		}

		public static Collider2D OverlapPoint(Vector2 point) => Collider2D.all.Where(c => c.Simulated).FirstOrDefault(c => c.OverlapPoint(point));

		internal static void Simulate(float dt)
		{
			foreach (Rigidbody2D body in Rigidbody2D.all.ToList())
			{
				if (Object.Alive(body)) body.Integrate(dt);
			}
			Rigidbody2D.all.RemoveAll(b => !Object.Alive(b));
			Collider2D.all.RemoveAll(c => !Object.Alive(c));
		}

		static bool Moves(Rigidbody2D b) => b != null && b.bodyType == RigidbodyType2D.Dynamic;

		/// <summary>Sends enter and exit messages for the pairs that began or stopped overlapping.</summary>
		internal static void SendContacts()
		{
			// No Stay messages are sent: OnCollisionStay2D and OnTriggerStay2D never reach scripts
			// here, unlike Unity, which sends them on each step a pair stays in contact.
			var now = new HashSet<(Collider2D, Collider2D)>();
			List<Collider2D> live = Collider2D.all.Where(c => c.Simulated).ToList();
			for (int i = 0; i < live.Count; i++)
			{
				for (int j = i + 1; j < live.Count; j++)
				{
					Collider2D a = live[i], b = live[j];
					Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (ra == rb || ignored.Contains((a, b))) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (trigger ? ra == null && rb == null : !Moves(ra) && !Moves(rb)) continue;
					if (a.Overlaps(b)) now.Add((a, b));
				}
			}
			foreach (var pair in now.Where(p => !touching.Contains(p)).ToList()) Send(pair, "Enter");
			foreach (var pair in touching.Where(p => !now.Contains(p)).ToList()) Send(pair, "Exit");
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Send((Collider2D, Collider2D) pair, string phase)
		{
			(Collider2D a, Collider2D b) = pair;
			bool trigger = a.isTrigger || b.isTrigger;
			Deliver(a, b, trigger, phase);
			Deliver(b, a, trigger, phase);
		}

		static void Deliver(Collider2D self, Collider2D other, bool trigger, string phase)
		{
			if (!Object.Alive(self) || !Object.Alive(other)) return;
			var targets = new List<GameObject> { self.gameObject };
			Rigidbody2D body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
			object arg = trigger ? (object)other : new Collision2D
			{
				collider = other,
				otherCollider = self,
				relativeVelocity = (other.attachedRigidbody?.velocity ?? Vector2.zero) - (body?.velocity ?? Vector2.zero)
			};
			string message = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
			foreach (GameObject g in targets)
			{
				foreach (MonoBehaviour m in g.GetComponents<MonoBehaviour>())
				{
					Player.Guard(m, () => Messages.Call(m, message, arg, true));
				}
			}
		}
	}
}
