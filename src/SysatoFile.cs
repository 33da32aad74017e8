/*
 * Result of a save: the stored path relative to the storage root, using forward slashes.
 */
namespace Sysato
{
    public class SysatoFile
    {
        public string Url { get; set; }
    }
}
