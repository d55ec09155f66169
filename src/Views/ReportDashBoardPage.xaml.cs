using System.Runtime.CompilerServices;
using MimeTor.ViewModels;
using Telerik.Maui.Controls.Compatibility.DataGrid;
using Telerik.Maui.Controls.Compatibility;
using System.Net.NetworkInformation;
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
