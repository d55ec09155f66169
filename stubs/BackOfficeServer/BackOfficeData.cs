// Part of the stand-in for the back-office API: the data file's shape, and the records no app model holds.
using System.Text.Json;
using MimeTor.Models;

namespace BackOfficeServer;

/// <summary>
/// Everything the server answers from: loaded from the data file, then added to by what the app posts.
/// Sales are the app's SaleSummary with their Items (SalesItemView) and PaidVia (Tblpaidvia); the
/// fields derived from a sale (amounts, dates, till, user, location on its lines and payments) are
/// filled in on load.
/// </summary>
public class BackOfficeData
{
    public List<User> Users { get; set; } = [];
    public List<Locations> Locations { get; set; } = [];
    public List<Stores> Stores { get; set; } = [];
    public List<TblAppProfile> SalesReps { get; set; } = [];
    public List<TblAppProfile> SavedProfiles { get; set; } = [];
    public List<Customer> Customers { get; set; } = [];
    public List<StockEntry> StockItems { get; set; } = [];
    public List<Unit> Units { get; set; } = [];
    public List<SaleSummary> Sales { get; set; } = [];
    public List<CreditPayment> CreditPayments { get; set; } = [];
    public List<tblExpenses> Expenses { get; set; } = [];
    public List<Purchase> Purchases { get; set; } = [];
    public List<TblOrderSalesSummary> Orders { get; set; } = [];

    public static BackOfficeData Load(string file)
    {
        var data = JsonSerializer.Deserialize<BackOfficeData>(File.ReadAllText(file),
            new JsonSerializerOptions(JsonSerializerOptions.Web) { ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
        int line = 0, pay = 0;
        foreach (var s in data.Sales)
        {
            var at = s.sales_date;
            s.sales_date = at.Date;
            s.time = at.TimeOfDay;
            s.location = data.Locations.FirstOrDefault(l => l.id_location == s.BranchId)?.location;
            s.cust_name ??= data.Customers.FirstOrDefault(c => c.cust_account == s.cust_account)?.cust_name;
            s.Items ??= [];
            s.PaidVia ??= [];
            foreach (var i in s.Items)
            {
                (i.idsales, i.sales_no, i.sales_date, i.BranchId, i.location) = (++line, s.sales_no, $"{s.sales_date:yyyy-MM-dd}", s.BranchId, s.location);
                i.Total = i.Sales_amount = i.quantity * i.sale_price;
            }
            s.amount = s.Items.Sum(i => i.Total);
            foreach (var p in s.PaidVia)
            {
                (p.ID, p.sales_no, p.sales_date, p.salestime, p.till, p.user_name) = (++pay, s.sales_no, s.sales_date, at, s.till, s.username);
                (p.cust_acc, p.Customer, p.BranchId, p.Sales_amount) = (s.cust_account, s.cust_name, s.BranchId, s.amount);
                p.Total = p.cash + p.mpesa + p.credit + p.card;
            }
        }
        foreach (var line2 in data.Purchases.SelectMany(p => p.Items)) line2.Total = line2.Quantity * line2.stk_cost;
        data.Orders.ForEach(data.Complete);
        return data;
    }

    /// <summary>Numbers an order's lines and fills their totals (and the order's, when it came without one).</summary>
    public void Complete(TblOrderSalesSummary order)
    {
        int n = Orders.SelectMany(o => o.Items ?? []).Select(i => i.OrderItemsId).DefaultIfEmpty().Max();
        foreach (var i in order.Items)
        {
            (i.OrderItemsId, i.OrderNumber) = (++n, order.OrderNumber);
            i.LineTotal = i.quantity * i.sale_price;
        }
        if (order.OrderAmount == 0) order.OrderAmount = order.Items.Sum(i => i.LineTotal);
    }
}

/// <summary>A stock item with the store that holds it (StockItem has no store).</summary>
public class StockEntry : StockItem
{
    public int storeId { get; set; }
}

/// <summary>Credit paid in by a customer.</summary>
public class CreditPayment
{
    public DateTime date { get; set; }
    public string cust_account { get; set; }
    public decimal amount { get; set; }
    public int BranchId { get; set; }
}

/// <summary>A stock purchase with its date and lines (stk_description, Quantity, stk_cost).</summary>
public class Purchase
{
    public string purchase_no { get; set; }
    public DateTime date { get; set; }
    public string supplier_name { get; set; }
    public string username { get; set; }
    public List<PurchaseItemViewModel> Items { get; set; } = [];
}

/// <summary>The server's reply to a save, shaped as the app's ApiResponse.</summary>
public record ApiResponse(bool Success, string ErrorMessage);
