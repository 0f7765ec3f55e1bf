/*
 * Widens SimpleInjector's property injection: AutoWirePropertiesImplicitly replaces the
 * container's property selection with a wrapper. The wrapper accepts a property when its own test
 * passes and otherwise defers to the selection that was set before. The test checks the
 * container's registrations at the moment a property is examined.
 */
using System.Reflection;
using SimpleInjector;
using SimpleInjector.Advanced;

namespace TORRELIO.Certificado.Api.Extensions;

/// <summary>
/// Lets SimpleInjector fill, besides constructor arguments, the public settable properties that
/// the project's own classes declare, whenever the container has their type registered.
/// </summary>
public static class ImplicitPropertyInjectionExtensions
{
    public static void AutoWirePropertiesImplicitly(this ContainerOptions options)
    {
        // The current behaviour is captured before it is replaced, so calling this twice nests two
        // wrappers.
        options.PropertySelectionBehavior = new ImplicitPropertyInjectionBehavior(options.PropertySelectionBehavior, options);
    }

    private sealed class ImplicitPropertyInjectionBehavior : IPropertySelectionBehavior
    {
        private readonly IPropertySelectionBehavior _padrao;
        private readonly ContainerOptions _options;

        public ImplicitPropertyInjectionBehavior(IPropertySelectionBehavior padrao, ContainerOptions options)
        {
            _padrao = padrao;
            _options = options;
        }

        public bool SelectProperty(Type implementationType, PropertyInfo property)
            => Injetavel(property) || _padrao.SelectProperty(implementationType, property);

        private bool Injetavel(PropertyInfo property)
        {
            var setter = property.GetSetMethod(nonPublic: false);
            // Example: a public IFoo Foo { get; set; } declared in a TORRELIO.* namespace is
            // chosen when IFoo is registered. The test rejects an int, a string, a property
            // declared on a type outside such a namespace, and one in the global namespace, which
            // is read as an empty string. The prefix test is ordinal, so case must match.
            return setter != null && !setter.IsStatic && property.CanWrite
                && (property.DeclaringType?.Namespace ?? string.Empty).StartsWith("TORRELIO", StringComparison.Ordinal)
                && !property.PropertyType.IsValueType && property.PropertyType != typeof(string)
                && _options.Container.GetRegistration(property.PropertyType) != null;
        }
    }
}
