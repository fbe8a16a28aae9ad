/*
 * A flake that removes itself. Awake sets up a 5 to 10 random invoke that destroys the flake and a
 * hide tween that fades alpha to 0. Start scatters the flake with impulses and starts the invoke.
 * The flake is destroyed when the timer fires or when the hide tween exits while in its state.
 */
using UnityEngine;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Kitchen
{
	public class DESbabyFlakeItem : MonoBehaviour
	{
		private void Awake()
		{
			DESinvoke.Find(transform).SetRandom(5, 10).OnDelayEvent += OnDelay;
			DEStween.Find(transform).SetState(DEStweenNames.hide).SetProp(0.25f).SetListen(DEStweenListen.Alpha(0f)).OnExitEvent += OnExit;
		}

		private void Start()
		{
			transform.localPosition = new Vector3(Random.Range(-0.3F, 0.3F), 0, 0);
			Vector3 addForceUp = Vector3.up * Random.Range(15F, 45F);
			Vector3 addForceSide = Random.value > 0.5F ? 
				(Vector3.left * Random.Range(10F, 25F)) : (Vector3.right * Random.Range(10F, 30F));
			// Both force components are doubled: up 30 to 90, and sideways 20 to 50 to the left or
			// 20 to 60 to the right.
			GetComponent<Rigidbody2D>().AddForce((addForceUp + addForceSide) * 2, ForceMode2D.Impulse);
			GetComponent<Rigidbody2D>().AddTorque(Random.value * 3, ForceMode2D.Impulse);
			
			DESinvoke.Find(transform).SetStart();
		}
		
		private void OnDelay(DESevent eventObject)
		{
			DestroyObject(gameObject);
		}

		private void OnExit(DESreferer<DEStween, DEStweenData> eventObject)
		{
			if (eventObject.referer.IsState()) DestroyObject(gameObject);
		}
	}
}
