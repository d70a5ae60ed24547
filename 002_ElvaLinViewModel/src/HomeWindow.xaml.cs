using ElvaLin.Model;
using ElvaLin.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;

namespace ElvaLin
{
    public partial class HomeWindow : Window
    {
        public HomeWindow()
        {
            InitializeComponent();
        }

        // Shows a new instance of the chosen group's or report's view, and nothing for a heading.
        private void OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            Type viewType = ((PrintView)e.NewValue).ViewType;
            ((HomeViewModel)DataContext).Content = viewType == null ? null : (UserControl)Activator.CreateInstance(viewType);
        }
    }
}
