/*
 * Disk root for saved files and the URL prefix used to address them.
 */
namespace Sysato
{
    public class SysatoFileSystemOptions
    {
        public string PhysicalPath { get; set; }

        public string VirtualPath { get; set; }
    }
}
