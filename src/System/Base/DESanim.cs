using System;
using System.Collections.Generic;
using landaRia.Utilities.Audio;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using UnityEngine;

namespace landaRia.System.Base {
	/// <summary>
	/// Nested animation: its parent must be an interface or another animation, and init and enable
	/// pass down to child animations.
	/// </summary>
	public class DESanim : DESobject {
#region Переменные
		// спрайт анимации
		DESsprite animSprite;

		// твин анимации
		DEStween animTween;

		// mecanim анимации
		DESmecanim animMecanim;

		// invoke анимации
		DESinvoke animInvoke;

		// coroutine анимации
		DEScoroutine animCoroutine;
#endregion

#region Методы UnityEngine.MonoBehaviour
		// on start
		protected override void Start() {
			// get parent
			DESobject parent = GetParent();

			// Thrown in Start, so a misplaced object fails on its first frame, not later on first
			// lookup.
			if (parent == null)
				throw new Exception(this + " has no parent of type DESinter.");

			if (!(parent is DESinter) && !(parent is DESanim))
				throw new Exception(parent + " is parent of " + this + ", but is not of type DESinter or DESanim.");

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

			// Base init runs first, then children; the GetInit guard makes repeat calls and shared
			// subtrees harmless.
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

			// Also proceeds when the flag already matches but the component enabled state differs,
			// so the two are brought back in step.
			foreach (DESanim anim in anims) anim.SetEnable(enableStatus);
		}
#endregion

#region Дополнения Get
		// прародитель: DESinter
		public DESinter GetInter() {
			// Finds the nearest interface above, skipping any animations in between.
			return this.GetParent<DESinter>();
		}

		// прародитель: DESinter (с проверкой типа)
		public T GetInter<T>() where T : DESinter => this.GetParent<T>();

		// анимация
		public DESanim GetAnim(string paramName = null) {
			// Null name returns the first child animation found.
			return this.GetChild<DESanim>(paramName);
		}

		// анимация (с проверкой типа)
		public T GetAnim<T>(string paramName = null) where T : DESanim => this.GetChild<T>(paramName);

		// спрайт (с кэшированием)
		public DESsprite GetSprite(Enum spriteID = null) {
			// no cache
			if (animSprite == null) animSprite = DESsprite.Find(transform, spriteID);

			// same name
			if (animSprite.IsName(spriteID)) return animSprite;

			// other component
			return DESsprite.Find(transform, spriteID);
		}

		// твин (с кэшированием)
		public DEStween GetTween(Enum tweenID = null) {
			// no cache
			if (animTween == null) animTween = DEStween.Find(transform, tweenID);

			// same name
			if (animTween.IsName(tweenID)) return animTween;

			// other component
			return DEStween.Find(transform, tweenID);
		}

		// mecanim (с кэшированием)
		public DESmecanim GetMecanim(Enum mecanimID = null) {
			// no cache
			if (animMecanim == null) animMecanim = DESmecanim.Find(transform, mecanimID);

			// same name
			if (animMecanim.IsName(mecanimID)) return animMecanim;

			// other component
			return DESmecanim.Find(transform, mecanimID);
		}

		// invoke (с кэшированием)
		public DESinvoke GetInvoke(Enum invokeID = null) {
			// no cache
			if (animInvoke == null) animInvoke = DESinvoke.Find(transform, invokeID);

			// same name
			if (animInvoke.IsName(invokeID)) return animInvoke;

			// other component
			return DESinvoke.Find(transform, invokeID);
		}

		// coroutine (с кэшированием)
		public DEScoroutine GetCoroutine(Enum coroutineID = null) {
			// no cache
			if (animCoroutine == null) animCoroutine = DEScoroutine.Find(transform, coroutineID);

			// same name
			if (animCoroutine.IsName(coroutineID)) return animCoroutine;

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
				// Re-enables only the managers recorded as enabled at disable time, so ones
				// switched off on purpose stay off.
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
				// Records each manager's state before switching it off; only those the cache call
				// accepts are disabled.
				if (SetCache(current, current.GetEnable())) current.SetEnable(false);
			}
		}
#endregion
#endregion
	}
}
