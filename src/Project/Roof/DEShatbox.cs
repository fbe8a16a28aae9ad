/*
 * Animates a hatbox whose lid pops open when touched. A touch advances the status unless it is in
 * show. Show plays track 1 once and unsynced, kicks the lid upward, and starts a 0.55 delay that
 * advances the status again. Play loops track 0 synced, and each audio inside event bounces the
 * lid with a random force and torque. The declared order of DEShatboxStatus decides which state
 * each SetNext reaches.
 */
namespace landaRia.Project.Roof
{
	using UnityEngine;
	using landaRia.Utilities.Events;
	using landaRia.Utilities.Manager;

	public class DEShatbox : DESfigure
	{
		Rigidbody2D hatboxRigid;

		protected override void Init()
		{
			OnTouchEvent += OnTouch;
			GetStatus().SetEnum<DEShatboxStatus>().OnStatusEvent += OnStatus;
			GetAudio().GetPlugin().OnInsideEvent += OnInside;
			GetInvoke().SetQueue(1).SetDelay(0.55f).OnDelayEvent += OnDelay;
			hatboxRigid = GetTrans("hatbox_lid").GetComponent<Rigidbody2D>();
		}

		#region Status

		void OnStatus(DESevent eventObject)
		{
			switch (GetStatus().GetValue<DEShatboxStatus>())
			{
				case DEShatboxStatus.idle:
					GetAudio().SetStop();
					break;

				case DEShatboxStatus.show:
					GetAudio().SetSync(false);
					GetAudio().GetSource().loop = false;
					GetAudio().SetTrack(1).SetPlay();
					GetInvoke().SetStart();
					hatboxRigid.AddForce(Vector3.up * 350.0f);
					break;

				case DEShatboxStatus.play:
					GetAudio().SetSync(true);
					GetAudio().GetSource().loop = true;
					GetAudio().SetTrack(0).SetPlay();
					break;
			}
		}

		#endregion Status
		#region User Events

		void OnTouch(DESevent eventObject)
		{
			// Touches are ignored during show, so only the 0.55 delay moves show on and the lid
			// kick is not cut short.
			if (!GetStatus().IsValue(DEShatboxStatus.show))
				GetStatus().SetNext();
		}

		#endregion User Events
		#region Audio Events

		void OnInside(DESevent eventObject)
		{
			if (!GetStatus().IsValue(DEShatboxStatus.play))
				return;
			hatboxRigid.AddForce(Vector3.up * Random.Range(250.0f, 350.0f));
			hatboxRigid.AddTorque(Random.Range(-20.0f, 20.0f));
		}

		#endregion Audio Events
		#region Invoke Events

		void OnDelay(DESevent<DESinvoke> eventObject)
		{
			GetStatus().SetNext();
		}

		#endregion Invoke Events
	}
}
