using System;
using UnityEngine;

namespace landaRia.Utilities.Events {
	
	/// <summary>
	/// Base event that carries an enum type id and an untyped target object.
	/// </summary>
	public class DESevent {
		#region Variables
		private Enum eventType;
		protected object eventTarget;
		#endregion

		#region Methods
		public DESevent (Enum paramType, object paramTarget) {
			eventType = paramType;
			eventTarget = paramTarget;
		}

		/// <summary>
		/// Gets the type identifier of event.
		/// </summary>
		/// <returns>The type identifier.</returns>
		public Enum type {
			get { return eventType;}
		}

		/// <summary>
		/// Gets the target object of event dispatcher.
		/// </summary>
		/// <returns>The target object.</returns>
		public object target {
			get { return eventTarget; }
		}

		/// <summary>
		/// Returns as a string value.
		/// </summary>
		public override string ToString ()
		{
			Type compType = GetType ();
			// Throws if the target is null, while DESreferer guards against a null referer.
			return eventType.ToString () + " (" + compType.Namespace + "." + compType.Name + "): " + eventTarget.ToString();
		}
		#endregion
	}

	/// <summary>
	/// Typed view of the target; the cast in the getter fails if eventTarget holds some other type.
	/// </summary>
	public class DESevent<T> : DESevent {
		#region Methods
		public DESevent (Enum paramType, T paramTarget) : base (paramType, paramTarget) {
			
		}

		/// <summary>
		/// Gets the target object of event dispatcher.
		/// </summary>
		/// <returns></returns>
		public new T target {
			// Hides the base target property, so code that holds the base type gets the untyped
			// object instead.
			get { return (T) eventTarget; }
		}
		#endregion
	}

	public class DESreferer : DESevent {
		protected object eventReferer;

		public DESreferer (Enum paramType, object paramTarget, object paramReferer) : base (paramType, paramTarget) {
			eventReferer = paramReferer;
		}

		/// <summary>
		/// Gets the referer object of event dispatcher.
		/// </summary>
		/// <returns>The referer object.</returns>
		public object referer {
			get { return eventReferer; }
		}

		/// <summary>
		/// Returns as a string value.
		/// </summary>
		public override string ToString ()
		{
			return base.ToString () + ", referer: " + (eventReferer == null ? "null" : eventReferer.ToString());
		}

	}

	/// <summary>
	/// Adds a typed referer on top of the typed target of DESreferer&lt;T&gt;.
	/// </summary>
	public class DESreferer<T, R> : DESreferer<T> {

		public DESreferer (Enum paramType, T paramTarget, R paramReferer) : base (paramType, paramTarget, paramReferer) {

		}
		public new R referer {
			get { return (R) eventReferer; }
		}
	}

	public class DESreferer<T> : DESreferer {
		
		public DESreferer (Enum paramType, T paramTarget, object paramReferer) : base (paramType, paramTarget, paramReferer) {
			
		}

		/// <summary>
		/// Gets the target object of event dispatcher.
		/// </summary>
		/// <returns>The target object.</returns>
		public new T target {
			get { return (T) eventTarget; }
		}

	}
}
