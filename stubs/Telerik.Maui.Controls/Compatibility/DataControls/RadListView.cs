// Part of a stand-in for Telerik UI for MAUI: RadListView, rows made from the item template.
using System.ComponentModel;
using Telerik.Maui.Controls.Compatibility.DataControls.ListView;

namespace Telerik.Maui.Controls.Compatibility.DataControls;

/// <summary>
/// A list: one row per item of <see cref="ItemsSource"/>, made from <see cref="ItemTemplate"/> with
/// the item as its binding context (a label with the item's text when there is no template), in a
/// scrolling stack. The rows are made again whenever the items change. Tapping a row selects its
/// item (unless <see cref="SelectionMode"/> is None) and raises <see cref="ItemTapped"/>;
/// <see cref="SendItemTapped"/> does what the finger does.
/// </summary>
public class RadListView : ContentView
{
    public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
        nameof(ItemsSource), typeof(IEnumerable), typeof(RadListView), null,
        propertyChanged: (b, o, n) => ((RadListView)b).OnItemsSourceChanged(o as IEnumerable, n as IEnumerable));

    public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(
        nameof(ItemTemplate), typeof(DataTemplate), typeof(RadListView), null,
        propertyChanged: (b, _, _) => ((RadListView)b).MakeRows());

    public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(
        nameof(SelectedItem), typeof(object), typeof(RadListView), null, BindingMode.TwoWay,
        propertyChanged: (b, _, _) => ((RadListView)b).StyleRows());

    public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create(
        nameof(SelectionMode), typeof(SelectionMode), typeof(RadListView), SelectionMode.Single);

    readonly VerticalStackLayout _rows = new();
    readonly List<(object? Item, Border Row)> _rowViews = [];
    ListViewItemStyle? _itemStyle;
    ListViewItemStyle? _selectedItemStyle;
    ListViewLinearLayout? _layoutDefinition;

    public RadListView()
    {
        Content = new ScrollView { Content = _rows };
    }

    /// <summary>Raised when a row is tapped, after the tap has selected its item.</summary>
    public event EventHandler<ItemTapEventArgs>? ItemTapped;

    public IEnumerable? ItemsSource
    {
        get => (IEnumerable?)GetValue(ItemsSourceProperty);
        set => SetValue(ItemsSourceProperty, value);
    }

    public DataTemplate? ItemTemplate
    {
        get => (DataTemplate?)GetValue(ItemTemplateProperty);
        set => SetValue(ItemTemplateProperty, value);
    }

    public object? SelectedItem
    {
        get => GetValue(SelectedItemProperty);
        set => SetValue(SelectedItemProperty, value);
    }

    /// <summary>None: a tap selects nothing. Single: a tap selects the tapped item.</summary>
    public SelectionMode SelectionMode
    {
        get => (SelectionMode)GetValue(SelectionModeProperty);
        set => SetValue(SelectionModeProperty, value);
    }

    public SelectionGesture SelectionGesture { get; set; } = SelectionGesture.Tap;

    /// <summary>Look of the rows that are not selected.</summary>
    public ListViewItemStyle? ItemStyle
    {
        get => _itemStyle;
        set
        {
            _itemStyle = Watch(_itemStyle, value);
            StyleRows();
        }
    }

    /// <summary>Look of the selected row.</summary>
    public ListViewItemStyle? SelectedItemStyle
    {
        get => _selectedItemStyle;
        set
        {
            _selectedItemStyle = Watch(_selectedItemStyle, value);
            StyleRows();
        }
    }

    /// <summary>Look of a row while the finger is on it.</summary>
    public ListViewItemStyle? PressedItemStyle { get; set; }

    public ListViewLinearLayout? LayoutDefinition
    {
        get => _layoutDefinition;
        set
        {
            _layoutDefinition = value;
            MakeRows();
        }
    }

    /// <summary>
    /// Taps the row of <paramref name="item"/>: selects the item unless <see cref="SelectionMode"/>
    /// is None, then raises <see cref="ItemTapped"/> with it.
    /// </summary>
    public void SendItemTapped(object? item)
    {
        if (SelectionMode != SelectionMode.None)
            SelectedItem = item;
        ItemTapped?.Invoke(this, new ItemTapEventArgs(item));
    }

    void OnItemsSourceChanged(IEnumerable? oldItems, IEnumerable? newItems)
    {
        if (oldItems is INotifyCollectionChanged oldObservable)
            oldObservable.CollectionChanged -= OnItemsChanged;
        if (newItems is INotifyCollectionChanged newObservable)
            newObservable.CollectionChanged += OnItemsChanged;
        MakeRows();
    }

    void OnItemsChanged(object? sender, NotifyCollectionChangedEventArgs e) => MakeRows();

    void MakeRows()
    {
        _rows.Clear();
        _rowViews.Clear();
        _rows.Spacing = LayoutDefinition?.VerticalItemSpacing ?? 0;
        if (ItemsSource is null)
            return;

        foreach (var item in ItemsSource.Cast<object?>().ToList())
        {
            var row = new Border { StrokeThickness = 0, BindingContext = item, Content = MakeItemView(item) };
            if (LayoutDefinition is { ItemLength: > 0 } layout)
                row.HeightRequest = layout.ItemLength;
            var tap = new TapGestureRecognizer();
            tap.Tapped += (_, _) => SendItemTapped(item);
            row.GestureRecognizers.Add(tap);
            _rows.Add(row);
            _rowViews.Add((item, row));
        }
        StyleRows();
    }

    View MakeItemView(object? item)
    {
        var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
        return template?.CreateContent() switch
        {
            View view => view,
            _ => new Label { Text = item?.ToString() }
        };
    }

    void StyleRows()
    {
        foreach (var (item, row) in _rowViews)
        {
            var style = SelectedItemStyle is not null && item is not null && Equals(item, SelectedItem)
                ? SelectedItemStyle
                : ItemStyle;
            row.BackgroundColor = style?.BackgroundColor;
            row.Stroke = style?.BorderColor is { } color ? new SolidColorBrush(color) : null;
            row.StrokeThickness = style?.BorderWidth ?? 0;
            if (ItemTemplate is null && row.Content is Label label)
                label.TextColor = style?.TextCellTextColor;
        }
    }

    ListViewItemStyle? Watch(ListViewItemStyle? oldStyle, ListViewItemStyle? newStyle)
    {
        if (oldStyle is not null)
            oldStyle.PropertyChanged -= OnStyleChanged;
        if (newStyle is not null)
            newStyle.PropertyChanged += OnStyleChanged;
        return newStyle;
    }

    void OnStyleChanged(object? sender, PropertyChangedEventArgs e) => StyleRows();
}
