/*
 * A confirmation dialog for a save; clicking OK sets DialogResult to true, which in WPF closes a
 * window shown with ShowDialog and makes that call return true.
 */
using System.Windows;

namespace SelvaVelLog
{
    /// <summary>
    /// 保存成功提示
    /// </summary>
    public partial class SaveOK : Window
    {
        public SaveOK()
        {
            InitializeComponent();
        }

        private void OnOK(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
