/*
 * Reads or writes the value that a WPF Binding path points at on a data object by splitting the
 * path on dots and walking public properties one segment at a time. Other methods collect the
 * bindings set on an element, and recursively on its visual children, using the XAML serializer's
 * property list to decide which dependency properties to check. A shallow-clone helper copies
 * readable and writable public properties onto a new instance, and two checks report whether an
 * object's type has a public method or property with a given name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Markup.Primitives;
using System.Windows.Media;

namespace MinoTia
{
    public static class SynReflectionHelper
    {
        /// <summary>
        /// Walks the path in order: for "Address.City" it reads Address from dataItem, then City
        /// from that value. A null Path returns dataItem itself. A segment naming no public
        /// property, or any segment whose value is null, makes the result null. Indexer or
        /// attached-property path syntax finds no property, so it also yields null.
        /// </summary>
        public static object GetBindingValue(this Binding expression, object dataItem)
        {
            object o = null;

            if (expression != null && dataItem != null)
            {
                if (expression.Path == null)
                {
                    return dataItem;
                }
                string path = expression.Path.Path;
                char[] charSeparators = new char[] { '.' };
                string[] properties = path.Split(charSeparators);

                o = dataItem;
                for (int i = 0; i < properties.Length; ++i)
                {
                    // GetProperty searches the runtime type of the current value, so a property
                    // declared only on a derived type is still found; a name shared by more than
                    // one public property throws AmbiguousMatchException.
                    PropertyInfo pi = o.GetType().GetProperty(properties[i]);
                    if (pi == null)
                    {
                        o = null;
                        break;
                    }
                    else
                    {
                        o = pi.GetValue(o, null);
                        if (o == null)
                        {
                            break;
                        }
                    }
                }
            }

            return o;
        }
        /// <summary>
        /// Same walk as GetBindingValue, but returns the PropertyInfo of the last segment reached.
        /// If a middle segment's value is null, the info for that middle segment is returned; a
        /// missing property gives null, as does a null Path.
        /// </summary>
        public static PropertyInfo GetTargetPropertyInfo(this Binding expression, object dataItem)
        {
            object o = null;
            PropertyInfo propInfo = null;

            if (expression != null && dataItem != null)
            {
                if (expression.Path == null)
                {
                    return null;
                }
                string path = expression.Path.Path;
                char[] charSeparators = new char[] { '.' };
                string[] properties = path.Split(charSeparators);

                o = dataItem;
                for (int i = 0; i < properties.Length; ++i)
                {
                    propInfo = o.GetType().GetProperty(properties[i]);
                    if (propInfo == null)
                    {
                        o = null;
                        break;
                    }
                    else
                    {
                        o = propInfo.GetValue(o, null);
                        if (o == null)
                        {
                            break;
                        }
                    }
                }
            }

            return propInfo;
        }

        /// <summary>
        /// Sets the last property of the path on the object that owns it. With "Address.City" and a
        /// non-null Address, City is set on that Address; with a null Address nothing is set.
        /// </summary>
        public static bool SetBindingValue(this Binding expression, object dataItem, object newValue)
        {
            if (expression != null && dataItem != null)
            {
                if (expression.Path == null)
                {
                    return false;
                }
                string path = expression.Path.Path;
                char[] charSeparators = new char[] { '.' };
                string[] properties = path.Split(charSeparators);

                object o = dataItem;
                object parent = null;
                PropertyInfo pi = null;

                for (int i = 0; i < properties.Length; ++i)
                {
                    pi = o.GetType().GetProperty(properties[i]);

                    // Set before the null check so that parent always holds the object on which
                    // the current segment was looked up.
                    parent = o;

                    if (pi == null)
                    {
                        o = null;
                        break;
                    }
                    else
                    {
                        o = pi.GetValue(o, null);
                        if (o == null)
                        {
                            // A null middle segment leaves no object that owns the last property.
                            if (i < properties.Length - 1)
                            {
                                pi = null;
                            }
                            break;
                        }
                    }
                }

                // If a middle segment returns null, pi is cleared there and nothing is set.
                if (pi != null && parent != null)
                {
                    // A null value at the final segment still allows the set, because pi is
                    // cleared only for middle segments. A read-only final property makes SetValue
                    // throw instead of returning false.
                    pi.SetValue(parent, newValue, null);
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Returns default(T) both when the lookup fails and when the value is not a T, so for
        /// value types a result of 0 or false cannot be told apart from a failure.
        /// </summary>
        public static T GetBindingValueT<T>(this Binding expression, object dataItem)
        {
            object result = expression.GetBindingValue(dataItem);
            if (result is T)
            {
                return (T)result;
            }

            return default(T);
        }
        /// <summary>
        /// Only a plain Binding is handled: a MultiBinding or PriorityBinding casts to null, and
        /// the Binding overload then returns null.
        /// </summary>
        public static object GetBindingValue(this BindingBase expression, object dataItem)
        {
            return (expression as Binding).GetBindingValue(dataItem);
        }

        /// <summary>
        /// Applies the expression's ParentBinding path to the dataItem passed in, not to the
        /// expression's own source.
        /// </summary>
        public static object GetBindingValue(this BindingExpression expression, object dataItem)
        {
            object result = null;
            if (expression != null)
            {
                result = expression.ParentBinding.GetBindingValue(dataItem);
            }

            return result;
        }

        /// <summary>
        /// Depth-first: the element's own bindings come first, then each visual child's bindings in
        /// child order. Only the visual tree is walked.
        /// </summary>
        public static List<BindingInfo> FindBindingsRecursive(DependencyObject dObj)
        {
            List<BindingInfo> results = GetBindingObjects(dObj);
            int c = VisualTreeHelper.GetChildrenCount(dObj);
            if (c > 0)
            {
                for (int i = 0; i < c; i += 1)
                {
                    var childObj = VisualTreeHelper.GetChild(dObj, i);
                    results.AddRange(FindBindingsRecursive(childObj));
                }
            }
            return results;
        }
        /// <summary>
        /// Only properties that the XAML serializer lists for the element are checked, so a bound
        /// property must appear in that list to be found.
        /// </summary>
        public static List<BindingInfo> GetBindingObjects(object element)
        {
            var results = new List<BindingInfo>();
            var list = new List<DependencyProperty>();
            list.AddRange(GetDependencyProperties(element));
            list.AddRange(GetAttachedProperties(element));
            foreach (DependencyProperty prop in list)
            {
                // Returns Binding, MultiBinding or PriorityBinding alike; a property with no
                // binding gives null and is skipped.
                var expression = BindingOperations.GetBindingBase(element as DependencyObject, prop);
                if (expression != null)
                {
                    results.Add(new BindingInfo() { Binding = expression, Target = element as DependencyObject, Property = prop });
                }
            }

            return results;
        }
        /// <summary>
        /// Describes one binding that was found: the element it is set on, the bound dependency
        /// property and the binding itself.
        /// </summary>
        public class BindingInfo
        {
            public DependencyObject Target;
            public DependencyProperty Property;
            public BindingBase Binding;
        }

        public static List<DependencyProperty> GetDependencyProperties(object element)
        {
            var list = new List<DependencyProperty>();

            // Properties come from the serializer's view of the element's set values rather than
            // from a list of every registered property.
            var obj = MarkupWriter.GetMarkupObjectFor(element);
            if (obj != null)
            {
                foreach (MarkupProperty p in obj.Properties)
                {
                    if (p.DependencyProperty != null)
                    {
                        list.Add(p.DependencyProperty);
                    }
                }
            }

            return list;
        }

        public static List<DependencyProperty> GetAttachedProperties(object element)
        {
            var list = new List<DependencyProperty>();

            var obj = MarkupWriter.GetMarkupObjectFor(element);
            if (obj != null)
            {
                foreach (MarkupProperty p in obj.Properties)
                {
                    if (p.IsAttached)
                    {
                        list.Add(p.DependencyProperty);
                    }
                }
            }
            return list;
        }


        /// <summary>
        /// Creates the copy with the type's parameterless constructor, which must be public, or
        /// Activator.CreateInstance throws. Only public properties with both a getter and a setter
        /// are copied, and each value is assigned as-is, so reference-typed values end up shared by
        /// the original and the copy. Fields are not copied.
        /// </summary>
        public static object ShallowClone(object obj)
        {
            object cloned = null;

            if (obj != null)
            {
                Type tp = obj.GetType();

                PropertyInfo[] properties = tp.GetProperties();

                cloned = Activator.CreateInstance(tp);

                foreach (PropertyInfo propertyInfo in properties)
                {
                    if (propertyInfo.CanRead)
                    {
                        if (propertyInfo.CanWrite)
                        {
                            propertyInfo.SetValue(cloned, propertyInfo.GetValue(obj, null), null);
                        }
                    }

                }
            }

            return cloned;
        }
        /// <summary>
        /// Returns null instead of throwing when cloning fails, such as for a type without a
        /// parameterless constructor, so null means either a null input or a failed clone.
        /// </summary>
        public static object TryShallowClone(object obj)
        {
            object clone = null;

            try
            {
                clone = ShallowClone(obj);
            }
            catch (Exception)
            {
                // nothing special now
            }

            return clone;
        }

        /// <summary>
        /// Searches the runtime type for public instance or static methods, including inherited
        /// public instance methods; the name must match case exactly.
        /// </summary>
        public static bool HasMethod(this object objectToCheck, string methodName)
        {
            bool result = false;
            if (objectToCheck != null)
            {
                if (!string.IsNullOrEmpty(methodName))
                {
                    var type = objectToCheck.GetType();
                    // Overloaded names count as a match.
                    result = type.GetMember(methodName, MemberTypes.Method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Length > 0;
                }
            }

            return result;
        }
        /// <summary>
        /// Looks for a public property with exactly this name on the runtime type; a null object or
        /// an empty name returns false.
        /// </summary>
        public static bool HasProperty(this object objectToCheck, string methodName)
        {
            bool result = false;
            if (objectToCheck != null)
            {
                if (!string.IsNullOrEmpty(methodName))
                {
                    var type = objectToCheck.GetType();
                    result = type.GetProperty(methodName) != null;
                }
            }

            return result;
        }
    }
}
