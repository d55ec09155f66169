/*
 * Code-behind for a profit-and-loss report page: the constructor binds the page to a shared
 * ReportsViewModel, builds the list's row template in code and seeds the view model's date range
 * with the current time. Each time the page appears it awaits PlRefresh on the view model. The two
 * date pickers only write into DateRequest; nothing here refreshes the report after a date
 * changes. Each row shows the bound chartofaccount and amount, with styles and colours looked up
 * in page resources first, then application resources.
 */
using MimeTor.Models;
using MimeTor.ViewModels;

namespace MimeTor.Views.Reports;

public partial class ProfitLossPage
{
    private readonly ReportsViewModel _viewModel;

    public ProfitLossPage(ReportsViewModel viewModel)
    {
        InitializeComponent();
        _viewModel = viewModel;
        BindingContext = viewModel;
        ExpensesList.ItemTemplate = CreateProfitLossItemTemplate();
        // The whole DateRequest is replaced, so both ends start at the current moment including
        // time of day, whereas the picker handlers later store midnight dates.
        _viewModel.DateRequest = new Models.DateRequestD
        {
            DateFrom = DateTime.Now,
            DateTo = DateTime.Now
        };
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();
        // This runs on every appearance, not only the first, so returning to the page reloads the
        // report.
        await _viewModel?.PlRefresh()!;
    }

    private void DatePicker_OnDateSelectedFrom(object sender, DateChangedEventArgs e)
    {
        var pDate = ((DatePicker)sender)?.Date;
        // A null sender gives a null date, so the start falls back to today at midnight.
        _viewModel.DateRequest.DateFrom = pDate ?? DateTime.Now.Date;
    }

    private void DatePicker_OnDateSelectedTo(object sender, DateChangedEventArgs e)
    {
        var pDate = ((DatePicker)sender)?.Date;
        _viewModel.DateRequest.DateTo = pDate ?? DateTime.Now.Date;
    }

    private DataTemplate CreateProfitLossItemTemplate()
    {
        return new DataTemplate(() =>
        {
            // The star column takes whatever width remains after the fixed 200-unit amount column.
            var grid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(new GridLength(200))
                },
                Padding = new Thickness(5, 5),
                RowSpacing = 5
            };

            var accountLabel = new Label
            {
                Style = (Style)FindResource("CaptionFontSizeExoRegular"),
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(10, 0)
            };
            Grid.SetColumn(accountLabel, 0);
            accountLabel.SetBinding(Label.TextProperty, nameof(PlViewModel.chartofaccount));
            accountLabel.SetAppThemeColor(Label.TextColorProperty,
                (Color)FindResource("LightPrimaryTextColor"),
                (Color)FindResource("DarkSecondaryTextColor"));
            grid.Children.Add(accountLabel);

            var amountLabel = new Label
            {
                Style = (Style)FindResource("CaptionFontSizeExoRegular"),
                HorizontalOptions = LayoutOptions.End
            };
            Grid.SetColumn(amountLabel, 1);
            amountLabel.SetAppThemeColor(Label.TextColorProperty,
                (Color)FindResource("LightPrimaryTextColor"),
                (Color)FindResource("DarkSecondaryTextColor"));
            // A single-binding MultiBinding carries the StringFormat; for example 1234567.5 shows
            // as "1,234,567.5", and 0 shows as "0" because of the "#0" part.
            amountLabel.SetBinding(Label.TextProperty, new MultiBinding
            {
                StringFormat = "{0:#,###,###,#0.####}",
                Bindings = { new Binding("amount") }
            });
            grid.Children.Add(amountLabel);

            return grid;
        });
    }

    /// <summary>
    /// Page resources win over application resources with the same key; a missing key returns null.
    /// </summary>
    private object FindResource(string key)
    {
        if (Resources != null && Resources.TryGetValue(key, out var value))
            return value;
        if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            return value;
        return null;
    }
}
