using System;
using System.Data;

namespace VisualDB.Helpers
{
	public class UtilityHelper
	{
		/// <summary>
		/// Converts a collection of Business Entities to a DataTable for databinding
		/// </summary>
		/// <remarks>
		/// Additional overloads, or perhaps a Collection class might be in order.
		/// The work done here could be optimized, but we do this for the metadata,
		/// not the data, so the impact should be minimal
		/// </remarks>
		/// <param name="array">A collection of BusinessEntity objects to convert to a DataTable</param>
		/// <returns>DataTable</returns>
		public static DataTable GetDataTableFromArray(object[] array)
		{
			// Build a base DataTable on the type of the first member of the collection
			DataTable dt = new DataTable(array[0].GetType().Name);

			// Get public property info
			System.Reflection.PropertyInfo[] pis = array[0].GetType().GetProperties();

			// Walk the public properties for each type represented in the collection
			foreach (System.Reflection.PropertyInfo pi in pis)
			{
				// Columns come only from the first element's type. The array must be non-empty
				// with a non-null first element, and every element must be of that type, or
				// GetValue fails.
				dt.Columns.Add(pi.Name, pi.PropertyType);
			}

			// For each object, make a row
			foreach (object o in array)
			{
				DataRow dr = dt.NewRow();

				// (Again) walk the props for each object
				foreach (System.Reflection.PropertyInfo pi in pis)
				{
					object value = pi.GetValue(o, null);
					dr[pi.Name] = value;
				}
				// Add the row to the Datatable
				dt.Rows.Add(dr);
			}

			return dt;
		}
		/// <summary>
		/// Null and DBNull both give false. Other values go through Convert.ToBoolean, so a string
		/// other than "true" or "false" throws.
		/// </summary>
		public static bool ConvertToBool(object obj)
		{
			return (obj != null && obj != DBNull.Value && Convert.ToBoolean(obj));
		}
	}
}
