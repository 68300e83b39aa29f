/*
 * WPF control showing one LED bar's id and current state name. On load it sets the status label's
 * DataContext to a StatusData object and starts a 0.2-second DispatcherTimer; each tick copies the
 * state name of the bar at this id from LedBarManager into that object for the bound label.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
namespace Light2020.Page
{
    /// <summary>
    /// LedLigthStatus.xaml 的交互逻辑
    /// </summary>
    public partial class LedLigthStatus : UserControl
    {
        public int id = 0;
        private StatusData data = null;
        private DispatcherTimer m_timer= new DispatcherTimer();
        public LedLigthStatus( int index)
        {
            InitializeComponent();

            data = new StatusData(index);
            this.id = index;
       }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // id must be a valid index into bararray.
            data.LightStatusName =LedBarManager.Instance.bararray[this.id].GetCurentStateName();
        }

        private void OnLoad(object sender, RoutedEventArgs e)
        {
            LightID.Content = this.id.ToString();
            LightStatus.DataContext = data;
        
            m_timer.Tick += new EventHandler(Timer_Tick);
            m_timer.Interval = TimeSpan.FromSeconds(0.2);
            m_timer.Start();
        }
    }
}
