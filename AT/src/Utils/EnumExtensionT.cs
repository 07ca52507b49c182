using System;
using System.Collections.Generic;

namespace AT.Utils
{
	/// <summary>
	/// Support class for working with <see cref="Enum"/>.
	/// </summary>
	/// <typeparam name="T">The particular type of <see cref="Enum"/>.</typeparam>
	public class EnumExtensionT<T> where T : struct
	{
		private static readonly ICollection<T> EnumValues;

		/// <summary>
		/// Initializes static members.
		/// </summary>
		static EnumExtensionT()
		{
			EnumValues = Enum.GetValues(typeof(T)) as T[];
		}

		private static ICollection<T> GetValues(object value)
		{
			var valueInt = Convert.ToInt32(value);
			var list = new List<T>();
			foreach (var v in EnumValues)
			{
				var vInt = Convert.ToInt32(v);
				if ((valueInt & vInt) > 0)
				{
					list.Add(v);
				}
			}
			return list;
		}

		/// <summary>
		/// Retrieves a list of all available values of an <see cref="Enum"/>.
		/// </summary>
		/// <returns>List of <see cref="Enum"/>.</returns>
		public static IEnumerable<T> GetAvailableValues()
		{
			return EnumValues;
		}

		/// <summary>
		/// Retrieves a list of <see cref="Enum"/> with a flags attribute according to the numeric representation 
		/// to which the <see cref="Enum"/> values are encoded.
		/// </summary>
		/// <param name="value">The numeric representation of the flags. </param>
		/// <returns>List of <see cref="Enum"/> values corresponding to the specified number and flags attribute.</returns>
		public static ICollection<T> GetValues(ushort value)
		{
			return GetValues((object)value);
		}

		/// <summary>
		/// Converts the specific flags <paramref name="flags"/> to the corresponding numerical value.
		/// </summary>
		/// <param name="flags">Flags that should be converted to a unsigned short integer.</param>
		/// <returns>Unsigned short integer corresponding to the specified flags.</returns>		
		public static ushort ToUInt16(IEnumerable<T> flags)
		{
			ushort convertedValue = 0;
			foreach (var flag in flags)
			{
				var value = Convert.ToInt32(flag);
				convertedValue = (ushort)(convertedValue | value);
			}
			return convertedValue;
		}
	}
}
