namespace JalvaTec.License.VO.Enum
{
  /// <summary>
  /// The default 0 is Autorizado, so an unset kind counts as authorized.
  /// </summary>
  public enum StatisticsKindEnum
  {
    /// <summary>
    /// Licenciada
    /// </summary>
    Autorizado = 0,

    /// <summary>
    /// Cancelada
    /// </summary>
    Cancelado = 1,

    /// <summary>
    /// Denegada
    /// </summary>
    Denegado = 2,

    /// <summary>
    /// Inutilizada
    /// </summary>
    Inutilizado = 3,

    /// <summary>
    /// Desconhecido
    /// </summary>
    Outro = 4,
  }
}
