/*
 * Static helpers that pass each call unchanged to the matching WPF DependencyProperty registration
 * method: plain, attached, read-only and attached read-only. Callers therefore get exactly the
 * framework's behaviour, including its exception when the same name is registered twice for one
 * owner type. These are not extension methods because no parameter takes `this`, so they are
 * called as DependencyPropertyExtensions.Register(...). Register each property once, in a static
 * readonly field, as MappedLightTransitionEffect does.
 */
using System;
using System.Windows;

namespace Cyterix.Wpf.Controls.Transitioning.Extensions
{
  public static class DependencyPropertyExtensions
  {
    public static DependencyProperty Register(string name, Type propertyType, Type ownerType)
    {
      return DependencyProperty.Register(name, propertyType, ownerType);
    }

    public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
    {
      return DependencyProperty.Register(name, propertyType, ownerType, typeMetadata);
    }

    /// <summary>
    /// When validateValueCallback returns false for a value being set, WPF rejects it with an
    /// ArgumentException.
    /// </summary>
    public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata, ValidateValueCallback validateValueCallback)
    {
      return DependencyProperty.Register(name, propertyType, ownerType, typeMetadata, validateValueCallback);
    }

    public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType)
    {
      return DependencyProperty.RegisterAttached(name, propertyType, ownerType);
    }

    public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
    {
      return DependencyProperty.RegisterAttached(name, propertyType, ownerType, typeMetadata);
    }

    public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata, ValidateValueCallback validateValueCallback)
    {
      return DependencyProperty.RegisterAttached(name, propertyType, ownerType, typeMetadata, validateValueCallback);
    }

    /// <summary>
    /// The read-only variants return a DependencyPropertyKey rather than the property. The owner
    /// keeps the key to call SetValue and exposes key.DependencyProperty for reads.
    /// </summary>
    public static DependencyPropertyKey RegisterAttachedReadOnly(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
    {
      return DependencyProperty.RegisterAttachedReadOnly(name, propertyType, ownerType, typeMetadata);
    }

    public static DependencyPropertyKey RegisterAttachedReadOnly(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata, ValidateValueCallback validateValueCallback)
    {
      return DependencyProperty.RegisterAttachedReadOnly(name, propertyType, ownerType, typeMetadata, validateValueCallback);
    }

    public static DependencyPropertyKey RegisterReadOnly(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
    {
      return DependencyProperty.RegisterReadOnly(name, propertyType, ownerType, typeMetadata);
    }

    public static DependencyPropertyKey RegisterReadOnly(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata, ValidateValueCallback validateValueCallback)
    {
      return DependencyProperty.RegisterReadOnly(name, propertyType, ownerType, typeMetadata, validateValueCallback);
    }
  }
}
