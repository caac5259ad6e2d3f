// Stand-in for Silverlight's dependency property system: a DependencyObject keeps a value per
// DependencyProperty, starting at the property's metadata default. No binding or change callbacks.
using System;
using System.Collections.Generic;

namespace System.Windows
{
    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        public object GetValue(DependencyProperty dependencyProperty)
        {
            object value;
            return values.TryGetValue(dependencyProperty, out value) ? value : dependencyProperty.DefaultValue;
        }

        public void SetValue(DependencyProperty dependencyProperty, object value)
        {
            // Stores any value without checking it against the property's type, whereas
            // Silverlight throws for a value of the wrong type.
            values[dependencyProperty] = value;
        }
    }

    public class DependencyProperty
    {
        private DependencyProperty(object defaultValue)
        {
            DefaultValue = defaultValue;
        }

        internal object DefaultValue { get; private set; }

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
        {
            return new DependencyProperty(typeMetadata == null ? null : typeMetadata.DefaultValue);
        }
    }

    public class PropertyMetadata
    {
        public PropertyMetadata(object defaultValue)
        {
            DefaultValue = defaultValue;
        }

        internal object DefaultValue { get; private set; }
    }
}
