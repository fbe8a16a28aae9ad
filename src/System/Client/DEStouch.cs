/*
 * Attaches an integer priority to a GameObject; the component has no behaviour.
 */
using UnityEngine;

namespace landaRia.System.Client
{
    public class DEStouch : MonoBehaviour
    {
		public int priority;
    }
}
