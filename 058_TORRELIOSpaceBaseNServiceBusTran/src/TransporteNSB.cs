using System;
using NServiceBus;

namespace TORRELIO.Space.Base.NServiceBus.Transporte
{
    /// <summary>
    /// What every transport of the middleware shares: the transaction mode named in the Transport element's
    /// TransportTransactionMode (None, ReceiveOnly, SendsAtomicWithReceive, TransactionScope).
    /// </summary>
    public class TransporteNSB
    {
        public TransportTransactionMode RetornarTipoTransacao(string tipoTransacao)
        {
            return (TransportTransactionMode)Enum.Parse(typeof(TransportTransactionMode), tipoTransacao.Trim(), true);
        }
    }
}
