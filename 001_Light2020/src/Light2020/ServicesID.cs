namespace Light2020
{
    /// <summary>
    /// 服务号, 与ServiceID相同
    /// </summary>
    public class ServicesID
    {
        public const int UI = ServiceID.UI;
        public const int Gate = ServiceID.Gate;
    }
}
