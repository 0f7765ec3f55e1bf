// Stand-in for Spring.NET's object factory (Spring.Objects.Factory, Spring.Objects.Factory.Xml): object
// definitions read from <objects> XML, built by reflection with constructor arguments, properties,
// references, factory methods, IFactoryObject products and IInitializingObject callbacks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace Spring.Core
{
    /// <summary>A configured value can't be turned into the type a constructor or property wants.</summary>
    public class TypeMismatchException : Exception
    {
        public TypeMismatchException(string message, Exception inner = null) : base(message, inner) { }
    }
}

namespace Spring.Objects.Factory
{
    /// <summary>An object that produces the object its definition's name stands for ("&amp;name" gives the factory itself).</summary>
    public interface IFactoryObject
    {
        object GetObject();
        Type ObjectType { get; }
        bool IsSingleton { get; }
    }

    /// <summary>Called once every configured property is set.</summary>
    public interface IInitializingObject
    {
        void AfterPropertiesSet();
    }

    public class NoSuchObjectDefinitionException : Exception
    {
        public NoSuchObjectDefinitionException(string name) : base("No object named '" + name + "' is defined") { }
    }

    public class ObjectCreationException : Exception
    {
        public ObjectCreationException(string name, Exception inner)
            : base("Error creating object with name '" + name + "': " + inner.Message, inner) { }
    }
}

namespace Spring.Objects.Factory.Support
{
    using Spring.Core;

    /// <summary>A value as written in the XML: literal text, a reference, a list, a dictionary, an inner object or null.</summary>
    public class ValueSpec
    {
        public string Literal;
        public string Ref;
        public List<ValueSpec> List;
        public List<KeyValuePair<ValueSpec, ValueSpec>> Dictionary;
        public ObjectDefinition Inner;
        public bool IsNull;
    }

    public class ObjectDefinition
    {
        public string Id;
        public string TypeName;
        public bool Singleton = true;
        public bool LazyInit;
        public string FactoryMethod;
        public string FactoryObject;
        public string InitMethod;
        public readonly List<KeyValuePair<string, ValueSpec>> ConstructorArgs = new List<KeyValuePair<string, ValueSpec>>();
        public readonly List<KeyValuePair<string, ValueSpec>> Properties = new List<KeyValuePair<string, ValueSpec>>();
        /// <summary>Set by namespace parsers that build the object themselves.</summary>
        public Func<object> Creator;
    }

    /// <summary>
    /// Holds the definitions and singletons of one context and builds objects from them.
    /// </summary>
    public class ObjectFactory
    {
        private readonly Dictionary<string, ObjectDefinition> _definitions = new Dictionary<string, ObjectDefinition>();
        private readonly Dictionary<string, object> _singletons = new Dictionary<string, object>();
        private readonly HashSet<string> _inCreation = new HashSet<string>();
        // Singletons built but still getting their properties: a reference back to one of them (a cycle through
        // properties, as Spring allows for singletons) gets that instance.
        private readonly Dictionary<string, object> _early = new Dictionary<string, object>();
        private readonly object _lock = new object();

        public void Register(ObjectDefinition definition)
        {
            lock (_lock)
                _definitions[definition.Id] = definition;
        }

        public IEnumerable<ObjectDefinition> Definitions
        {
            get { lock (_lock) return _definitions.Values.ToList(); }
        }

        public bool ContainsObject(string name)
        {
            lock (_lock)
                return _definitions.ContainsKey(name.TrimStart('&'));
        }

        public object GetObject(string name, object[] arguments = null)
        {
            bool factoryItself = name.StartsWith("&");
            string id = name.TrimStart('&');
            ObjectDefinition definition;
            lock (_lock)
                if (!_definitions.TryGetValue(id, out definition))
                    throw new Spring.Objects.Factory.NoSuchObjectDefinitionException(id);

            object instance;
            if (definition.Singleton && arguments == null)
            {
                lock (_lock)
                {
                    if (!_singletons.TryGetValue(id, out instance) && !_early.TryGetValue(id, out instance))
                    {
                        // A cycle through constructor arguments or a factory object ends here with
                        // InvalidOperationException, which the enclosing Create wraps in
                        // ObjectCreationException, where Spring.NET throws its
                        // ObjectCurrentlyInCreationException.
                        if (!_inCreation.Add(id))
                            throw new InvalidOperationException("Circular reference while creating '" + id + "'");
                        try
                        {
                            instance = Create(definition, arguments, built => _early[id] = built);
                            _singletons[id] = instance;
                        }
                        finally
                        {
                            _inCreation.Remove(id);
                            _early.Remove(id);
                        }
                    }
                }
            }
            else
            {
                instance = Create(definition, arguments);
            }

