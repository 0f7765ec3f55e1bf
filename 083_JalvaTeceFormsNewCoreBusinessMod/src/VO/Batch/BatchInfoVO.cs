using System;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Batch
{
    /// <summary>
    /// Classe com informações do lote.
    /// </summary>
    public class BatchInfoVO
    {
        #region Atributos

        private string LotID;

        private string XmlLot;

        private DateTime LotDate;

        #endregion
    }
}
