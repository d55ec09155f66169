/*
 * Loads the customer list for display. LoadAllCustomers, exposed through a generated command,
 * fetches customers from the injected service and replaces the inherited Customers collection,
 * reporting any failure through the alert service.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using MimeTor.Models;
using MimeTor.Services.Customers;
using MimeTor.Services.Helper;

namespace MimeTor.ViewModels
{
   public partial class CustomerListViewModel : BaseViewModel
    {

        private readonly ICustomersService _customersService;
        private readonly IAlertService _notify;

        public CustomerListViewModel(ICustomersService customersService, IAlertService notify)
        {
            _customersService = customersService;
            _notify = notify;
        }

        /// <summary>
        /// The toolkit generates LoadAllCustomersCommand from this method for views to bind to.
        /// </summary>
        [RelayCommand]
        public async Task LoadAllCustomers()
        {
            IsRefreshing = true;
            try
            {
                var customers = await _customersService.GetCustomers();
                // Replaces the whole collection, so the property change notifies bound lists to
                // rebind.
                Customers = new ObservableCollection<Customer>(customers);
                IsRefreshing = false;
            }
            catch (Exception ex)
            {
                // On failure Customers keeps its previous value, and IsRefreshing is cleared only
                // after the alert call completes.
                await _notify.ShowAlertAsync("Error", ex.Message, "OK");
                IsRefreshing = false;
            }
         
        }
    }
}
