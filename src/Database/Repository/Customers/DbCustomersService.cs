/*
 * Reads and writes Customer rows, plus a name-prefix lookup on TempCustomer, over SQLite
 * connections taken from the ISqlLite dependency service on each call. The synchronous writes find
 * the stored row by CustomerAccount and copy its Id onto the incoming object, so the account
 * rather than the key identifies a customer. Each method opens its own connection and closes it
 * before returning, and results are reported through short or long toast messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MimeTor.Database.Models;
using MimeTor.Services;
using MimeTor.Services.Helper;
using SQLite;

namespace MimeTor.Database.Repository.Customers;

public class DbCustomersService : IDbCustomersService
{
    private readonly IToastMessage _notifyService;
    private SQLiteConnection _connection;

    public DbCustomersService()
    {
        _notifyService = DependencyService.Get<IToastMessage>();
    }

    public async Task<IEnumerable<Customer>> GetCustomerAsync()
    {
        // A fresh async connection for each call; it is closed once the query has read its full
        // list.
        var connection = GetConnectionAsync();
        var customers =
            await connection.QueryAsync<Customer>("Select * from Customer");
        await connection.CloseAsync();

        return customers;
    }

    public bool UpdateCustomer(Customer customer)
    {
        _connection = GetConnection();

        try
        {
            // An account that is not yet stored leaves prev null, so prev.Id throws; the catch
            // then closes the connection, toasts the message and returns false.
            var prev = GetCurrentDetails(_connection,customer.CustomerAccount);
            customer.Id = prev.Id;
            _connection.Update(customer);
            _connection.Close();
            _notifyService.ShortToast("Customer updated Successfully");

            return true;
        }
        catch (Exception ex)
        {
            _connection.Close();
            _notifyService.LongToast(ex.Message);
            return false;
        }
    }

    public bool SaveCustomers(List<Customer> customers)
    {
        _connection = GetConnection();

        try
        {
            foreach (var customer in customers)
            {
                // Upsert by account: a match takes over the stored Id so Update rewrites that row,
                // otherwise Insert adds a new row.
                var prevData = GetCurrentDetails(_connection, customer.CustomerAccount);
                if (prevData!=null)
                {
                    customer.Id = prevData.Id;
                    _connection.Update(customer);
                }
                else
                    _connection.Insert(customer);
            }

            // The loop runs without a transaction, so a failure partway leaves the earlier
            // customers already written.
            _connection.Close();
            _notifyService.ShortToast("customer added Successfully");
        }
        catch (Exception exception)
        {
            _connection.Close();
            _notifyService.LongToast(exception.Message);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Prefix match on the name, returning the first hit or null.
    /// </summary>
    public async Task<TempCustomer> GetTempCustomerAsync(string name)
    {
        var connection = GetConnectionAsync();
        // SQLite appends '%' to name, so "Jo" matches "John" and, because LIKE ignores ASCII case,
        // "joan"; a null name matches nothing.
        var customer = await connection.FindWithQueryAsync<TempCustomer>(
            "Select * from TempCustomer where CustomerName LIKE ? || '%'", name);
        await connection.CloseAsync();
        return customer;
    }

    private Customer GetCurrentDetails(SQLiteConnection connection, string customerAccount)
    {
        return connection.FindWithQuery<Customer>("Select * from Customer where CustomerAccount=?", customerAccount);
    }

    private static SQLiteAsyncConnection GetConnectionAsync()
    {
        return DependencyService.Get<ISqlLite>().GetConnectionAsync();
    }

    private static SQLiteConnection GetConnection()
    {
        return DependencyService.Get<ISqlLite>().GetConnection();
    }
}
