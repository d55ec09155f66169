// Part of a stand-in for Telerik UI for MAUI: RadComboBox, a view hosting a MAUI Picker.
namespace Telerik.Maui.Controls;

/// <summary>
/// A drop-down list: a <see cref="ContentView"/> hosting a MAUI <see cref="Picker"/> that shows
/// <see cref="ItemsSource"/>. <see cref="SelectedItem"/> (two-way by default) changes when an item
/// is picked or when it is set; replacing or changing the items never clears it.
/// </summary>
public class RadComboBox : ContentView
{
    public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
        nameof(ItemsSource), typeof(IEnumerable), typeof(RadComboBox), null,
        propertyChanged: (b, o, n) => ((RadComboBox)b).OnItemsSourceChanged(o as IEnumerable, n as IEnumerable));

    public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(
        nameof(SelectedItem), typeof(object), typeof(RadComboBox), null, BindingMode.TwoWay,
        propertyChanged: (b, _, _) => ((RadComboBox)b).ShowSelection());

    public static readonly BindableProperty DisplayMemberPathProperty = BindableProperty.Create(
        nameof(DisplayMemberPath), typeof(string), typeof(RadComboBox), null,
        propertyChanged: (b, _, n) => ((RadComboBox)b)._picker.ItemDisplayBinding =
            string.IsNullOrEmpty(n as string) ? null : new Binding((string)n));

    public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(
        nameof(Placeholder), typeof(string), typeof(RadComboBox), null,
        propertyChanged: (b, _, n) => ((RadComboBox)b)._picker.Title = n as string);

    readonly Picker _picker = new();
    bool _syncing;

    public RadComboBox()
    {
        _picker.SelectedIndexChanged += OnPickerSelectedIndexChanged;
        Content = _picker;
    }

    public IEnumerable? ItemsSource
    {
        get => (IEnumerable?)GetValue(ItemsSourceProperty);
        set => SetValue(ItemsSourceProperty, value);
    }

    public object? SelectedItem
    {
        get => GetValue(SelectedItemProperty);
        set => SetValue(SelectedItemProperty, value);
    }

    /// <summary>Name of the item property whose value is shown for each item.</summary>
    public string? DisplayMemberPath
    {
        get => (string?)GetValue(DisplayMemberPathProperty);
        set => SetValue(DisplayMemberPathProperty, value);
    }

    /// <summary>Text shown while nothing is selected.</summary>
    public string? Placeholder
    {
        get => (string?)GetValue(PlaceholderProperty);
        set => SetValue(PlaceholderProperty, value);
    }

    /// <summary>Height of the open drop-down.</summary>
    public double DropDownHeight { get; set; }

    void OnItemsSourceChanged(IEnumerable? oldItems, IEnumerable? newItems)
    {
        if (oldItems is INotifyCollectionChanged oldObservable)
            oldObservable.CollectionChanged -= OnItemsChanged;
        if (newItems is INotifyCollectionChanged newObservable)
            newObservable.CollectionChanged += OnItemsChanged;
        ShowItems();
    }

    void OnItemsChanged(object? sender, NotifyCollectionChangedEventArgs e) => ShowItems();

    void ShowItems()
    {
        _syncing = true;
        try
        {
            _picker.ItemsSource = ItemsSource?.Cast<object>().ToList();
        }
        finally
        {
            _syncing = false;
        }
        ShowSelection();
    }

    void ShowSelection()
    {
        _syncing = true;
        try
        {
            _picker.SelectedIndex = _picker.ItemsSource is { } items && SelectedItem is not null
                ? items.IndexOf(SelectedItem)
                : -1;
        }
        finally
        {
            _syncing = false;
        }
    }

    void OnPickerSelectedIndexChanged(object? sender, EventArgs e)
    {
        if (_syncing || _picker.SelectedIndex < 0 || _picker.ItemsSource is not { } items)
            return;
        SelectedItem = items[_picker.SelectedIndex];
    }
}
