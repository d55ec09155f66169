/*
 * Contract for the order repository: saving lines and summaries, deleting by item, by order or
 * everything, reading orders back, and generating and advancing order numbers.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using MimeTor.Database.Models;

namespace MimeTor.Database.Repository.Orders;

public interface IDbCustomerOrdersService
{
    Tuple<bool,bool> SaveOrderItems(OrderItems item, string appId);
    bool SaveOrderSummary(OrderSummary summary);
    bool DeleteOrderItems();
    bool DeleteOrderItems(int itemId, string orderNumber);
    bool DeleteOrderSummary(string orderNumber);
    Task<ObservableCollection<OrderItems>> OrderItems(string orderNo);
    Task<OrderSummary> OrderSummary(string number);
    /// <summary>
    /// Overload of the async lookup that synchronously returns all summaries.
    /// </summary>
    ObservableCollection<OrderSummary> OrderSummary();
    Task<IEnumerable<OrderSummary>> GetOrderSummariesAsync();
    void ForwardNumber();
    string OrderingId();
    Customer FindCustomer(string customerAccount);
}
