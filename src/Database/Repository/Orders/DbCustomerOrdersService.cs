/*
 * Stores order lines and order summaries in SQLite and derives order numbers from the counter in
 * the Numbering table. A line or summary saved with the placeholder "0" gets a number built from
 * the current counter and today's date. The counter moves only when a new summary is inserted or
 * ForwardNumber runs, so lines saved before their summary share the number that summary then
 * receives on the same day. Each method opens and closes its own connection, and most show
 * exceptions as an alert and return a failure value instead of throwing.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using MimeTor.Database.Models;
using MimeTor.Services.Helper;

namespace MimeTor.Database.Repository.Orders;

public class DbCustomerOrdersService : IDbCustomerOrdersService
{
    private readonly IAlertService _notifyService;
    private SQLite.SQLiteConnection _connection;
    private readonly IToastMessage _toastMessage;

    public DbCustomerOrdersService(IAlertService notifyService)
    {
        _notifyService = notifyService;
        _toastMessage = DependencyService.Get<IToastMessage>();
    }

    /// <summary>
    /// Item1 reports success, Item2 is true when the order's existing line for the same ItemId was
    /// updated rather than inserted.
    /// </summary>
    public Tuple<bool, bool> SaveOrderItems(OrderItems item, string appId)
    {
        try
        {
            _connection = Connector.GetConnection();
            // "0" or null means the order has no number yet: e.g. counter 3 gives "O-0003/" plus
            // today's ddMMyy, and the counter is not advanced here.
            item.OrderNumber =appId is "0" or null ? OrderNumber(_connection): appId;
            // Matches on ItemId within the line's own order, so one ItemId keeps a single line per
            // order.
            var exist = _connection.FindWithQuery<OrderItems>("Select * from OrderItems where ItemId=? and OrderNumber=?", item.ItemId, item.OrderNumber);

            if (exist==null)
            {
                _connection.Insert(item);
                _connection.Close();
                _toastMessage.ShortToast($"Item {item.ItemName} added");
                
                return Tuple.Create(true,false);
            }
            else
            {
                // Update replaces every column of the stored line with the incoming values, so Qty
                // is overwritten, not added.
                item.OrderItemId = exist.OrderItemId;
                _connection.Update(item);
                _connection.Close();
                _toastMessage.ShortToast($"Item {item.ItemName} Updated");
                return Tuple.Create(true, true);
            }
        }
        catch (Exception exception)
        {
            _connection?.Close();
            ExceptionDisplay(exception);
            return Tuple.Create(false, false);
        }
    }

    public bool SaveOrderSummary(OrderSummary summary)
    {
        try
        {
            _connection = Connector.GetConnection();

            // Only "0" starts numbering here; a null OrderNumber is kept as is, unlike in
            // SaveOrderItems.
            summary.OrderNumber = summary.OrderNumber == "0" ?OrderNumber(_connection) : summary.OrderNumber;
            var exist = _connection.FindWithQuery<OrderSummary>("Select * from OrderSummary where OrderNumber=?", summary.OrderNumber);

            // A new summary is inserted and the counter then advanced, so the next generated
            // number is one higher; an update leaves the counter alone.
            if (exist == null)
            {
                _connection.Insert(summary);
                //Update the OrderNumber
                _connection.Execute("update Numbering set OrderNumber=OrderNumber+ 1");
            }
            else
            {
                // Reusing the stored OrderId makes Update overwrite that summary row in place.
                summary.OrderId = exist.OrderId;
                _connection.Update(summary);
            }
            
            _connection.Close();
            return true;
        }
        catch (Exception exception)
        {
            _connection?.Close();
            ExceptionDisplay(exception);
            return false;
        }
    }

    public async Task<OrderSummary> OrderSummary(string number)
    {
        try
        {
            var connection = Connector.GetConnectionAsync();
            var res = await connection.FindWithQueryAsync<OrderSummary>("select * from OrderSummary where OrderNumber=?", number);
            await connection.CloseAsync();
            // A missing order yields a blank OrderSummary with OrderId 0 rather than null.
            return res ?? new OrderSummary();
        }
        catch (Exception exception)
        {
            ExceptionDisplay(exception);
            return new OrderSummary();
        }
    }

    public bool DeleteOrderItems()
    {
        try
        {
            _connection = Connector.GetConnection();

            // Clears all lines and all summaries but leaves the Numbering counter unchanged.
            _connection.Execute("delete from OrderItems");
            _connection.Execute("delete from OrderSummary");
            _connection.Close();
            return true;
        }
        catch (Exception exception)
        {
            _connection?.Close();
            ExceptionDisplay(exception);
            return false;
        }
    }

    public bool DeleteOrderItems(int itemId, string orderNumber)
    {
        try
        {
            _connection = Connector.GetConnection();
            // Removes the lines for that ItemId in the given order only, which SaveOrderItems
            // keeps to one line.
            _connection.Execute("delete from OrderItems where ItemId=? and OrderNumber=?", itemId, orderNumber);
            _connection.Close();
            return true;
        }
        catch (Exception exception)
        {
            _connection?.Close();
            ExceptionDisplay(exception);
            return false;
        }
    }

    public bool DeleteOrderSummary(string orderNumber)
    {
        try
        {
            _connection = Connector.GetConnection();
            // The summary goes first and then its lines, as two separate statements on one
            // connection.
            _connection.Execute("delete from OrderSummary where OrderNumber=?", orderNumber);
            _connection.Execute("delete from OrderItems where OrderNumber=?", orderNumber);
            _connection.Close();
            return true;
        }
        catch (Exception exception)
        {
            _connection?.Close();
            ExceptionDisplay(exception);
            return false;
        }
    }

    public async Task<ObservableCollection<OrderItems>> OrderItems(string orderNo)
    {
        try
        {
            var connection = Connector.GetConnectionAsync();
            var res = await connection.QueryAsync<OrderItems>("select * from OrderItems where OrderNumber=?", orderNo);
            await connection.CloseAsync();
            return res == null ? new ObservableCollection<OrderItems>() : new ObservableCollection<OrderItems>(res.ToList());
        }
        catch (Exception exception)
        {
            // Unlike the other methods, a failure here is only written to the console, and the
            // caller gets an empty collection.
            System.Console.WriteLine(exception);
            return new ObservableCollection<OrderItems>();
        }
    }

    public ObservableCollection<OrderSummary> OrderSummary()
    {
        try
        {
            _connection = Connector.GetConnection();
            var query = _connection.Query<OrderSummary>("select * from OrderSummary");
            _connection.Close();
            // The synchronous overload returns every summary wrapped for data binding.
            return query == null ? new ObservableCollection<OrderSummary>() : new ObservableCollection<OrderSummary>(query.ToList());

        }
        catch (Exception exception)
        {
            _connection?.Close();
            ExceptionDisplay(exception);
            return new ObservableCollection<OrderSummary>();
        }
    }

    public async Task<IEnumerable<OrderSummary>> GetOrderSummariesAsync()
    {
        var connection = Connector.GetConnectionAsync();
        var res = await connection.QueryAsync<OrderSummary>("select * from OrderSummary");
        await connection.CloseAsync();
        return res;
    }

    /// <summary>
    /// Advances the counter without saving a summary, so the next generated number moves on even
    /// though nothing was inserted.
    /// </summary>
    public void ForwardNumber()
    {
        _connection = Connector.GetConnection();
        _connection.Execute("update Numbering set OrderNumber=OrderNumber+ 1");
        _connection.Close();
    }

    /// <summary>
    /// Format prefix-NNNN/ddMMyy, e.g. appId "R7" with counter 12 on 5 March 2024 gives
    /// "R7-0012/050324"; an empty or blank appId becomes "O".
    /// </summary>
    public string OrderingId()
    {
        // Reads the counter without advancing it, so repeated calls on one day return the same id.
        var connection = Connector.GetConnection();
        var model = OnNumbering(connection);
        connection.Close();
        // Preferences is the platform key-value store; this prefix can differ from the fixed "O"
        // used by the private OrderNumber, so the two agree only when appId is blank.
        var appId = Preferences.Get("appId","");
        if (string.IsNullOrWhiteSpace(appId)) appId = "O";
        // D4 pads to at least four digits; a counter of 12345 prints in full.
        var id = $"{appId}-{model.OrderNumber:D4}/{DateTime.Now:ddMMyy}";
        return id;
    }

    public Customer FindCustomer(string customerAccount)
    {
        _connection = Connector.GetConnection();
        var res = _connection.FindWithQuery<Customer>("Select * from Customer where CustomerAccount=?", customerAccount);
        _connection.Close();
        return res;
    }

    private void ExceptionDisplay(Exception e)
    {
        _notifyService.ShowAlert(e.Message, "Error", "OK");
    }

    /// <summary>
    /// Builds the stored order number with a fixed "O" prefix, e.g. counter 42 gives "O-0042/"
    /// followed by today's ddMMyy.
    /// </summary>
    private string OrderNumber(SQLite.SQLiteConnection connection)
    {
        var model = OnNumbering(connection);
        var id = $"O-{model.OrderNumber:D4}/{DateTime.Now:ddMMyy}";
        return id;
    }

    private static Numbering OnNumbering(SQLite.SQLiteConnection connection)
    {
        // Takes the first Numbering row; an empty table returns null, and callers then throw when
        // they read OrderNumber.
        var query = connection.FindWithQuery<Numbering>("Select * from Numbering");
        return query;
    }
}
