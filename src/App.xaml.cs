using MimeTor.Controls;
using MimeTor.Services;
using MimeTor.Services.Helper;
using System;
using System.Linq;
using MimeTor.Database.Models;
using Telerik.Maui.Controls;
using Colors = Microsoft.Maui.Graphics.Colors;
using System.IO;
using Microsoft.Maui.Storage;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;
using SQLite;
namespace MimeTor;

public partial class App : Application
{
    private readonly IAlertService _alert;
    private readonly IDbInitService _dbInitService;
    private readonly IToastMessage _toastMessage;
    public App()
    {
        InitializeComponent();
        EntryHandler.Mapper.AppendToMapping("BorderlessEntry", (handler, view) =>
        {
            if (view is BorderlessEntry)
            {
#if ANDROID
                handler.PlatformView.SetBackgroundColor(Colors.Transparent.ToPlatform());
#endif
            }
        });
        DependencyService.Register<IToastMessage, ToastMessage>();
        DependencyService.Register<ISqlLite, SqlLite>();
        _alert = new AlertService();
        _toastMessage = DependencyService.Get<IToastMessage>();
        _dbInitService = new InitializeDbService(_alert);
        SetAppTheme();
        InitializeTables();
        MainPage = new AppShell();
        
    }

    /// <summary>
    /// Here we check and create table if not exist,
    /// This is condition is only true first launch of application
    /// </summary>
    private void InitializeTables()
    {
        var connection = Connector.GetConnection();
        var settingsTables = connection.ExecuteScalar<int>("SELECT count(*) FROM sqlite_master WHERE " +
                                              "type='table' AND name='Settings';");

        if (settingsTables == 0)
        {
            OnInitializeDatabase();
            var getSettings = connection.FindWithQuery<Settings>("SELECT * FROM Settings");
            if (getSettings == null)
            {
                var numb = new Numbering();
                connection.Insert(numb);
                var set = new Settings {Id=1, Admin = "salesadmin", Pwd = "<ADMIN_PASSWORD>"};
                connection.Insert(set);
            }
        }
        GetConnectionSettings();
    }

    /// <summary>
    /// Service call for User AppTheme setting.
    /// Mobile default app theme is Light
    /// </summary>
    private void SetAppTheme()
    {
        var userTheme = Preferences.Get("theme", string.Empty);

        if (string.IsNullOrEmpty(userTheme)||userTheme == "Light")
        {
            UserAppTheme = AppTheme.Light;
        }
        else
        {
            UserAppTheme = AppTheme.Dark;
        }
    }

    /// <summary>
    /// This Method get user application settings, i.e, if application setting is invalid,
    /// user is Alerted about that via message, and subsequent application life cycle is paused instantly,
    /// if setting is valid, Profile(required to perform Sales operation), user role is store.
    /// </summary>
    private void GetConnectionSettings()
    {
        try
        {
            var settings = Connector.GetConnection().FindWithQuery<Settings>("Select * from Settings limit 1");
            if (settings == null)
            {
                _alert.ShowAlert("Connection Failed.", "Connection to Local db Failed,Contact Admin", "OK");
                return;
            }

            if (settings.AppStatus)
            {
                _alert.ShowAlert("Settings.", "Application Settings are Invalid", "OK");
                Quit();
            }

            Connector.CurrentUser.Admin = settings.Admin;
            Connector.CurrentUser.SalesRep = settings.SalesRep;
            Connector.CurrentUser.Profile = settings.AppProfile;
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
        }
    }
    /// <summary>
    /// This Method Handles DataBase initialization, Exception thrown are handle by its service
    /// </summary>
    private void OnInitializeDatabase()
    {
        
        if (!_dbInitService.CreateProfileTable())
        {
            return;
        }

        _dbInitService.CreateCustomersTable();
        _dbInitService.CreateTempCustomersTable();
        _dbInitService.CreateNumberTable();
        _dbInitService.CreateItemsTable();
        _dbInitService.CreateUnitsTable();
        var summary = _dbInitService.CreateOrderSummaryTable();
        if (summary)
        {
            summary = _dbInitService.CreateOrderItemsTable();
        }

        if (summary)
        {
            _toastMessage.ShortToast("Tables created successfully");
        }
    }

    public static void DisplayAlert(string text)
    {
        var popup = new RadPopup
        {
            IsModal = true,
            Placement = PlacementMode.Center,
            OutsideBackgroundColor = Color.FromArgb("#6F000000")
        };
        var border = new RadBorder
        {
            CornerRadius = 8,
            BackgroundColor = Color.FromArgb("#F1F1F1")
        };
        var grid = new Grid
        {
            Padding = 10,
            WidthRequest = 200,
            HeightRequest = 150,
            RowDefinitions =
            {
                new RowDefinition
                {
                    Height = GridLength.Star
                },
                new RowDefinition
                {
                    Height = 30
                }
            }
        };
        var alertMsg = new Label
        {
            Text = text,
            VerticalOptions = LayoutOptions.Start,
            HorizontalOptions = LayoutOptions.Start,
            TextColor = Colors.Black,
            LineBreakMode = LineBreakMode.WordWrap
        };
        Grid.SetRow(alertMsg, 0);
        grid.Children.Add(alertMsg);
        var button = new RadButton()
        {
            Padding = 2
        };
        if (DeviceInfo.Current.Platform != DevicePlatform.WinUI)
        {
            button.WidthRequest = 100;
        }

        button.HorizontalOptions = LayoutOptions.Center;
        button.VerticalOptions = LayoutOptions.End;
        button.BackgroundColor = Color.FromArgb("#674bb2");
        
        button.TextColor = Colors.White;
        button.Text = "OK";
        button.Clicked += (sender, args) => { popup.IsOpen = false; };
        Grid.SetRow(button, 1);
        grid.Children.Add(button);
        border.Content = grid;
        popup.Content = border;
        popup.IsOpen = true;
    }

    private static void DropDb()
    {
        var dbPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),"velrevio_order_v1.db3");
        var fileInfo = new FileInfo(dbPath);
        try
        {
            if (!fileInfo.Exists)
            {
                return;
            }

            var sqlLiteCon = new SQLiteConnection(dbPath, true);
            sqlLiteCon.Close();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            fileInfo.Delete();
        }
        catch (Exception e)
        {
            Console.Write(e.Message);
            fileInfo.Delete();
        }

        Connector.GetConnection().Close();
    }
}
