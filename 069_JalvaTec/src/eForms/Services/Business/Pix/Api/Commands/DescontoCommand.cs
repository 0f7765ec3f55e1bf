/*
 * Discount section of a Pix charge. It can hold a modality with a flat value, a list of dated
 * discounts, or both.
 */
using JalvaTec.eForms.Services.Business.Pix.Api.Commands.Enum;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.Pix.Api.Commands
{
    public class DescontoCommand
	{
		public ModalidadeDesconto Modalidade { get; set; }
		public List<DescontoPorDataCommand> DescontoPorData { get; set; }
		public double Valor { get; set; }
	}

	/// <summary>
	/// One discount value that applies on a given date.
	/// </summary>
	public class DescontoPorDataCommand
	{
		public DateTime Data { get; set; }
		public double Valor{ get; set; }
	}
}
