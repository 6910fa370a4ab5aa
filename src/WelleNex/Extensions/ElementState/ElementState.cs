/*
 * Lets XAML bind a dependency property to a value kept in the element-state store. The markup
 * extension seeds the store with a default parsed from its string, if no value is stored yet. It
 * then returns a binding built by ElementStateOperations. PropertyValueConverter serves that
 * binding: it reads the stored value for its Target and Property and forwards edits to its State.
 * The two static helpers parse and format values with the type converter registered for the
 * property.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using WelleNex.ExceptionHandler;

namespace WelleNex.Extensions.ElementState
{
    public class PropertyStateExtension : MarkupExtension
    {
        public PropertyStateExtension()
        {
        }

        public PropertyStateExtension(string Default)
        {
            this.Default = Default;
        }

        public string Default { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var target = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            // Returning the extension itself when there is no usable target lets WPF evaluate it
            // again later, for example inside templates.
            if (target == null) { return this; }

            var dependencyObject = target.TargetObject as DependencyObject;
            var dependencyProperty = target.TargetProperty as DependencyProperty;
            if (dependencyObject == null || dependencyProperty == null) { return this; }

            // At design time no store is touched; the default string is simply converted and
            // shown.
            if (CommonCode.IsDesignerMode()) { return PropertyValueConverter.ConvertFromString(dependencyObject.GetType(), dependencyProperty, Default); }

            if (!ElementStateOperations.HasPropertyValue(dependencyObject, dependencyProperty))
            {
                var defaultValue = PropertyValueConverter.ConvertFromString(dependencyObject.GetType(), dependencyProperty, Default);
                // A null result of the conversion is not stored, so the binding then reads no
                // stored value.
                if (defaultValue != null) ElementStateOperations.AddPropertyValue(dependencyObject, dependencyProperty, defaultValue);
            }

            var bindingBase = ElementStateOperations.CreateBinding(dependencyObject, dependencyProperty);
            // The binding's own ProvideValue, with the same service provider, yields the
            // expression that WPF attaches to the target.
            var expression = bindingBase.ProvideValue(serviceProvider);
            return expression;
        }
    }

    class PropertyValueConverter : IValueConverter
    {
        public ElementState State { get; set; }

        public DependencyObject Target { get; set; }

        public DependencyProperty Property { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureBindingHelper)
        {
            if (ElementStateOperations.HasPropertyValue(Target, Property))
            {
                var propertyValue = ElementStateOperations.GetPropertyValue(Target, Property);
                return propertyValue;
            }
            // With nothing stored, null goes to the target property.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureBindingHelper)
        {
            State.UpdateValue(Property, value);
            // Binding.DoNothing keeps WPF from writing to a binding source; the new value goes
            // into State instead.
            return Binding.DoNothing;
        }

        public static object ConvertFromString(Type targetType, DependencyProperty property, string stringValue)
        {
            var descriptor = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(property, targetType);
            // The converter comes from the property as registered on the owner type, so
            // "Collapsed" for a Visibility property becomes the enum value.
            return descriptor.Converter.ConvertFromString(stringValue);
        }

        public static string ConvertToString(Type targetType, DependencyProperty property, object value)
        {
            var descriptor = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(property, targetType);
            return descriptor.Converter.ConvertToString(value);
        }
    }
}
