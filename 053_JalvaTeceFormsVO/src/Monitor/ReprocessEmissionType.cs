namespace JalvaTec.eForms.VO.Monitor
{
	/// <summary>
	/// Tipos de reprocessamento que deverão ocorrer
	/// </summary>
	public enum ReprocessEmissionType
	{
		/// <summary>
		/// Reprocessamento dos documentos original como foi emitido
		/// </summary>
		Original,

		/// <summary>
		/// Reprocessameno com forma de emissão SVC
		/// </summary>
		SVC,

		/// <summary>
		/// Reprocessameno com forma de emissão EPEC
		/// </summary>
		EPEC,

		/// <summary>
		/// Reprocessameno com forma de emissão FSDA
		/// </summary>
		FSDA,

		/// <summary>
		/// Reprocessameno com forma de emissão Cancela
		/// </summary>
		Cancel,

		/// <summary>
		/// Reprocessameno com forma de emissão Carta de correção
		/// </summary>
		CorrectionLetter,

		/// <summary>
		/// Reprocessameno com forma de emissão Nula
		/// </summary>
		Nullify,

		/// <summary>
		/// Reprocessameno com forma de emissão em contingencia
		/// </summary>
		MdfeContingency,

		/// <summary>
		/// Reprocessameno com forma de emissão em Evento de Encerramento
		/// </summary>
		MdfeCloseEvent,

		/// <summary>
		/// Reprocessameno com forma de emissão em Evento de Inclusão
		/// </summary>
		MdfeInclusionEvent,

		/// <summary>
		/// Reprocessameno com forma de emissão em MultiModal
		/// </summary>
		CTeMultiModalEvent,

		/// <summary>
		/// Reprocessameno com forma de emissão em Evento Comprovante de Entrega
		/// </summary>
		CTeDeliveryReceiptEvent,

		/// <summary>
		/// Reprocessameno com forma de emissão em Evento Cancelamento de Comprovante de Entrega
		/// </summary>
		CTeCancelDeliveryReceiptEvent,

		/// <summary>
		/// Trata-se de evento de um CTe, cuja finalidade é registrar o pagamento da prestação de serviço de transporte efetuado pelo contratante ao transportador
		/// </summary>
		MdfeTransportPaymentEvent,

		/// <summary>
		/// Reprocessameno com forma de emissão FS
		/// </summary>
		FS,

		/// <summary>
		/// Reprocessamento de documento indefinido
		/// </summary>
		undefined,

		/// <summary>
		/// Evento de informação de alteração do pagamento do serviço de transporte
		/// </summary>
		MdfePaymentAlteration,

		/// <summary>
		/// Evento de Insucesso da Entrega
		/// </summary>
		CTeInsucessEvent,

		/// <summary>
		/// Evento de Cancelamento de Insucesso da Entrega
		/// </summary>
		CTeCancelInsucessEvent,

		/// <summary>
		/// Offline
		/// </summary>
		Offline = 19,

		/// <summary>
		/// Members above are numbered implicitly from 0, so Offline's explicit 19 matches its
		/// position in the list. Anything inserted before Offline would shift the numbers and clash
		/// with 19. Current is set well apart at 99, leaving 20–98 unused.
		/// </summary>
		Current = 99
	}
}
