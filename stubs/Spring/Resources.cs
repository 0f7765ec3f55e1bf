// Stand-in for Spring.NET resources (Spring.Core.IO): "assembly://Assembly/Namespace/File", "file://path"
// and handlers registered for other protocols (e.g. "string://" inline XML).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Spring.Core.IO
{
    public interface IResource
    {
        IResource CreateRelative(string relativePath);
        string Description { get; }
        bool Exists { get; }
        FileInfo File { get; }
        bool IsOpen { get; }
        Uri Uri { get; }
        Stream InputStream { get; }
    }

    public static class ResourceHandlerRegistry
    {
        /// <summary>
        /// Only the assembly and file protocols are registered up front. Spring.NET's own registry
        /// also comes with handlers such as http, https, ftp and config; here those need
        /// RegisterResourceHandler first, or GetResource throws ArgumentException.
        /// </summary>
        private static readonly Dictionary<string, Type> _handlers = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
        {
            { "assembly", typeof(AssemblyResource) },
            { "file", typeof(FileSystemResource) }
        };

        public static void RegisterResourceHandler(string protocolName, Type handlerType)
        {
            lock (_handlers)
                _handlers[protocolName] = handlerType;
        }

        /// <summary>
        /// The handler is built with the whole location as its one constructor argument; a location
        /// without "://" is a file path.
        /// </summary>
        public static IResource GetResource(string location)
        {
            int sep = location.IndexOf("://", StringComparison.Ordinal);
            if (sep < 0)
                return new FileSystemResource(location);

            Type handler;
            lock (_handlers)
                if (!_handlers.TryGetValue(location.Substring(0, sep), out handler))
                    throw new ArgumentException("No resource handler for protocol '" + location.Substring(0, sep) + "': " + location);
            return (IResource)Activator.CreateInstance(handler, location);
        }
    }

    /// <summary>
    /// assembly://AssemblyName/Namespace/FileName: the manifest resource "Namespace.FileName".
    /// </summary>
    public class AssemblyResource : IResource
    {
        private readonly string _location;
        private readonly string _assemblyName;
        private readonly string _resourceName;

        public AssemblyResource(string location)
        {
            _location = location;
            string[] parts = location.Substring("assembly://".Length).Split('/');
            if (parts.Length != 3)
                throw new ArgumentException("Expected assembly://Assembly/Namespace/File: " + location);
            _assemblyName = parts[0];
            _resourceName = parts[1] + "." + parts[2];
        }

        private Assembly Assembly
        {
            get { return Assembly.Load(_assemblyName); }
        }

        public IResource CreateRelative(string relativePath) { throw new NotSupportedException(); }
        public string Description { get { return "assembly [" + _assemblyName + "], resource [" + _resourceName + "]"; } }
        public bool Exists { get { return Assembly.GetManifestResourceInfo(_resourceName) != null; } }
        public FileInfo File { get { throw new NotSupportedException(); } }
        public bool IsOpen { get { return false; } }
        public Uri Uri { get { return new Uri(_location); } }

        public Stream InputStream
        {
            get
            {
                Stream stream = Assembly.GetManifestResourceStream(_resourceName);
                if (stream == null)
                    throw new FileNotFoundException("Resource not found: " + Description);
                return stream;
            }
        }
    }

    public class FileSystemResource : IResource
    {
        private readonly string _path;

        public FileSystemResource(string location)
        {
            _path = location.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? location.Substring("file://".Length) : location;
        }

        public IResource CreateRelative(string relativePath) { return new FileSystemResource(Path.Combine(Path.GetDirectoryName(_path), relativePath)); }
        public string Description { get { return "file [" + _path + "]"; } }
        public bool Exists { get { return System.IO.File.Exists(_path); } }
        public FileInfo File { get { return new FileInfo(_path); } }
        public bool IsOpen { get { return false; } }
        public Uri Uri { get { return new Uri(Path.GetFullPath(_path)); } }
        public Stream InputStream { get { return System.IO.File.OpenRead(_path); } }
    }
}
