using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;

namespace landaRia.Utilities.Manager
{
	public class DESsprite : DESmanager
	{
		#region Events

		public event DESeventDelegate<DESsprite> OnDisplayEvent;
		public event DESeventDelegate<DESsprite> OnFadingEvent;
		public event DESeventDelegate<DESsprite> OnStartEvent;
		public event DESeventDelegate<DESsprite> OnEndEvent;

		#endregion

		#region Private Fields

		private List<DESspriteConfig> spriteList;
		private List<Enum> spriteRandom;

		#endregion

		#region Protected Methods

		/// <summary>
		/// This script will initialize default properties.
		/// </summary>
		protected virtual void Awake()
		{
			// Overrides of Awake must call base.Awake() or fades are not stopped when the object
			// is disabled.
			OnDisabledEvent += OnDisabled;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Sets the sprite items with the enum data.
		/// </summary>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public DESsprite SetEnum<T>()
		{
			// Retrieves values from the enumerator.

			Array enumValues = Enum.GetValues(typeof(T));

			// Retrieves children in the table that match the spriteName.

			spriteList = new List<DESspriteConfig>();

			foreach (Enum enumItem in enumValues) {
				DESspriteConfig spriteItem = new DESspriteConfig();
				spriteItem.value = enumItem;
				// A value with no child of the same name still gets a config, with an empty
				// renderer list.
				spriteItem.trans = DEStransform.Children(transform, enumItem.ToString());
				spriteList.Add(spriteItem);

				if (spriteItem.trans != null) {
					List<MeshRenderer> meshList = DEStransform.Components<MeshRenderer>(spriteItem.trans);

					foreach (MeshRenderer meshItem in meshList) {	
						// Renderers tagged EditorOnly are never managed, so show, hide and fade
						// calls do not touch them.
						if (meshItem.tag != "EditorOnly") {
							DESspriteMesh renderItem = new DESspriteMesh();
							renderItem.mesh = meshItem;
							renderItem.tk2d = meshItem.GetComponent<tk2dSprite>();
							spriteItem.renderer.Add(renderItem);
						}
					}
				}
			}

			// Default display settings ...

			SetDisplay(spriteList[0].value);

			return this;
		}

		/// <summary>
		/// Sets the sprite items with the transform.
		/// </summary>
		public DESsprite SetTrans(Transform transObject)
		{
			DESspriteConfig spriteItem = new DESspriteConfig();
			// A private placeholder enum value stands for the single group. SetDisplay is not
			// called, so current visibility is left as it is.
			spriteItem.value = DESspriteTrans.trans;
			spriteItem.trans = transObject;
			spriteList = new List<DESspriteConfig>();
			spriteList.Add(spriteItem);

			List<MeshRenderer> meshList = DEStransform.Components<MeshRenderer>(transObject);
			
			foreach (MeshRenderer meshItem in meshList) {	
				if (meshItem.tag != "EditorOnly") {
					DESspriteMesh renderItem = new DESspriteMesh();
					renderItem.mesh = meshItem;
					renderItem.tk2d = meshItem.GetComponent<tk2dSprite>();
					spriteItem.renderer.Add(renderItem);
				}
			}

			return this;
		}

		/// <summary>
		/// Sets the sprite items with the transform.
		/// </summary>
		public DESsprite SetTrans(string transName)
		{
			Transform transObject = DEStransform.Children(transform, transName);

			// If no child has that name, the previous spriteList stays in place.
			if (transObject != null) {
				SetTrans(transObject);
			}

			return this;
		}

		/// <summary>
		/// Display all sprites.
		/// </summary>
		public DESsprite SetShow()
		{
			SetDisplayRange(GetEnum());

			return this;
		}

		/// <summary>
		/// Hide all sprites.
		/// </summary>
		public DESsprite SetHide()
		{
			// A null list matches nothing in GetContains, so every renderer is hidden.
			SetDisplay(null);

			return this;
		}

		/// <summary>
		/// Toggle all sprites.
		/// </summary>
		public DESsprite SetToggle()
		{
			// Hidden values are shown and currently shown ones are hidden. A value with mixed
			// renderers is in GetBlank, so all of its renderers end up shown.
			SetDisplayRange(GetBlank());

			return this;
		}

		/// <summary>
		/// Display only the listed sprites.
		/// </summary>
		public DESsprite SetDisplay(params Enum[] enumList)
		{
			SetDisplayRange(enumList);

			return this;
		}

		/// <summary>
		/// Hide the listed sprites.
		/// </summary>
		public DESsprite SetBlank(params Enum[] enumList)
		{
			SetBlankRange(enumList);

			return this;
		}

		/// <summary>
		/// Set the alpha for all sprites.
		/// </summary>
		public DESsprite SetAlpha(float alphaValue)
		{
			SetAlphaRange(alphaValue, GetEnum());

			return this;
		}

		/// <summary>
		/// Set the alpha for all sprites.
		/// </summary>
		public DESsprite SetAlpha(float alphaValue, Enum enumItem, params Enum[] enumList)
		{
			Enum[] enumRange = new Enum[1 + enumList.Length];

			// First item ...

			enumRange[0] = enumItem;

			// Add all other enums ...

			enumList.CopyTo(enumRange, 1);

			SetAlphaRange(alphaValue, enumRange);

			return this;
		}

		/// <summary>
		/// Set the alpha for all sprites.
		/// </summary>
		public DESsprite SetAlpha(float alphaValue, List<Enum> enumList)
		{
			SetAlphaRange(alphaValue, enumList);

			return this;
		}

		/// <summary>
		/// Change the sprite to fading in.
		/// </summary>
		public DESsprite SetFadeIn(float fadeDuration)
		{
			SetFadeInRange(fadeDuration, GetEnum());

			return this;
		}

		/// <summary>
		/// Change the sprite to fading in.
		/// </summary>
		public DESsprite SetFadeIn(float fadeDuration, Enum enumItem, params Enum[] enumList)
		{
			Enum[] enumRange = new Enum[1 + enumList.Length];

			// First item ...

			enumRange[0] = enumItem;

			// Add all other enums ...

			enumList.CopyTo(enumRange, 1);

			SetFadeInRange(fadeDuration, enumRange);

			return this;
		}

		/// <summary>
		/// Change the sprite to fading in.
		/// </summary>
		public DESsprite SetFadeIn(float fadeDuration, List<Enum> enumList)
		{
			SetFadeInRange(fadeDuration, enumList);

			return this;
		}

		/// <summary>
		/// Change the sprite to fading out.
		/// </summary>
		public DESsprite SetFadeOut(float fadeDuration)
		{
			SetFadeOutRange(fadeDuration, GetEnum());

			return this;
		}

		/// <summary>
		/// Change the sprite to fading out.
		/// </summary>
		public DESsprite SetFadeOut(float fadeDuration, Enum enumItem, params Enum[] enumList)
		{
			Enum[] enumRange = new Enum[1 + enumList.Length];

			// First item ...

			enumRange[0] = enumItem;

			// Add all other enums ...

			enumList.CopyTo(enumRange, 1);

			SetFadeOutRange(fadeDuration, enumRange);

			return this;
		}

		/// <summary>
		/// Change the sprite to fading out.
		/// </summary>
		public DESsprite SetFadeOut(float fadeDuration, List<Enum> enumList)
		{
			SetFadeOutRange(fadeDuration, enumList);

			return this;
		}

		/// <summary>
		/// Change the sprite to fading toggle.
		/// </summary>
		public DESsprite SetFadeToggle(float fadeDuration)
		{
			SetFadeInRange(fadeDuration, GetBlank());

			return this;
		}

		/// <summary>
		/// Removes sprite renderers from the IEnum collection.
		/// </summary>
		public DESsprite SetRemove(params MeshRenderer[] meshList)
		{
			SetRemoveRange(meshList);

			return this;
		}

		/// <summary>
		/// Removes sprite renderer from the IEnum collection.
		/// </summary>
		public DESsprite SetConflict(DESsprite spriteObject)
		{
			// The other group's renderers are dropped from this one, so the two groups never drive
			// the same renderer.
			SetRemoveRange(spriteObject.GetRenderer());

			return this;
		}

		/// <summary>
		/// Sets the sprite display to a random enum.
		/// </summary>
		public int SetRandom()
		{
			// Store the last value in order to avoid it from being used twice ...

			Enum lastChoice = null;

			// spriteRandom[0] is the value shown by the previous call, so it is removed here. It
			// is kept as lastChoice so the rebuilt pool can be shuffled with it in view, which
			// avoids showing the same value twice in a row across a rebuild.
			if (spriteRandom != null && spriteRandom.Count > 0) {
				lastChoice = spriteRandom[0];
				spriteRandom.RemoveAt(0);
			}

			// Generate pool if empty ...

			if (spriteRandom == null || spriteRandom.Count == 0) {
				spriteRandom = GetEnum();
				DESrandom.List<Enum>(spriteRandom, lastChoice);
			}

			// Change sprite display ...

			Enum spriteValue = spriteRandom[0];
			SetDisplay(spriteValue);

			// Return results ...

			return GetEnum().IndexOf(spriteValue);
		}

		/// <summary>
		/// Sets the sprite display to a random enum.
		/// </summary>
		public int SetRandom(Enum firstChoice)
		{
			// Store the last value in order to avoid it from being used twice ...

			Enum lastChoice = null;

			if (spriteRandom != null && spriteRandom.Count > 0) {
				lastChoice = spriteRandom[0];
				spriteRandom.RemoveAt(0);
			}

			// Generate pool if empty ...

			if (spriteRandom == null || spriteRandom.Count == 0) {
				spriteRandom = GetEnum();
				DESrandom.List<Enum>(spriteRandom, lastChoice);

				// Pull the firstChoice out to the front ...

				int firstIndex = spriteRandom.IndexOf(firstChoice);

				// firstChoice must be one of the values in GetEnum(); otherwise IndexOf gives -1
				// and RemoveAt throws ArgumentOutOfRangeException. It is only applied when the
				// pool is rebuilt, so while entries remain it has no effect.
				spriteRandom.RemoveAt(firstIndex);
				spriteRandom.Insert(0, firstChoice);
			}

			// Change sprite display ...

			Enum spriteValue = spriteRandom[0];
			SetDisplay(spriteValue);

			// Return results ...

			return GetEnum().IndexOf(spriteValue);
		}

		/// <summary>
		/// Returns a random enum value.
		/// </summary>
		/// <returns>The random enum value.</returns>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public T GetRandom<T>()
		{
			// Store the last value in order to avoid it from being used twice ...

			Enum lastChoice = null;

			// This shares the pool with SetRandom, so mixing both calls advances one sequence. It
			// does not change what is displayed.
			if (spriteRandom != null && spriteRandom.Count > 0) {
				lastChoice = spriteRandom[0];
				spriteRandom.RemoveAt(0);
			}

			// Generate pool if empty ...

			if (spriteRandom == null || spriteRandom.Count == 0) {
				spriteRandom = GetEnum();
				DESrandom.List<Enum>(spriteRandom, lastChoice);
			}

			// Return results ...

			Enum spriteValue = spriteRandom[0];
			// T must be the enum type passed to SetEnum. The boxed Enum is converted by its name,
			// and Enum.Parse throws if T does not match.
			return (T)Enum.Parse(spriteValue.GetType(), spriteValue.ToString());
		}

		/// <summary>
		/// Returns the enum values for the sprite object.
		/// </summary>
		public List<Enum> GetEnum()
		{
			if (spriteList == null) {
				return null;
			}
			
			List<Enum> enumList = new List<Enum>();

			foreach (DESspriteConfig spriteItem in spriteList) {
				enumList.Add(spriteItem.value);
			}
			
			return enumList;
		}

		/// <summary>
		/// Returns a list of the active enums.
		/// </summary>
		/// <returns>The display items.</returns>
		public List<Enum> GetDisplay()
		{
			List<Enum> enumList = new List<Enum>();

			if (spriteList != null) {
				foreach (DESspriteConfig spriteItem in spriteList) {	
					foreach (DESspriteMesh renderItem in spriteItem.renderer) {
						// A value is listed once if any of its renderers is enabled. A value with
						// mixed renderers can appear in both GetDisplay and GetBlank.
						if (renderItem.mesh != null && renderItem.mesh.enabled == true && enumList.Contains(spriteItem.value) == false) {
							enumList.Add(spriteItem.value);
						}
					}
				}
			}

			return enumList;
		}

		/// <summary>
		/// Returns a list of the non-active enums.
		/// </summary>
		/// <returns>The blank items.</returns>
		public List<Enum> GetBlank()
		{
			List<Enum> enumList = new List<Enum>();

			if (spriteList != null) {
				foreach (DESspriteConfig spriteItem in spriteList) {	
					foreach (DESspriteMesh renderItem in spriteItem.renderer) {
						if (renderItem.mesh != null && renderItem.mesh.enabled == false && enumList.Contains(spriteItem.value) == false) {
							enumList.Add(spriteItem.value);
						}
					}
				}
			}

			return enumList;
		}

		/// <summary>
		/// Returns true if the sprite contains all enums in the array and all enums are displayed.
		/// </summary>
		/// <returns><c>true</c>, if display is equal to the parameters, <c>false</c> otherwise.</returns>
		/// <param name="enumList">The enum items.</param>
		public bool IsDisplay(params Enum[] enumList)
		{
			List<Enum> displayItems = GetDisplay();

			// No display items are skip this step ...

			if (displayItems.Count == 0) {
				return false;
			}

			// Check all enums are displayed ...

			foreach (Enum enumValue in enumList) {

				// Test if display contains enum ...

				if (GetContains(displayItems, enumValue) == false) {
					return	false;
				}
			}

			return true;
		}

		/// <summary>
		/// Returns true if the sprite has a fading item.
		/// </summary>
		/// <returns><c>true</c>, if fading is true, <c>false</c> otherwise.</returns>
		public bool IsFading()
		{
			if (spriteList == null) {
				return false;
			}

			foreach (DESspriteConfig spriteItem in spriteList) {
				if (spriteItem.renderer != null) {
					foreach (DESspriteMesh renderItem in spriteItem.renderer) {
						if (renderItem.mesh != null && renderItem.routine != null) {
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Returns all the mesh renderers.
		/// </summary>
		/// <returns>The mesh list.</returns>
		public List<MeshRenderer> GetRenderer()
		{
			if (spriteList == null) {
				return null;
			}

			List<MeshRenderer> meshList = new List<MeshRenderer>();

			foreach (DESspriteConfig spriteItem in spriteList) {
				foreach (DESspriteMesh renderItem in spriteItem.renderer) {
					if (renderItem.mesh != null) {
						meshList.Add(renderItem.mesh);
					}
				}
			}
			
			return meshList;
		}

		/// <summary>
		/// Returns all the mesh renderers.
		/// </summary>
		/// <returns>The mesh list.</returns>
		public List<MeshRenderer> GetRenderer(Enum filterObject)
		{
			if (spriteList == null) {
				return null;
			}

			List<MeshRenderer> meshList = new List<MeshRenderer>();

		
			foreach (DESspriteConfig spriteItem in spriteList) {
				if (spriteItem.value.Equals(filterObject)) {
					foreach (DESspriteMesh renderItem in spriteItem.renderer) {
						if (renderItem.mesh != null) {
							meshList.Add(renderItem.mesh);
						}
					}
				}
			}
			
			return meshList;
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Display a range of enums.
		/// </summary>
		private void SetDisplayRange(IEnumerable<Enum> enumList)
		{
			// The sprite object will not initialize until SetEnum() is called first ...

			if (spriteList == null) {
				return;
			}

			foreach (DESspriteConfig spriteItem in spriteList) {

				// Skip if current enum is not contained ...

				bool containsItem = GetContains(enumList, spriteItem.value);

				// Loop through all renderers ...

				if (spriteItem.renderer != null) {
					foreach (DESspriteMesh renderItem in spriteItem.renderer) {	

						// Change sprite ...

						if (renderItem.mesh != null) {
							renderItem.mesh.enabled = containsItem;
							// Running fades are stopped so a coroutine cannot change alpha or
							// visibility after this call sets the state.
							SetStop(renderItem);

							// Set tk2d color back to alpha 1, normalize it ...

							if (containsItem == true && renderItem.tk2d != null) {
								Color spriteColor = renderItem.tk2d.color;

								// Alpha is reset only when it is exactly 0, as left by a finished
								// fade out. Partial alphas set by SetAlpha are kept.
								if (spriteColor.a == 0f) {
									renderItem.tk2d.color = new Color(renderItem.tk2d.color.r, renderItem.tk2d.color.g, renderItem.tk2d.color.b, 1f);
								}
							}
						}
					}
				}
			}

			// Raise the event ...

			if (OnDisplayEvent != null) {
				OnDisplayEvent(new DESevent<DESsprite>(DESspriteEvents.OnDisplay, this));
			}
		}

		/// <summary>
		/// Set the alpha for list items.
		/// </summary>
		private void SetAlphaRange(float alphaValue, IEnumerable<Enum> enumList)
		{
			// The sprite object will not initialize until SetEnum() is called first ...

			if (spriteList == null) {
				return;
			}

			foreach (DESspriteConfig spriteItem in spriteList) {

				// Skip if current enum is not contained ...

				bool containsItem = GetContains(enumList, spriteItem.value);

				// Loop through all renderers ...

				if (spriteItem.renderer != null) {
					foreach (DESspriteMesh renderItem in spriteItem.renderer) {	

						// Change sprite ...

						if (renderItem.mesh != null) {
							// Unlike SetBlank, this also hides every renderer not in the list, so
							// SetAlpha on some values shows only those values.
							renderItem.mesh.enabled = containsItem;
							SetStop(renderItem);

							// Sets the tk2d alpha value ...

							if (containsItem && renderItem.tk2d != null) {
								renderItem.tk2d.Alpha(alphaValue);
							}
						}
					}
				}
			}

			// Raise the event ...

			if (OnDisplayEvent != null) {
				OnDisplayEvent(new DESevent<DESsprite>(DESspriteEvents.OnDisplay, this));
			}
		}

		/// <summary>
		/// Blank the list items.
		/// </summary>
		private void SetBlankRange(IEnumerable<Enum> enumList)
		{
			// The sprite object will not initialize until SetEnum() is called first ...

			if (spriteList == null) {
				return;
			}
			
			foreach (DESspriteConfig spriteItem in spriteList) {

				// Skip if current enum is not contained ...

				bool containsItem = GetContains(enumList, spriteItem.value);

				// Loop through all renderers ...

				if (spriteItem.renderer != null) {
					foreach (DESspriteMesh renderItem in spriteItem.renderer) {	
						
						// Change sprite ...

						if (renderItem.mesh != null) {
							
							// Turn off the listed items, others are left alone ...
							
							if (containsItem) {
								renderItem.mesh.enabled = false;
								SetStop(renderItem);
							}
						}
					}
				}
			}

			// Raise the event ...

			if (OnDisplayEvent != null) {
				OnDisplayEvent(new DESevent<DESsprite>(DESspriteEvents.OnDisplay, this));
			}
		}

		/// <summary>
		/// Animate the opacity of the sprite to 1.
		/// </summary>
		private void SetFadeInRange(float fadeDuration, IEnumerable<Enum> enumList)
		{
			// The sprite object will not initialize until SetEnum() is called first ...

			if (spriteList == null) {
				return;
			}
			
			foreach (DESspriteConfig spriteItem in spriteList) {

				// Skip if current enum is not contained ...

				bool containsItem = GetContains(enumList, spriteItem.value);

				// Loop through all renderers ...

				if (spriteItem.renderer != null) {
					foreach (DESspriteMesh renderItem in spriteItem.renderer) {	

						// Change sprite ...
						
						if (renderItem.mesh != null) {

							// Sprite's enabled status does not match or the state does not matached, run this code ...

							if (renderItem.mesh.enabled != containsItem || renderItem.routine != null) {
								SetStop(renderItem);

								// Start the coroutine if the current item is in the enum list ...

								renderItem.routine = Routine(containsItem ? DESroutineType.In : DESroutineType.Out, renderItem, fadeDuration);
								StartCoroutine(renderItem.routine);
							}
						}
					}
				}
			}

			// Raise the event ...
			
			if (OnFadingEvent != null) {
				OnFadingEvent(new DESevent<DESsprite>(DESspriteEvents.OnFading, this));
			}
		}

		/// <summary>
		/// Animate the opacity of the sprite to 0.
		/// </summary>
		private void SetFadeOutRange(float fadeDuration, IEnumerable<Enum> enumList)
		{
			// The sprite object will not initialize until SetEnum() is called first ...

			if (spriteList == null) {
				return;
			}

			foreach (DESspriteConfig spriteItem in spriteList) {
				
				// Skip if current enum is not contained ...

				bool containsItem = GetContains(enumList, spriteItem.value);
				
				// Loop through all renderers ...

				if (spriteItem.renderer != null) {
					foreach (DESspriteMesh renderItem in spriteItem.renderer) {	
						
						// Change sprite ...
						
						if (renderItem.mesh != null) {

							// If contained and shown, run this code ...

							if (containsItem && renderItem.mesh.enabled) {
								SetStop(renderItem);

								// Start the coroutine ...

								renderItem.routine = Routine(DESroutineType.Out, renderItem, fadeDuration);
								StartCoroutine(renderItem.routine);
							}
						}
					}
				}
			}
			
			// Raise the event ...
			
			if (OnFadingEvent != null) {
				OnFadingEvent(new DESevent<DESsprite>(DESspriteEvents.OnFading, this));
			}
		}

		/// <summary>
		/// Stop all tweens and fades on this mesh item.
		/// </summary>
		private void SetStop(DESspriteMesh meshItem)
		{
			// Kill any previous coroutines ...

			if (meshItem.routine != null) {
				// routine and fade are two separate coroutines, because the fade is started inside
				// Routine. Both must be stopped, or the inner fade keeps running after the outer
				// one ends.
				StopCoroutine(meshItem.routine);
				meshItem.routine = null;
			}

			// Kill any previous fades ...
			
			if (meshItem.fade != null) {
				StopCoroutine(meshItem.fade);
				meshItem.fade = null;
			}
		}

		/// <summary>
		/// Removes the parameter renderers from the list.
		/// </summary>
		private void SetRemoveRange(IEnumerable<MeshRenderer> meshList)
		{
			// The sprite object will not initialize until SetEnum() is called first ...
			
			if (spriteList == null) {
				return;
			}

			for (int i = 0; i < spriteList.Count; i++) {
				DESspriteConfig spriteConfig = spriteList[i];

				for (int j = 0; j < spriteConfig.renderer.Count; j ++) {
					DESspriteMesh renderItem = spriteConfig.renderer[j];

					foreach (MeshRenderer meshItem in meshList) {
						if (renderItem.mesh == meshItem) {
							// Removing shifts later renderers down one slot, so j steps back to
							// revisit the index that now holds the next renderer.
							spriteConfig.renderer.Remove(renderItem);
							j --;
						}
					}
				}

				// Remove config if there are no more renderers ...

				if (spriteConfig.renderer.Count == 0) {
					// This also drops configs that never had renderers, such as an enum value with
					// no matching child. GetEnum(), SetRandom and the indices they return then
					// cover fewer values.
					spriteList.Remove(spriteConfig);
					i --;
				}
			}
		}

		/// <summary>
		/// Returns true if a compare value is equal to any item in the enumList. Example property: enum
		/// </summary>
		private bool GetContains(IEnumerable<Enum> enumList, Enum compareValue)
		{
			bool containsItem = false;

			if (enumList != null) {
				foreach (Enum enumItem in enumList) {
					// Boxed enums compare by type and value, so values of different enum types
					// with equal numbers do not match.
					if (compareValue.Equals(enumItem)) {
						containsItem = true;
						break;
					}
				}
			}
			
			return containsItem;
		}

		/// <summary>
		/// Stop actions when disabled ...
		/// </summary>
		private void OnDisabled(DESevent eventObject)
		{
			// Stored coroutine references are cleared here so IsFading does not keep reporting a
			// fade after the object is disabled.
			if (spriteList == null) {
				return;
			}

			foreach (DESspriteConfig spriteItem in spriteList) {
				if (spriteItem.renderer != null) {
					foreach (DESspriteMesh renderItem in spriteItem.renderer) {
						if (renderItem.mesh != null) {
							SetStop(renderItem);
						}
					}
				}
			}
		}

		/// <summary>
		/// Fade the specified fadingMesh.
		/// </summary>
		private IEnumerator Routine(DESroutineType tweenType, DESspriteMesh spriteMesh, float fadeDuration)
		{
			// Raise the event ...
			
			if (OnStartEvent != null) {
				OnStartEvent(new DESevent<DESsprite>(DESspriteEvents.OnStart, this));
			}

			// Perform the fade ...

			spriteMesh.fade = DESroutine.Fade(tweenType, spriteMesh.tk2d, fadeDuration).GetEnumerator();

			yield return StartCoroutine(spriteMesh.fade);
			
			// Fade is finished ...
			
			spriteMesh.routine = null;
			spriteMesh.fade = null;

			// Raise the event ...
			
			if (OnEndEvent != null) {
				OnEndEvent(new DESevent<DESsprite>(DESspriteEvents.OnEnd, this));
			}
		}

		#endregion

		#region Manager

		/// <summary>
		/// Finds the DESsprite from the desired transform.
		/// </summary>
		/// <returns>The find.</returns>
		public static new DESsprite Find(Transform transObject, Enum paramID = null)
		{
			return Find<DESsprite>(transObject, paramID);
		}

		#endregion

		#region Private Classes

		private class DESspriteConfig
		{
			public Enum value;
			public Transform trans;
			public List<DESspriteMesh> renderer = new List<DESspriteMesh>();
		}

		private class DESspriteMesh
		{
			public MeshRenderer mesh;
			public tk2dSprite tk2d;
			public IEnumerator routine;
			public IEnumerator fade;
		}

		#endregion

		#region Private Enums

		private enum DESspriteTrans
		{
			trans
		}

		#endregion
	}
}
