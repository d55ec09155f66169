/*
 * Customer store with async reads of all customers or of a temporary customer by name, and
 * synchronous update and bulk save that return success.
 */
using MimeTor.Database.Models;

namespace MimeTor.Database.Repository.Customers;
public interface IDbCustomersService
{
    Task<IEnumerable<Customer>> GetCustomerAsync();
    bool UpdateCustomer(Customer customer);
    bool SaveCustomers(List<Customer> customers);
    Task<TempCustomer> GetTempCustomerAsync(string name);
}
