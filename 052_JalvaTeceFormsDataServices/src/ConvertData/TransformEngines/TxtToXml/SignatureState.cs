namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml
{
    /// <summary>
    /// Estado da Assinatura
    /// </summary>
    public enum SignatureState
    {
        /// <summary>
        /// Atribui os caracteres referente a assinatura 
        /// </summary>
        InsertAssign,
        /// <summary>
        /// Remove os caracteres da assinatura
        /// </summary>
        RemoveAssing,
        /// <summary>
        /// Sem assinatura
        /// </summary>
        SignatureNone,
        /// <summary>
        /// Estado padrão: insere os caracteres referente a assinatura (o mesmo que InsertAssign)
        /// </summary>
        Default = InsertAssign,
    }
}