            Spring.Objects.Factory.IFactoryObject factory = instance as Spring.Objects.Factory.IFactoryObject;
            // The product is asked for on every lookup, whatever IsSingleton says; Spring.NET
            // caches the product of a factory object whose IsSingleton is true.
            if (factory != null && !factoryItself)
                return factory.GetObject();
            return instance;
        }

        /// <summary>Builds every singleton not marked lazy, as a context does when it starts.</summary>
        public void PreInstantiateSingletons()
        {
            foreach (ObjectDefinition definition in Definitions)
                if (definition.Singleton && !definition.LazyInit)
                    GetObject(definition.Id);
        }

        private object Create(ObjectDefinition definition, object[] arguments, Action<object> built = null)
        {
            try
            {
                if (definition.Creator != null)
                    return definition.Creator();

                // Arguments are passed by position in the order ReadObject sorted them; a name
                // given on <constructor-arg> is not matched against parameter names as Spring.NET
                // does, and named ones sort after the indexed ones.
                object[] ctorArgs = arguments ?? definition.ConstructorArgs.Select(a => Resolve(a.Value)).ToArray();
                object instance;
                if (definition.FactoryMethod != null)
                {
                    object target = definition.FactoryObject != null ? GetObject(definition.FactoryObject) : null;
                    Type type = target != null ? target.GetType() : ResolveType(definition.TypeName);
                    BindingFlags flags = BindingFlags.Public | (target != null ? BindingFlags.Instance : BindingFlags.Static);
                    MethodInfo method = type.GetMethods(flags)
                        .Where(m => m.Name == definition.FactoryMethod && m.GetParameters().Length == ctorArgs.Length)
                        .FirstOrDefault(m => CanConvertAll(ctorArgs, m.GetParameters()));
                    if (method == null)
                        throw new MissingMethodException(type.FullName, definition.FactoryMethod);
                    instance = method.Invoke(target, ConvertAll(ctorArgs, method.GetParameters()));
                }
                else
                {
                    Type type = ResolveType(definition.TypeName);
                    // As Spring.NET, a non-public constructor too (a singleton's private one), the public ones first.
                    ConstructorInfo ctor = type.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                        .OrderBy(c => !c.IsPublic)
                        .Where(c => c.GetParameters().Length == ctorArgs.Length)
                        .FirstOrDefault(c => CanConvertAll(ctorArgs, c.GetParameters()));
                    if (ctor == null)
                        throw new MissingMethodException(type.FullName, ".ctor/" + ctorArgs.Length);
                    instance = ctor.Invoke(ConvertAll(ctorArgs, ctor.GetParameters()));
                }

                if (built != null)
                    built(instance);
                foreach (KeyValuePair<string, ValueSpec> property in definition.Properties)
                    SetProperty(instance, property.Key, Resolve(property.Value));

                Spring.Objects.Factory.IInitializingObject initializing = instance as Spring.Objects.Factory.IInitializingObject;
                if (initializing != null)
                    initializing.AfterPropertiesSet();
                if (definition.InitMethod != null)
                    instance.GetType().GetMethod(definition.InitMethod, Type.EmptyTypes).Invoke(instance, null);

                return instance;
            }
            catch (TargetInvocationException ex)
            {
                throw new Spring.Objects.Factory.ObjectCreationException(definition.Id, ex.InnerException);
            }
            catch (Spring.Objects.Factory.ObjectCreationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Spring.Objects.Factory.ObjectCreationException(definition.Id, ex);
            }
        }

        private object Resolve(ValueSpec value)
        {
            if (value == null || value.IsNull)
                return null;
            if (value.Ref != null)
                return GetObject(value.Ref);
            if (value.Inner != null)
                return GetObject(RegisterInner(value.Inner));
            // <list> and <set> both resolve to a List<object> here, so a <set> keeps duplicates,
            // unlike Spring.NET, which builds a set for it.
            if (value.List != null)
                return value.List.Select(Resolve).ToList();
            if (value.Dictionary != null)
            {
                Hashtable table = new Hashtable();
                foreach (KeyValuePair<ValueSpec, ValueSpec> entry in value.Dictionary)
                    table[Resolve(entry.Key)] = Resolve(entry.Value);
                return table;
            }
            return value.Literal;
        }

        private string RegisterInner(ObjectDefinition inner)
        {
            // Inner objects get a generated id and are registered as named definitions, so
            // ContainsObject and Definitions see them and, unless marked otherwise, they are
            // cached as singletons; Spring.NET does not expose inner objects by name.
            if (inner.Id == null)
                inner.Id = "(inner)#" + Guid.NewGuid().ToString("N");
            Register(inner);
            return inner.Id;
        }

