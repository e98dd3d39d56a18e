using System.Runtime.CompilerServices;
using System.Windows;

// The default styles of the custom controls are in Themes/Generic.xaml of this assembly.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

[assembly: InternalsVisibleTo("Ixdalin.Frontend.Framework.Wpf.Tests")]
