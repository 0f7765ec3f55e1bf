#region Usings

using System;
using System.Collections.Generic;
using System.IO;

#endregion

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml
{
  /// <summary>
  /// Defines the class that implement logic to convert a TXT to XML! (Factory Method)
  /// </summary>
  public abstract class AbstractTransformToXmlEngine
  {
    /// <summary>
    /// Field separator of the TXT records (the layout's, see AbstractTransformToXml.Separator).
    /// </summary>
    protected static char Separator => AbstractTransformToXml.Separator;


    /// <summary>
    /// Gets or sets the document numbers.
    /// </summary>
    /// <value>The document numbers.</value>
    public static List<string> DocumentNumbers { get; set; }

    /// <summary>
    /// Gets or sets the current document number.
    /// </summary>
    /// <value>The current document number.</value>
    public static string CurrentDocumentNumber { get; set; }

    /// <summary>
    /// These statics are shared by every engine in the process.
    /// </summary>
    static AbstractTransformToXmlEngine()
    {
      CurrentDocumentNumber = string.Empty;
      DocumentNumbers = new List<string>();
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance runs in the connector service.
    /// </summary>
    public bool IsConnectorSrv
    {
      get; set;
    }

    // Gets or sets the command list.
    public TransformToXmlCommandList CommandList { get; private set; }

    /// <summary>
    /// Gets or sets the parans.
    /// </summary>
    /// <value>The parans.</value>
    public TransformTxtToXmlParam Parans { get; set; }

    /// <summary>
    /// Gets or sets the version.
    /// </summary>
    /// <value>The version.</value>
    public int Version { get; set; }

    public string DigitVerifier { get; set; }

    /// <summary>
    /// Gets the list error.
    /// </summary>
    /// <value>The list error.</value>
    public List<TransformError> ListError { get; private set; }

    /// <summary>
    /// Gets or sets the number line.
    /// </summary>
    /// <value>The number line.</value>
    public int NumberLine { get; set; }

    /// <summary>
    /// Gets or sets the context line.
    /// </summary>
    /// <value>The context line.</value>
    public string ContextLine { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="AbstractTransformToXmlEngine"/> class.
    /// </summary>
    public AbstractTransformToXmlEngine()
    {
      ContextLine = string.Empty;
      ListError = new List<TransformError>();
      Parans = new TransformTxtToXmlParam();
      CommandList = new TransformToXmlCommandList(this);
    }

    /// <summary>
    /// Adds an error to the error list.
    /// </summary>
    /// <param name="error">The error.</param>
    public void CreateError(TransformError error)
    {
      ListError.Add(error);
    }

    /// <summary>
    /// Transforms the text to XML. It's an AbstractMethod. The concreate classes define the implementation.
    /// See: http://en.wikipedia.org/wiki/Factory_Method_Pattern
    /// </summary>
    /// <param name="type">The engine type.</param>
    /// <returns>Returns XML data as string value.</returns>
    public abstract string TransformTextToXml(TransformEngineEnum type);

    /// <summary>
    /// Verifies the text to XML. It's an AbstractMethod. The concreate classes define the implementation.
    /// See: http://en.wikipedia.org/wiki/Factory_Method_Pattern
    /// </summary>
    /// <param name="type">The engine type.</param>
    public abstract void VerifyText(TransformEngineEnum type);

    /// <summary>
    /// Reads the line with cont.
    /// </summary>
    /// <param name="sr">The sr.</param>
    /// <returns></returns>
    public string ReadLineWithCont(StringReader sr)
    {
      NumberLine++;

      string linha = sr.ReadLine();

      if (!String.IsNullOrEmpty(linha))
      {
        String[] valores = linha.Split(AbstractTransformToXml.Separator);

        try
        {
          // Only the first field must parse as an int; the other fields are not checked here.
          int.Parse(valores[0]);
        }
        catch
        {
          throw new Exception("Toda linha deve iniciar com um ID numérico.");
        }
      }

      // An empty line throws; null is returned at end of input so callers can stop reading.
      if (linha != null && linha.Equals(""))
        throw new Exception("Não podem haver linhas em branco no arquivo.");

      return linha;
    }

    /// <summary>
    /// Adds the context.
    /// </summary>
    /// <param name="id">The id.</param>
    public void AddContext(string id)
    {
      // IDs build up with a trailing separator, e.g. "11000;11100;"; RestartValues clears them.
      ContextLine += id + AbstractTransformToXml.Separator;
    }

    /// <summary>
    /// Extract the Document documents from txt envia.
    /// </summary>
    /// <param name="txtEnv">The text env.</param>
    /// <param name="accessKey">The access key.</param>
    /// <param name="calcDigitVerifier">Whether to calculate the digit verifier.</param>
    /// <returns>Returns the line that match with access key para.</returns>
    public abstract string ExtractDocumentFromTxtEnv(string txtEnv, string accessKey, bool calcDigitVerifier);

    /// <summary>
    /// Restarts the values.
    /// </summary>
    public void RestartValues()
    {
      // Call between documents so errors, commands and line counters from one document do not leak
      // into the next.
      ListError.Clear();
      CommandList.Clear();
      NumberLine = 0;
      ContextLine = string.Empty;
    }
  }
}
