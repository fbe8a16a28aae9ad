namespace landaRia.Project.Living {
	using global::System;
	using UnityEngine;
	using landaRia.Utilities.Audio;
	using landaRia.Utilities.Core;
	using landaRia.Utilities.Events;
	using landaRia.Utilities.Manager;
	using landaRia.Utilities.Tween;
	using Random = UnityEngine.Random;
	/// <summary>
	/// <c>DESpianoKey</c> controls individual key rotation and sound.
	/// </summary>
	public class DESpianoKey : DESfigureAnim {
		/// <summary>The key body's rigid body.</summary>
		private Rigidbody2D rigidBody;
		/// <summary>The key's audio source.</summary>
		private AudioSource audioSource;
		/// <summary>The key's sprite.</summary>
		private tk2dSprite  tk2dSprite;
		/// <summary>
		/// Configures this object at initialisation.
		/// </summary>
		protected override void Init() {
			// event listeners
			GetStatus().OnStatusEvent  += OnStatus;
			GetFigure().OnHideEvent    += OnHide;
			GetFigure().OnSwitchEvent  += OnSwitch;
			// color tween
			GetTween(DEStweenNames.color).
				SetTrans(transform.GetChild(0)).
				SetProp(0.75f).
				SetListen(DEStweenListen.Color(Color.grey, Color.white));
			// rotation tween
			iDEStweenCalc calcObject = DEStween.Float().
				SetStart().
				SetGetter(GetStart).
				SetRepeat().
				SetTarget().
				SetValue(0f).
				SetSetter(SetApply);
			// rotation property
			GetTween(DEStweenNames.velocity).
				SetProp(3f).
				SetEase(DESeasing.ElasticOut).
				SetListen(calcObject);
			// copies transform for reset
			DEScache.Move(DEScacheType.save, transform);

			// loads components
			rigidBody   = GetComponent<Rigidbody2D>();
			// The field shares the name of its type, tk2dSprite; Unity finds the first sprite
			// among the children.
			tk2dSprite = GetComponentInChildren<tk2dSprite>();
			audioSource = GetComponent<AudioSource>();
		}
		/// <summary>
		/// Applies the rotation force.
		/// </summary>
		public void SetForce() {
			// key7 is always pushed left and key1 always right; other keys go either way with
			// equal chance, with a force of 800 to 1000.
			Vector3 force = name == "key7" ||
				(Random.value < 0.5f && name != "key1") ?
				Vector3.left : Vector3.right;
			force = force * Random.Range(800f, 1000f);
			rigidBody.AddForce(force);
		}
		/// <summary>
		/// Handles rotation for idle and play status.
		/// </summary>
		/// <param name="eventObject">Event object.</param>
		private void OnStatus(DESevent eventObject) {
			DESpianoStatus statusType = GetStatus().GetValue<DESpianoStatus>();
			if(statusType == DESpianoStatus.idle) {
				// A static body stops all physics before the transform restore, so the key cannot
				// drift again.
				rigidBody.bodyType = RigidbodyType2D.Static;
				GetTween(DEStweenNames.velocity).SetPause();
				// restores key to rest position, if switch has not been made
				DEScache.Move(DEScacheType.restore, transform);
			} else if(statusType == DESpianoStatus.play) {
				rigidBody.bodyType = RigidbodyType2D.Dynamic;
				// On play every key gets a random push to the right of 100 to 1000.
				rigidBody.AddForce(Vector3.right * Random.Range(100f, 1000f));
			} else if(statusType == DESpianoStatus.force) {
				GetTween(DEStweenNames.velocity).SetPause();
			} else if(statusType == DESpianoStatus.silence) {
				// Silence starts the slow down to a 0 angular velocity.
				GetTween(DEStweenNames.velocity).SetStart();
			}
		}
		/// <summary>
		/// Stops rotation on hide.
		/// </summary>
		/// <param name="eventObject">Event object.</param>
		private void OnHide(DESevent eventObject) {
			GetTween(DEStweenNames.color).SetPause();
			GetTween(DEStweenNames.velocity).SetPause();
		}
		/// <summary>
		/// Stops the sound on switch.
		/// </summary>
		/// <param name="eventObject">Event object.</param>
		private void OnSwitch(DESevent eventObject) {
			// Stopping the source keeps a note from playing past a scene switch.
			audioSource.Stop();
		}
		/// <summary>
		/// Gets the rotation velocity of the rigid body.
		/// </summary>
		/// <returns>The value.</returns>
		/// <param name="calcObject">Calculation object.</param>
		private Nullable<float> GetStart(iDEStweenCalc calcObject) {
			return rigidBody.angularVelocity;
		}
		/// <summary>
		/// Sets the rotation velocity of the rigid body.
		/// </summary>
		/// <param name="calcObject">Calculation object.</param>
		/// <param name="newValue">New value.</param>
		private void SetApply(iDEStweenCalc calcObject, float newValue) {
			rigidBody.angularVelocity = newValue;
		}
		/// <summary>
		/// Plays sound and color switch on collision with the rigid body.
		/// </summary>
		/// <param name="collisionObject">Collision object.</param>
		private void OnCollisionEnter2D(Collision2D collisionObject) {
			// note: OnCollisionEnter2D called even when object hidden after
			// start for unknown reason...
			if(GetFigure().IsHidden()) {
				return;
			}
			audioSource.clip = GetParent<DESpiano>().GetClip();
			// A pitch of 0.9 to 1.3 gives one clip many notes.
			audioSource.pitch = Random.Range(0.9f, 1.3f);
			audioSource.Play();
			tk2dSprite.color = Color.grey;
			// This restarts the piano's silence countdown on each hit.
			GetParent<DESpiano>().SetCollision();
		}
		/// <summary>
		/// Tween color switch on collision exit.
		/// </summary>
		/// <param name="collisionObject">Collision object.</param>
		private void OnCollisionExit2D(Collision2D collisionObject) {
			// note: OnCollisionEnter2D called even when object hidden after
			// start for unknown reason...
			if(GetFigure().IsHidden()) {
				return;
			}
			// The fade back to white only starts if this key was turned grey by its own collision
			// enter.
			if(tk2dSprite.color == Color.grey) {
				GetTween(DEStweenNames.color).SetStart();
			}
		}
	}
}
