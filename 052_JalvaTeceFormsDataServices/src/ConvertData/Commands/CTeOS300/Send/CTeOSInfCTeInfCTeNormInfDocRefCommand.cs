/*
 * Turns one delimited text line into an infDocRef element and appends it to the shared
 * StringBuilder. Execute splits Data on Separator, requires nDoc and dEmi through AddTag, and
 * writes serie, subserie and vDoc only through AddOptionalTag. Failures are reported to Engine
 * instead of being thrown, and the finally block closes the element whatever happened.
 */
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    using TransformEngines;using TransformEngines.TxtToXml;using TransformEngines.TxtToXml.CTeOS;

    /// <summary>
	/// <para>
	/// Responsável por tratar os campos dos Documentos do Transporte Anterior do bloco OS: Conhecimento / Informações
	/// do CTe / Informações do CTe do Tipo Normal.
	/// </para>
	/// </summary>
	public class CTeOSInfCTeInfCTeNormInfDocRefCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
	{
		/// <summary>
		/// These are cell positions after the split; cell 0 is never read here.
		/// </summary>
		private static readonly int nDoc = 1 ;
		private static readonly int serie = 2 ;
		private static readonly int subserie = 3 ;
		private static readonly int dEmi = 4 ;
		private static readonly int vDoc = 5 ;

		/// <summary>
		/// <inheritdoc cref="CTeOSInfCTeInfCTeNormInfDocRefCommand"/>
		/// </summary>
		/// <param name="data"><inheritdoc cref="AbstractTransformToXmlCTeOS300.AbstractTransformToXmlCTeOS300(string)" path="/param[@name='data']"/></param>
		public CTeOSInfCTeInfCTeNormInfDocRefCommand(string data) : base(data)
		{
		}

		/// <summary>
		/// <inheritdoc cref="ITransformToXmlCommand.Execute(StringBuilder)"/>
		/// </summary>
		public void Execute(StringBuilder sb)
		{
			
			string[] cells = Data.Split(Separator);
			
			try 
			{
				sb.Append("<infDocRef>");

				AddTag("nDoc", cells[ nDoc ], sb, 	ConhecimentoInfCTeNormInfDocRef, "<infDocRef>") ;
				AddOptionalTag("serie",   cells[ serie ] , sb  );
				AddOptionalTag("subserie", cells[ subserie ], sb );
				AddTag("dEmi", cells[ dEmi ], sb, 	ConhecimentoInfCTeNormInfDocRef, "<infDocRef>") ;
				// A line of five cells, indices 0 to 4, fails here after the first four children
				// are written. The catch then reports Falta Campos, and finally still closes the
				// element.
				AddOptionalTag("vDoc", cells[ vDoc ], sb );
			}
			catch( System.IndexOutOfRangeException ioore) 
			{
				Engine.CreateError( new TransformError( 
					NumberLine, 
					ConhecimentoInfCTeNormInfDocRef, 
					"<infDocRef>", 
					"", 
					"Falta Campos", 
					ioore.Message ));
				
			}

			catch( Exception exc ) 
			{ 
				Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNormInfDocRef, "<infDocRef>", "","Problema não identificado", exc.Message));
			}
			finally
			{
				sb.Append("</infDocRef>" ) ;
			}
		}
	}

}
