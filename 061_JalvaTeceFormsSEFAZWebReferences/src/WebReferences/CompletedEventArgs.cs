// Completed-event arguments of the CT-e 4.00 and synchronous MDF-e references.
using System;
using JalvaTec.eForms.SEFAZ.WebReferences.Soap;

namespace JalvaTec.eForms.SEFAZ.WebReferences.CTeConsultaV4
{
    public class cteConsultaCTCompletedEventArgs : SefazCompletedEventArgs
    {
        internal cteConsultaCTCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.CTeConsultaMGV4
{
    public class cteConsultaCTCompletedEventArgs : SefazCompletedEventArgs
    {
        internal cteConsultaCTCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.CTeConsultaMSV4
{
    public class cteConsultaCTCompletedEventArgs : SefazCompletedEventArgs
    {
        internal cteConsultaCTCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.CTeConsultaSPV4
{
    public class cteConsultaCTCompletedEventArgs : SefazCompletedEventArgs
    {
        internal cteConsultaCTCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEventoV4
{
    public class cteRecepcaoEventoCompletedEventArgs : SefazCompletedEventArgs
    {
        internal cteRecepcaoEventoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEventoMGV4
{
    public class cteRecepcaoEventoCompletedEventArgs : SefazCompletedEventArgs
    {
        internal cteRecepcaoEventoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEventoMSV4
{
    public class cteRecepcaoEventoCompletedEventArgs : SefazCompletedEventArgs
    {
        internal cteRecepcaoEventoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEventoSPV4
{
    public class cteRecepcaoEventoCompletedEventArgs : SefazCompletedEventArgs
    {
        internal cteRecepcaoEventoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }
}

namespace JalvaTec.eForms.SEFAZ.WebReferences.MDFeRecepcaoSinc
{
    public class mdfeRecepcaoCompletedEventArgs : SefazCompletedEventArgs
    {
        internal mdfeRecepcaoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }
}
