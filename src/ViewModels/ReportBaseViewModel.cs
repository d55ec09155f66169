/*
 * Holds the state shared by the report screens as bindable properties: inventory, sales, payment,
 * purchase and expense collections, a refreshing flag for most report lists, the selected
 * location, store and user, dates, and a back command. Because the class is partial and each field
 * carries ObservableProperty, the toolkit generates a public property per field (underscore
 * dropped, first letter raised, e.g. InventoriesStock) that raises PropertyChanged on change;
 * assign through those properties, not the fields, or bound views are not told.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.ObjectModel;
using MimeTor.Models;
using System.Windows.Input;

namespace MimeTor.ViewModels;

public partial class ReportBaseViewModel : ObservableObject
{
    /// <summary>
    /// Stock Valuation Report
    /// </summary>
    //Property
    [ObservableProperty]
    ObservableCollection<tblInventory> _inventoriesStock;
    /// <summary>
    /// Each refreshing flag is a bool that starts false; setting it through its generated property
    /// notifies a bound refresh indicator.
    /// </summary>
    [ObservableProperty]
    bool _isInventoriesStockRefreshing;


    //Stock By Location Report
    [ObservableProperty]
    ObservableCollection<tblInventory> _inventoriesStockByStoreLocation;
    [ObservableProperty]
    bool _isInventoriesByLocationRefreshing;

   
    /// <summary>
    /// Stock On Hand By Date Report
    /// </summary>
    //Property
    [ObservableProperty]
    ObservableCollection<tblInventory> _inventoriesStockByDate;
    [ObservableProperty]
    bool _isInventoriesStockByDateRefreshing;

    //Sales By Item Report
    //Property
    [ObservableProperty]
    bool _isRefreshing;
    [ObservableProperty]
    bool _isSalesByItemsAllRefreshing;
    [ObservableProperty]
    bool _isSalesByItemsLocationRefreshing;

    //Sales by Payment Method Report
    //Property
    [ObservableProperty]
    bool _isSalesPaymentDateRefreshing;
    [ObservableProperty]
    bool _isSalesPaymentUserRefreshing;
    ///<summary>
    /// Purchase report
    /// </summary>
    [ObservableProperty]
    bool _isPurchaseSummaryRefreshing;
    [ObservableProperty]
    bool _isPurchasedItemsRefreshing;

    /// <summary>
    /// No field here has an initializer, so each collection and reference starts null and each
    /// DateTime starts at DateTime.MinValue until assigned.
    /// </summary>
    [ObservableProperty]
    ObservableCollection<Locations> _locations;

    [ObservableProperty]
    DateTime _salesDate;

    [ObservableProperty]
    ObservableCollection<SalesItemView> _salesItemViewAll;

    [ObservableProperty]
    ObservableCollection<SalesItemView> _salesItemViewLocation;

    [ObservableProperty]
    ObservableCollection<Tblpaidvia> _salesPaymentDate;

    [ObservableProperty]
    ObservableCollection<Tblpaidvia> _salesPaymentUser;

    [ObservableProperty]
    ObservableCollection<SaleSummary> _saleSummaries;

    /// <summary>
    /// Nothing here ties a selected value to its list, so it need not be an element of Locations,
    /// Users or Stores.
    /// </summary>
    [ObservableProperty]
    Locations _selectedLocation;

    [ObservableProperty] 
    User _selectedUser;

    [ObservableProperty] 
    ObservableCollection<User> _users;

    [ObservableProperty]
    ObservableCollection<Stores> _stores;

    [ObservableProperty]
    Stores _selectedStore;

    [ObservableProperty]
    DateTime _todayDate;

    [ObservableProperty] 
    ObservableCollection<ReportsSalesByItemProfit> _reportsSalesByItemProfit;

    [ObservableProperty]
    ObservableCollection<tblExpenses> _expenses;

    [ObservableProperty]
    PlViewModel _plViewModel;

    [ObservableProperty]
    DateRequestD _dateRequest;

    [ObservableProperty]
    ObservableCollection<PurchasesummaryViewModel> _purchasesummary;

    /// <summary>
    /// Replacing a collection through its property notifies bindings, while adding or removing
    /// items is reported only by the collection's own change events.
    /// </summary>
    [ObservableProperty]
    ObservableCollection<PurchaseItemViewModel> _purchaseItem;

    //ICommand
    public ICommand GoBackCommand { get; protected set; }

}
