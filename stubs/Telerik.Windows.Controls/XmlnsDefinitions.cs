// Stand-in for Telerik UI for WPF, written for this project: maps the Telerik XAML namespace to the stand-in's control namespace.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]
