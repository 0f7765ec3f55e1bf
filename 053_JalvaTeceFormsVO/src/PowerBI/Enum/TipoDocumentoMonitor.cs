namespace JalvaTec.eForms.VO.PowerBI.Enum
{
	public enum DocumentTypeEnum
	{
		/// <summary>
		/// Tipo Documento
		/// </summary>
		Documento = 0,
		/// <summary>
		/// Tipo Evento
		/// </summary>
		Evento = 1
	}

    /// <summary>
    /// Numbering starts at 1, so default(OriginEnum), which is 0, is not a named member.
    /// </summary>
    public enum OriginEnum
    {
        Email = 1,
        DFe = 2,
        Others = 3,
    }
}
