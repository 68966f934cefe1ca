/*
 * User control whose bindings read from a SystemMessageInteractivePopupViewModel, created once in
 * the constructor over the application-wide SystemMessageManager.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Velraren.Net.Console.Reports.ViewModels;

namespace Velraren.Net.Console.Reports.Views
{
    public partial class SystemMessageInteractivePopup : UserControl
    {
        public SystemMessageInteractivePopup()
        {
            InitializeComponent();
            DataContext = new SystemMessageInteractivePopupViewModel(ZalrivoApplication.Current.SystemMessageManager);
        }
    }
}
