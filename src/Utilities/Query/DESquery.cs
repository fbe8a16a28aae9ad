/*
 * Builds a chainable collection of objects, each wrapped in a DESqueryItem that carries a
 * selection flag. Filters only change these flags. Each, Item, List, Data, Get and Length visit
 * selected items with a running selected index, while Filter, Reset, Contains and Total visit
 * every item. Item and List, and the calls built on them (Find, Prefab, Component<T>(),
 * Components), return a new query: its items link back to their source items and the query links
 * back to this one, so Cache can step back. queryType is fixed by the first typed call or the
 * first non-null added item, and SetType throws on a mismatch.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

using landaRia.Utilities.Core;
using landaRia.Utilities.Base;

namespace landaRia.Utilities.Query
{
	// -------------------------------------------------------------------------
	// Public class of query
	// -------------------------------------------------------------------------
	
	public class DESquery
	{
		// -------------------------------------------------------------------------
		// Public delegate of query
		// -------------------------------------------------------------------------
		
		#region Public delegate of query
			
		public delegate bool DESqueryBool<T>(T d, int i, DESqueryItem o);
		public delegate void DESqueryVoid<T>(T d, int i, DESqueryItem o);
		public delegate void DESqueryProperty<T, P>(T d, int i, DESqueryItem o, P p);
		/// <summary>
		/// The result of an Item step. A null result adds nothing to the new query.
		/// </summary>
		public delegate R DESqueryItem<T, R>(T d, int i, DESqueryItem o);
		public delegate List<R> DESqueryList<T, R>(T d, int i, DESqueryItem o);
	   
		#endregion

		#region Private delegates and enums

		/// <summary>
		/// Untyped form that the traversal helpers call.
		/// </summary>
		private delegate void DESqueryEach(object d, int i, DESqueryItem o);

		/// <summary>
		/// Used only to name the calling method in SetType exceptions.
		/// </summary>
		private enum DESqueryMethods
		{
			Enum,
			Each,
			Item,
			List,
			Add,
			Remove,
			Filter,
			Prefab,
			Components,
			GameObjects,
			Find,
			Parent,
			Get,
			Contains
		}
		
		#endregion
		
		#region Private variables

		/// <summary>
		/// Keeps insertion order. Deselected items stay in the list.
		/// </summary>
		private List<DESqueryItem> queryList;
        
        /// <summary>
        /// The query this one was produced from. It is null for queries made by Init or List.
        /// </summary>
        private DESquery queryCache = null;
		/// <summary>
		/// How many times Item and List call the delegate for each selected item. It is reset to 1
		/// afterwards.
		/// </summary>
		private int queryRepeat = 1;
		/// <summary>
		/// Pending break requests. Each traversal resets it to 0 at its start.
		/// </summary>
		private int queryBreak = 0;
        private Type queryType = null;

		#endregion

		// -------------------------------------------------------------------------
		// Initialize
		// -------------------------------------------------------------------------

		private DESquery(DESquery paramBefore = null)
		{
			queryList = new List<DESqueryItem>();
            queryCache = paramBefore;
		}

		public static DESquery Init()
		{
			return Init(1);
		}

		/// <summary>
		/// Seeds the query with repeatCount null items for Prefab or Game. Init(3).Game("Slot%")
		/// creates Slot0, Slot1 and Slot2.
		/// </summary>
		public static DESquery Init(int repeatCount)
		{
			DESquery queryObject = new DESquery();
			for(int a = 0; a < repeatCount; a += 1)
			{
				queryObject.SetAdd(null);
			}
			return queryObject;
		}
		
		public static DESquery Init<T>()
		{
			// Makes one item per enum value through the untyped List, so the first value sets the
			// type.
			return List(global::System.Enum.GetValues(typeof(T)));
		}
		
		public static DESquery Init<T>(params T[] objectList)
		{
			DESquery queryObject = new DESquery();
			queryObject.Add(objectList);
            return queryObject;
		}
        
		public static DESquery List<T>(IEnumerable<T> objectList)
		{
			DESquery queryObject = new DESquery();
			queryObject.AddRange(objectList);
			return queryObject;
		}
		
		public static DESquery List(IEnumerable objectList)
		{
			DESquery queryObject = new DESquery();
			queryObject.AddRange(objectList);
			return queryObject;
		}

		// -------------------------------------------------------------------------
		// Action
		// -------------------------------------------------------------------------

		public DESquery Each<T>(DESqueryVoid<T> delegateObject)
		{
			SetType<T>(DESqueryMethods.Each);
			EachSelected(delegate(object d, int i, DESqueryItem o)
			{
				delegateObject((T)d, i, o);
			});
			return this;
		}
        
        /// <summary>
        /// Each result item keeps its source item as its cache. With Repeat(3) and two selected
        /// items, the delegate gets indices 0, 1, 2 for the first item and 3, 4, 5 for the second.
        /// </summary>
        public DESquery Item<T, R>(DESqueryItem<T, R> delegateObject)
        {
			SetType<T>(DESqueryMethods.Item);
			DESquery queryObject = new DESquery(this);
        	EachSelected(delegate(object d, int i, DESqueryItem o)
            {
                for(int a = 0; a < queryRepeat; a += 1) 
                {
					R resultValue = delegateObject((T)d, (i*queryRepeat)+a, o);
					if(resultValue != null) queryObject.SetAdd(resultValue, o);
				}
            });
            // The repeat count is used up by this call.
            queryRepeat = 1;
            return queryObject;
        }
        
        /// <summary>
        /// Like Item, but each call returns a list whose non-null entries are all added, flattened.
        /// </summary>
        public DESquery List<T, R>(DESqueryList<T, R> delegateObject)
        {
			SetType<T>(DESqueryMethods.List);
			DESquery queryObject = new DESquery(this);
        	EachSelected(delegate(object d, int i, DESqueryItem o)
            {
                for(int a = 0; a < queryRepeat; a += 1) 
                {
					List<R> resultValue = delegateObject((T)d, (i*queryRepeat)+a, o);
					foreach(R item in resultValue) 
					{
						if(item != null) queryObject.SetAdd(item, o);
					}
				}
            });
            queryRepeat = 1;
            return queryObject;
        }

		/// <summary>
		/// Calls the delegate for each selected item paired with each element of objectList. A
		/// Break() inside the delegate is consumed here, so it ends only the inner loop for the
		/// current item. The type is not checked.
		/// </summary>
		public DESquery Join<T, P>(IEnumerable<P> objectList, DESqueryProperty<T, P> delegateObject)
		{
			EachSelected(delegate(object d, int i, DESqueryItem o)
            {
				foreach(P p in objectList)
                {
                    delegateObject((T)d, i, o, p);
					if(queryBreak > 0) 
                    {
                        queryBreak--;
                        break;
                    }
                }
            });
            return this;
		}

		/// <summary>
		/// Needs Transform items. It passes whatever GetComponent returns and leaves the list
		/// unchanged.
		/// </summary>
		public DESquery Component<T>(DESqueryVoid<T> delegateObject)
		{
			SetType<Transform>(DESqueryMethods.Components);
			EachSelected(delegate(object d, int i, DESqueryItem o)
			{
				Transform transObject = (Transform)d;
				T targetComponent = transObject.GetComponent<T>();
				delegateObject(targetComponent, i, o);
			});
			return this;
		}

		public DESquery Repeat(int paramRepeat)
		{
			// A count of zero or less is ignored.
			if(paramRepeat > 0) queryRepeat = paramRepeat;
			return this;
		}

		/// <summary>
		/// Meant to be called from inside a delegate, and it stops the traversal after the current
		/// item. Outside a traversal it has no effect, because the next traversal resets the
		/// counter.
		/// </summary>
		public DESquery Break()
		{
			queryBreak++;
			return this;
		}
		
		public DESquery Add(params object[] objectList)
		{
			return AddRange(objectList);
		}
		
		public DESquery Add<T>(params T[] objectList)
		{
			return AddRange(objectList);
		}
		
		/// <summary>
		/// Does not check the type. Only the first non-null item sets it, and only while it is
		/// unset.
		/// </summary>
		public DESquery AddRange(IEnumerable objectList)
		{
			foreach (object item in objectList)
            {
                SetAdd(item);
            }
			return this;
		}

		public DESquery AddRange<T>(IEnumerable<T> objectList)
		{
			SetType<T>(DESqueryMethods.Add);
			foreach (T item in objectList)
            {
                SetAdd(item);
            }
			return this;
		}

		public DESquery Remove(params object[] objectList)
		{
			return RemoveRange(objectList);
		}
		
		public DESquery Remove<T>(params T[] objectList)
		{
			return RemoveRange(objectList);
		}
		
		/// <summary>
		/// Removes every matching entry for each value.
		/// </summary>
		public DESquery RemoveRange(IEnumerable objectList)
		{
			foreach (object item in objectList)
            {
                SetRemove(item);
            }
			return this;
		}
        
		public DESquery RemoveRange<T>(IEnumerable<T> objectList)
		{
			SetType<T>(DESqueryMethods.Remove);
			foreach (T item in objectList)
            {
                SetRemove(item);
            }
			return this;
		}
		
		/// <summary>
		/// Rewrites the selection of every item, so earlier filters are replaced, not combined.
		/// Null items are deselected.
		/// </summary>
		public DESquery Filter<T>()
		{
			EachAll(delegate(object d, int i, DESqueryItem o)
			{
				o.Selected(d is T);
			});
            return this;
		}
  
		public DESquery Filter<T>(DESqueryBool<T> delegateObject)
		{
			SetType<T>(DESqueryMethods.Filter);
			// Here i is the list position, because EachAll counts every item.
			EachAll(delegate(object d, int i, DESqueryItem o)
			{
				o.Selected(delegateObject((T)d, i, o));
			});
			return this;
		}

		/// <summary>
		/// Indices are list positions, not selected indices.
		/// </summary>
		public DESquery Filter(params int[] indexList)
		{
			EachAll(delegate(object d, int i, DESqueryItem o)
			{
				o.Selected(false);
				foreach(int index in indexList)
				{
					if(index == i)
					{
						o.Selected(true);
						break;
					}
				}
			});
			return this;
		}

		public DESquery Filter(params string[] nameList)
		{
			SetType<MonoBehaviour>(DESqueryMethods.Filter);
			EachAll(delegate(object d, int i, DESqueryItem o)
			{
				// Each item must be a MonoBehaviour. It matches by exact GameObject name.
				MonoBehaviour scriptComponent = (MonoBehaviour)d;
				o.Selected(false);
				foreach(string name in nameList)
				{
					if(scriptComponent.gameObject.name == name)
					{
						o.Selected(true);
						break;
					}
				}
			});
			return this;
		}

		public DESquery Reset()
		{
			// Selects every item again.
			EachAll(delegate(object d, int i, DESqueryItem o)
			{
				o.Selected(true);
			});
			return this;
		}
        
        public DESquery Cache()
        {
            return queryCache;
        }

		/// <summary>
		/// Cache(0) is the same as Cache(). Each extra level goes one query further back.
		/// </summary>
		public DESquery Cache(int cacheDepth)
        {
            DESquery returnObject = queryCache;
            for(int a = 0; a < cacheDepth; a += 1)
            {
                returnObject = returnObject.Cache();
                if(returnObject == null) throw new Exception("DESquery.Cache: Too many levels of cached DESquery objects.");
            }
            return returnObject;
		}
		
		public DESquery Data<T, R>(DESqueryItem<T, R> delegateObject)
		{
			// Stores each non-null result in the item's own data table.
			EachSelected(delegate(object d, int i, DESqueryItem o)
			{
				R resultValue = delegateObject((T)d, i, o);
				if(resultValue != null) o.Data().Set(resultValue);
			});
			return this;
		}

		// -------------------------------------------------------------------------
		// Public Query
		// -------------------------------------------------------------------------

		public DESquery Find(string transName)
		{
			SetType<Transform>(DESqueryMethods.Find);
			// Each selected Transform is replaced by the child that DEStransform.Children returns.
			return Item<Transform, Transform>(delegate(Transform transObject, int i, DESqueryItem o)
			{
				return DEStransform.Children(transObject, transName);
			});
		}

		public DESquery Find(int transIndex)
		{
			SetType<Transform>(DESqueryMethods.Find);
			return Item<Transform, Transform>(delegate(Transform transObject, int i, DESqueryItem o)
			{
				return DEStransform.Children(transObject, transIndex);
			});
		}

		public DESquery Game(string objectName)
		{
			return Prefab(null, objectName);
		}
		
		public DESquery Prefab(GameObject prefabType, string objectName = "")
		{
			// Creates one object per selected item, or several under Repeat, by instantiating
			// prefabType or making an empty GameObject. Items of any type are accepted.
			return Item<object, Transform>(delegate(object d, int i, DESqueryItem o)
			{
				GameObject newObject = (prefabType != null) ? GameObject.Instantiate(prefabType) : new GameObject();
				// A "%" in the name is replaced by the selected index. For example, "Slot%" gives
				// "Slot0", "Slot1" and so on. An empty name falls back to the item's ToString, and
				// for a null seed the object keeps its own name.
				newObject.name = (objectName != string.Empty) ? objectName.Replace("%", i.ToString()) : (d != null ? d.ToString() : newObject.name);
				// Only a Transform seed becomes the parent.
				if(d is Transform) newObject.transform.parent = d as Transform;
				return newObject.transform;
			});
		}
		
		public DESquery Component<T>()
		{
			SetType<Transform>(DESqueryMethods.Components);
			// Returns a new query holding what GetComponent<T> gives for each selected Transform.
			return Item<Transform, T>(delegate(Transform transObject, int i, DESqueryItem o)
			{
				return transObject.gameObject.GetComponent<T>();
			});
		}
        
        public DESquery Components<T>(int depthLevel = 0)
        {
			SetType<Transform>(DESqueryMethods.Components);
            // Passes depthLevel to DEStransform.Components and flattens the results.
            return List<Transform, T>(delegate(Transform transObject, int i, DESqueryItem o)
			{
				return DEStransform.Components<T>(transObject, depthLevel);
			});
        }

		public DESquery Parent(Transform parentObject)
		{
			SetType<Transform>(DESqueryMethods.Parent);
			// Reparents every selected Transform and returns this same query.
			return Each<Transform>(delegate(Transform transObject, int i, DESqueryItem o)
			{
				transObject.parent = parentObject;
			});
		}
        
		// -------------------------------------------------------------------------
		// Public Query result
		// -------------------------------------------------------------------------

		public object Get(int indexOf)
		{
			// No type check. It gives null when the index is out of range.
			object resultValue = null;
			EachSelected(delegate(object d, int i, DESqueryItem o)
			{
				// i counts selected items only, so after a filter it can differ from the list position.
				if(indexOf == i) resultValue = d;
			});
            return resultValue;
		}
        
        public T Get<T>(int indexOf)
        {
			SetType<T>(DESqueryMethods.Get);
			// Gives default(T) when no selected item has that index.
			T resultValue = default(T);
			EachSelected(delegate(object d, int i, DESqueryItem o)
			{
				if(indexOf == i) resultValue = (T)d;
			});
            return resultValue;
        }
        
        public List<T> Get<T>()
        {
			SetType<T>(DESqueryMethods.Get);
			List<T> resultValue = new List<T>();
			EachSelected(delegate(object d, int i, DESqueryItem o)
			{
				resultValue.Add((T)d);
			});
            return resultValue;
        }
  
		public bool Contains(params object[] checkList)
		{
			return ContainsRange(checkList);
		}

		/// <summary>
		/// Walks checkList twice, once to count it and then once per query item. It looks at all
		/// items, whatever their selection. An empty checkList gives true. For a query of 1 and 2,
		/// checking 2 and 3 finds one of two, so the result is false.
		/// </summary>
		public bool ContainsRange(IEnumerable checkList)
		{
			int resultValue = 0;
			
			int listCount = 0;
			IEnumerator checkEnum = checkList.GetEnumerator();
			while(checkEnum.MoveNext()) listCount += 1;
			bool[] checkFound = new bool[listCount];
			
			EachAll(delegate(object d, int i, DESqueryItem o)
			{
				int checkIndex = 0;
				foreach (object checkItem in checkList)
				{
					// Each check value counts once, at its first match, so duplicates in the query
					// cannot make up for a check value that is missing.
					if(!checkFound[checkIndex] && (d == checkItem || (d != null && checkItem != null && d.Equals(checkItem))))
					{
						checkFound[checkIndex] = true;
						resultValue ++;
						// Ends EachAll after this item once every check value is found.
						if(resultValue == listCount) Break();
					}
					checkIndex++;
				}
			});

            return resultValue == listCount;
		}
 
 		public bool Type<T>()
 		{
            // Needs an exact type match, unlike SetType, which also accepts base types.
            return (queryType != null && queryType == typeof(T));
 		}
 
        public int Length()
        {
            int resultValue = 0;
            EachSelected(delegate(object d, int i, DESqueryItem o)
            {
                resultValue++;
            });
            return resultValue;
        }
        
        public int Total()
        {
            int resultValue = 0;
            EachAll(delegate(object d, int i, DESqueryItem o)
            {
                resultValue++;
            });
            return resultValue;
        }

		public DESquery Debug()
		{
			UnityEngine.Debug.Log(this);
			foreach(DESqueryItem item in queryList)
			{
				if(item.Selected()) UnityEngine.Debug.Log(item.Object());
			}
			return this;
		}
		
		public override string ToString()
		{
			// The count includes selected items only.
			return GetType() + ": " + Length() + " objects of type '" + queryType + "'";
		}
		
		// -------------------------------------------------------------------------
		// Private methods
		// -------------------------------------------------------------------------

		private void SetType<T>(DESqueryMethods methodName)
		{
			// The first call fixes the type. Later calls pass when T equals it or is a base of it.
			// For a Transform query, SetType<Component> passes and SetType<Collider> throws.
			Type targetType = typeof(T);
			if(queryType == null)
			{
				queryType = targetType;
			}
			else if(queryType != targetType && queryType.IsSubclassOf(targetType) == false)
			{
				throw new Exception("DESquery." + methodName + ": Objects of type '" + targetType + 
				                    "' are not allowed in a List of type '" + queryType + ".");
			}
		}
		
        private void SetAdd(object objectItem, DESqueryItem objectCache = null)
        {
        	// A null item leaves the type unset.
        	if(queryType == null && objectItem != null) queryType = objectItem.GetType();
			
			DESqueryItem newItem = new DESqueryItem(this);
			newItem.Object(objectItem);
			// Links the new item to the item it came from, which DESqueryItem.Cache reads.
			if(objectCache != null) newItem.Cache(objectCache);

			queryList.Add(newItem);
        }
        
        private void SetRemove(object objectItem)
        {
        	for(int a = 0; a < queryList.Count; a += 1)
			{
				DESqueryItem tempItem = queryList[a];      
				// Matches by reference or by Equals, so equal boxed values are removed too.
				if(tempItem.Object() == objectItem || (objectItem != null && objectItem.Equals(tempItem.Object())))
				{
					queryList.Remove(tempItem);
					// Steps back so that the element shifted into this slot is checked as well.
					a--;
				}
			}
        }

		private void EachAll(DESqueryEach delegateObject)
		{
			// Clears any Break left over from a stopped traversal.
			queryBreak = 0;
			for(int a = 0; a < queryList.Count; a += 1)
			{
				DESqueryItem tempItem = queryList[a];
				delegateObject(tempItem.Object(), a, tempItem);
				if(queryBreak > 0) 
				{
					queryBreak--;
					break;
				}
			}
		}

		private void EachSelected(DESqueryEach delegateObject)
		{
			queryBreak = 0;
			int indexLevel = 0;
			for(int a = 0; a < queryList.Count; a += 1)
			{
				DESqueryItem tempItem = queryList[a];
				if(tempItem.Selected())
				{
					// Passes the selected index, not the list position.
					delegateObject(tempItem.Object(), indexLevel, tempItem);
					if(queryBreak > 0) 
					{
						queryBreak--;
						break;
					}
					indexLevel++;
				}
			}
		}
	}

// -------------------------------------------------------------------------
// DESqueryItem: Container for each item of DESquery
// -------------------------------------------------------------------------

	public class DESqueryItem
	{
		/// <summary>
		/// The wrapped object, which may be null.
		/// </summary>
		private object itemObject;
        /// <summary>
        /// The query that owns this item.
        /// </summary>
        private DESquery itemQuery;
        /// <summary>
        /// The source item in the producing query, or null.
        /// </summary>
        private DESqueryItem itemCache;
		/// <summary>
		/// Created on first use by Data().
		/// </summary>
		private DEShashtable itemData;
		/// <summary>
		/// True by default, so new items start selected.
		/// </summary>
		private bool itemSelected = true;

		public DESqueryItem(DESquery paramQuery)
		{
            itemQuery = paramQuery;
		}

		public void Object(object paramItem)
		{
			itemObject = paramItem;
		}
		
		public object Object()
		{
			return itemObject;
		}

		public T Object<T>()
		{
			// Gives default(T) when the object is not a T.
			return (itemObject is T) ? (T)itemObject : default(T);
		}
		
		public DESquery Query()
		{
			return itemQuery;
		}

		public void Cache(DESqueryItem paramCache)
		{
			itemCache = paramCache;
		}

		public DESqueryItem Cache()
		{
			return itemCache;
		}

		/// <summary>
		/// Counts from 1. Cache(1) is the direct source and Cache(2) is the source's source. This
		/// differs from DESquery.Cache(int), which counts from 0.
		/// </summary>
		public DESqueryItem Cache(int cacheDepth)
        {
            DESqueryItem returnObject = itemCache;
            cacheDepth--;
            for(int a = 0; a < cacheDepth; a += 1)
            {
                returnObject = returnObject.itemCache;
                if(returnObject == null) throw new Exception("DESqueryItem.Cache: Too many levels of cached DESqueryItem objects.");
            }
            return returnObject;
		}

		public DEShashtable Data()
		{
			if(itemData == null) itemData = new DEShashtable();
			return itemData;
		}
		
		public void Selected(bool paramSelected)
		{
			itemSelected = paramSelected;
		}
		
		public bool Selected()
		{
			return itemSelected;
		}

		public void Debug()
		{
			UnityEngine.Debug.Log(this);
			// Logs the data table only if it has been created.
			if(itemData != null) itemData.Debug();
		}

		public override string ToString()
		{
			return GetType() + ": " + itemObject.ToString() + ", selected: " + itemSelected;
		}
	}
}
