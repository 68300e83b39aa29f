namespace Light2020
{
    /// <summary>
    /// 服务号(ServiceManager.m_svcArr的下标): Mainservice是UI线程上的服务, Gameservice是灯效逻辑服务
    /// </summary>
    public enum SvcName
    {
        Mainservice = ServiceID.UI,
        Gameservice = ServiceID.Game,
    }
}
