namespace Sysato;

/// <summary>
/// Marks the application services of the project.
/// </summary>
public interface IApplicationService
{
}
