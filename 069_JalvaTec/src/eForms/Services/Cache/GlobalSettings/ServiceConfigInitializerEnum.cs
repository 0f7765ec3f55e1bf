/*
 * Four initializer kinds with explicit values 0 to 3; ConnectorService and ConnectorServices are
 * distinct members.
 */
namespace JalvaTec.eForms.Services.Cache.GlobalSettings
{
    public enum ServiceConfigInitializerEnum
    {
        EntryDocuments = 0,
        ConnectorService = 1,
        DfeService = 2,
        ConnectorServices = 3,
    }
}
