// Part of a stand-in for Telerik UI for MAUI: RadDatePicker, a MAUI DatePicker with a drop-down's accept command.
namespace Telerik.Maui.Controls;

/// <summary>How the date picker opens its selector.</summary>
public enum PickerMode
{
    DropDown
}

/// <summary>
/// A MAUI <see cref="DatePicker"/> (its <c>Date</c> is two-way) with Telerik's drop-down settings.
/// Accepting a date in the drop-down sets <c>Date</c> and then runs
/// <see cref="PickerDropDownSettings.AcceptCommand"/>; <see cref="SendAccept"/> does what the finger does.
/// </summary>
public class RadDatePicker : DatePicker
{
    PickerDropDownSettings? _dropDownSettings;

    /// <summary>Format of the shown date; the same as <see cref="DatePicker.Format"/>.</summary>
    public string? DisplayStringFormat
    {
        get => Format;
        set => Format = value;
    }

    /// <summary>Format of the spinners in the drop-down.</summary>
    public string? SpinnerFormat { get; set; }

    public PickerMode PickerMode { get; set; } = PickerMode.DropDown;

    public bool IsToggleButtonVisible { get; set; }

    /// <summary>Settings of the drop-down; they share the picker's binding context.</summary>
    public PickerDropDownSettings? DropDownSettings
    {
        get => _dropDownSettings;
        set
        {
            _dropDownSettings = value;
            if (value is not null)
                SetInheritedBindingContext(value, BindingContext);
        }
    }

    /// <summary>
    /// Picks <paramref name="date"/> in the drop-down and presses its accept button: sets
    /// <c>Date</c>, then runs <see cref="PickerDropDownSettings.AcceptCommand"/> with the date as
    /// its parameter when it can run.
    /// </summary>
    public void SendAccept(DateTime date)
    {
        Date = date;
        var command = DropDownSettings?.AcceptCommand;
        if (command?.CanExecute(date) == true)
            command.Execute(date);
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        if (_dropDownSettings is not null)
            SetInheritedBindingContext(_dropDownSettings, BindingContext);
    }
}

/// <summary>The date picker's drop-down: its buttons, their texts and styles, and the accept command.</summary>
public class PickerDropDownSettings : BindableObject
{
    public static readonly BindableProperty AcceptCommandProperty = BindableProperty.Create(
        nameof(AcceptCommand), typeof(ICommand), typeof(PickerDropDownSettings));

    /// <summary>Runs after a date is accepted.</summary>
    public ICommand? AcceptCommand
    {
        get => (ICommand?)GetValue(AcceptCommandProperty);
        set => SetValue(AcceptCommandProperty, value);
    }

    public string? AcceptButtonText { get; set; }

    public string? CancelButtonText { get; set; }

    public Style? AcceptButtonStyle { get; set; }

    public Style? CancelButtonStyle { get; set; }

    public Style? DropDownViewStyle { get; set; }

    public Style? FooterStyle { get; set; }
}
