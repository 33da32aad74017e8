/*
 * Stores uploaded bytes on local disk under a folder tree of catalog, year, month, day, hour and
 * minute, naming each file with a fresh GUID plus the original extension. SaveAsync builds that
 * path, creates missing folders, writes the bytes, calls the OnSave hook and returns the relative
 * path with forward slashes. ResolveUrl later prefixes that path with the configured virtual path.
 * The constructor trims one trailing separator from both configured paths so that joining with a
 * single slash works.
 */
using Microsoft.Extensions.Options;
using Moonlit.DependencyInjection;
using System;
using System.IO;
using System.Threading.Tasks;

namespace Sysato
{
    public class PhysicalFileSystem : IFileSystem, ITransientDependency
    {
        private string _virtualPath;
        private string _physicalPath;

        public PhysicalFileSystem(IOptions<SysatoFileSystemOptions> options)
        {
            _virtualPath = options.Value.VirtualPath;
            // VirtualPath must be configured, because a null value throws here. Only one trailing
            // slash is removed.
            if (_virtualPath.EndsWith("/"))
            {
                _virtualPath = _virtualPath.Substring(0, _virtualPath.Length - 1);
            }

            _physicalPath = options.Value.PhysicalPath;
            // Either separator is accepted because the physical root may be a Windows or a Unix
            // path.
            if (_physicalPath.EndsWith("/") || _physicalPath.EndsWith("\\"))
            {
                _physicalPath = _physicalPath.Substring(0, _physicalPath.Length - 1);
            }
        }

        public string ResolveUrl(string relativeUrl)
        {
            // Null or empty input gives an empty string rather than the bare virtual root.
            if (string.IsNullOrEmpty(relativeUrl))
            {
                return "";
            }
            // Example: the virtual path /files and the input docs/a.png give /files/docs/a.png.
            return _virtualPath + "/" + relativeUrl;
        }

        public async Task<SysatoFile> SaveAsync(string catalog, string name, byte[] bytes)
        {
            if (catalog == null)
            {
                throw new ArgumentNullException(nameof(catalog));
            }

            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (bytes == null)
            {
                throw new ArgumentNullException(nameof(bytes));
            }

            var physicalFile = GetPhysicalFile(catalog, name);

            // The folder must exist before the FileStream opens, or it throws
            // DirectoryNotFoundException.
            EnsureDirectoryExisting(physicalFile);

            // FileMode.Create would overwrite an existing file, but the GUID name makes a clash
            // unlikely. FileShare.None keeps other handles out until the stream closes.
            using (var fs = new FileStream(
                         physicalFile.AbsoluteFileName,
                         FileMode.Create,
                         FileAccess.Write,
                         FileShare.None))
            {
                await fs.WriteAsync(bytes, 0, bytes.Length).ConfigureAwait(false);
                await fs.FlushAsync().ConfigureAwait(false);
            }

            // The hook runs only after the stream is disposed, so overrides see the complete file
            // on disk.
            await OnSave(catalog, name, physicalFile.Url);
            return new SysatoFile
            {
                Url = physicalFile.Url
            };
        }

        /// <summary>
        /// Extension point for subclasses; the default does nothing.
        /// </summary>
        protected virtual Task OnSave(string catalog, string name, string fileUrl)
        {
            return Task.CompletedTask;
        }

        private static void EnsureDirectoryExisting(
            PhysicalFile physicalFile)
        {
            if (physicalFile == null)
            {
                throw new ArgumentNullException(nameof(physicalFile));
            }

            // CreateDirectory builds every missing level, and the Exists check merely skips the
            // call when the folder is already there.
            var folder = Path.GetDirectoryName(physicalFile.AbsoluteFileName);
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
        }

        private PhysicalFile GetPhysicalFile(string category, string name)
        {
            if (category == null)
            {
                throw new ArgumentNullException(nameof(category));
            }

            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            // Local time, not UTC, chooses the date and time folders.
            var now = DateTime.Now;
            var fileId = Path.GetFileName(Guid.NewGuid().ToString());
            var relativeFileName = Path.Combine(
                category,
                $"{now.Year:D4}", $"{now.Month:D2}", $"{now.Day:D2}",
                $"{now.Hour:D2}", $"{now.Minute:D2}",
                fileId);
            // The extension comes only from the supplied name. Example: catalog avatars and name
            // me.PNG give avatars/YYYY/MM/DD/hh/mm/<guid>.PNG, and a name without an extension
            // leaves none.
            relativeFileName = Path.ChangeExtension(
                                       relativeFileName,
                                       Path.GetExtension(name));

            var absoluteFileName = Path.Combine(_physicalPath, relativeFileName);

            // Url swaps backslashes for forward slashes so ResolveUrl can append it on any OS.
            return new PhysicalFile
            {
                Url = relativeFileName.Replace("\\", "/"),
                AbsoluteFileName = absoluteFileName,
                RelativeFileName = relativeFileName
            };
        }

        /// <summary>
        /// Carries the forms of one saved path from GetPhysicalFile to SaveAsync.
        /// </summary>
        private class PhysicalFile
        {
            public string Url { get; set; }

            public string AbsoluteFileName { get; set; }

            public string RelativeFileName { get; set; }
        }
    }
}
