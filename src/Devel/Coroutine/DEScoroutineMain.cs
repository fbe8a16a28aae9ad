/*
 * Demo that starts two logging loops through DEScoroutine objects found under this transform, one
 * by the default lookup and one by the coroutineA name. Each loop logs twenty counts (0–19 and
 * 20–39) with a 0.2-second wait after each, so each takes about four seconds of waits.
 */
using UnityEngine;
using System.Collections;
using landaRia.Utilities.Core;
using landaRia.Utilities.Manager;

namespace landaRia.Devel.Coroutine
{
	/// <summary>
	/// DESs coroutines.
	/// </summary>
	public class DEScoroutineMain : MonoBehaviour
	{
		void Start()
		{
			DEScoroutine loop1Coroutine = DESmanager.Find<DEScoroutine>(transform);
			loop1Coroutine.SetYield(Routine1()).SetStart();
			
			DEScoroutine loop2Coroutine = DESmanager.Find<DEScoroutine>(transform, DEScoroutineNames.coroutineA);
			loop2Coroutine.SetYield(Routine2()).SetStart();
		}
		
		IEnumerable Routine1()
		{
			Debug.Log("loop1 start");
			
			int count = 0;
			while(count < 20)
			{
				Debug.Log("loop1: " + count);
				
				count++;
				
				yield return new WaitForSeconds(0.2f);
			}
			
			Debug.Log("loop1 end");
		}
		
		IEnumerable Routine2()
		{
			Debug.Log("loop2 start");
			
			int count = 20;
			while(count < 40)
			{
				Debug.Log("loop2: " + count);
				
				count++;
				
				yield return new WaitForSeconds(0.2f);
			}
			
			Debug.Log("loop2 end");
		}
	}
}
