// Part of the stand-in for the back-office API: the routes the app's services call, answered from the data file.
using System.Globalization;
using System.Web;
using Microsoft.AspNetCore.Http.Features;
using MimeTor.Models;

BackOfficeServer.ServerApp.Build(BackOfficeServer.ServerApp.DataFile(args), null, args).Run();

namespace BackOfficeServer
{
    public static class ServerApp
    {
        /// <summary>The data file named by `--data file` or the first non-option argument; else the sample beside the program.</summary>
        public static string DataFile(string[] args)
        {
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length) return args[i + 1];
                if (!args[i].StartsWith('-')) return args[i];
                if (!args[i].Contains('=')) i++; // skip the option's value
            }
            return Path.Combine(AppContext.BaseDirectory, "sample-data.json");
        }

        /// <summary>
        /// The server, not started: listening on url (else `--urls` in args, else http://127.0.0.1:5080).
        /// The loaded data, with what the app posted, is the singleton BackOfficeData in app.Services.
        /// </summary>
        public static WebApplication Build(string dataFile, string url = null, string[] args = null)
        {
            var builder = WebApplication.CreateSlimBuilder(args ?? []);
            builder.WebHost.UseUrls(url ?? builder.Configuration["urls"] ?? "http://127.0.0.1:5080");
            builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
            var data = BackOfficeData.Load(dataFile);
            builder.Services.AddSingleton(data);
            var app = builder.Build();
            var gate = new SemaphoreSlim(1);
            app.Use(async (ctx, next) => { await gate.WaitAsync(); try { await next(); } finally { gate.Release(); } });
            Map(app, data);
            return app;
        }

        static bool In(DateTime d, DateTime? from, DateTime? to) => (from is null || d.Date >= from.Value.Date) && (to is null || d.Date <= to.Value.Date);
        static string F(DateTime d, string format) => d.ToString(format, CultureInfo.InvariantCulture);
        static string N(decimal v) => v.ToString("0.##", CultureInfo.InvariantCulture);
        static bool Has(string text, string part) => text?.Contains(part ?? "", StringComparison.OrdinalIgnoreCase) == true;

        static void Map(WebApplication app, BackOfficeData d)
        {
            IEnumerable<SaleSummary> Sales(DateTime? from, DateTime? to) => d.Sales.Where(s => In(s.sales_date, from, to));
            IEnumerable<Tblpaidvia> Payments(DateTime? from, DateTime? to) => Sales(from, to).SelectMany(s => s.PaidVia);
            decimal Amount(DateTime from, DateTime to) => Sales(from, to).Sum(s => s.amount);
            DashBoardSalesModel Count(IEnumerable<decimal> v) => new() { Clients = v.Count(), SalesAmount = v.Sum() };
            DashBoardSalesModel Part(DateTime day, Func<Tblpaidvia, decimal> part) => Count(Payments(day, day).Select(part).Where(v => v > 0).ToList());
            MonthTotalVm Period(DateTime from, DateTime to, bool oneDay)
            {
                var sales = Sales(from, to).ToList();
                var amount = sales.Sum(s => s.amount);
                return new() { Year = from.Year, month = from.Month, amount = amount, amt = N(amount), m = F(from, "MMM"), monthYear = F(from, "MMM yyyy"),
                    Customer = sales.Count, Clients = $"{sales.Count}", sales_date = F(from, "yyyy-MM-dd"), Day = oneDay ? $"{from.Day}" : null };
            }
            IEnumerable<StockEntry> Stock(int? storeId) => d.StockItems.Where(i => !i.IsService && (storeId is null || i.storeId == storeId));
            IEnumerable<SalesItemView> PerItem(DateTime? from, DateTime? to, int? branch) => Sales(from, to).SelectMany(s => s.Items)
                .Where(i => branch is null || i.BranchId == branch).GroupBy(i => (i.stk_code, i.Item)).Select(g => new SalesItemView
                {
                    idsales = g.First().idsales, stk_code = g.Key.stk_code, Item = g.Key.Item, quantity = g.Sum(i => i.quantity), Total = g.Sum(i => i.Total),
                    sale_price = Math.Round(g.Sum(i => i.Total) / g.Sum(i => i.quantity), 2), cost_price = Math.Round(g.Sum(i => i.quantity * i.cost_price) / g.Sum(i => i.quantity), 2),
                    Sales_amount = g.Sum(i => i.Total), BranchId = branch ?? 0, location = string.Join(", ", g.Select(i => i.location).Distinct()), IsService = g.First().IsService,
                });
            IEnumerable<ReportsSalesByItemProfit> Profit(DateTime? from, DateTime? to, int? branch) => PerItem(from, to, branch).Select(i =>
            {
                var cost = i.quantity * i.cost_price;
                return new ReportsSalesByItemProfit { stk_description = i.Item, quantity = i.quantity, totalcost = cost, totalselling = i.Total, Diffrence = i.Total - cost,
                    averagemargin = i.Total == 0 ? 0 : Math.Round((i.Total - cost) * 100 / i.Total, 2), Location = i.location };
            });
            IEnumerable<TblAppProfile> Find(List<TblAppProfile> list, string appId) => list.Where(p => string.Equals(p.SalesAppId, appId, StringComparison.OrdinalIgnoreCase));

            // Admin, branches, stores
            app.MapGet("api/admin/date/v1", () => DateTime.Now);
            app.MapGet("api/admin/getall/v1", () => d.Users);
            app.MapGet("api/branch/getall/v1", () => d.Locations);
            app.MapGet("api/store/stores/getall/v1", () => d.Stores);

            // Profiles: a sales rep's (from the data file), a device's saved one, saving one
            app.MapGet("api/profile/salesrep/{appId}/v1", (string appId) => Find(d.SalesReps, appId).FirstOrDefault() ?? new TblAppProfile());
            app.MapGet("api/profile/{appId}/v1", (string appId) => Find(d.SavedProfiles, appId).FirstOrDefault() ?? new TblAppProfile());
            app.MapPost("api/profile/insert/v1", (TblAppProfile p) =>
            {
                if (!Find(d.SalesReps, p.SalesAppId).Any()) return new ApiResponse(false, $"Sales app id '{p.SalesAppId}' is not known.");
                d.SavedProfiles.RemoveAll(x => string.Equals(x.SalesAppId, p.SalesAppId, StringComparison.OrdinalIgnoreCase));
                p.Id = d.SavedProfiles.Select(x => x.Id).DefaultIfEmpty().Max() + 1;
                d.SavedProfiles.Add(p);
                return new ApiResponse(true, "");
            });

            // Customers
            app.MapGet("api/customer/all/v1", () => d.Customers);
            app.MapGet("api/customer/byname/{filter}/v1", (string filter) => d.Customers.Where(c => Has(c.cust_name, filter)));

            // Inventory and units
            app.MapGet("api/inventory/getall/v1", () => d.StockItems.Select(i => (StockItem)i));
            app.MapGet("api/inventory/getall/{filter}/v1", (string filter) => d.StockItems.Where(i => Has(i.stk_description, filter)).Select(i => (StockItem)i));
            app.MapPost("api/inventory/insert/v1", (List<StockEntry> items) =>
            {
                if (items.Any(i => string.IsNullOrWhiteSpace(i.stk_description)))
                    return Results.Json("Every stock item needs a description.", statusCode: 400);
                int replaced = 0;
                foreach (var item in items)
                {
                    int at = d.StockItems.FindIndex(x => x.stock_itemid == item.stock_itemid);
                    if (at < 0) { d.StockItems.Add(item); continue; }
                    if (item.storeId == 0) item.storeId = d.StockItems[at].storeId;
                    d.StockItems[at] = item;
                    replaced++;
                }
                return Results.Json($"Saved {items.Count} stock items ({items.Count - replaced} added, {replaced} replaced).");
            });
            app.MapGet("api/inventory/units/getall/v1", () => d.Units);
            app.MapPost("api/inventory/units/insert/v1", (List<Unit> units) =>
            {
                int replaced = units.Sum(u => d.Units.RemoveAll(x => x.id_unit == u.id_unit));
                d.Units.AddRange(units);
                return Results.Json($"Saved {units.Count} units ({units.Count - replaced} added, {replaced} replaced).");
            });

            // Orders
            app.MapPost("api/customer/order/insert/v1", (TblOrderSalesSummary o) =>
            {
                var error = o.Items is null || o.Items.Count == 0 ? "The order has no lines."
                    : string.IsNullOrWhiteSpace(o.CustomerAccount) || string.IsNullOrWhiteSpace(o.CustomerName) ? "The order has no customer."
                    : string.IsNullOrWhiteSpace(o.OrderNumber) ? "The order has no number."
                    : d.Orders.Any(x => x.OrderNumber == o.OrderNumber) ? $"Order {o.OrderNumber} is already stored." : null;
                if (error != null) return new ApiResponse(false, error);
                o.OrderID = d.Orders.Select(x => x.OrderID).DefaultIfEmpty().Max() + 1;
                d.Complete(o);
                d.Orders.Add(o);
                return new ApiResponse(true, "");
            });
            app.MapGet("api/customer/order/bydate/{date}/v1", (DateTime date) => d.Orders.Where(o => o.OrderDate.Date == date.Date));
            app.MapGet("api/customer/order/details/{orderNo}/v1", (HttpContext ctx) =>
            {
                // Kestrel leaves %2F encoded in the path, so the number is decoded here from the raw target.
                var raw = ctx.Features.Get<IHttpRequestFeature>().RawTarget.Split('?')[0].Split('/');
                var number = HttpUtility.UrlDecode(raw[^2]);
                var order = d.Orders.FirstOrDefault(o => o.OrderNumber == number);
                return order is null ? Results.Text("null", "application/json", statusCode: 404) : Results.Json(order);
            });

            // Dashboard for one day
            app.MapGet("api/dashboard/sales/{date}/v1", (DateTime date) => Count(Sales(date, date).Select(s => s.amount).ToList()));
            app.MapGet("api/dashboard/sales/cash/{date}/v1", (DateTime date) => Part(date, p => p.cash));
            app.MapGet("api/dashboard/sales/mpesa/{date}/v1", (DateTime date) => Part(date, p => p.mpesa));
            app.MapGet("api/dashboard/sales/credit/{date}/v1", (DateTime date) => Part(date, p => p.credit));
            app.MapGet("api/dashboard/sales/cashin/{date}/v1", (DateTime date) => Count(d.CreditPayments.Where(c => In(c.date, date, date)).Select(c => c.amount).ToList()));
            app.MapGet("api/dashboard/stock/purchase/{date}/v1", (DateTime date) => Count(d.Purchases.Where(p => In(p.date, date, date)).Select(p => p.Items.Sum(i => i.Total)).ToList()));
            app.MapGet("api/dashboard/sales/annual/{date}/v1", (DateTime date) =>
                Enumerable.Range(1, 12).Select(m => new DateTime(date.Year, m, 1)).Select(f => Period(f, f.AddMonths(1).AddDays(-1), false)));
            app.MapGet("api/dashboard/sales/monthly/summary/{date}/v1", (DateTime date) =>
                Enumerable.Range(1, DateTime.DaysInMonth(date.Year, date.Month)).Select(day => new DateTime(date.Year, date.Month, day)).Select(f => Period(f, f, true)));
            app.MapGet("api/dashboard/sales/weekly/{date}/v1", (DateTime date) =>
            {
                // Weeks run Monday to Sunday, cut at the month's ends.
                var weeks = new List<WeeklySalesVm>();
                var last = new DateTime(date.Year, date.Month, 1).AddMonths(1).AddDays(-1);
                for (var from = new DateTime(date.Year, date.Month, 1); from <= last;)
                {
                    var to = from.AddDays(6 - ((int)from.DayOfWeek + 6) % 7);
                    if (to > last) to = last;
                    weeks.Add(new() { WeekNumber = weeks.Count + 1, Week = $"{F(from, "dd MMM")} - {F(to, "dd MMM")}", amount = Amount(from, to), sales_date = F(from, "yyyy-MM-dd") });
                    from = to.AddDays(1);
                }
                return weeks;
            });
            app.MapGet("api/dashboard/sales/daily/{date}/v1", (DateTime date) => Enumerable.Range(0, 7)
                .Select(i => date.Date.AddDays(i - ((int)date.DayOfWeek + 6) % 7))
                .Select(day => new DailySalesVm { Day = F(day, "ddd"), amount = Amount(day, day), sales_date = F(day, "yyyy-MM-dd") }));
            app.MapGet("api/stock/value/v1", () => new tblInventory
            {
                costTotal = Stock(null).Sum(i => (i.quantity ?? 0) * i.stk_cost_price),
                sellingTotal = Stock(null).Sum(i => (i.quantity ?? 0) * i.stk_sale_price_one),
                Quantity = N(Stock(null).Sum(i => i.quantity ?? 0)),
            });
            app.MapGet("api/dashboard/stock/purchase/summary/{date}/v1", (DateTime date) => d.Purchases.Where(p => In(p.date, date, date)).Select(p =>
                new PurchasesummaryViewModel { purchase_no = p.purchase_no, supplier_name = p.supplier_name, username = p.username, purchases_amount = p.Items.Sum(i => i.Total) }));
            app.MapGet("api/dashboard/stock/purchase/items/{date}/v1", (DateTime date) => d.Purchases.Where(p => In(p.date, date, date)).SelectMany(p => p.Items));

            // Reports
            app.MapGet("api/sales/getbydate/{date}/v1", (DateTime date) => Sales(date, date));
            app.MapGet("api/sales/bypayment/bydate/v1", (DateTime? dateFrom, DateTime? dateTo) => Payments(dateFrom, dateTo));
            app.MapGet("api/sales/bypayment/bydate/user/v1", (DateTime? dateFrom, DateTime? dateTo, string user) =>
                Payments(dateFrom, dateTo).Where(p => string.Equals(p.user_name, user, StringComparison.OrdinalIgnoreCase)));
            app.MapGet("api/sales/getall/byitems/v1", (DateTime? dateFrom, DateTime? dateTo) => PerItem(dateFrom, dateTo, null));
            app.MapGet("api/sales/getall/byitems/location/v1", (DateTime? dateFrom, DateTime? dateTo, int locationId) => PerItem(dateFrom, dateTo, locationId));
            app.MapGet("api/sales/items/profit/bydate/v1", (DateTime? dateFrom, DateTime? dateTo) => Profit(dateFrom, dateTo, null));
            app.MapGet("api/sales/items/profit/bylocation/v1", (DateTime? dateFrom, DateTime? dateTo, int locationId) => Profit(dateFrom, dateTo, locationId));
            app.MapGet("api/stock/value/items/v1", (int? location, string item) => Stock(location).Where(i => string.IsNullOrEmpty(item) || Has(i.stk_description, item)).Select(i =>
                new tblInventory
                {
                    description = i.stk_description, Quantity = N(i.quantity ?? 0), CostPrice = N(i.stk_cost_price), SellingPrice = N(i.stk_sale_price_one),
                    costvalue = (i.quantity ?? 0) * i.stk_cost_price, SalesValue = (i.quantity ?? 0) * i.stk_sale_price_one, StoreId = i.storeId,
                }));
            app.MapGet("api/expenses/getall/bydate/v1", (DateTime? dateFrom, DateTime? dateTo) => d.Expenses.Where(e => In(e.date, dateFrom, dateTo)));
            app.MapGet("api/expenses/getall/location/v1", (DateTime? dateFrom, DateTime? dateTo, int locationId) =>
                d.Expenses.Where(e => In(e.date, dateFrom, dateTo) && e.BranchId == locationId));
            app.MapGet("api/sales/report/pl/v1", (DateTime? dateFrom, DateTime? dateTo) =>
            {
                var lines = Sales(dateFrom, dateTo).SelectMany(s => s.Items).ToList();
                decimal sales = lines.Where(i => !i.IsService).Sum(i => i.Total), services = lines.Where(i => i.IsService).Sum(i => i.Total);
                decimal cofg = lines.Where(i => !i.IsService).Sum(i => i.quantity * i.cost_price);
                var accounts = d.Expenses.Where(e => In(e.date, dateFrom, dateTo)).GroupBy(e => e.expenses).Select(g => (account: g.Key, amount: g.Sum(e => e.amount))).ToList();
                decimal expenses = accounts.Sum(a => a.amount);
                PlViewModel Row(string account, string type, decimal amount) => new()
                {
                    chartofaccount = account, account = account, TYPE = type, amount = amount, sales = sales, servicessales = services, cofg = cofg,
                    expenses = expenses, Gross = sales + services - cofg, difference = sales + services - cofg - expenses,
                };
                return new[] { Row("INVENTORY SALES", "INCOME", sales), Row("SERVICES INCOME", "INCOME", services), Row("COST OF GOODS SOLD", "COST OF SALES", cofg) }
                    .Concat(accounts.Select(a => Row(a.account, "EXPENSES", a.amount)));
            });
            IEnumerable<TblStoreItems> StoreStock(int? storeId) => Stock(storeId).Select(i => new TblStoreItems
            {
                itemid = i.stock_itemid, storeId = i.storeId, StoreItemId = i.stk_code, stk_description = i.stk_description, Packing = i.packing ?? 1,
                quantity = i.quantity ?? 0, costPrice = i.stk_cost_price, storeName = d.Stores.FirstOrDefault(s => s.storeid == i.storeId)?.storeName,
            });
            app.MapGet("api/store/inventories/getall/v1", () => StoreStock(null));
            app.MapGet("api/store/inventories/getall/{storeId}/v1", (int storeId) => StoreStock(storeId));
        }
    }
}

namespace SQLite
{
    /// <summary>The one sqlite-net attribute the linked app models use; here it marks nothing.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    internal sealed class IgnoreAttribute : Attribute { }
}