        // A <property> names a writable public property or, as Spring.NET's property-or-field path allows, a field
        // of the object's class or one of its base classes (public or not).
        private static void SetProperty(object instance, string name, object value)
        {
            PropertyInfo property = instance.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            if (property != null && property.CanWrite)
            {
                property.SetValue(instance, Convert(value, property.PropertyType), null);
                return;
            }
            for (Type type = instance.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    field.SetValue(instance, Convert(value, field.FieldType));
                    return;
                }
            }
            throw new MissingMemberException(instance.GetType().FullName, name);
        }

        public static Type ResolveType(string typeName)
        {
            Type type = Type.GetType(typeName, false);
            if (type != null)
                return type;

            int comma = typeName.IndexOf(',');
            if (comma > 0)
            {
                Assembly assembly = Assembly.Load(typeName.Substring(comma + 1).Trim());
                type = assembly.GetType(typeName.Substring(0, comma).Trim(), false);
            }
            else
            {
                type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName, false)).FirstOrDefault(t => t != null);
            }
            if (type == null)
                throw new TypeLoadException("Could not load type '" + typeName + "'");
            return type;
        }

        private static bool CanConvertAll(object[] values, ParameterInfo[] parameters)
        {
            for (int i = 0; i < values.Length; i++)
                if (!CanConvert(values[i], parameters[i].ParameterType))
                    return false;
            return true;
        }

        private static object[] ConvertAll(object[] values, ParameterInfo[] parameters)
        {
            return values.Select((v, i) => Convert(v, parameters[i].ParameterType)).ToArray();
        }

        private static bool CanConvert(object value, Type target)
        {
            if (value == null)
                return !target.IsValueType || Nullable.GetUnderlyingType(target) != null;
            if (target.IsInstanceOfType(value))
                return true;
            if (value is string)
                return target.IsEnum || target == typeof(Type) || TypeDescriptor.GetConverter(target).CanConvertFrom(typeof(string));
            return value is IList && (target.IsArray || typeof(IList).IsAssignableFrom(target) || IsGenericCollection(target));
        }

        private static bool IsGenericCollection(Type target)
        {
            return target.IsGenericType && target.GetGenericArguments().Length == 1;
        }

        public static object Convert(object value, Type target)
        {
            if (value == null || target.IsInstanceOfType(value))
                return value;
            try
            {
                Type underlying = Nullable.GetUnderlyingType(target) ?? target;
                string text = value as string;
                if (text != null)
                {
                    if (underlying.IsEnum)
                        return System.Enum.Parse(underlying, text, true);
                    if (underlying == typeof(Type))
                        return ResolveType(text);
                    return TypeDescriptor.GetConverter(underlying).ConvertFromString(null, CultureInfo.InvariantCulture, text);
                }
                IList list = value as IList;
                if (list != null)
                {
                    Type element = target.IsArray ? target.GetElementType()
                        : target.IsGenericType ? target.GetGenericArguments()[0] : typeof(object);
                    if (target.IsArray)
                    {
                        Array array = Array.CreateInstance(element, list.Count);
                        for (int i = 0; i < list.Count; i++)
                            array.SetValue(Convert(list[i], element), i);
                        return array;
                    }
                    Type listType = target.IsInterface ? typeof(List<>).MakeGenericType(element) : target;
                    IList result = (IList)Activator.CreateInstance(listType);
                    foreach (object item in list)
                        result.Add(Convert(item, element));
                    return result;
                }
            }
            catch (Exception ex)
            {
                throw new TypeMismatchException("Cannot convert '" + value + "' to " + target.FullName, ex);
            }
            throw new TypeMismatchException("Cannot convert " + value.GetType().FullName + " to " + target.FullName);
        }
    }
}

namespace Spring.Objects.Factory.Xml
{
    using Spring.Objects.Factory.Support;

    /// <summary>Reads the elements of one XML namespace inside &lt;objects&gt;.</summary>
    public interface INamespaceParser
    {
        string NamespaceUri { get; }
        void ParseElement(XmlElement element, ObjectFactory factory);
    }

    public static class NamespaceParserRegistry
    {
        private static readonly Dictionary<string, INamespaceParser> _parsers = new Dictionary<string, INamespaceParser>();

        public static void RegisterParser(Type parserType)
        {
            INamespaceParser parser = (INamespaceParser)Activator.CreateInstance(parserType);
            lock (_parsers)
                _parsers[parser.NamespaceUri] = parser;
        }

        public static INamespaceParser GetParser(string namespaceUri)
        {
            lock (_parsers)
            {
                INamespaceParser parser;
                return _parsers.TryGetValue(namespaceUri, out parser) ? parser : null;
            }
        }
    }

