/*
 * Stores objects in a lazily created Hashtable under a string key, which defaults to the type name
 * without namespace. Typed reads fall back to a search by type: Get<T>(key) uses Get<T>() when the
 * key is absent, and that returns the first value of type T in hashtable order, which need not be
 * insertion order, or default(T).
 */
using UnityEngine;

using System.Collections;

namespace landaRia.Utilities.Base {
	/// <summary>
	/// Data transport between game states
	/// </summary>

	public class DEShashtable {
		Hashtable dataHash;

		public void Set(object paramData) {
			Set(paramData, paramData.GetType().Name);
		}

		public void Set<T>(T paramData) {
			Set(paramData, typeof(T).Name);
		}

		public void Set(object paramData, string keyName) {
			// Null values are dropped, so Delete is the way to remove a key.
			if (paramData == null) { return; }
			if (dataHash == null) {
				dataHash = new Hashtable();
			}

			if (keyName == null) { keyName = paramData.GetType().Name; }
			dataHash[keyName] = paramData;
		}

		public object Get(string keyName) {
			if (dataHash == null || !dataHash.ContainsKey(keyName)) {
				return null;
			}

			return dataHash[keyName];
		}

		public T Get<T>(string keyName) {
			if (dataHash == null || !dataHash.ContainsKey(keyName)) {
				return Get<T>();
			}

			return (T)dataHash[keyName];
		}

		public T Get<T>() {
			if (dataHash != null) {
				foreach (DictionaryEntry data in dataHash) {
					if (data.Value is T) {
						return (T)data.Value;
					}
				}
			}
			return default(T);
		}

		public void Delete(string keyName) {
			if (dataHash != null && dataHash.ContainsKey(keyName)) {
				dataHash.Remove(keyName);
			}
		}

		public void Delete<T>() {
			Delete(typeof(T).Name);
		}

		public void Debug() {
			if (dataHash != null) {
				foreach (DictionaryEntry data in dataHash) {
					UnityEngine.Debug.Log("'" + data.Key + "': " + data.Value);
				}
			}
		}
	}
}
