/*
 * Declares ConnectorException, the EFormsException subclass that the CTe, Cold, DPS, FPS, Forms,
 * MDFe and NFe exceptions derive from.
 */
using System;

namespace JalvaTec.Services.Business.Processor.Core
{
    public class ConnectorException : JalvaTec.eForms.Services.Business.Processor.Core.EFormsException
    {
        public ConnectorException() : base() { }
        public ConnectorException(string message) : base(message) { }
        public ConnectorException(string message, Exception innerException) : base(message, innerException) { }
    }
}
