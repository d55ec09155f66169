/*
 * Declares async queries for purchase summary and purchase item view models for a date string.
 */
using MimeTor.Models;

namespace MimeTor.Services.Purchase;

public interface IPurchaseService
{
    Task<IEnumerable<PurchasesummaryViewModel>> GetPurchasesummaryViewModel(string date);
    Task<IEnumerable<PurchaseItemViewModel>> GetPurchaseitemViewModel(string date);
}
