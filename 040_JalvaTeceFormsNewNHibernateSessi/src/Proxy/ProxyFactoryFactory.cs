namespace JalvaTec.eForms.New.NHibernate.Proxy
{
    /// <summary>
    /// Lazy-loading proxies of the mapped value objects: NHibernate's own static proxy factory.
    /// </summary>
    public class ProxyFactoryFactory : global::NHibernate.Bytecode.StaticProxyFactoryFactory
    {
    }
}
