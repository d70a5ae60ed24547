using System.Windows.Controls;

// Report views that the home window opens; their report content is not part of this code.
namespace ElvaLin.PrintPreview.Financials
{
    public class OrderDetailSummaryView : UserControl
    {
    }

    public class BatchCloseView : UserControl
    {
    }

    public class OrderPaymentView : UserControl
    {
    }

    public class CashDrawerActivityView : UserControl
    {
    }
}
