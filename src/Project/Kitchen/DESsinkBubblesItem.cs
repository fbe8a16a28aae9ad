/*
 * One bubble that shrinks on a scale tween, can be popped by touch, and removes itself after a
 * random 5 to 15 delay or when its pop sound ends. Awake sets up the tween, the invoke and the
 * touch handler. Start places the bubble, starts both timers and pushes it with a random impulse.
 * Update enlarges it as it drifts away.
 */
using UnityEngine;
using landaRia.Utilities.Tween;
using landaRia.System.Client;
using HedgehogTeam.EasyTouch;
using landaRia.Utilities.Audio;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Kitchen
{
	public class DESsinkBubblesItem:MonoBehaviour
	{

		private Vector3 randomScale;
		void Awake()
		{
			randomScale=Vector3.one*Random.Range(0.5f,1);


			//TWEEN TIMER
			DEStween.Find(transform)
										.SetProp(0.2f)
										.SetListen(
											DEStweenListen.Target(DEStweenValue.scale,randomScale,Vector3.zero)
										);


			//INVOKE
			DESinvoke.Find(transform)
					.SetRandom(5,15)
					.OnDelayEvent+=OnDelay;

			GetComponent<DESaudio>().OnEndEvent+=OnEnd;
			DESinput.Instance.SetAdd(DESinputEvents.OnTouch,OnTouch,GetComponent<Collider2D>(),1);
		}

		void Start()
		{
			transform.localPosition=new Vector3(Random.Range(-0.1f,0.35f),Random.Range(0f,-0.1f),0);


			//PLAY TIMER TWEEN
			DEStween.Find(transform).SetStart();


			//PLAY TIMER INVOKE
			DESinvoke.Find(transform).SetStart();


			//ADD FORCE
			GetComponent<Rigidbody2D>().mass=Random.Range(0.7f,1.4f);
			// Mass is drawn from 0.7 to 1.4, and velocity change is impulse divided by mass, so
			// the same impulse gives a lighter bubble more speed.
			Vector3 move=Vector3.up*Random.Range(0.2f,0.65f)+
						Vector3.right*Random.Range(-0.5f,0.75f);

			GetComponent<Rigidbody2D>().AddForce(move, ForceMode2D.Impulse);
		}

		void Update()
		{
			float distance=Vector3.Distance(transform.localPosition,Vector3.zero);

			// Scale only grows past a distance of 1 from the parent's origin: at distance 3 it is
			// randomScale times 1.4.
			if(distance>1)
			{
				//INCREASE SIZE
				transform.localScale=randomScale*(1+((distance-1)/5));
			}
		}
	

		private void OnDelay(Utilities.Events.DESevent eventObject)
		{
			//DESTROY
			DestroyObject(gameObject);
		}

		private void OnTouch(Utilities.Events.DESevent eventObject)
		{
			//CLICK
			DESinput.Instance.SetCancel();

			//HIDE IMAGE
			GetComponent<MeshRenderer>().enabled=false;

			//AUDIO
			GetComponent<DESaudio>().GetSource().pitch=Random.Range(0.85f,1.3f);
			// The renderer is hidden but the object stays until OnEnd, so the sound finishes
			// before the bubble is destroyed.
			GetComponent<DESaudio>().SetRandom().SetPlay();
		}

		private void OnEnd(Utilities.Events.DESevent eventObject)
		{
			//DESTROY
			DestroyObject(gameObject);
		}
	}
}
