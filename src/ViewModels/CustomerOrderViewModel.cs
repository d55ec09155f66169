/*
 * Builds a customer order on one screen: it holds the chosen customer, the order lines, their
 * total and the order number in AppId, and it stores each change as a local draft through
 * _ordersService. Picker and popup pages talk back through the messenger, and the handlers
 * registered in MessageCenter send each change into AddNewItem, ExecuteUpdateItem, RemoveAllItems
 * or RefreshSummaryDetails. Most handlers are posted to the main thread; the AddMessagingHandler
 * and SearchMessagingHandler handlers run directly. A search reloads the stored lines, keeps the
 * whole order in _itemsClone and shows a filtered collection. Because of that, every step that
 * changes, counts or sends lines calls ShowAllItems first. SaveOrderLocal sends the finished order
 * through _customerOrderService and deletes the local draft only when the service reports success.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Views;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;
using MimeTor.Database.Models;
using MimeTor.Database.Repository.Customers;
using MimeTor.Database.Repository.Inventories;
using MimeTor.Database.Repository.Orders;
using MimeTor.Models;
using MimeTor.Services;
using MimeTor.Services.Helper;
using MimeTor.Services.Orders;
using MimeTor.Views;
using Microsoft.Extensions.DependencyInjection;
using System.Collections.ObjectModel;
using Colors = Microsoft.Maui.Graphics.Colors;
using Customer = MimeTor.Models.Customer;
using MimeTor.Services.Helper.Messager;

namespace MimeTor.ViewModels
{
    public partial class CustomerOrderViewModel : BaseViewModel
    {
        private readonly IAlertService _alertService;
        private readonly CustomersFindViewModel _customersFindViewModel;
        private readonly IDbCustomersService _dbCustomersService;
        private readonly ICustomerOrderService _customerOrderService;
        private readonly IDbInventoryService _dbInventoryService;
        private readonly InventoryListViewModel _inventoryListViewModel;
        private readonly IMessenger _messenger;
        private readonly IDbCustomerOrdersService _ordersService;

        /// <summary>
        /// Unlike the other services, this one is not injected; the constructor resolves it through
        /// DependencyService.Get.
        /// </summary>
        private readonly IToastMessage _toastMessage;

        /// <summary>
        /// ShowAllItems writes this backing field directly, so clearing the search does not go
        /// through the setter and start another Search.
        /// </summary>
        private string _filterValue;

        /// <summary>
        /// Every exit path of SaveOrderLocal puts the button label back to this text.
        /// </summary>
        private const string CreateOrderText = "Create Order";
        public CustomerOrderViewModel(IMessenger messenger, CustomersFindViewModel customersFindViewModel,
            InventoryListViewModel inventoryListViewModel, IDbInventoryService dbInventoryService,
            IDbCustomerOrdersService ordersService, IAlertService alertService, IDbCustomersService dbCustomersService,
            ICustomerOrderService customerOrderService)
        {
            _toastMessage = Microsoft.Maui.Controls.DependencyService.Get<IToastMessage>();
            _messenger = messenger;
            _customersFindViewModel = customersFindViewModel;
            _inventoryListViewModel = inventoryListViewModel;
            _dbInventoryService = dbInventoryService;
            _ordersService = ordersService;
            _alertService = alertService;
            _dbCustomersService = dbCustomersService;
            _customerOrderService = customerOrderService;
            DeleteTaskCommand = new Command<OrderItems>(OnRemoveItem);
            EditTaskCommand = new Command<OrderItems>(OnEditQuantity);
            SearchCommand = new Command<object>(Search);
            SaveOrderLocalCommand = new Command(SaveOrderLocal);
            GoToSummaryCommand = new Command(GoToSummary);
            ShowCustomersFindCommand = new Command(ShowCustomersPicker);
            ShowInventoriesFindCommand = new Command(ShowInventoriesPicker);
            // An empty Customer rather than null lets CustomerNotSelected read blank account and
            // name fields before any customer is picked.
            SelectedCustomer = new Customer();
            SaveOrderText = CreateOrderText;
            // LoadOrderedItems is async void and is not awaited, so the constructor registers the
            // handlers and returns before the stored lines arrive.
            LoadOrderedItems();
            MessageCenter();
            // In this class SavingImage is assigned only here, so it reflects IsRefreshing as it
            // stands during construction.
            SavingImage = IsRefreshing ? "wait100.png" : "ok100.png";
        }
        public Command ShowInventoriesFindCommand { get; }
        public Command GoToSummaryCommand { get; }
        public Command<OrderItems> DeleteTaskCommand { get; }

        public Command SaveOrderLocalCommand { get; }
        public Command<OrderItems> EditTaskCommand { get; }
        public Command SearchCommand { get; }
        public Command ShowCustomersFindCommand { get; }

        public string FilterValue
        {
            get => _filterValue;
            set
            {
                // The search bar hands back the text that ShowAllItems clears; that starts no search.
                if (_filterValue == value) return;
                _filterValue = value;
                //Invoke Search Here
                Search(_filterValue);
            }
        }

        /// <summary>
        /// Holds the whole order while a search shows only some lines. Search replaces it with each
        /// fresh reload.
        /// </summary>
        private ObservableCollection<OrderItems> _itemsClone = new();
        /// <summary>
        /// Holds the collection last sent by LocalFilter and is null until the first search.
        /// Reference equality between it and SelectedOrderItems is how the class tells that a
        /// filtered view is showing.
        /// </summary>
        private ObservableCollection<OrderItems> _itemsFiltered;

        [RelayCommand]
        public async Task DeleteOrder()
        {
            // A blank order number means there is no stored draft to delete.
            if (string.IsNullOrWhiteSpace(AppId))
            {

                _toastMessage.ShortToast($"Order Number is required.");
                return;
            }
            bool confirmed =
                await
                    Shell.Current.DisplayAlert("Confirm!", $"Are sure you want to delete Order " + AppId + "?",
                        "Yes",
                        "No");
            if (confirmed)
            {
                // The screen is reset only when the draft is deleted; a failed delete leaves
                // everything as it was and shows no message.
                if (_ordersService.DeleteOrderSummary(AppId))
                {
                    _toastMessage.ShortToast($"Order ({AppId}) Removed successfully!.");
                    RemoveAllItems();
                }
            }
        }
        private void MessageCenter()
        {
            //Handle Orders For Local Display
            _messenger.Register<SearchMessagingHandler<ObservableCollection<OrderItems>>>(this,
               (r, items) =>
               {
                   // This runs synchronously inside LocalFilter's Send and is not posted to the
                   // main thread. By the time LocalFilter returns, SelectedOrderItems already is
                   // the filtered collection that the following CalculateTotal compares against
                   // _itemsFiltered.
                   SelectedOrderItems = items.Value;
               });
            //Add New Item
            _messenger.Register<AddMessagingHandler<StockItem>>(this, (r, item) =>
            {
                // Unlike the other handlers, this one is not posted to the main thread; AddNewItem
                // runs on the sender's thread.
                AddNewItem(item);
            });
            //Add New Item
            _messenger.Register<QueryMessagingHandler<StockItem>>(this, (r, obj) =>
            {
                StockItem stockItem = obj.Value;

                //Running On the main thread here To avoid races
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // The stock item goes into SelectedItems, not SelectedOrderItems, and its
                    // OrderNumber replaces AppId.
                    SelectedItems.Add(stockItem);
                    CalculateTotal();
                    AppId = stockItem.OrderNumber;
                });
            });
            //Delete Item
            _messenger.Register<DeleteMessagingHandler<OrderItems>>(this, (r, item) =>
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    ShowAllItems();
                    SelectedOrderItems.Remove(item.Value);
                    // Summing here instead of calling CalculateTotal matters when the last line is
                    // removed: the sum of an empty list is 0, whereas CalculateTotal would return
                    // early and leave the old total.
                    EnteredTotal = SelectedOrderItems.Sum(x => x.LineTotal);
                    Count();
                    // The draft summary is rewritten with the new total after every single-line
                    // removal.
                    _ordersService.SaveOrderSummary(BuildOrderSummary());
                });
            });
            _messenger.Register<DeleteAllMessagingHandler<ObservableCollection<OrderItems>>>(
                this, (r, o) =>
                {
                    MainThread.BeginInvokeOnMainThread(RemoveAllItems);
                });

            //Update Item
            _messenger.Register<UpdateMessagingHandler<OrderItems>>(this, (r, o) =>
            {
                MainThread.BeginInvokeOnMainThread(() => { ExecuteUpdateItem(o.Value); });
            });
            _messenger.Register<SelectedMessagingHandler<Customer>>(this, (r, obj) =>
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    ReceiveSelectedCustomer(obj.Value);
                });
            });
            _messenger.Register<ObjectChangeMessagingHandler<OrderSummary>>(this,
                (r, obj) =>
                {
                    MainThread.BeginInvokeOnMainThread(() => { RefreshSummaryDetails(obj.Value); });
                });

        }

        /// <summary>
        /// Loads a draft chosen elsewhere. The customer is looked up by account, so an unknown
        /// account leaves both customer fields null, and CustomerNotSelected will then block
        /// saving.
        /// </summary>
        private void RefreshSummaryDetails(OrderSummary obj)
        {
            // The lookup uses only the account stored with the draft, and the null-conditional
            // reads cope with an account that is not found.
            Database.Models.Customer customer = _ordersService.FindCustomer(obj.CustomerAccount);
            SelectedCustomer = new Models.Customer()
            {
                cust_account = customer?.CustomerAccount,
                cust_name = customer?.CustomerName
            };
            EnteredTotal = obj.OrderValue;
            AppId = obj.OrderNumber;
            OnPropertyChanged(nameof(SelectedCustomer));
        }

        private void AddNewItem(ValueChangedMessage<StockItem> item)
        {
            ShowAllItems();
            // "0" and null both mean that no order has begun, so the first added line takes a new
            // number from OrderingId and later lines reuse it. For example, after a successful
            // save sets AppId to "0", the next item starts a new order.
            AppId = AppId is "0" or null ? _ordersService.OrderingId() : AppId;
            OrderItems orderItem = BuildOrderItem(item.Value);
            SelectedOrderItems.Add(orderItem);
            // The line is shown and totalled before it is stored. If SaveOrderItems reports
            // failure (Item1 false), the line stays on screen, but the count and the draft summary
            // are not updated.
            CalculateTotal();
            if (!_ordersService.SaveOrderItems(orderItem, AppId).Item1) return;
            Count();
            _ordersService.SaveOrderSummary(BuildOrderSummary());
        }

        private OrderSummary BuildOrderSummary()
        {
            // The draft summary is stamped with the current time on each save, with blank EntryBy
            // and SalesRepId and an OrderId of 0.
            return new OrderSummary()
            {
                CustomerAccount = SelectedCustomer.cust_account,
                CustomerName = SelectedCustomer.cust_name,
                OrderDate = DateTime.Now,
                EntryBy = "",
                OrderId = 0,
                OrderNumber = AppId,
                OrderValue = EnteredTotal,
                SalesRepId = "",
            };
        }

        private void Count()
        {
            ItemsCount = SelectedOrderItems.Count;
            // ItemsCount counts the lines in SelectedOrderItems, so callers run ShowAllItems first
            // so that filtered lines are not counted.
            OnPropertyChanged(nameof(ItemsCount));
        }

        private OrderItems BuildOrderItem(StockItem i)
        {
            return new OrderItems()
            {
                ItemName = i.stk_description,
                ItemId = i.stock_itemid,
                LineTotal = i.stk_sale_price_one * i.EnteredQty,
                Qty = i.EnteredQty,
                SalePrice = i.stk_sale_price_one,
                PriceLine = $"{i.EnteredQty:0.####} x {i.stk_sale_price_one:0.####}",
                Unit = i.uom
            };
        }

        private OrderItems BuildOrderItem(OrderItems i)
        {
            // LineTotal is recomputed from SalePrice times Qty instead of being copied, so loaded
            // and updated lines always agree with their price and quantity.
            var price = i.SalePrice;
            return new OrderItems()
            {
                ItemName = i.ItemName,
                ItemId = i.ItemId,
                LineTotal = price * i.Qty,
                Qty = i.Qty,
                SalePrice = price,
                PriceLine = $"{i.Qty:0.####} x {price:0.####}",
                OrderNumber = i.OrderNumber,
                Unit = i.Unit
            };
        }
        private void ReceiveSelectedCustomer(Customer obj)
        {
            SelectedCustomer = obj;
            OnPropertyChanged(nameof(SelectedCustomer));
        }

        public async void GoToSummary()
        {
            await Shell.Current.Navigation.PushAsync(new LocalOrdersPage(_ordersService, _messenger));
        }

        public async void ShowCustomersPicker()
        {
            await Shell.Current.Navigation.PushAsync(new CustomersFindPage(_customersFindViewModel, _messenger,
                _dbCustomersService));
        }

        public async void ShowInventoriesPicker()
        {
            // The item picker only opens once a customer is chosen. Count runs first, so the
            // picker receives the current number of lines.
            if (CustomerNotSelected()) return;
            ShowAllItems();
            Count();
            // The current line count is passed to the inventory page when it opens.
            await Shell.Current.Navigation.PushAsync(new InventoryFindPage(_inventoryListViewModel, _messenger,
                _dbInventoryService, ItemsCount));
        }

        private void CalculateTotal()
        {
            // On an empty list EnteredTotal is left untouched, so callers that empty the order set
            // the total themselves.
            if (!SelectedOrderItems.Any())
            {
                return;
            }

            // Example: lines of 2 x 3.50 and 1 x 10 give LineTotal values of 7 and 10, so
            // EnteredTotal becomes 17. While a search shows some lines, the total is still that of
            // the whole order.
            EnteredTotal = (SelectedOrderItems == _itemsFiltered ? _itemsClone : SelectedOrderItems).Sum(x => x.LineTotal);
            OnPropertyChanged(nameof(EnteredTotal));
        }

        private void ExecuteUpdateItem(OrderItems item)
        {
            ShowAllItems();
            // The line to update is matched by ItemId, taking the first match. If no line matches,
            // the update is dropped and nothing is saved.
            OrderItems obj = SelectedOrderItems.FirstOrDefault(x => x.ItemId == item.ItemId);
            if (obj == null) return;
            // The old line is replaced by a new instance at the same index, so the row keeps its
            // position and its LineTotal is rebuilt.
            int index = SelectedOrderItems.IndexOf(obj);

            //Android may Throw Exception Stating that Collection was Modified
            SelectedOrderItems.Remove(obj);
            OrderItems orderItem = BuildOrderItem(item);
            SelectedOrderItems.Insert(index, orderItem);

            // The line is stored under its own OrderNumber, not under AppId.
            _ordersService.SaveOrderItems(orderItem, item.OrderNumber);

            //Re-calculate the Sum
            CalculateTotal();
            _ordersService.SaveOrderSummary(BuildOrderSummary());
        }

        private async Task<Tuple<ObservableCollection<OrderItems>, OrderSummary>> GetOrdered()
        {
            Message = "Search Order...";
            IsRefreshing = true;
            OrderSummary summary;
            // A blank or "0" AppId asks OrderingId for a number to query with, but that number is
            // not kept in AppId here.
            var id = AppId is "0" or null ? _ordersService.OrderingId() : AppId;
            ObservableCollection<OrderItems> res = new();

            var orders = await _ordersService.OrderItems(id);


            foreach (OrderItems item in orders)
            {
                res.Add(BuildOrderItem(item));
            }
            summary = await _ordersService.OrderSummary(id);
            // Replacing SelectedOrderItems with the fresh reload also drops any filtered view, so
            // a search always filters the full stored list.
            SelectedOrderItems = res;
            IsRefreshing = false;
            if (res.Any())
            {
                CalculateTotal();
            }
            // The callers in this class use only the lines in Item1; the summary goes unused.
            return Tuple.Create(res, summary);
        }

        /// <summary>
        /// Each search reloads the stored lines for the current order before filtering, and keeps
        /// that whole list in _itemsClone while the filtered lines are shown.
        /// </summary>
        private async void Search(object? obj)
        {
            var ordered = await GetOrdered();
            _itemsClone = ordered.Item1;

            // A null or empty query still goes through LocalFilter with every line, so
            // _itemsFiltered is set and the view counts as filtered.
            if (obj == null)
            {
                LocalFilter(SelectedOrderItems);
                CalculateTotal();
                return;
            }

            if (obj.ToString() == "")
            {
                LocalFilter(SelectedOrderItems);

                CalculateTotal();
                return;
            }

            // The match is case-insensitive and matches a substring: for example, "SUG" matches an
            // item named "Brown sugar".
            var query = (string)obj;
            var list = SelectedOrderItems.Where(x =>
                    x.ItemName.ToLower().Contains(query.ToLower()));
            LocalFilter(list.ToList());
            CalculateTotal();
        }

        /// <summary>
        /// The UI receives a new collection wrapping the items. The message is picked up by this
        /// view model's own SearchMessagingHandler registration, which sets SelectedOrderItems to
        /// the filtered list until ShowAllItems puts the whole order back.
        /// </summary>
        private void LocalFilter(IEnumerable<OrderItems> items)
        {
            //Send Messager To the UI To Refresh Items Based On The Quantity Search
            _messenger.Send(
                new SearchMessagingHandler<ObservableCollection<OrderItems>>(
                    _itemsFiltered = new ObservableCollection<OrderItems>(items)));
        }

        /// <summary>
        /// Puts the whole order back in place of a search's filtered lines and clears the search,
        /// so a change, the count and a send cover every line.
        /// </summary>
        private void ShowAllItems()
        {
            if (SelectedOrderItems != _itemsFiltered) return;
            SelectedOrderItems = _itemsClone;
            _filterValue = null;
            OnPropertyChanged(nameof(FilterValue));
        }

        private async void OnEditQuantity(OrderItems obj)
        {
            var popup = new QuantityPage("Update", _messenger, obj);
            // Convert.ToDecimal turns a null popup result into 0, so dismissing the popup is
            // ignored by the check below, as is any zero or negative quantity.
            var quantity = Convert.ToDecimal(await Shell.Current.ShowPopupAsync(popup));
            if (quantity <= 0) return;
            // This method sets EnteredQty only; it does not change any order line itself.
            EnteredQty = quantity;
        }


        private async void OnRemoveItem(OrderItems obj)
        {
            bool confirmed =
                await
                    Shell.Current.DisplayAlert("Confirm!", $"Are sure you want to delete {obj.ItemName}?",
                        "Yes",
                        "No");
            if (confirmed)
            {
                // The stored line is deleted by ItemId and OrderNumber before the screen changes.
                if (!_ordersService.DeleteOrderItems(obj.ItemId, obj.OrderNumber))
                {
                    //Show Toast Here
                    await Snackbar.Make($"Unable to Remove ({obj.ItemName})", null, "Ok",
                        TimeSpan.FromSeconds(5),
                        new SnackbarOptions
                        {
                            BackgroundColor = Colors.Green,
                            TextColor = Colors.White,
                            CornerRadius = new CornerRadius(5),
                        }).Show();
                }
                else
                {
                    await Snackbar.Make($"Item ({obj.ItemName}) Removed.", null, "Ok",
                        TimeSpan.FromSeconds(5),
                        new SnackbarOptions
                        {
                            BackgroundColor = Colors.Green,
                            TextColor = Colors.White,
                        }).Show();
                    // The list, total, count and draft summary are not changed here. This message
                    // reaches this view model's own DeleteMessagingHandler registration, which
                    // does that work on the main thread.
                    _messenger.Send(new DeleteMessagingHandler<OrderItems>(obj));
                }
            }
        }

        /// <summary>
        /// Resets the screen for a new order. Setting AppId to null makes the next added item
        /// start a fresh order, because the checks for "0" or null and IsNullOrWhiteSpace both
        /// treat it as blank.
        /// </summary>
        private void RemoveAllItems()
        {
            ShowAllItems();
            // Because ShowAllItems ran first, Clear empties the whole order rather than only a
            // filtered view.
            SelectedOrderItems.Clear();
            EnteredTotal = 0;
            EnteredQty = 0;
            SelectedCustomer = new Models.Customer();
            AppId = null;
            // The list is empty at this point, so CalculateTotal returns at once and the 0 set
            // above stands.
            CalculateTotal();
        }

        [RelayCommand]
        public async Task CloseSaving()
        {
            // Removes the top page with animation. SaveOrderLocal pushes SavingPage with this view
            // model.
            await Shell.Current.Navigation.PopAsync(true);
        }

        private async void SaveOrderLocal()
        {
            IsRefreshing = true;
            Message = "Processing Order...";
            SaveOrderText = "Saving Order..Wait..";
            // BuildOrderItemList reads SelectedOrderItems, so the whole order is put back first to
            // keep a search from limiting which lines are sent.
            ShowAllItems();
            if (SelectedOrderItems.Any())
            {
                try
                {
                    // CustomerNotSelected has already shown its alert, so only the label and the
                    // busy flag are reset here.
                    if (CustomerNotSelected())
                    {
                        SaveOrderText = CreateOrderText;
                        IsRefreshing = false;
                        return;
                    }
                    // SavingPage is pushed before the order is sent; this method never pops it.
                    await Shell.Current.Navigation.PushAsync(new SavingPage(this));
                    TblOrderSalesSummary order = new()  //Building The Model
                    {
                        OrderNumber = AppId,
                        CustomerAccount = SelectedCustomer.cust_account,
                        CustomerName = SelectedCustomer.cust_name,
                        Downloaded = false,
                        IsOnline = true,
                        IsProforma = false,
                        OrderAmount = EnteredTotal,
                        Items = BuildOrderItemList(),
                        OrderDate = DateTime.Now,
                        OrderID = 0,
                        OrdertaxAmount = 0,
                        Username = Preferences.Get("salesrep", ""),
                        Till = "TILL1",
                        SalesRepId = 0
                    };


                    var response = await _customerOrderService.SaveOrder(order);
                    if (response.Success)
                    {
                        SaveOrderText = CreateOrderText;//Set the Text to Save Order

                        // The local draft is deleted only after the service reports success.
                        // RemoveAllItems then sets AppId to null, and it is set to "0" just after;
                        // both count as blank to the order-number checks.
                        _ordersService.DeleteOrderSummary(AppId);
                        RemoveAllItems();
                        _toastMessage.ShortToast("Order successfully created.");
                        AppId = "0";
                        EnteredTotal = 0;
                        IsRefreshing = false;
                    }
                    else
                    {
                        SaveOrderText = CreateOrderText;
                        // On a failed save the local draft and the lines are kept, so the order
                        // can be sent again.
                        IsRefreshing = false;

                        await _alertService.ShowAlertAsync("Save Error", response.ErrorMessage, "Ok");
                    }
                }
                catch (Exception exception)
                {
                    SaveOrderText = CreateOrderText;
                    IsRefreshing = false;
                    await _alertService.ShowAlertAsync("Save Error", exception.Message, "Ok");
                }
            }
            else
            {
                SaveOrderText = CreateOrderText;
                IsRefreshing = false;
                await _alertService.ShowAlertAsync("Save Error", "No Items To Save", "Ok");
            }
        }

        private ICollection<TblOrderItems> BuildOrderItemList()
        {
            //Build The Items As Required by the API
            return SelectedOrderItems.Select(item => new TblOrderItems()
            {
                bulkQty = item.Qty,
                BatchNo = "",
                category = 1,
                IsProforma = false,
                IsRegistered = "N",
                IsService = false,
                itemId = item.ItemId,
                OrderNumber = AppId,
                Order_date = DateTime.Now,
                OrderItemsId = 0,
                stk_description = item.ItemName,
                packing = 1,
                shiftID = 0,
                sale_price = item.SalePrice,
                unit = item.Unit,
                tax = "0",
                taxable = "E",
                Pieces = 1,
                quantity = item.Qty
            }).ToList();
        }

        private bool CustomerNotSelected()
        {
            // Both the account and the name must be non-blank; the method shows the alert itself.
            if (string.IsNullOrWhiteSpace(SelectedCustomer.cust_account))
            {
                _alertService.ShowAlert("Error", "Customer not selected!", "OK");
                return true;
            }

            if (string.IsNullOrWhiteSpace(SelectedCustomer.cust_name))
            {
                _alertService.ShowAlert("Error", "Customer not selected!", "OK");
                return true;
            }

            return false;
        }

        private async void LoadOrderedItems()
        {
            // Count runs only after the await, once the stored lines for the current order have
            // replaced SelectedOrderItems.
            SelectedOrderItems = (await GetOrdered()).Item1;
            Count();
        }
    }
}
