/*
 * Maps numeric status codes to fixed Portuguese texts: the constructor fills the inherited
 * dictionary, and GetMessage reads codes back from it.
 */
namespace JalvaTec.eFormsMessages
{
	public class ADeMessagesFactory : AbstractMessageContentFactory, IMessageFactory
	{
		public ADeMessagesFactory()
		{
			this.RegisterMessages();
		}

		public override void RegisterMessages()
		{
			// Indexer assignment replaces any existing entry, so registering again still keeps one
			// text per code, 0 through 12.
			this.messages[0] = "DOCUMENTO SEM NÃO CONFORMIDADES";
			this.messages[1] = "DOCUMENTO RECEBIDO COM SUCESSO";
			this.messages[2] = "TOKEN NÃO CADASTRADO OU NÃO LIGADO AO CNPJ";
			this.messages[3] = "FALHA DE SCHEMA XML";
			this.messages[4] = "PROCESSAMENTO DE DOCUMENTO NÃO INICADO";
			this.messages[5] = "DOCUMENTO EM PROCESSAMENTO";
			this.messages[6] = "DOCUMENTO PROCESSADO";
			this.messages[7] = "DOCUMENTO NÃO ENCONTRADO";
			this.messages[8] = "PROTOCOLO NÃO ENCONTRADO";
			this.messages[9] = "SERVIÇO OPERANTE";
			this.messages[10] = "SERVIÇO PARALISADO";
			this.messages[11] = "DOCUMENTO NÃO PODE SER PROCESSADO";
            this.messages[12] = "ERRO NA IMPORTAÇÃO DO DOCUMENTO";
        }

		public string GetMessage(int messageID)
		{
		    this.messages.TryGetValue(messageID, out var result);
			// A missing code leaves result null, so GetMessage(99) returns the fallback text
			// ending in 99 rather than throwing.
			return result ?? ("Mensagem não catalogada. Identificador: " + messageID);
		}
	}
}
