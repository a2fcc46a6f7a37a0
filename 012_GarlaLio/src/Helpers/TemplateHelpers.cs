/*
 * Builds UI elements from DataTemplate resources. One method looks a template up by key from a
 * page and returns its root cast to the wanted type. Another loads a template and fills it from a
 * data object by writing each bound property directly, rather than through a DataContext.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using MinoTia;

namespace GarlaLio.Helpers
{
    public static partial class TemplateHelpers
    {
        public static T CreateTemplate<T>(this Page thisPage, string templateKey)
            where T : UIElement
        {
            // The result stays default (null) when the page is null, the key is blank, the
            // resource is not a DataTemplate, or the template's root is not a T.
            T result = default(T);
            if (thisPage != null)
            {
                if (!string.IsNullOrWhiteSpace(templateKey))
                {
                    var myDataTemplate = thisPage.TryFindResource(templateKey) as DataTemplate;
                    if (myDataTemplate != null)
                    {
                        result = myDataTemplate.LoadContent() as T;
                    }
                }
            }
            return result;
        }

        public static DependencyObject CreateAndPopulateTemplate(this DataTemplate template, object dataContext)
        {
            var dependant = (DependencyObject) template.LoadContent();
            List<SynReflectionHelper.BindingInfo> bindingInfoList = SynReflectionHelper.FindBindingsRecursive(dependant);
            foreach (var info in bindingInfoList)
            {
                // Each binding found in the loaded tree is evaluated once against dataContext, and
                // the result is written as a plain value. When a converter is present, it gets the
                // target property type, a null parameter and the current culture.
                var value = info.Binding.GetBindingValue(dataContext);
                var converter = (info.Binding as System.Windows.Data.Binding)?.Converter;
                if (converter != null)
                {
                    info.Target.SetValue(info.Property, converter.Convert(value, info.Property.PropertyType, null, System.Globalization.CultureInfo.CurrentCulture));
                }
                else
                {
                    info.Target.SetValue(info.Property, value);
                }

                var element = info.Target as UIElement;
                if (element != null)
                {
                    // Loaded is raised by hand so that its handlers run on elements not yet in a
                    // visual tree. An element with several bindings gets it once per binding.
                    element.RaiseEvent(new RoutedEventArgs(FrameworkElement.LoadedEvent));
                }
            }

            return dependant;
        }

        public static SynGroupBox CreateRowTemplate(this Page thisPage, string templateKey)
        {
            return thisPage != null ? thisPage.CreateTemplate<SynGroupBox>(templateKey) : null;
        }
    }
}
