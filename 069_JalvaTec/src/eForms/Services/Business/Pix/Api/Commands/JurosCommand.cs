/*
 * Interest settings for a Pix charge, given as a modality plus a value.
 */
using JalvaTec.eForms.Services.Business.Pix.Api.Commands.Enum;

namespace JalvaTec.eForms.Services.Business.Pix.Api.Commands
{
    public class JurosCommand
	{
		public ModalidadeJuros Modalidade { get; set; }
		public double Valor { get; set; } 
	}
}
