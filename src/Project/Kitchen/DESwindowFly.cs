/*
 * Pushes the window_body rigidbody in response to the audio plugin's values. The sprite is shown
 * on step01 and hidden on idle. Init stores the body's starting local position, which later
 * chooses the push direction, and saves its transform in DEScache so that hiding the figure can
 * restore it.
 */
using landaRia.Utilities.Audio;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using UnityEngine;

namespace landaRia.Project.Kitchen
{
	public class DESwindowFly : DESfigureAnim
	{
		/// <summary>
		/// Values outside minValue to maxValue are ignored; if minValue exceeds maxValue, no value
		/// ever triggers a push.
		/// </summary>
		[Range(0f, 1f)]
		public float minValue;
		[Range(0f, 1f)]
		public float maxValue;

		private Transform flyTrans;
		private Rigidbody2D flyRigid;

		private Vector3 localPosition;
		private Vector3 forceVertical;
		private Vector3 forceHorizontal;

		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;
			GetFigure().OnHideEvent += OnHide;
			GetFigure().GetAudio().GetPlugin().OnValueEvent += OnValue;
			GetSprite().SetTrans(transform).SetHide();

			flyTrans = GetTrans("window_body");
			flyRigid = flyTrans.GetComponent<Rigidbody2D>();
			localPosition = flyTrans.localPosition;

			DEScache.Move(DEScacheType.save, flyTrans);
		}

		private void OnStatus(DESevent eventObject)
		{
			DESwindowStatus status = GetStatus().GetValue<DESwindowStatus>();

			if (status == DESwindowStatus.idle)
			{
				GetSprite().SetHide();
			}
			else if (status == DESwindowStatus.step01)
			{
        		GetSprite().SetShow();
			}
		}

		private void OnHide(DESevent eventObject)
		{
			DEScache.Move(DEScacheType.restore, flyTrans);
		}

		private void OnValue(DESevent<DESplugin> eventObject)
		{
			float value = eventObject.target.GetValue();

			if(value >= minValue && value <= maxValue)
			{
            	// The body becomes Dynamic on the first accepted value, and this class never sets
            	// it back to Static.
            	if(flyRigid.bodyType.Equals(RigidbodyType2D.Static))
					flyRigid.bodyType = RigidbodyType2D.Dynamic;

				forceVertical = Vector3.up * UnityEngine.Random.Range(10f, 12f);
				// The horizontal part aims back toward the starting x. Right of the start it gives
				// a left push of 2 to 3; otherwise it gives a right push of 3 to 6. For example, a
				// vertical of 11 with the body right of the start yields about (-2.5, 11).
				forceHorizontal = flyTrans.localPosition.x > localPosition.x ? Vector3.left * UnityEngine.Random.Range(2f, 3f) : Vector3.right * UnityEngine.Random.Range(3f, 6f);
				flyRigid.AddForce(forceVertical + forceHorizontal, ForceMode2D.Impulse);
			}
		}
	}
}
