namespace SelvaVelLog;

public partial class App : System.Windows.Application
{
}
