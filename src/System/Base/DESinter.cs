using System;
using System.Collections.Generic;
using landaRia.Utilities.Audio;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using UnityEngine;

namespace landaRia.System.Base {
	/// <summary>
	/// Interface screen under a frame: caches status, sprite, tween, timer and coroutine helpers
	/// and pauses its managers while disabled.
	/// </summary>
	public class DESinter : DESobject {
#region Переменные
		// статус интерфейса
		DESstatus interStatus;

		// спрайт интерфейса
		DESsprite interSprite;

		// твин интерфейса
		DEStween interTween;

		// invoke интерфейса
		DESinvoke interInvoke;

		// coroutine интерфейса
		DEScoroutine interCoroutine;
#endregion

#region Методы UnityEngine.MonoBehaviour
		// on start
		protected override void Start() {
			// get parent
			DESobject parent = base.GetParent();

			// Thrown in Start, so misplaced interfaces fail on their first frame.
			if (parent == null)
				throw new Exception(this + " has no parent of type DESframe.");

			if (!(parent is DESframe))
				throw new Exception(parent + " is parent of " + this + ", but is not of type DESframe.");

			// setup event on enabled
			OnEnabledEvent += OnEnabled;

			// setup event on disabled
			OnDisabledEvent += OnDisabled;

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

			// setup anims
			List<DESanim> anims = this.GetChildren<DESanim>();

			// Base init first, then child animations, each guarded against repeat init.
			foreach (DESanim anim in anims) anim.SetInit();
		}

		// enable / disable
		public override void SetEnable(bool enableStatus) {
			// уже выполнено?
			if (GetEnable() == enableStatus && GetEnable() == enabled) return;

			// inherited
			base.SetEnable(enableStatus);

			// setup anims
			List<DESanim> anims = this.GetChildren<DESanim>();

			// Child animations are switched before the status reset below, so they are active when
			// its events fire.
			foreach (DESanim anim in anims) anim.SetEnable(enableStatus);

			// reset status if it is -1
			if (enableStatus && interStatus != null && interStatus.GetValue<int>() == -1)
				interStatus.SetValue(0);
		}
#endregion

#region Дополнения Get
		// родитель: DESframe
		public DESframe GetParent(string paramName = null) {
			return this.GetParent<DESframe>(paramName);
		}

		// родитель: DESframe : фрейм
		public DESframe GetFrame(string paramName = null) {
			// Throws a null reference when there is no frame parent.
			return GetParent<DESframe>().GetFrame(paramName);
		}

		// родитель: DESframe : апликация
		public DESapps GetApps(string paramName = null) {
			return GetParent<DESframe>().GetApps(paramName);
		}

		// родитель: DESframe : апликация (с проверкой типа)
		public T GetApps<T>(string paramName = null) where T : DESapps => GetParent<DESframe>().GetApps<T>(paramName);

		// родитель: DESframe : интерфейс
		public DESinter GetInter(string paramName = null) {
			// Searches the parent frame's children, so sibling interfaces are reachable.
			return GetParent<DESframe>().GetChild<DESinter>(paramName);
		}

		// родитель: DESframe : интерфейс (с проверкой типа)
		public T GetInter<T>(string paramName = null) where T : DESinter => GetParent<DESframe>().GetChild<T>(paramName);

		// анимация
		public DESanim GetAnim(string paramName = null) {
			return this.GetChild<DESanim>(paramName);
		}

		// анимация (с проверкой типа)
		public T GetAnim<T>(string paramName = null) where T : DESanim => this.GetChild<T>(paramName);

		// статус (с кэшированием)
		public DESstatus GetStatus(Enum statusID = null) {
			// no cache
			if (interStatus == null) interStatus = DESstatus.Find(transform, statusID);

			// same name
			if (interStatus.IsName(statusID)) return interStatus;

			// other component
			return DESstatus.Find(transform, statusID);
		}

		// спрайт (с кэшированием)
		public DESsprite GetSprite(Enum spriteID = null) {
			// no cache
			if (interSprite == null) interSprite = DESsprite.Find(transform, spriteID);

			// same name
			if (interSprite.IsName(spriteID)) return interSprite;

			// other component
			return DESsprite.Find(transform, spriteID);
		}

		// твин (с кэшированием)
		public DEStween GetTween(Enum tweenID = null) {
			// no cache
			if (interTween == null) interTween = DEStween.Find(transform, tweenID);

			// same name
			if (interTween.IsName(tweenID)) return interTween;

			// other component
			return DEStween.Find(transform, tweenID);
		}

		// invoke (с кэшированием)
		public DESinvoke GetInvoke(Enum invokeID = null) {
			// no cache
			if (interInvoke == null) interInvoke = DESinvoke.Find(transform, invokeID);

			// same name
			if (interInvoke.IsName(invokeID)) return interInvoke;

			// other component
			return DESinvoke.Find(transform, invokeID);
		}

		// coroutine (с кэшированием)
		public DEScoroutine GetCoroutine(Enum coroutineID = null) {
			// no cache
			if (interCoroutine == null) interCoroutine = DEScoroutine.Find(transform, coroutineID);

			// same name
			if (interCoroutine.IsName(coroutineID)) return interCoroutine;

			// other component
			return DEScoroutine.Find(transform, coroutineID);
		}
#endregion

#region События
#region Объект активен
		// on enabled
		void OnEnabled(DESevent eventObject) {
			// get components
			DESmanager[] components = GetComponents<DESmanager>();

			// enable components from cache
			foreach (DESmanager current in components) {
				// Restores only managers cached as enabled when the interface was disabled.
				if (GetCache(current)) current.SetEnable(true);
			}
		}
#endregion

#region Объект отключён
		// on disabled
		void OnDisabled(DESevent eventObject) {
			// get components
			DESmanager[] components = GetComponents<DESmanager>();

			// disable components in cache
			foreach (DESmanager current in components) {
				// Stores each manager's state before switching it off, for restore on enable.
				if (SetCache(current, current.GetEnable())) current.SetEnable(false);
			}
		}
#endregion
#endregion
	}
}
