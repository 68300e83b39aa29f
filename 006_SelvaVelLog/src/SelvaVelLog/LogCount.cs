/*
 * Holds the displayed row count for data binding. Every set raises PropertyChanged, even when the
 * value is unchanged, so bound views refresh each time.
 */
using System.ComponentModel;

namespace SelvaVelLog
{
    /// <summary>
    /// 表格里当前显示的日志条数, 界面绑定CurentLogCount
    /// </summary>
    public class LogCount : INotifyPropertyChanged
    {
        private int m_curentLogCount;

        public event PropertyChangedEventHandler PropertyChanged;

        public int CurentLogCount
        {
            get { return m_curentLogCount; }
            set
            {
                m_curentLogCount = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("CurentLogCount"));
            }
        }
    }
}
