using System;

namespace Sysato.ObjectMapping;

/// <summary>
/// 忽略对象转出.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class IgnoreFromAttribute : Attribute
{
}

/// <summary>
/// 忽略对象映射比对值.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class IgnoreToAttribute : Attribute
{
}

/// <summary>
/// 对象映射.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class TypeMappingAttribute : Attribute
{
    /// <summary>
    /// 目标类型.
    /// </summary>
    public Type TargetType { get; set; }
}
