namespace Sysato;

/// <summary>
/// 数据库的针对软件特性对象
/// </summary>
public interface IDbAdapter
{
    /// <summary>
    /// 转换为分页语句
    /// </summary>
    /// <param name="sql">原始sql语句</param>
    /// <param name="pageSize">每页行数</param>
    /// <param name="pageNum">当前第几页</param>
    /// <param name="sort">排序的语句</param>
    /// <returns></returns>
    public string ToPaged(string sql, int pageSize, int pageNum, string sort);
}
