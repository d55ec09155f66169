/*
 * Holds bindable state shared by the view models that derive from it: order and stock selections,
 * the customer list and selection, a refresh flag, entered quantities and totals, summaries and
 * profile data. Each [ObservableProperty] field gets a generated public property that raises
 * change notifications, so derived classes and views should go through those properties rather
 * than the fields.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using MimeTor.Database.Models;
using MimeTor.Models;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Customer = MimeTor.Models.Customer;

namespace MimeTor.ViewModels
{
    public partial class BaseViewModel : ObservableObject
    {
        /// <summary>
        /// Derived classes assign this through the protected setter; nothing here sets it, so it
        /// stays null until one does.
        /// </summary>
        public ICommand GoBackCommand { get; protected set; }

        [ObservableProperty]
        private List<StockItem> _orderItems;

        [ObservableProperty]
        private ObservableCollection<OrderItems> _selectedOrderItems;

        [ObservableProperty]
        private ObservableCollection<StockItem> _selectedItems;

        [ObservableProperty]
        private string _appId;

        [ObservableProperty]
        private bool _archived;

        [ObservableProperty]
        private bool _isBeingDraggedOver;

        [ObservableProperty]
        private ObservableCollection<Customer> _customers;

        [ObservableProperty]
        private Customer _selectedCustomer;

        /// <summary>
        /// Set by CustomerListViewModel and SalesSummaryPage around their data loads.
        /// </summary>
        [ObservableProperty]
        private bool _isRefreshing;

        [ObservableProperty]
        private string _message;

        [ObservableProperty]
        private string _saveOrderText;

        [ObservableProperty]
        private decimal _enteredQty;

        [ObservableProperty]
        private decimal _enteredTotal;

        [ObservableProperty]
        private int _itemsCount;

        [ObservableProperty]
        private ObservableCollection<OrderSummary> _appEntriesSummary;

        [ObservableProperty]
        private DateTime _dateSelected;

        [ObservableProperty]
        private ObservableCollection<TblOrderSalesSummary> _orderSalesSummary;

        [ObservableProperty]
        public TblAppProfile _appProfile;

        [ObservableProperty]
        public ObservableCollection<string> _appTypes;

        [ObservableProperty]
        private string _savingImage;
    }
       
}
