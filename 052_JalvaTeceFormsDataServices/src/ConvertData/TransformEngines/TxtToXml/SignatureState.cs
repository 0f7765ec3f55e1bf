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
        /// Mantém o XML como veio (sem inserir nem remover assinatura)
        /// </summary>
        Default,
    }
}
