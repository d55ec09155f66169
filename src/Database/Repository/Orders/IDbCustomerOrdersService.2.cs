using MimeTor.Database.Models;
using System.Collections.ObjectModel;

namespace MimeTor.Database.Repository.Orders;
public interface IDbCustomerOrdersService
{
    /// <summary>
    /// Returns two flags rather than one, so callers must check both results of the save.
    /// </summary>
    Tuple<bool, bool> SaveOrderItems(OrderItems item, string appId);
    bool SaveOrderSummary(OrderSummary summary);
    Task<OrderSummary> OrderSummary(string number);
    /// <summary>
    /// The overload without an id deletes order items without a filter, unlike the one taking
    /// itemId.
    /// </summary>
    bool DeleteOrderItems();
    bool DeleteOrderItems(int itemId);
    bool DeleteOrderSummary(string orderNumber);
    Task<ObservableCollection<OrderItems>> OrderItemsItems(string orderNo);
    ObservableCollection<OrderSummary> OrderSummary();
    Task<IEnumerable<OrderSummary>> GetOrderSummariesAsync();
    /// <summary>
    /// Advances the stored order number. OrderingId reads the current identifier.
    /// </summary>
    void ForwardNumber();
    string OrderingId();
    Customer FindCustomer(string customerAccount);
}
