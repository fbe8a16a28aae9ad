/*
 * Builds a tree of frames. Start throws unless the parent is missing or is another DESframe, so a
 * frame sits either at the root or under another frame. SetInit and SetEnable pass the call on to
 * the child apps, then the interfaces, then the nested frames. SetInit returns early once
 * initialized. SetEnable returns early only when the stored flag matches both the request and
 * Unity's enabled flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace landaRia.System.Base {
	public class DESframe : DESobject {
#region Методы UnityEngine.MonoBehaviour
		// on start
		protected override void Start() {
			// get parent
			DESobject parent = base.GetParent();

			// has parent?
			if (parent != null && !(parent is DESframe))
				throw new Exception(parent + " is parent of " + this + ", but is not of type DESframe.");

			// inherited
			base.Start();
		}
#endregion

#region Реализация методов DESobject
		// first initialization
		public override void SetInit() {
			// is inited?
			if (GetInit()) return;

			// inherited
			base.SetInit();

			// setup apps
			List<DESapps> apps = this.GetChildren<DESapps>();

			foreach (DESapps app in apps) app.SetInit();


			// setup inters
			List<DESinter> inters = this.GetChildren<DESinter>();

			foreach (DESinter inter in inters) inter.SetInit();


			// setup frames
			List<DESframe> frames = this.GetChildren<DESframe>();

			// Nested frames run this same method, and the GetInit guard keeps an initialized frame
			// from walking its children again.
			foreach (DESframe frame in frames) frame.SetInit();
		}

		// enable / disable
		public override void SetEnable(bool enableStatus) {
			// уже выполнено?
			if (GetEnable() == enableStatus && GetEnable() == enabled) return;

			// inherited
			base.SetEnable(enableStatus);

			// setup apps
			List<DESapps> apps = this.GetChildren<DESapps>();

			foreach (DESapps app in apps) app.SetEnable(enableStatus);


			// setup inters
			List<DESinter> inters = this.GetChildren<DESinter>();

			// Each DESinter passes the flag on to its DESanim children and, when enabling, resets
			// a status value of -1 to 0.
			foreach (DESinter inter in inters) inter.SetEnable(enableStatus);


			// setup frames
			List<DESframe> frames = this.GetChildren<DESframe>();

			foreach (DESframe frame in frames) frame.SetEnable(enableStatus);
		}
#endregion

#region Дополнения Get
		// прародитель
		public DESframe GetParent(string paramName = null) {
			// Start uses base.GetParent() for the untyped parent it checks, while this overload
			// returns the parent as a DESframe.
			return this.GetParent<DESframe>(paramName);
		}

		// фрейм
		public DESframe GetFrame(string paramName = null) {
			return this.GetChild<DESframe>(paramName);
		}

		// апликация
		public DESapps GetApps(string paramName = null) {
			// DESapps and DESinter find their sibling apps through this getter on their parent
			// frame.
			return this.GetChild<DESapps>(paramName);
		}

		// апликация (с проверкой типа)
		public T GetApps<T>(string paramName = null) where T : DESapps => this.GetChild<T>(paramName);

		// интерфейс
		public DESinter GetInter(string paramName = null) {
			return this.GetChild<DESinter>(paramName);
		}

		// интерфейс (с проверкой типа)
		public T GetInter<T>(string paramName = null) where T : DESinter => this.GetChild<T>(paramName);
#endregion
	}
}
