/*
 * Declares the handler signature that takes a DESevent and returns nothing.
 */
using UnityEngine;

namespace landaRia.Utilities.Events
{
	public delegate void DESeventDelegate(DESevent eventObject);
}
