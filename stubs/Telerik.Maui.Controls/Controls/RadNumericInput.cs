// Part of a stand-in for Telerik UI for MAUI: RadNumericInput, an entry with decrease and increase buttons.
using System.Globalization;

namespace Telerik.Maui.Controls;

/// <summary>
/// A number input: a decrease button, an <see cref="Entry"/> and an increase button. <see cref="Value"/>
/// is kept within <see cref="Minimum"/> and <see cref="Maximum"/>; an empty entry gives a null value.
/// </summary>
public class RadNumericInput : ContentView
{
    /// <summary>
    /// The step is fixed at 1 in this stub and cannot be set, unlike Telerik's RadNumericInput,
    /// which has a settable Step property.
    /// </summary>
    const double Step = 1;

    public static readonly BindableProperty MinimumProperty = BindableProperty.Create(
        nameof(Minimum), typeof(double), typeof(RadNumericInput), double.MinValue,
        propertyChanged: (b, _, _) => b.CoerceValue(ValueProperty));

    public static readonly BindableProperty MaximumProperty = BindableProperty.Create(
        nameof(Maximum), typeof(double), typeof(RadNumericInput), double.MaxValue,
        propertyChanged: (b, _, _) => b.CoerceValue(ValueProperty));

    public static readonly BindableProperty ValueProperty = BindableProperty.Create(
        nameof(Value), typeof(double?), typeof(RadNumericInput), null, BindingMode.TwoWay,
        coerceValue: (b, v) => ((RadNumericInput)b).Clamp((double?)v),
        propertyChanged: (b, _, _) => ((RadNumericInput)b).ShowValue());

    readonly Entry _entry = new() { Keyboard = Keyboard.Numeric, HorizontalTextAlignment = TextAlignment.Center };
    bool _showing;

    public RadNumericInput()
    {
        var decrease = new Button { Text = "-" };
        var increase = new Button { Text = "+" };
        decrease.Clicked += (_, _) => Value = (Value ?? 0) - Step;
        increase.Clicked += (_, _) => Value = (Value ?? 0) + Step;
        _entry.TextChanged += OnEntryTextChanged;

        var layout = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Auto)
            }
        };
        layout.Add(decrease, 0);
        layout.Add(_entry, 1);
        layout.Add(increase, 2);
        Content = layout;
    }

    public double Minimum
    {
        get => (double)GetValue(MinimumProperty);
        set => SetValue(MinimumProperty, value);
    }

    public double Maximum
    {
        get => (double)GetValue(MaximumProperty);
        set => SetValue(MaximumProperty, value);
    }

    /// <summary>The number, within <see cref="Minimum"/> and <see cref="Maximum"/>; null when the entry is empty.</summary>
    public double? Value
    {
        get => (double?)GetValue(ValueProperty);
        set => SetValue(ValueProperty, value);
    }

    double? Clamp(double? value) =>
        value is { } v ? Math.Min(Math.Max(v, Minimum), Math.Max(Minimum, Maximum)) : null;

    void ShowValue()
    {
        _showing = true;
        try
        {
            _entry.Text = Value?.ToString(CultureInfo.CurrentCulture) ?? string.Empty;
        }
        finally
        {
            _showing = false;
        }
    }

    void OnEntryTextChanged(object? sender, TextChangedEventArgs e)
    {
        if (_showing)
            return;
        if (string.IsNullOrWhiteSpace(e.NewTextValue))
        {
            Value = null;
            return;
        }
        if (!double.TryParse(e.NewTextValue, NumberStyles.Float, CultureInfo.CurrentCulture, out var typed))
            return;
        Value = typed;
        if (Value != typed)
            ShowValue();
    }
}
