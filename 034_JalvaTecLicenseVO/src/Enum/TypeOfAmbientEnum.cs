namespace JalvaTec.License.VO.Enum
{
  /// <summary>
  /// The default 0 is Homologation, so an unset value is never treated as Production.
  /// </summary>
  public enum TypeOfAmbientEnum
  {
    /// <summary>
    /// Homologação
    /// </summary>
    Homologation = 0,

    /// <summary>
    /// Produção
    /// </summary>
    Production = 1
  }
}
