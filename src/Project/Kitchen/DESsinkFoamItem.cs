/*
 * One foam patch. Its show state changes alpha between 0 and a random 0.5 to 1, then to 0, while
 * the patch rises 0.1. Its hide state fades it and sinks it 0.1. It starts at a random x with y at
 * -0.25, and its tween exit handler decides when it is destroyed.
 */
using UnityEngine;
using landaRia.Utilities.Tween;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Kitchen
{
	public class DESsinkFoamItem:MonoBehaviour
	{
		void Awake()
		{
			DEStween.Find(transform)

					//SHOW
					.SetState(DEStweenNames.show)
					.SetTime()
					.SetProp(2)
					.SetListen(
						DEStweenListen.Alpha(0,Random.Range(0.5f,1))
					)
					.SetProp(1)
					.SetListen(
						DEStweenListen.Alpha(0)
					)
					.SetTime()
					.SetProp(3)
					.SetListen(
						DEStweenListen.Target(DEStweenValue.posY,0.1f,true)
					)
					//HIDE
					.SetState(DEStweenNames.hide)
					.SetProp(1)
					.SetListen(
						DEStweenListen.Alpha(0)
					)
					.SetListen(
						DEStweenListen.Target(DEStweenValue.posY,-0.1f,true)
					)
					.OnExitEvent+=OnExit;
		}

		
		void Start()
		{
			transform.localPosition=new Vector3(Random.Range(-0.1f,0.35f),-0.25f,0);


			//PLAY TWEEN SHOW
			DEStween.Find(transform).SetSelect(DEStweenNames.show).SetStart();
		}

		private void OnExit(Utilities.Events.DESreferer<DEStween,DEStweenData> eventObject)
		{
			// The IsState check with no argument decides whether this exit ends the item.
			if(eventObject.referer.IsState())
				DestroyObject(gameObject);
		}
	}
}
