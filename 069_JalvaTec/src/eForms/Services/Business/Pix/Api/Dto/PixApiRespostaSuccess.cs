/*
 * Success response from the Pix API after a charge is created. It holds the Pix key, the QR code
 * as an image and as text, expiry time, order reference and ID, total, provider, status with its
 * description, wallet, and the echoed order items.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.Pix.Api.Dto
{
	public class PixApiRespostaSuccess
	{
		public string ChavePix { get; set; }
		public string QrCodeImagem { get; set; }
		public string QrCodeTexto { get; set; }
		public DateTime DataExpiracaoPedido { get; set; }
		public string NumeroReferenciaPedidoPdv { get; set; }
		public string IdPedido { get; set; }
		public double ValorTotalPedido { get; set; }
		public string ProvedorServicoPagamento { get; set; }
		/// <summary>
		/// Status is kept both as a raw number and as the StatusPagamentoShipay value in
		/// DescricaoStatus.
		/// </summary>
		public int Status { get; set; }
		public StatusPagamentoShipay DescricaoStatus { get; set; }
		public string Carteira { get; set; }
		public List<ItemPedidoDto> ItensPedido { get; set; }
	}

	public class ItemPedidoDto
	{
		public string Ean { get; set; }
		public string Nome { get; set; }
		/// <summary>
		/// The response item uses a long for quantity, while the request item uses an int.
		/// </summary>
		public long Quantidade { get; set; }
		public string Sku { get; set; }
		public double ValorUnitario { get; set; }
	}	
}
