/*
 * Abatement applied to a Pix charge, given as a modality plus a numeric value.
 */
using JalvaTec.eForms.Services.Business.Pix.Api.Commands.Enum;

namespace JalvaTec.eForms.Services.Business.Pix.Api.Commands
{
	public class AbatimentoCommand
	{
		public ModalidadeAbatimento Modalidade { get; set; }
		public double Valor { get; set; }
	}
}
