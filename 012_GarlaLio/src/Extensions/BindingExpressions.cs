/*
 * Resolves a binding's property path on a given object by walking its dot-separated names with
 * reflection and returns the value found.
 */
using System;
using System.Windows.Data;

namespace GarlaLio.Extensions
{
	public static class BindingExpressions
	{
		public static T GetValue<T>(this BindingExpression expression, object dataItem)
		{
			if (expression == null || dataItem == null)
			{
				return default(T);
			}

			if (expression.ParentBinding.Path == null)
			{
				return (T)(object)dataItem;
			}
			string path = expression.ParentBinding.Path.Path;
			string[] properties = path.Split('.');
			object currentValue = dataItem;
			Type currentType = null;
			for (int i = 0; i < properties.Length; i++)
			{
				currentType = currentValue.GetType();
				// A name that is not found, or a null value partway along the path, stops the walk
				// and makes null the result.
				var property = currentType.GetProperty(properties[i]);
				if (property == null)
				{
					currentValue = null;
					break;
				}
				currentValue = property.GetValue(currentValue, null);
				if (currentValue == null)
				{
					break;
				}
			}
			return (T)currentValue;
		}
	}
}
