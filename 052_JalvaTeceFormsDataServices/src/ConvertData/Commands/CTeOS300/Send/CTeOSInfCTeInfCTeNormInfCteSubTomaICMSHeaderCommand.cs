using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

    /// <summary>
	/// <para>
	/// Responsável por tratar o inicio dos campos da Tomada de Serviço do bloco OS: Conhecimento / Informações
	/// do CTe / Informações do CTe do Tipo Normal / Informações da CTe Substituida.
	/// </para>
	/// </summary>
	public class CTeOSInfCTeInfCTeNormInfCteSubTomaICMSHeaderCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
	{
		/// <summary>
		/// <inheritdoc cref="CTeOSInfCTeInfCTeNormInfCteSubTomaICMSHeaderCommand"/>
		/// </summary>
		/// <param name="data"><inheritdoc cref="AbstractTransformToXmlCTeOS300.AbstractTransformToXmlCTeOS300(string)" path="/param[@name='data']"/></param>
		public CTeOSInfCTeInfCTeNormInfCteSubTomaICMSHeaderCommand(string data) : base(data)
		{
		}

		/// <summary>
		/// <inheritdoc cref="ITransformToXmlCommand.Execute(StringBuilder)"/>
		/// </summary>
		public void Execute(StringBuilder sb)
		{			
			// Opens tomaICMS with no fields; the refNFe, refNF or refCte commands fill it and the
			// footer closes it.
			sb.Append("<tomaICMS>");
		}
	}

}
