// Stand-in for the third-party grid control that src/Window1.xaml uses, whose library cannot be
// had here. It maps the XAML namespace URI that Window1.xaml names to this assembly and leaves
// all the work to WPF's own DataGrid: ItemsSource, and columns generated from each item's
// TypeDescriptor properties.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "GridStandIn")]

namespace GridStandIn {
    public class RadGridView : System.Windows.Controls.DataGrid {
    }
}
