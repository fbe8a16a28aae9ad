using System;
using landaRia.Utilities.Audio;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using UnityEngine;

namespace landaRia.System.Base {
	/// <summary>
	/// Applet under a frame; lookups for siblings go through the parent frame.
	/// </summary>
	public class DESapps : DESobject {
#region Переменные
		// invoke апликации
		DESinvoke appsInvoke;
#endregion

#region Методы UnityEngine.MonoBehaviour
		// on start
		protected override void Start() {
			// get parent
			DESobject parent = base.GetParent();

			// Thrown in Start, so misplaced applets fail on their first frame.
			if (parent == null)
				throw new Exception(this + " has no parent of type DESframe.");

			if (!(parent is DESframe))
				throw new Exception(parent + " is parent of " + this + ", but is not of type DESframe.");

			// inherited
			base.Start();
		}
#endregion

#region Дополнения Get
		// родитель DESframe
		public DESframe GetParent(string paramName = null) {
			// Hides the inherited parameterless GetParent; the calls below use the generic parent
			// lookup.
			return this.GetParent<DESframe>(paramName);
		}

		// родитель DESframe : фрейм
		public DESframe GetFrame(string paramName = null) {
			// Throws a null reference when no frame parent is found.
			return GetParent<DESframe>().GetFrame(paramName);
		}

		// родитель DESframe : апликация
		public DESapps GetApps(string paramName = null) {
			return GetParent<DESframe>().GetApps(paramName);
		}

		// родитель DESframe : апликация (с проверкой типа)
		public T GetApps<T>(string paramName = null) where T : DESapps => GetParent<DESframe>().GetApps<T>(paramName);

		// родитель DESframe : интерфейс
		public DESinter GetInter(string paramName = null) {
			// Searches among the parent frame's children, so other interfaces of the same frame
			// are reachable.
			return GetParent<DESframe>().GetInter(paramName);
		}

		// родитель DESframe : интерфейс (с проверкой типа)
		public T GetInter<T>(string paramName = null) where T : DESinter => GetParent<DESframe>().GetChild<T>(paramName);

		// invoke апликации (с кэшированием)
		public DESinvoke GetInvoke(Enum invokeID = null) {
			// no cache
			if (appsInvoke == null) appsInvoke = DESinvoke.Find(transform, invokeID);

			// same name
			if (appsInvoke.IsName(invokeID)) return appsInvoke;

			// other component
			return DESinvoke.Find(transform, invokeID);
		}
#endregion
	}
}
