/*
 * Fetches customers asynchronously, either all of them or narrowed by a filter string.
 */
using MimeTor.Models;

namespace MimeTor.Services.Customers;
public interface ICustomersService
{
    Task<IEnumerable<Customer>> GetCustomers();
    Task<IEnumerable<Customer>> GetCustomers(string filter);
}
