// Part of a stand-in for Telerik UI for MAUI: maps the Telerik XAML namespace to this library's CLR namespaces.
[assembly: XmlnsDefinition("http://schemas.telerik.com/2022/xaml/maui", "Telerik.Maui.Controls")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2022/xaml/maui", "Telerik.Maui.Controls.Compatibility")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2022/xaml/maui", "Telerik.Maui.Controls.Compatibility.DataControls")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2022/xaml/maui", "Telerik.Maui.Controls.Compatibility.DataControls.ListView")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2022/xaml/maui", "Telerik.Maui.Controls.Compatibility.DataGrid")]

