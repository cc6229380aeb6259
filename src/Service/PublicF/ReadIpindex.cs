namespace PTLSystems.Service.PublicF
{
    /// <summary>
    /// 控制器IP索引
    /// </summary>
    public class ReadIpindex
    {
    }
}
