using System.Windows.Controls;

// Report views that the home window opens; their report content is not part of this code.
namespace ElvaLin.PrintPreview.Employees
{
    public class AttendanceSummaryView : UserControl
    {
    }

    public class SalesAndTipsSummaryView : UserControl
    {
    }

    public class DriverSummaryView : UserControl
    {
    }

    public class OrderListSummaryView : UserControl
    {
    }
}
