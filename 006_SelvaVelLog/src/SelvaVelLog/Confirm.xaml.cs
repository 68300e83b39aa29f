/*
 * OK only sets DialogResult; on a window shown with ShowDialog that closes it and makes ShowDialog
 * return true.
 */
using System.Windows;

namespace SelvaVelLog
{
    /// <summary>
    /// 确认框: 确定DialogResult为true, 取消或关闭为false
    /// </summary>
    public partial class Confirm : Window
    {
        public Confirm()
        {
            InitializeComponent();
        }

        private void OnOK(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
