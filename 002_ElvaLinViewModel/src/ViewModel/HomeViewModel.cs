/*
 * Builds a fixed catalogue of four report groups and exposes it, along with the currently shown
 * user control, to data binding. Each group pairs a title with a view type, and three of the
 * groups also carry a list of print views. The constructor fills a read-only source once and
 * points the bindable Data at it. Data and Content raise PropertyChanged on every set so bound UI
 * refreshes.
 */
using ElvaLin.Model;
using ElvaLin.PrintPreview.Employees;
using ElvaLin.PrintPreview.Financials;
using ElvaLin.PrintPreview.Sales;
using ElvaLin.Views.Employee;
using ElvaLin.Views.Financials;
using ElvaLin.Views.Sales;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;

namespace ElvaLin.ViewModel
{
    public class HomeViewModel : INotifyPropertyChanged
    {
        UserControl _content;
        IEnumerable<ReportGroup> _datas;

        /// <summary>
        /// Holds the catalogue built in the constructor; assigning Data replaces only _datas and
        /// leaves this field unchanged.
        /// </summary>
        readonly IEnumerable<ReportGroup> _dataSource;
        public HomeViewModel()
        {
            _dataSource = new[]
            {
                new ReportGroup("Sales & Payment", typeof(PaymentSummaryView)),
                new ReportGroup("Sales Overview", typeof(SalesOverview)){
                    Item = new[]
                    {
                        new PrintView("Sales by", null),
                        new PrintView("Ranking",typeof(ItemSalesRankingView)),
                        new PrintView("Hour",typeof(HourlySalesSummaryView)),
                        new PrintView("Menu Group",typeof(SalesByMenuGroupView))
                    }
                },
                new ReportGroup("Financials Overview", typeof(FinancialsOverview)){
                    Item = new [] {
                        new PrintView("Order Detail", typeof(OrderDetailSummaryView)),
                        new PrintView("BatchClose", typeof(BatchCloseView)),
                        new PrintView("Order Payment", typeof(OrderPaymentView)),
                        new PrintView("Cash Drawer Report", typeof(CashDrawerActivityView))
                    }
                },
                 new ReportGroup("Employee Overview", typeof(EmployeeOverview)){
                    Item = new [] {
                        new PrintView("Attendance", typeof(AttendanceSummaryView)),
                        new PrintView("Sales & Tips", typeof(SalesAndTipsSummaryView)),
                         new PrintView("Driver Summary", typeof(DriverSummaryView)),
                        new PrintView("Order List", typeof(OrderListSummaryView))
                    }
                },
            };

            // Data starts out referring to the same array instance as _dataSource, not a copy.
            _datas = _dataSource;
        }  

        public IEnumerable<ReportGroup> Data
        {
            get => _datas;
            set
            {
                _datas = value;
                // The event name is a string literal, so renaming the property without updating it
                // would stop bound controls refreshing; the event fires even when the same value
                // is assigned again.
                OnPropertyChanged("Data");
            }
        }
        public UserControl Content
        {
            get => _content;
            set
            {
                _content = value;
                OnPropertyChanged("Content");
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the null-conditional call does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
