using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using NHibernate;
using log4net;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor
{
    /// <summary>
    /// Cold Send Processor, as ColdSendProcessor (015) implements it.
    /// </summary>
    public interface IColdSendProcessor : IProcessor
    {
        void Process();
        void Recovery(Exception ex);
    }
}
