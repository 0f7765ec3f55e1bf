// Stand-in for WLF.Services: the namespaces 066's ProcessorManagerControl imports (no member of them is called).
namespace WLF.Services { internal static class ServicesNamespace { } }
namespace WLF.Services.Interfaces { internal static class InterfacesNamespace { } }
