/*
 * Forwards 2D collision and trigger entries to the DESobject on the other collider or one of its
 * parents, by sending SetCollision or SetTrigger with this component as argument; contacts without
 * a DESobject are ignored, and a missing receiver method raises no error.
 */
using UnityEngine;


using landaRia.Utilities;
using landaRia.System.Base;

namespace landaRia.Utilities.Base {
	/// <summary>
	/// Proxy object to get communication to game objects
	/// </summary>
	
	public class DEScollision : MonoBehaviour {

		void OnCollisionEnter2D(Collision2D collisionObject) {
			var container = collisionObject.collider.transform.GetComponent<DESobject>();
			if (container == null) { container = collisionObject.collider.transform.GetComponentInParent<DESobject>(); }
			if (container == null) { return; }
			container.SendMessage("SetCollision", this, SendMessageOptions.DontRequireReceiver);
		}

		void OnTriggerEnter2D(Collider2D colliderObject) {
			var container = colliderObject.transform.GetComponent<DESobject>();
			if (container == null) { container = colliderObject.transform.GetComponentInParent<DESobject>(); }
			if (container == null) { return; }
			container.SendMessage("SetTrigger", this, SendMessageOptions.DontRequireReceiver);
		}
	}
}