    /// <summary>
    /// The default namespace: &lt;object id|name type singleton lazy-init factory-method factory-object
    /// init-method&gt; with &lt;constructor-arg&gt; and &lt;property&gt; (value, ref, &lt;value&gt;, &lt;ref object&gt;,
    /// &lt;list&gt;, &lt;dictionary&gt;, &lt;null/&gt;, inner &lt;object&gt;).
    /// </summary>
    public static class ObjectDefinitionReader
    {
        public const string ObjectsNamespace = "http://www.springframework.net";

        public static void Load(XmlDocument document, ObjectFactory factory)
        {
            foreach (XmlElement element in document.DocumentElement.ChildNodes.OfType<XmlElement>())
            {
                if (element.NamespaceURI == ObjectsNamespace || element.NamespaceURI.Length == 0)
                {
                    // Only <object> and <description> are read from the default namespace;
                    // <import> and <alias>, which Spring.NET supports, throw XmlException here.
                    if (element.LocalName == "object")
                        factory.Register(ReadObject(element));
                    else if (element.LocalName != "description")
                        throw new XmlException("Unsupported element <" + element.Name + ">");
                }
                else
                {
                    INamespaceParser parser = NamespaceParserRegistry.GetParser(element.NamespaceURI);
                    if (parser == null)
                        throw new XmlException("No parser registered for namespace " + element.NamespaceURI);
                    parser.ParseElement(element, factory);
                }
            }
        }

        public static ObjectDefinition ReadObject(XmlElement element)
        {
            // destroy-method is not read, so no destroy callback is ever called, unlike
            // Spring.NET, which calls it when the context is disposed.
            ObjectDefinition definition = new ObjectDefinition
            {
                Id = Attr(element, "id") ?? Attr(element, "name"),
                TypeName = Attr(element, "type"),
                Singleton = Attr(element, "singleton") != "false" && Attr(element, "scope") != "prototype",
                LazyInit = Attr(element, "lazy-init") == "true",
                FactoryMethod = Attr(element, "factory-method"),
                FactoryObject = Attr(element, "factory-object"),
                InitMethod = Attr(element, "init-method")
            };
            foreach (XmlElement child in element.ChildNodes.OfType<XmlElement>())
            {
                if (child.LocalName == "constructor-arg")
                    definition.ConstructorArgs.Add(new KeyValuePair<string, ValueSpec>(Attr(child, "index") ?? Attr(child, "name"), ReadValue(child)));
                else if (child.LocalName == "property")
                    definition.Properties.Add(new KeyValuePair<string, ValueSpec>(Attr(child, "name"), ReadValue(child)));
            }
            definition.ConstructorArgs.Sort((a, b) => Index(a.Key).CompareTo(Index(b.Key)));
            return definition;
        }

        private static int Index(string key)
        {
            int index;
            return int.TryParse(key, out index) ? index : int.MaxValue;
        }

        /// <summary>Value of a &lt;property&gt;/&lt;constructor-arg&gt;/&lt;entry&gt;: attributes first, then the one child element.</summary>
        private static ValueSpec ReadValue(XmlElement holder)
        {
            if (Attr(holder, "value") != null)
                return new ValueSpec { Literal = Attr(holder, "value") };
            if (Attr(holder, "ref") != null)
                return new ValueSpec { Ref = Attr(holder, "ref") };
            XmlElement child = holder.ChildNodes.OfType<XmlElement>().FirstOrDefault();
            return child == null ? new ValueSpec { Literal = holder.InnerText } : ReadElementValue(child);
        }

        private static ValueSpec ReadElementValue(XmlElement element)
        {
            switch (element.LocalName)
            {
                case "value":
                    return new ValueSpec { Literal = element.InnerText };
                case "ref":
                    return new ValueSpec { Ref = Attr(element, "object") ?? Attr(element, "local") };
                case "null":
                    return new ValueSpec { IsNull = true };
                case "object":
                    return new ValueSpec { Inner = ReadObject(element) };
                case "list":
                case "set":
                    return new ValueSpec { List = element.ChildNodes.OfType<XmlElement>().Select(ReadElementValue).ToList() };
                case "dictionary":
                    return new ValueSpec
                    {
                        Dictionary = element.ChildNodes.OfType<XmlElement>().Select(e => new KeyValuePair<ValueSpec, ValueSpec>(
                            Attr(e, "key") != null ? new ValueSpec { Literal = Attr(e, "key") } : new ValueSpec { Ref = Attr(e, "key-ref") },
                            Attr(e, "value-ref") != null ? new ValueSpec { Ref = Attr(e, "value-ref") } : ReadValue(e))).ToList()
                    };
                default:
                    // <idref>, <name-values> and other value elements that Spring.NET accepts fail
                    // here.
                    throw new XmlException("Unsupported value element <" + element.Name + ">");
            }
        }

        public static string Attr(XmlElement element, string name)
        {
            return element.HasAttribute(name) ? element.GetAttribute(name) : null;
        }
    }
}
