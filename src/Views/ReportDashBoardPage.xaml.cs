using System.Runtime.CompilerServices;
using MimeTor.ViewModels;
using Telerik.Maui.Controls.Compatibility.Chart;
using Telerik.Maui.Controls.Compatibility.DataGrid;
using Telerik.Maui.Controls.Compatibility;
using Telerik.Maui.Controls.Compatibility.DataFilter;
using Telerik.Maui.Controls.Compatibility.DataGrid.Export;
using Telerik.Maui.Controls.Compatibility.DataGrid.Model;
using Telerik.Maui.Controls.Compatibility.DataGrid.Utilities;
using Telerik.Maui.Controls.Compatibility.DataGrid.BatchProcessing;
using System.Net.NetworkInformation;
using Telerik.Data.Core.Fields;
#if __ANDROID__
using  Android.Util;
using Telerik.Maui;
using Microsoft.Maui.Controls.PlatformConfiguration;
#endif

namespace MimeTor.Views;

public partial class ReportDashBoardPage : ContentPage
{
    public ReportDashBoardPage(ReportsViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
    }
   
}
