/*
 * Adds WriteProperty extension methods to JsonWriter that write a property name and then its value
 * in one call, for 64-bit integer, string, bool and double values.
 */
using System;

using LitJson;

namespace LitJson.Extensions
{
	public static class Extensions
	{
		#region WriteProperty functions
		
		public static void WriteProperty(this JsonWriter w, string name, Int64 value)
		{
			// The name goes first so the value written next belongs to that property.
			w.WritePropertyName(name);
			w.Write(value);
		}
		
		public static void WriteProperty(this JsonWriter w, string name, String value)
		{
			w.WritePropertyName(name);
			w.Write(value);
		}
		
		public static void WriteProperty(this JsonWriter w, string name, bool value)
		{
			w.WritePropertyName(name);
			w.Write(value);
		}
		
		public static void WriteProperty(this JsonWriter w, string name, double value)
		{
			w.WritePropertyName(name);
			w.Write(value);
		}
		
		#endregion
	}
}
