namespace Sysato;

/// <summary>
/// 活动状态，表示活动实体能否修改.
/// </summary>
public interface IEnabledObject
{
    /// <summary>
    /// Marks whether the entity may still be modified.
    /// </summary>
    bool IsEnabled { get; set; }
}

/// <summary>
/// 高低位Id，表示Hilo-id.
/// </summary>
public interface IHiloId
{
    /// <summary>
    /// Id.
    /// </summary>
    long Id { get; set; }

    /// <summary>
    /// 获取Hilo-id的key.
    /// </summary>
    /// <returns>返回key.</returns>
    string GetHiloKey();
}
