// Stand-in for Spring.NET application contexts (Spring.Context, Spring.Context.Support): a context read from
// XML resources, later definitions overriding earlier ones of the same id, singletons built at start.
using System.Xml;
using Spring.Core.IO;
using Spring.Objects.Factory.Support;
using Spring.Objects.Factory.Xml;

namespace Spring.Context
{
    public interface IApplicationContext
    {
        string Name { get; }
        object GetObject(string name);
        object GetObject(string name, object[] arguments);
        bool ContainsObject(string name);
    }
}

namespace Spring.Context.Support
{
    /// <summary>
    /// Unlike Spring.NET's contexts, which are disposable and dispose their singletons when
    /// disposed, this one has no Dispose, so it never tears down a singleton.
    /// </summary>
    public class XmlApplicationContext : IApplicationContext
    {
        private readonly ObjectFactory _factory = new ObjectFactory();

        public XmlApplicationContext(params string[] configurationLocations)
        {
            Name = "XmlApplicationContext";
            foreach (string location in configurationLocations)
            {
                IResource resource = ResourceHandlerRegistry.GetResource(location);
                XmlDocument document = new XmlDocument();
                using (var stream = resource.InputStream)
                    document.Load(stream);
                ObjectDefinitionReader.Load(document, _factory);
            }
            _factory.PreInstantiateSingletons();
        }

        public string Name { get; private set; }

        public object GetObject(string name)
        {
            return _factory.GetObject(name);
        }

        public object GetObject(string name, object[] arguments)
        {
            return _factory.GetObject(name, arguments);
        }

        public bool ContainsObject(string name)
        {
            return _factory.ContainsObject(name);
        }
    }
}
