namespace FENVEVEX.QL.APIService
{
    /// <summary>
    /// 依赖注入标记接口, 所有服务实现它
    /// </summary>
    public interface IDenpendency
    {
    }
}
