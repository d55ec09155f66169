/*
 * Declares the data shapes the app passes around. Entity classes carry attributes that give table
 * and column names, primary keys, database-generated identities, required fields, maximum text
 * lengths and date-only columns. Plain classes carry date-range and stock requests, dashboard
 * totals and report rows. Some types nest others: SaleSummary holds its SalesItemView lines and
 * Tblpaidvia payment records, TblOrderSalesSummary holds its TblOrderItems, and PlViewModel holds
 * a collection of its own type. There are no methods; apart from a few read-only properties that
 * format or convert other fields, every value is set and read by callers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MimeTor.Models
{
    /// <summary>
    /// The Table attribute sets the stored table name to customer, which differs in case from the
    /// class name.
    /// </summary>
    [Table("customer")]
    public class Customer
    {
        /// <summary>
        /// Key with the Identity option makes ID the primary key, and the database assigns its
        /// value on insert, so a new customer is saved with ID left at zero.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        /// <summary>
        /// Required rejects null and, by default, empty or whitespace-only text, and StringLength
        /// rejects more than 45 characters, so the category must be 1 to 45 characters to pass
        /// validation.
        /// </summary>
        [Required]
        [StringLength(45)]
        public string id_cust_cat { get; set; }

        /// <summary>
        /// Starts as an empty string rather than null, so a new instance has a non-null account
        /// before one is assigned.
        /// </summary>
        [StringLength(50)]
        public string cust_account { get; set; } = "";

        /// <summary>
        /// The empty-string default still fails Required, because empty strings are rejected by
        /// default, so a real name must be assigned before validation passes.
        /// </summary>
        [Required]
        [StringLength(100)]
        public string cust_name { get; set; } = "";

        /// <summary>
        /// The date is held as text of up to 20 characters, not as a DateTime, so its format
        /// depends on whoever writes it.
        /// </summary>
        [StringLength(20)]
        public string date { get; set; }

        /// <summary>
        /// Required and capped at 10 characters, so an 11-character number, such as one with an
        /// added prefix digit, fails StringLength.
        /// </summary>
        [Required]
        [StringLength(10)]
        public string cust_tel { get; set; }

        [StringLength(45)]
        public string cust_gender { get; set; }

        [StringLength(100)]
        public string cust_email { get; set; }

        /// <summary>
        /// Defaults to an empty string and is limited to 11 characters.
        /// </summary>
        [StringLength(11)]
        public string cust_pin { get; set; } = "";

        /// <summary>
        /// Both credit amounts are nullable, so null (not set) is distinct from a limit or balance
        /// of zero.
        /// </summary>
        public decimal? cust_credit_limit { get; set; }

        public decimal? remaining_credit { get; set; }

        [StringLength(250)]
        public string owner_name { get; set; }

        [StringLength(45)]
        public string id_no { get; set; }

        [StringLength(45)]
        public string card_number { get; set; }

        /// <summary>
        /// type is required, so an empty value fails validation even though the property has no
        /// default.
        /// </summary>
        [Required]
        [StringLength(45)]
        public string type { get; set; }

        /// <summary>
        /// route and creditDays are nullable, while salesRep is a plain int that reads zero until
        /// set.
        /// </summary>
        public int? route { get; set; }

        public int? creditDays { get; set; }

        public int salesRep { get; set; }

        public string Location { get; set; }

        public bool CheckCrLimit { get; set; }

        public bool EarnPoints { get; set; }
        public bool DailyCredit { get; set; }
        public bool AllowCreditSales { get; set; }
        public string OwnerTel { get; set; }
        public string OwnerIdNo { get; set; }
        public string OwnerPin { get; set; }
        public int idloyalty_Points { get; set; }

        [Required]
        [StringLength(45)]
        public string loyalty_card { get; set; }

        /// <summary>
        /// TypeName date makes the column a date-only type, so only the calendar part of
        /// enroll_date has a place in that column.
        /// </summary>
        [Column(TypeName = "date")]
        public DateTime enroll_date { get; set; }
        public string ErrorMessage { get; set; } = "";
        public decimal? points_acquired { get; set; }

        /// <summary>
        /// Nullable and date-only, so a customer who has never earned points can have no last point
        /// date at all.
        /// </summary>
        [Column(TypeName = "date")]
        public DateTime? last_point_date { get; set; }
        public int card_status { get; set; }
        public string RegNo { get; set; }
        public bool MonitorCreditDays { get; set; }
        public bool AllowDropCoins { get; set; }

        public bool HasPrivateDiscount { get; set; }
        /// <summary>
        /// A plain decimal that reads zero until set, whatever HasPrivateDiscount holds; the two
        /// values are separate fields.
        /// </summary>
        public decimal PrivateDiscount { get; set; }
        public bool RequireInvoiceComment { get; set; }
        
        public string Terms { get; set; }
        public string sales_rep_name { get; set; }

        public string QbSync { get; set; }
        public string HsCode { get; set; }
    }

    /// <summary>
    /// Holds a client count and a sales total for a dashboard figure.
    /// </summary>
    public class DashBoardSalesModel
    {
        public int Clients { get; set; }
        public decimal SalesAmount { get; set; }
    }

    /// <summary>
    /// Carries the range bounds as strings, unlike DateRequestD, which uses DateTime, so callers
    /// must format and parse the text themselves.
    /// </summary>
    public class DateRequest
    {
        public string dateFrom { get; set; }
        public string dateTo { get; set; }
    }

    /// <summary>
    /// Pairs a date range with a user name; DateRequest is null until assigned.
    /// </summary>
    public class DateRequestUser
    {
        public DateRequest DateRequest { get; set; }
        public string User { get; set; }
    }

    /// <summary>
    /// Item and Price default to empty strings while UploadDate has no default, and Location is an
    /// int that reads zero until set.
    /// </summary>
    public class StockRequest
    {
        public string UploadDate { get; set; }
        public int Location { get; set; }
        public string Item { get; set; } = "";
        public string Price { get; set; } = "";
    }
    public class DateRequestD
    {
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
    }

    /// <summary>
    /// id_location is an identity key generated by the database on insert.
    /// </summary>
    public class Locations
    {
         [Key]
         [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int id_location { get; set; }  

        /// <summary>
        /// Column gives the column name location explicitly; Required and StringLength allow 1 to
        /// 255 characters.
        /// </summary>
        [Column("location")]
        [Required]
        [StringLength(255)]
        public string location { get; set; }
        public bool IsActive { get; set; }
        public string ErrorMessage { get; set; } = "";
    }

    /// <summary>
    /// Report row that holds both a numeric amount and a separate text amt, and an int Customer
    /// alongside a text Clients.
    /// </summary>
    public class MonthTotalVm
    {
        public int Year { get; set; }
        public int month { get; set; }
        public decimal amount { get; set; }
        public string amt { get; set; }
        public string m { get; set; }
        public string monthYear { get; set; }
        public int Customer { get; set; }
        public string Clients { get; set; }
        public string sales_date { get; set; }
        public string Day { get; set; }
    }

    /// <summary>
    /// One row per day: a label, a total and the sales date as text.
    /// </summary>
    public class DailySalesVm
    {
        public string Day { get; set; }
        public decimal amount { get; set; }
        public string sales_date { get; set; }

    }

    /// <summary>
    /// Holds a numeric WeekNumber and a text Week label together with the week's total.
    /// </summary>
    public class WeeklySalesVm
    {
        public int WeekNumber { get; set; }
        public string Week { get; set; }
        public decimal amount { get; set; }
        public string sales_date { get; set; }
    }

    /// <summary>
    /// Profit-and-loss row whose decimal totals read zero until set.
    /// </summary>
    public class PlViewModel
    {
        public string chartofaccount { get; set; }
        public string TYPE { get; set; }
        public string account { get; set; }
        public decimal amount { get; set; }
        public decimal sales { get; set; }
        public decimal servicessales { get; set; }
        public decimal cofg { get; set; }
        public decimal expenses { get; set; }
        public decimal difference { get; set; }
        public decimal Gross { get; set; }
        /// <summary>
        /// A nested collection of the same row type; it is null until assigned, so readers must
        /// check it before enumerating.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<PlViewModel> ExpensesList { get; set; }
    }

    /// <summary>
    /// One purchased item line with its quantity, unit cost and total.
    /// </summary>
    public class PurchaseItemViewModel
    {
        public string stk_description { get; set; }
        public decimal Quantity { get; set; }
        public decimal stk_cost { get; set; }
        public decimal Total { get; set; }
    }
    public class PurchasesummaryViewModel
    {
        public string purchase_no { get; set; }
        public string supplier_name { get; set; }
        public decimal purchases_amount { get; set; }
        public string username { get; set; }
    }

    /// <summary>
    /// Row of a sales-by-item profit report; Diffrence is used by that spelling.
    /// </summary>
    public class ReportsSalesByItemProfit
    {
        public string stk_description { get; set; }
        public decimal quantity { get; set; }
        public decimal totalcost { get; set; }
        public decimal totalselling { get; set; }
        public decimal averagemargin { get; set; }
        public decimal Diffrence { get; set; }
        public string Location { get; set; }
    }

    /// <summary>
    /// idsales is marked as the key of this sales line.
    /// </summary>
    public class SalesItemView
    {
        [Key]
        public int idsales { get; set; }
        public string sales_no { get; set; }
        public string stk_code { get; set; }
        public string Item { get; set; }
        public decimal quantity { get; set; }
        public int Pieces { get; set; }
        public string sales_date { get; set; }
        public decimal tax { get; set; }
        public string taxable { get; set; }
        public decimal cost_price { get; set; }
        public decimal sale_price { get; set; }
        public decimal sale_price_2 { get; set; }
        public string cartegory { get; set; }
        /// <summary>
        /// cash_given is text while the sale amounts on this class are decimals.
        /// </summary>
        public string cash_given { get; set; }
        public int returned { get; set; }
        public string month { get; set; }
        public int ph { get; set; }
        public string IsRegistered { get; set; }
        public decimal Sales_amount { get; set; }
        public int shiftID { get; set; }
        public string unit { get; set; }
        public string packing { get; set; }
        public decimal bulkQty { get; set; }
        public bool uploaded { get; set; }
        public decimal topup { get; set; }
        public bool isMoved { get; set; }
        public bool IsService { get; set; }
        public bool IsWeighed { get; set; }
        public string SerialNo { get; set; }
        public int WholeSaleId { get; set; }
        public int BranchId { get; set; }
        public string location { get; set; }

        public decimal Total { get; set; }
        public decimal Levy { get; set; }
        public string SessionId { get; set; }

        public decimal Discount { get; set; }
        public string IsSez { get; set; }
    }

    /// <summary>
    /// Header of one sale; sales_date is a DateTime and the clock time is also held separately in
    /// time as a TimeSpan.
    /// </summary>
    public class SaleSummary
    {
        [Key]
        public int idsale_summary { get; set; }

        [StringLength(20)]
        public string sales_no { get; set; }

        public DateTime sales_date { get; set; }

        [StringLength(10)]
        public string till { get; set; }

        [StringLength(50)]
        public string cust_account { get; set; }

        [StringLength(100)]
        public string cust_name { get; set; }

        public decimal amount { get; set; }

        [StringLength(45)]
        public string username { get; set; }

        [StringLength(50)]
        public string mode_of_pay_cash { get; set; }
        public TimeSpan time { get; set; }
        public bool isServiceSale { get; set; }
        public string ErrorMessage { get; set; }

        public decimal VatableAmt { get; set; }
        public decimal LevyAmt { get; set; }
        /// <summary>
        /// Items and PaidVia are typed as IEnumerable, so if a deferred sequence is assigned, each
        /// enumeration runs it again; both are null until assigned.
        /// </summary>
        public IEnumerable<SalesItemView> Items { get; set; }
        public IEnumerable<Tblpaidvia> PaidVia { get; set; }
        public string SessionId { get; set; }
        public decimal TaxTotal { get; set; }
        public bool RemoteUpload { get; set; }
        public int BranchId { get; set; }
        public string location { get; set; }
    }

    public class SampleItem
    {
        public string Title { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// Key, Column and Identity make stock_itemid a database-generated primary key.
    /// </summary>
    public class StockItem
    {
        [Key]
        [Column]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int stock_itemid { get; set; }

        [StringLength(20)]
        public string stk_code { get; set; }

        public int stk_cat_name { get; set; }

        [StringLength(250)]
        public string stk_description { get; set; }

        public decimal? quantity { get; set; }

        [StringLength(20)]
        public string uom { get; set; }

        public decimal stk_sale_price_one { get; set; }

        public decimal stk_sale_price_two { get; set; }

        public decimal stk_min_price { get; set; }

        public decimal stk_cost_price { get; set; }

        /// <summary>
        /// tax_code must be present and at most 5 characters.
        /// </summary>
        [Required]
        [StringLength(5)]
        public string tax_code { get; set; }


        public int local_stk { get; set; }

        [StringLength(15)]
        public string alt_code1 { get; set; }

        [StringLength(15)]
        public string alt_code2 { get; set; }

        [StringLength(15)]
        public string alt_code3 { get; set; }

        public decimal reorder { get; set; }

        public decimal minimum_wholesale_qty { get; set; }

        public int isallowed { get; set; }

        [Column(TypeName = "date")]
        public DateTime? lastdate { get; set; }

        public int istaken { get; set; }

        [StringLength(20)]
        public string supplieracc { get; set; }

        /// <summary>
        /// The quarter and half price flags are nullable ints rather than bools, each paired with a
        /// nullable price.
        /// </summary>
        public int? hasQuarterPrice { get; set; }

        public decimal? quarterPrice { get; set; }

        public int? hasHalfPrice { get; set; }

        public decimal? HalfPrice { get; set; }

        public decimal? Discount { get; set; }

        public int? packing { get; set; }

        public decimal? average_cost { get; set; }

        public string IsRegistered { get; set; }
        public decimal promoPrice { get; set; }
        public decimal? BulkQuantity { get; set; }
        public string purchaseUnit { get; set; }
        public decimal SpecialPrice { get; set; }
        public int? isInHouse { get; set; }
        public int? isActive { get; set; }


        [StringLength(15)]
        public string alt_code4 { get; set; }

        [StringLength(15)]
        public string alt_code5 { get; set; }

        public bool CodePrice { get; set; }
        public decimal PreviousCost { get; set; }
        public string LastUpdateId { get; set; }

        public bool ReceipeQuantity { get; set; }
        public decimal StoreQuantity { get; set; }
        public bool IsRawMaterial { get; set; }
        public bool CanBeSold { get; set; }
        public int OrderUnit { get; set; }

        public bool TrackBatches { get; set; }
        public string BatchNo { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public decimal wholesaleQty { get; set; }

        public bool IsWeighed { get; set; }

        public bool SecondaryUnit { get; set; }
        public int Pieces { get; set; }
        public int SubCategoryId { get; set; }
        public bool IsStockPart { get; set; }
        public bool IsService { get; set; }
        public bool IsShippingFee { get; set; }
        public string HsCode { get; set; }
        public bool TrackSerialNo { get; set; }
        public bool Levy { get; set; }
        public bool AllowDecimalSales { get; set; }
        /// <summary>
        /// The sqlite-net Ignore attribute leaves Unit out of the SQLite table mapping, so it is
        /// neither stored nor loaded there; Uploaded and ErrorMessage below are treated the same
        /// way.
        /// </summary>
        [SQLite.Ignore]
        public string Unit { get; set; }
        public bool IsAssembled { get; set; }
        [SQLite.Ignore]
        public bool Uploaded { get; set; }
        [SQLite.Ignore]
        public string ErrorMessage { get; set; }
        /// <summary>
        /// Read-only text built from the first sale price and uom; for a price of 120.50 and a uom
        /// of PCS it reads "Price:  120.50 (PCS)", with two spaces after the colon, and the number
        /// is formatted by the current culture.
        /// </summary>
        public string Price => $"Price:  {this.stk_sale_price_one} ({this.uom})";
        public string OrderNumber { get; set; }
        public bool IsBeingDraggedOver { get; set; }
        public bool Archived { get; set; }
        public decimal EnteredQty { get; set; }
    }

    /// <summary>
    /// storeid is a generated identity key, while Uploaded is an int and OfflineId is a separate
    /// int identifier.
    /// </summary>
    public class Stores
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int storeid { get; set; }
        public string storeName { get; set; }
        public string storedesc { get; set; }
        public int Uploaded { get; set; }
        public int OfflineId { get; set; }
    }

    /// <summary>
    /// App profile whose defaults make a new instance active, of app type PosSales, with dashboard
    /// and reports shown and a fixed CurrentVersion string.
    /// </summary>
    public class TblAppProfile
    {
        public int Id { get; set; }
        public string SalesAppId { get; set; } = "";
        public string Alias { get; set; } = "";

        public string sales_rep_name { get; set; } = "";
        public string AppType { get; set; } = "PosSales";
        public bool AppOrdering { get; set; }
        public string CurrentVersion { get; set; } = "V1.0.0.0.2";
        public bool ShowDashboard { get; set; } = true;
        public bool ShowReports { get; set; } = true;
        public bool IsActive { get; set; } = true;
        public string BaseUri { get; set; } = "";
        /// <summary>
        /// CreatedDate has no default, so it holds DateTime.MinValue until set.
        /// </summary>
        public DateTime CreatedDate { get; set; }
        /// <summary>
        /// Read-only label joining rep name, app id and alias: rep North, id A7 and alias Till2
        /// give "North | A7(Till2)"; with the empty defaults it reads " | ()".
        /// </summary>
        public string SalesRep => $"{sales_rep_name} | {SalesAppId}({Alias})";
        /// <summary>
        /// Null until assigned.
        /// </summary>
        public ObservableCollection<string> AppTypes { get; set; }
    }

    /// <summary>
    /// Holds both an int identity key id_expenses and a separate text idexpenses.
    /// </summary>
    public class tblExpenses
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int id_expenses { get; set; }
        public string idexpenses { get; set; }
        public DateTime date { get; set; }
        public string expenses { get; set; }
        public decimal amount { get; set; }
        public string username { get; set; }
        public int expensetype { get; set; }
        public bool isPaid { get; set; }

        /// <summary>
        /// isInventory and UseLocation are ints rather than bools, while isPaid, QbSync and
        /// Uploaded are bools.
        /// </summary>
        public int isInventory { get; set; }
        public int UseLocation { get; set; }
        public bool QbSync { get; set; }
        public int PayingAccount { get; set; }
        public string Supplier { get; set; }
        public int BranchId { get; set; }
        public bool Uploaded { get; set; }
    }
    /// <summary>
    /// Quantity and the unit prices are text, while the totals and values are decimals.
    /// </summary>
    public class tblInventory
    {
        public decimal costTotal { get; set; }
        public decimal sellingTotal { get; set; }
        public string Quantity { get; set; }
        public string CostPrice { get; set; }
        public string SellingPrice { get; set; }
        public string description { get; set; }
        public decimal SalesValue { get; set; }
        public decimal costvalue { get; set; }
        public int StoreId { get; set; }
    }
    /// <summary>
    /// OrderItemsId is a database-generated identity key for one order line.
    /// </summary>
    public class TblOrderItems
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int OrderItemsId { get; set; }
        public string OrderNumber { get; set; }
        public int itemId { get; set; }
        public string stk_description { get; set; }
        public decimal quantity { get; set; }
        public DateTime Order_date { get; set; }
        public string tax { get; set; }
        public string taxable { get; set; }
        public decimal sale_price { get; set; }
        public int category { get; set; }
        public int shiftID { get; set; }
        public string unit { get; set; }
        public int packing { get; set; }
        public decimal bulkQty { get; set; }
        /// <summary>
        /// IsRegistered is text and defaults to N.
        /// </summary>
        public string IsRegistered { get; set; } = "N";
        public bool IsProforma { get; set; }
        public string BatchNo { get; set; }
        public int Pieces { get; set; }
        public bool IsService { get; set; }
        public decimal LineTotal { get; set; }
    }
    /// <summary>
    /// Header of an order whose OrderID is generated by the database.
    /// </summary>
    public class TblOrderSalesSummary
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int OrderID { get; set; }      
        public string OrderNumber { get; set; }
        /// <summary>
        /// Defaults to the local time at which the instance is created, so an order built in code
        /// carries a timestamp even if none is assigned.
        /// </summary>
        public DateTime OrderDate { get; set; } = DateTime.Now;
        public string Username { get; set; }
        public string Till { get; set; }
        public decimal OrderAmount { get; set; }
        public string CustomerAccount { get; set; }
        public string CustomerName { get; set; }
        public decimal OrdertaxAmount { get; set; }        
        public bool IsProforma { get; set; }
        public int SalesRepId { get; set; }
        public int Updated { get; set; }
        public bool Downloaded { get; set; }
        public bool IsOnline { get; set; }
        /// <summary>
        /// Null until assigned, so a header can exist with no item collection attached.
        /// </summary>
        public ICollection<TblOrderItems> Items { get; set; }
    }

    /// <summary>
    /// Payment breakdown of one sale, with one decimal per payment method, all reading zero until
    /// set.
    /// </summary>
    public class Tblpaidvia
    {
        public int ID { get; set; }

        [Required]
        [StringLength(100)]
        public string sales_no { get; set; }

        /// <summary>
        /// sales_date is date-only while salestime below keeps the full date and time.
        /// </summary>
        [Column(TypeName = "date")]
        public DateTime sales_date { get; set; }

        /// <summary>
        /// till, cust_acc and user_name are each required and limited to 45 characters.
        /// </summary>
        [Required]
        [StringLength(45)]
        public string till { get; set; }

        [Required]
        [StringLength(45)]
        public string cust_acc { get; set; }

        public decimal cash { get; set; }

        public decimal mpesa { get; set; }

        public decimal card { get; set; }

        public decimal topup { get; set; }

        public decimal loyaltyPoints { get; set; }

        public decimal depositUsed { get; set; }

        public decimal cheque { get; set; }

        public decimal voucher { get; set; }

        [Required]
        [StringLength(45)]
        public string user_name { get; set; }

        public DateTime salestime { get; set; }

        public decimal returnedamount { get; set; }

        public decimal credit { get; set; }

        public decimal Sales_amount { get; set; }

        public int? shiftID { get; set; }
        /// <summary>
        /// placedDeposit, PlacedCoins and UsedCoins are nullable, so a missing value is distinct
        /// from zero.
        /// </summary>
        public decimal? placedDeposit { get; set; }
        public string ReturnNo { get; set; }
        public string Customer { get; set; }
        public string CuNo { get; set; }
        public string CustomerPin { get; set; }
        public string CustomerHsPin { get; set; }
        public bool PrintCustomerPin { get; set; }
        public string CustomerHsCode { get; set; }
        public decimal? PlacedCoins { get; set; }
        public decimal? UsedCoins { get; set; }
        public string SessionId { get; set; }
        public int BranchId { get; set; }
        public decimal Total { get; set; }
    }

    /// <summary>
    /// itemid is a generated identity key, and StoreItemId is a separate text identifier.
    /// </summary>
    public class TblStoreItems
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int itemid { get; set; }
        public int storeId { get; set; }
        public string StoreItemId { get; set; }
        public string stk_description { get; set; }
        public int Packing { get; set; }
        public decimal quantity { get; set; }
        public decimal costPrice { get; set; }
        public int Uploaded { get; set; }
        public string storeName { get; set; }
    }

    /// <summary>
    /// id_unit is a database-generated primary key.
    /// </summary>
    public class Unit
    {
        [Key]
        [Column]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int id_unit { get; set; }

        [Required]
        [StringLength(45)]
        public string uom { get; set; }

        [Required]
        [StringLength(10)]
        public string unit_symbol { get; set; }
        /// <summary>
        /// Packaging defaults to 1, so a new unit counts as one piece unless set; Posmultiplier
        /// reads zero until set.
        /// </summary>
        public int Packaging { get; set; } = 1;
        public decimal Posmultiplier { get; set; }
        public bool RawMaterial { get; set; }
    }

    /// <summary>
    /// Has both an identity key Id and a separate int id_user column.
    /// </summary>
    public class User
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }

        [Column]
        public int id_user { get; set; }

        [StringLength(255)]
        public string user_fullname { get; set; }

        [StringLength(45)]
        public string user_contact { get; set; }

        [StringLength(255)]
        public string user_role { get; set; }

        [StringLength(255)]
        public string user_name { get; set; }

        [Column]
        [StringLength(255)]
        public string user_password { get; set; }

        [StringLength(45)]
        public string status { get; set; }

        /// <summary>
        /// bo_logged and pos_logged are short text values of up to 5 characters.
        /// </summary>
        [Column]
        [StringLength(5)]
        public string bo_logged { get; set; }

        [Column]
        [StringLength(5)]
        public string pos_logged { get; set; }
        public string ErrorMessage { get; set; } = "";
        public bool AllowStockTakeInit { get; set; }
        public bool PortalReports { get; set; }
        /// <summary>
        /// Read-only and derived from PortalReports: true gives 1 and false gives 0, so it changes
        /// only when PortalReports does.
        /// </summary>
        public int Uploaded => PortalReports ? 1 : 0;
        public bool AllowRemoveSale { get; set; }
        public int MaxDiscount { get; set; }
        public bool IsGlobalUser { get; set; }
        public bool RemoteUploaded { get; set; }
    }
}
