/*
 * Three sample behaviours that, on Start, each get DESinvoke components for their own transform
 * from DESmanager.Find and set them up with chained calls. The first sets delays and random
 * ranges. The second sets queues of delays, repeats and random ranges tagged with DESinvokeValues
 * entries. The third sets repeat counts.
 */
using UnityEngine;
using landaRia.Utilities.Manager;
using Manager = landaRia.Utilities.Manager.DESmanager;

namespace landaRia.Devel.Invoke
{
	/// <summary>
	/// Usage
	/// </summary>

	public class DESinvokeDelay: MonoBehaviour
	{
		void Start()
		{
			Manager
				.Find<landaRia.Utilities.Manager.DESinvoke>(transform)
				.SetDelay(1f); // Default
			// Passing DESinvokeNames.invokeA gets a separately named invoker on the same
			// transform, so one object can hold several differently configured invokers.
			Manager
				.Find<DESinvoke>(transform, DESinvokeNames.invokeA)
				.SetRandom(1f, 2f);
		}
	}

	/// <summary>
	/// Usage
	/// </summary>

	public class DESinvokeQueue: MonoBehaviour
	{
		void Start()
		{
			Manager
				.Find<landaRia.Utilities.Manager.DESinvoke>(transform)
				.SetQueue(2)
				.SetDelay(1f, DESinvokeValues.queueA)
				.SetDelay(2f, DESinvokeValues.queueB)
				.SetRandom(1f, 2f, DESinvokeValues.queueC);
			Manager
				.Find<DESinvoke>(transform, DESinvokeNames.invokeA)
				.SetQueue(-1)
				.SetDelay(1f, DESinvokeValues.delayA)
				.SetDelay(1.5f)
				.SetRepeat(2, DESinvokeValues.delayB)
				.SetRandom(1.5f, 2f)
				.SetRepeat(3, DESinvokeValues.randomA)
				.SetDelay(1f, DESinvokeValues.delayC);
		}
	}

	/// <summary>
	/// Usage
	/// </summary>

	public class DESinvokeRepeat: MonoBehaviour
	{
		void Start()
		{
			Manager
				.Find<landaRia.Utilities.Manager.DESinvoke>(transform)
				.SetDelay(1f)
				.SetRepeat(3); // Default
			Manager
				.Find<DESinvoke>(transform, DESinvokeNames.invokeA)
				.SetRandom(1f, 2f)
				.SetRepeat(5);
			// This invoker gets a repeat count of -1, unlike the positive counts of 3 and 5 used
			// above.
			Manager
				.Find<DESinvoke>(transform, DESinvokeNames.invokeB)
				.SetRandom(1f, 2f)
				.SetRepeat(-1);
		}
	}
}
