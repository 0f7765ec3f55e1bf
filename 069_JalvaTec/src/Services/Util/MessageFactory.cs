using JalvaTec.eFormsMessages;
using System.Collections.Generic;



namespace JalvaTec.Services.Util
{
    public sealed class MessageFactory
    {
        public static IMessageFactory CTe = new CTeSendFactory();

        public static IMessageFactory CTe200 = new CTe200SendFactory();
       
        public static IMessageFactory NFe = new NFeSendFactory();

        public static IMessageFactory DPEC = new DPECSendFactory();

        public static IMessageFactory Geral = new GeneralMessagesFactory();

        public static IMessageFactory ADe = new ADeMessagesFactory();

        public static IMessageFactory MDFe = new MDFeSendFactory();

        /// <summary>
        /// Holds the instances present at type initialization, so reassigning a public field such
        /// as NFe later leaves this entry pointing at the old factory.
        /// </summary>
        public static IDictionary<MessageFactoryType, IMessageFactory> MessageFactories = new Dictionary<MessageFactoryType, IMessageFactory>();

        /// <summary>
        /// Field initializers run before this body, so every factory already exists here. The
        /// indexer replaces an entry rather than throwing if a key repeats.
        /// </summary>
        static MessageFactory()
        {
            MessageFactories[MessageFactoryType.NFe] = MessageFactory.NFe;
            MessageFactories[MessageFactoryType.CTe] = MessageFactory.CTe;
            MessageFactories[MessageFactoryType.CTe200] = MessageFactory.CTe200;
            MessageFactories[MessageFactoryType.DPEC] = MessageFactory.DPEC;
            MessageFactories[MessageFactoryType.Geral] = MessageFactory.Geral;
            MessageFactories[MessageFactoryType.ADe] = MessageFactory.ADe;
            MessageFactories[MessageFactoryType.MDFe] = MessageFactory.MDFe;
        }

        /// <summary>
        /// Texts of the data conversion (report to MDF-e/NF-e) that carry the value they are about.
        /// </summary>
        public static class ConvertDataMdfe
        {
            /// <summary>
            /// A tag of the report for which the job has no form, worded as the SPL parser logs it.
            /// </summary>
            public static string TagDoFormularioNaoEncontrada(string tag)
            {
                return "Formulário não encontrado para TAG: " + tag;
            }
        }
    }
}
