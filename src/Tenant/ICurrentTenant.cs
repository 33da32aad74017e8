/*
 * Exposes the current tenant's id, which may be null.
 */
namespace Sysato.Tenant
{
    public interface ICurrentTenant
    {
        long? TenantId { get; }
    }
}
