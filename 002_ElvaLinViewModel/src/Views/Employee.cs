using System.Windows.Controls;

// Report views that the home window opens; their report content is not part of this code.
namespace ElvaLin.Views.Employee
{
    public class EmployeeOverview : UserControl
    {
    }
}
