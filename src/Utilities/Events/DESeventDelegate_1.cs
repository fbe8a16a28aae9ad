/*
 * Declares the generic handler signature that receives a DESevent<T> and returns nothing.
 */
using UnityEngine;

namespace landaRia.Utilities.Events
{
	public delegate void DESeventDelegate<T>(DESevent<T> eventObject);
}
