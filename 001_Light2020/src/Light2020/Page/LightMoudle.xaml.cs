/*
 * WPF panel for one light area: its title comes from the LightAreaInfo passed in, and its two
 * buttons post an AreaLightCrtlEvent with that area's teamid and area_id to an EventNotifier,
 * using cmd 1 for the bright button and cmd 2 for the turn-off button.
 */
using System.Windows;
using System.Windows.Controls;
namespace Light2020.Page
{
    /// <summary>
    /// LightMoudle.xaml 的交互逻辑
    /// </summary>
    public partial class LightMoudle : UserControl
    {
        /// <summary>
        /// Created only in OnLoad, so both button handlers depend on the Loaded event having run
        /// first.
        /// </summary>
        EventNotifier m_notifier= null;

        LightAreaInfo info = null;

        public LightMoudle(LightAreaInfo _info)
        {
            InitializeComponent();
            this.info = _info;
            LightTitle.Content = info.name;
        }

        private void OnBtnBright(object sender, RoutedEventArgs e)
        {
            AreaLightCrtlEvent ev = new AreaLightCrtlEvent();
            ev.teamid = this.info.teamid;
            ev.area_id = this.info.area_id;
            ev.cmd = 1;
            m_notifier.PostEvent(2, ev);
        }

        private void OnBtnTurnoff(object sender, RoutedEventArgs e)
        {
            AreaLightCrtlEvent ev = new AreaLightCrtlEvent();
            ev.teamid =this.info.teamid;
            ev.area_id =this.info.area_id;
            ev.cmd = 2;
            m_notifier.PostEvent(2, ev);
        }

        private void OnLoad(object sender, RoutedEventArgs e)
        {
            m_notifier = new EventNotifier(1);
        }

        private void OnUnload(object sender, RoutedEventArgs e)
        {
        }
    }
}
