/*
 * One timed animation event: its state name, its trigger time in seconds (or normalized when
 * isNorm is set), its name, and whether it has already fired.
 */
using System;

namespace landaRia.Utilities.Manager
{
	public class DESmecanimTime
	{
		public string stateName;
		public float  eventTime = -1;
		public bool   isNorm;
		public bool   isDispatch;
		public string eventName = "none";

		public override string ToString ()
		{
			return GetType() + " (name: " + stateName + ", eventTime: " + eventTime + ", isNorm: " + isNorm + ", isDispatch: " + isDispatch + ", eventName: " + eventName + ")";
		}
	}
}
