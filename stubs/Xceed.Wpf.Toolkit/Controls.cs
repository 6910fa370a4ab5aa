// Stand-in for the Xceed Extended WPF Toolkit (commercial/community control library, not served here).
// Only the controls and members WelleNex names, as small working WPF controls built on the stock ones:
// DateTimePicker (Value, ValueChanged), DecimalUpDown (Value), DropDownButton and SplitButton
// (DropDownContent, IsOpen). Registered for the XAML namespace http://schemas.xceed.com/wpf/xaml/toolkit.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    /// <summary>Datum und Uhrzeit: ein DatePicker plus Uhrzeitfeld, Wert als DateTime?.</summary>
    public class DateTimePicker : UserControl
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(DateTime?), typeof(DateTimePicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(
            "ValueChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<object>), typeof(DateTimePicker));

        private readonly DatePicker _datum = new DatePicker();
        private readonly TextBox _zeit = new TextBox { Width = 50 };
        private bool _aktualisiert;

        public DateTimePicker()
        {
            var panel = new StackPanel { Orientation = Orientation.Horizontal };
            panel.Children.Add(_datum);
            panel.Children.Add(_zeit);
            Content = panel;
            _datum.SelectedDateChanged += (s, e) => UebernehmeEingabe();
            _zeit.LostFocus += (s, e) => UebernehmeEingabe();
        }

        public DateTime? Value
        {
            get { return (DateTime?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public event RoutedPropertyChangedEventHandler<object> ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        private void UebernehmeEingabe()
        {
            if (_aktualisiert) return;
            if (_datum.SelectedDate == null) { Value = null; return; }
            TimeSpan zeit;
            if (!TimeSpan.TryParse(_zeit.Text, CultureInfo.CurrentCulture, out zeit)) zeit = Value?.TimeOfDay ?? TimeSpan.Zero;
            Value = _datum.SelectedDate.Value.Date + zeit;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (DateTimePicker)d;
            var neu = (DateTime?)e.NewValue;
            picker._aktualisiert = true;
            picker._datum.SelectedDate = neu?.Date;
            picker._zeit.Text = neu?.ToString("HH:mm") ?? string.Empty;
            picker._aktualisiert = false;
            picker.RaiseEvent(new RoutedPropertyChangedEventArgs<object>(e.OldValue, e.NewValue, ValueChangedEvent));
        }
    }

    /// <summary>Zahlenfeld für Dezimalwerte (Value als decimal?).</summary>
    public class DecimalUpDown : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(decimal?), typeof(DecimalUpDown),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        private bool _aktualisiert;

        public decimal? Value
        {
            get { return (decimal?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Text that does not parse in the current culture sets Value to null at once, and the
        /// field has no spin buttons and no Minimum or Maximum, unlike the Xceed DecimalUpDown,
        /// which has up and down spinners and Minimum and Maximum properties.
        /// </summary>
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (_aktualisiert) return;
            decimal wert;
            _aktualisiert = true;
            Value = decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out wert) ? wert : (decimal?)null;
            _aktualisiert = false;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var feld = (DecimalUpDown)d;
            if (feld._aktualisiert) return;
            feld._aktualisiert = true;
            feld.Text = ((decimal?)e.NewValue)?.ToString(CultureInfo.CurrentCulture) ?? string.Empty;
            feld._aktualisiert = false;
        }
    }

    /// <summary>Knopf, der beim Klick ein Popup mit DropDownContent öffnet.</summary>
    public class DropDownButton : ContentControl
    {
        public static readonly DependencyProperty DropDownContentProperty = DependencyProperty.Register(
            "DropDownContent", typeof(object), typeof(DropDownButton), new PropertyMetadata(null));

        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
            "IsOpen", typeof(bool), typeof(DropDownButton),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public DropDownButton()
        {
            var knopf = new FrameworkElementFactory(typeof(ToggleButton));
            knopf.SetBinding(ContentControl.ContentProperty, new System.Windows.Data.Binding("Content") { RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent });
            knopf.SetBinding(ToggleButton.IsCheckedProperty, new System.Windows.Data.Binding("IsOpen") { RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent, Mode = System.Windows.Data.BindingMode.TwoWay });
            var popup = new FrameworkElementFactory(typeof(Popup));
            popup.SetValue(Popup.StaysOpenProperty, false);
            popup.SetBinding(Popup.IsOpenProperty, new System.Windows.Data.Binding("IsOpen") { RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent, Mode = System.Windows.Data.BindingMode.TwoWay });
            var inhalt = new FrameworkElementFactory(typeof(ContentPresenter));
            inhalt.SetBinding(ContentPresenter.ContentProperty, new System.Windows.Data.Binding("DropDownContent") { RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent });
            popup.AppendChild(inhalt);
            var panel = new FrameworkElementFactory(typeof(Grid));
            panel.AppendChild(knopf);
            panel.AppendChild(popup);
            Template = new ControlTemplate(GetType()) { VisualTree = panel };
        }

        public object DropDownContent
        {
            get { return GetValue(DropDownContentProperty); }
            set { SetValue(DropDownContentProperty, value); }
        }

        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }
    }

    /// <summary>Wie DropDownButton (WelleNex nutzt nur Content und DropDownContent).</summary>
    public class SplitButton : DropDownButton
    {
    }
}
