/// <summary>
/// Its only member, ConnectorServices, equals 0 and is therefore also the default value.
/// </summary>
public enum ServiceConfigInitializerEnum
{
    ConnectorServices = 0,
}
