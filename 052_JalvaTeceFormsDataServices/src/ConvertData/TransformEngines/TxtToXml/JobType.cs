namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml
{
    /// <summary>
    /// Tipo do trabalho 
    /// </summary>
    public enum JobType
    {
        /// <summary>
        /// NFe
        /// </summary>
        JobTypeNFe,
        /// <summary>
        /// CTe
        /// </summary>
        JobTypeCTe,
        /// <summary>
        /// Nenhum
        /// </summary>
        JobTypeNone,
        /// <summary>
        /// MDFe
        /// </summary>
        JobTypeMDFe,
        /// <summary>
        /// Cte400
        /// </summary>
        JobTypeCTe400,
        /// <summary>
        /// Cte Simp (Simplificado)
        /// </summary>
        JobTypeCTeSimp = JobTypeCTe400,
    }
}
