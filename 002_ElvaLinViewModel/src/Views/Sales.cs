using System.Windows.Controls;

// Report views that the home window opens; their report content is not part of this code.
namespace ElvaLin.Views.Sales
{
    public class SalesOverview : UserControl
    {
    }
}
