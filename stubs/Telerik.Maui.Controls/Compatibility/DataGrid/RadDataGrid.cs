// Part of a stand-in for Telerik UI for MAUI: RadDataGrid, a header, one row per item and a footer.
using System.Collections.ObjectModel;

namespace Telerik.Maui.Controls.Compatibility.DataGrid;

/// <summary>
/// A grid: a header row with each visible column's <see cref="DataGridColumn.HeaderText"/>, one row
/// per item of <see cref="ItemsSource"/> whose cells bind to the columns' properties, and, when
/// <see cref="ShowColumnFooters"/> is set, a footer row with the columns' aggregates computed over
/// the items. The rows are made again whenever the items or the columns change.
/// Tapping a row selects its item as <see cref="SelectionMode"/> allows and raises
/// <see cref="SelectionChanged"/>; <see cref="SendSelectionChanged"/> does what the finger does.
/// </summary>
public class RadDataGrid : ContentView
{
    public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
        nameof(ItemsSource), typeof(IEnumerable), typeof(RadDataGrid), null,
        propertyChanged: (b, o, n) => ((RadDataGrid)b).OnItemsSourceChanged(o as IEnumerable, n as IEnumerable));

    public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(
        nameof(SelectedItem), typeof(object), typeof(RadDataGrid), null, BindingMode.TwoWay);

    /// <summary>The grid's grouping; the app binds it one way to its source, and rows are not grouped.</summary>
    public static readonly BindableProperty GroupDescriptorsProperty = BindableProperty.Create(
        nameof(GroupDescriptors), typeof(IList), typeof(RadDataGrid), null,
        defaultValueCreator: _ => new ObservableCollection<object>());

    readonly VerticalStackLayout _rows = new();
    bool _showColumnFooters;

    public RadDataGrid()
    {
        Columns.CollectionChanged += (_, _) => MakeRows();
        Content = new ScrollView { Content = _rows };
    }

    /// <summary>
    /// Raised when a tap or <see cref="SelectAll"/> adds items to the selection, and when
    /// <see cref="DeselectAll"/> empties it (then with no added items).
    /// </summary>
    public event EventHandler<DataGridSelectionChangedEventArgs>? SelectionChanged;

    public IEnumerable? ItemsSource
    {
        get => (IEnumerable?)GetValue(ItemsSourceProperty);
        set => SetValue(ItemsSourceProperty, value);
    }

    /// <summary>The item selected last.</summary>
    public object? SelectedItem
    {
        get => GetValue(SelectedItemProperty);
        set => SetValue(SelectedItemProperty, value);
    }

    /// <summary>Every selected item.</summary>
    public ObservableCollection<object> SelectedItems { get; } = [];

    public IList GroupDescriptors
    {
        get => (IList)GetValue(GroupDescriptorsProperty);
        set => SetValue(GroupDescriptorsProperty, value);
    }

    public ObservableCollection<DataGridColumn> Columns { get; } = [];

    /// <summary>None: taps select nothing. Single: a tap selects its row only. Multiple: a tap adds its row.</summary>
    public SelectionMode SelectionMode { get; set; } = SelectionMode.Single;

    public DataGridSelectionUnit SelectionUnit { get; set; } = DataGridSelectionUnit.Row;

    public DataGridUserEditMode UserEditMode { get; set; } = DataGridUserEditMode.None;

    public DataGridUserGroupMode UserGroupMode { get; set; } = DataGridUserGroupMode.Disabled;

    /// <summary>Columns are only those in <see cref="Columns"/>; none are made from the items.</summary>
    public bool AutoGenerateColumns { get; set; }

    public double GridLinesThickness { get; set; }

    public GridLinesVisibility GridLinesVisibility { get; set; } = GridLinesVisibility.Both;

    public Color? GridLinesColor { get; set; }

    /// <summary>Height of each item row; zero or less lets a row take the height it needs.</summary>
    public double RowHeight { get; set; }

    public bool ShowGroupFooters { get; set; }

    public bool ShowColumnFooters
    {
        get => _showColumnFooters;
        set
        {
            _showColumnFooters = value;
            MakeRows();
        }
    }

    /// <summary>Selects every item, and raises <see cref="SelectionChanged"/> with those newly selected; only in Multiple mode.</summary>
    public void SelectAll()
    {
        if (SelectionMode != SelectionMode.Multiple || ItemsSource is null)
            return;
        var added = ItemsSource.Cast<object>().Where(item => !SelectedItems.Contains(item)).ToList();
        if (added.Count == 0)
            return;
        foreach (var item in added)
            SelectedItems.Add(item);
        SelectedItem = added[^1];
        SelectionChanged?.Invoke(this, new DataGridSelectionChangedEventArgs(added));
    }

    /// <summary>Clears the selection, and raises <see cref="SelectionChanged"/> when anything was selected.</summary>
    public void DeselectAll()
    {
        if (SelectedItems.Count == 0)
            return;
        SelectedItems.Clear();
        SelectedItem = null;
        SelectionChanged?.Invoke(this, new DataGridSelectionChangedEventArgs([]));
    }

    /// <summary>
    /// Taps the row of <paramref name="item"/>. Single mode: the item becomes the only selected
    /// item and <see cref="SelectedItem"/>, and <see cref="SelectionChanged"/> is raised with it in
    /// <see cref="DataGridSelectionChangedEventArgs.AddedItems"/>, unless it was selected already.
    /// Multiple mode: the same, keeping the other selected items. None: nothing happens.
    /// </summary>
    public void SendSelectionChanged(object item)
    {
        if (SelectionMode == SelectionMode.None || SelectedItems.Contains(item))
            return;
        if (SelectionMode == SelectionMode.Single)
            SelectedItems.Clear();
        SelectedItems.Add(item);
        SelectedItem = item;
        SelectionChanged?.Invoke(this, new DataGridSelectionChangedEventArgs([item]));
    }

    void OnItemsSourceChanged(IEnumerable? oldItems, IEnumerable? newItems)
    {
        if (oldItems is INotifyCollectionChanged oldObservable)
            oldObservable.CollectionChanged -= OnItemsChanged;
        if (newItems is INotifyCollectionChanged newObservable)
            newObservable.CollectionChanged += OnItemsChanged;
        SelectedItems.Clear();
        MakeRows();
    }

    void OnItemsChanged(object? sender, NotifyCollectionChangedEventArgs e) => MakeRows();

    void MakeRows()
    {
        _rows.Clear();
        var columns = Columns.Where(column => column.IsVisible).ToList();
        var items = ItemsSource?.Cast<object>().ToList() ?? [];

        _rows.Add(MakeRow(columns, column => MakeLabel(column.HeaderText, column.HeaderStyle?.TextColor,
            column.HeaderStyle?.HorizontalTextAlignment, column.HeaderStyle?.VerticalTextAlignment)));

        foreach (var item in items)
        {
            var row = MakeRow(columns, column => MakeCell(column));
            row.BindingContext = item;
            if (RowHeight > 0)
                row.HeightRequest = RowHeight;
            var tap = new TapGestureRecognizer();
            tap.Tapped += (_, _) => SendSelectionChanged(item);
            row.GestureRecognizers.Add(tap);
            _rows.Add(row);
        }

        if (ShowColumnFooters && columns.Any(column => column.AggregateDescriptors.Count > 0))
        {
            _rows.Add(MakeRow(columns, column =>
            {
                var label = MakeLabel(string.Join(" ", column.AggregateDescriptors.Select(d => d.Describe(items))),
                    column.FooterStyle?.TextColor, column.FooterStyle?.HorizontalTextAlignment,
                    column.FooterStyle?.VerticalTextAlignment);
                label.FontFamily = column.FooterStyle?.TextFontFamily;
                return label;
            }));
        }
    }

    static Grid MakeRow(IList<DataGridColumn> columns, Func<DataGridColumn, View> makeCell)
    {
        var row = new Grid();
        for (var i = 0; i < columns.Count; i++)
        {
            var column = columns[i];
            row.ColumnDefinitions.Add(new ColumnDefinition(
                column.SizeMode == DataGridColumnSizeMode.Fixed && column.Width > 0
                    ? new GridLength(Math.Max(column.Width, column.MinimumWidth))
                    : GridLength.Star));
            row.Add(makeCell(column), i);
        }
        return row;
    }

    static Label MakeCell(DataGridColumn column)
    {
        var label = MakeLabel(null, column.CellContentStyle?.TextColor,
            column.CellContentStyle?.HorizontalTextAlignment, column.CellContentStyle?.VerticalTextAlignment);
        label.SetBinding(Label.TextProperty, new Binding(column.PropertyName ?? ".", stringFormat: column.CellFormat));
        return label;
    }

    static Label MakeLabel(string? text, Color? textColor, TextAlignment? horizontal, TextAlignment? vertical) => new()
    {
        Text = text,
        TextColor = textColor,
        HorizontalTextAlignment = horizontal ?? TextAlignment.Start,
        VerticalTextAlignment = vertical ?? TextAlignment.Center
    };
}
