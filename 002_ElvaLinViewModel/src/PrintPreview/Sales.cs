using System.Windows.Controls;

// Report views that the home window opens; their report content is not part of this code.
namespace ElvaLin.PrintPreview.Sales
{
    public class PaymentSummaryView : UserControl
    {
    }

    public class ItemSalesRankingView : UserControl
    {
    }

    public class HourlySalesSummaryView : UserControl
    {
    }

    public class SalesByMenuGroupView : UserControl
    {
    }
}
