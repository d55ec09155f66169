/*
 * Declares async customer order operations: save an order summary, list orders for a date string,
 * fetch one by order number.
 */
using MimeTor.Models;

namespace MimeTor.Services.Orders
{
    public interface ICustomerOrderService
    {
        Task<MimeTor.Services.Helper.ApiResponse> SaveOrder(TblOrderSalesSummary orderSalesSummary);

        Task<IEnumerable<TblOrderSalesSummary>> GetOrdersByDate(string date);

        Task<TblOrderSalesSummary> GetOrderDetails(string orderNo);
    }
}
