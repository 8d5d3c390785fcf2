/*
 * Reads and writes instance fields and properties, public or not, and attaches or detaches event
 * handlers, all by name through reflection. The single-member methods return codes instead of
 * throwing: 1 on success, 2 when the member is missing, 3 when a property cannot be read or
 * written, and 0 when the lookup throws, as for a null object. For dotted paths, GetObject walks
 * every segment but the last, trying a field before a property at each step, and the last segment
 * is then resolved on the object reached.
 */
using System;
using System.Reflection;

namespace Powerlifter.Binding
{
	public class Binder
	{
		public virtual int GetFieldValue(object AObject, string AFieldName, ref object AValue)
		{
			FieldInfo fi = null;
			try
			{
				fi = AObject.GetType().GetField(
					AFieldName,
					BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if (fi == null) return 2;
			}
			catch
			{
				return 0;
			}
			// Only the lookup is inside the try, so an exception raised while reading the value
			// itself reaches the caller.
			AValue = fi.GetValue(AObject);
			return 1;
		}

		public virtual int SetFieldValue(object AObject, string AFieldName, object AValue)
		{
			FieldInfo fi = null;
			try
			{
				fi = AObject.GetType().GetField(
					AFieldName,
					BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if (fi == null) return 2;
			}
			catch
			{
				return 0;
			}
			fi.SetValue(AObject, AValue);
			return 1;
		}

		public virtual int GetPropertyValue(object AObject, string APropertyName, ref object AValue)
		{
			PropertyInfo pi = null;
			try
			{
				pi = AObject.GetType().GetProperty(
					APropertyName,
					BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if (pi == null) return 2;
				if (!pi.CanRead) return 3;
			}
			catch
			{
				return 0;
			}
			AValue = pi.GetValue(AObject, null);
			return 1;
		}

		public virtual int SetPropertyValue(object AObject, string APropertyName, object AValue)
		{
			PropertyInfo pi = null;
			try
			{
				pi = AObject.GetType().GetProperty(
					APropertyName,
					BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if (pi == null) return 2;
				if (!pi.CanWrite) return 3;
			}
			catch
			{
				return 0;
			}
			pi.SetValue(AObject, AValue, null);
			return 1;
		}

		public object GetObject(object AObject, ref string AName)
		{
			// For "Owner.Address.City" this walks Owner then Address and rewrites AName to "City";
			// a name with no dot returns AObject and leaves AName unchanged.
			string[] names = AName.Split('.');
			if (names.Length == 1) return AObject;
			AName = names[names.Length - 1];
			object o = AObject;
			for (int i = 0; i < names.Length - 1; i++)
			{
				if (o == null) return null;
				// A failed field lookup leaves o untouched, so the property attempt still runs on
				// the same object; passing o by ref lets a success replace it with the member's
				// value.
				if (GetFieldValue(o, names[i], ref o) == 1) continue;
				if (GetPropertyValue(o, names[i], ref o) == 1) continue;
				return null;
			}
			return o;
		}

		public int GetObjectValue(object AObject, string AName, ref object AValue)
		{
			object o = GetObject(AObject, ref AName);
			if (o == null) return 2;
			// Codes 0 and 3 from the member methods are folded into 2 here, so the caller only
			// learns success or failure.
			if (GetFieldValue(o, AName, ref AValue) == 1) return 1;
			if (GetPropertyValue(o, AName, ref AValue) == 1) return 1;
			return 2;
		}

		public int SetObjectValue(object AObject, string AName, object AValue)
		{
			object o = GetObject(AObject, ref AName);
			if (o == null) return 2;
			if (SetFieldValue(o, AName, AValue) == 1) return 1;
			if (SetPropertyValue(o, AName, AValue) == 1) return 1;
			return 2;
		}

		public virtual int AttachEventHandler(object AObject, string AEventName, Delegate AHandler)
		{
			try
			{
				var ei = AObject.GetType().GetEvent(
					AEventName,
					BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if (ei == null) return 2;
				if (AHandler == null) return 0;
				ei.AddEventHandler(AObject, AHandler);
				return 1;
			}
			catch
			{
				return 0;
			}
		}

		public virtual int AttachEventHandler(object AObject, string AEventName, object ATarget, string AMethod)
		{
			// If the delegate cannot be built it is null, and the attach then returns 0 when the
			// event exists, or 2 when it does not.
			var d = CreateEventHandler(AObject, AEventName, ATarget, AMethod);
			return AttachEventHandler(AObject, AEventName, d);
		}

		public virtual int DettachEventHandler(object AObject, string AEventName, Delegate AHandler)
		{
			try
			{
				var ei = AObject.GetType().GetEvent(
					AEventName,
					BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if (ei == null) return 2;
				if (AHandler == null) return 0;
				ei.RemoveEventHandler(AObject, AHandler);
				return 1;
			}
			catch
			{
				return 0;
			}
		}

		public virtual int DettachEventHandler(object AObject, string AEventName, object ATarget, string AMethod)
		{
			// Delegates with the same target and method are equal, so this fresh delegate removes
			// one attached earlier from the same target and method name.
			var d = CreateEventHandler(AObject, AEventName, ATarget, AMethod);
			return DettachEventHandler(AObject, AEventName, d);
		}

		public virtual Delegate CreateEventHandler(object AObject, string AEventName, object ATarget, string AMethod)
		{
			try
			{
				var ei = AObject.GetType().GetEvent(
					AEventName,
					BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if (ei == null) return null;
				// Binds the named instance method of ATarget to the event's handler type; a
				// missing method or mismatched signature throws and yields null.
				var d = Delegate.CreateDelegate(ei.EventHandlerType, ATarget, AMethod);
				return d;
			}
			catch
			{
				return null;
			}
		}
	}
}
