using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace JalvaTec.License.VO
{
  /// <summary>
  /// Wraps text that serializes itself as CDATA or, above a size threshold, as GZip-compressed
  /// BinHex. The "compacted" attribute tells the reader which form follows.
  /// </summary>
  public class CDATA : IXmlSerializable
  {
    /// <summary>
    /// Default threshold: a text of 10240 characters or more is compressed, and one of 10239 or
    /// fewer is written as CDATA.
    /// </summary>
    private static readonly int CompactedSize = 10240;

    private string _text;

    private int _minBytesToCompact = CompactedSize;

    /// <summary>
    /// Applies only when writing. Reading follows the "compacted" attribute whatever this value is.
    /// </summary>
    public int MinBytesToCompact
    {
      get
      {
        return _minBytesToCompact;
      }
      set
      {
        _minBytesToCompact = value;
      }
    }

    public CDATA()
    {
      _text = string.Empty;
    }

    /// <summary>
    /// Text is stored as given. A null text makes WriteXml throw when it calls Replace.
    /// </summary>
    public CDATA(string text)
    {
      _text = text;
    }

    public string Text
    {
      get
      {
        return _text;
      }
      set
      {
        _text = value;
      }
    }

    /// <summary>
    /// IXmlSerializable requires this member. Returning null means no schema is supplied.
    /// </summary>
    public XmlSchema GetSchema()
    {
      return null;
    }

    public void ReadXml(XmlReader reader)
    {
      // Retorna atributo compacted do XML. Se for nulo, finaliza a execução(Desconhecido).
      var atrComp = reader.GetAttribute("compacted");
      // Without the attribute the element is not consumed and Text keeps its previous value.
      if (atrComp == null) return;
        
      // Retorna o valor do Elemento em string
      string readText;

      // Se XML for compactado
      if (Boolean.Parse(atrComp))
      {
        // Armazena os binários temporariamente 
        var buffer = new byte[2048];
        
        // Cria uma MemoryStream local
        using (var ms = new MemoryStream())
        {
          // Inicia Leitura com buffer pre-definido
          int readByteLen;
          // ReadElementContentAsBinHex returns 0 once the element content is exhausted, which ends
          // the loop. The 2048-byte buffer only sets the chunk size.
          while ((readByteLen = reader.ReadElementContentAsBinHex(buffer, 0, buffer.Length)) > 0)
          {
            // Após leitura, passa os binários compactados para a Memorystream
            ms.Write(buffer, 0, readByteLen);
          }

          // Rewind so the decompressor reads from the first compressed byte.
          ms.Position = 0;
          readText = Descompact(ms);
        }

        buffer = null;
      }
      else
      {
        // Retorna Elemento descompactado em string.
        readText = reader.ReadElementString();
      }
      
      // Restores the line breaks that WriteXml replaced with the marker. The marker survives the
      // CDATA round trip unchanged.
      _text = readText.Replace("{@E@}", Environment.NewLine);
    }

    /// <summary>
    /// Attribute must be written before any content, because an XmlWriter cannot add attributes
    /// once element content has started.
    /// </summary>
    public void WriteXml(XmlWriter writer)
    {
      // Line breaks are swapped for a marker so they are not normalized by XML processing. ReadXml
      // reverses this step.
      var textReplaced = _text.Replace(Environment.NewLine, "{@E@}");
      
      byte[] compressedBinaries;
      if (Compact(textReplaced, out compressedBinaries))
      {
        writer.WriteAttributeString("compacted", "true");
        writer.WriteBinHex(compressedBinaries, 0, compressedBinaries.Length);

        compressedBinaries = null;
      }
      else
      {
        writer.WriteAttributeString("compacted", "false");
        // The CDATA form is sent uncompressed when the text is below MinBytesToCompact.
        writer.WriteCData(textReplaced);
      }
    }

    /// <summary>
    /// Returns false, with result left null, when the text is below the threshold. Length counts
    /// characters, not encoded bytes.
    /// </summary>
    private bool Compact(string txt, out byte[] result)
    {
      result = null;
      if (txt.Length < _minBytesToCompact)
      {
        return false;
      }
      
      // Cria uma MemoryStream local
      using (var ms = new MemoryStream())
      {
        // Cria uma GZipStream referenciando a MemoryStream para compactar com o método Compress
        using (var cs = new GZipStream(ms, CompressionMode.Compress))
        {
          // Converter a string em um array de bytes
          var txtBytes = Encoding.Default.GetBytes(txt);
          // The GZipStream must be disposed before ms.ToArray(), otherwise the final compressed
          // block and the GZip footer are missing from the result.
          cs.Write(txtBytes, 0, txtBytes.Length);
        }
        
        // Instancia a variável 'result' com os bytes compactados 
        result = ms.ToArray();
        return true;
      }
    }

    /// <summary>
    /// Decodes with Encoding.Default, matching the encoding Compact used. Both sides must use the
    /// same encoding for non-ASCII text to round-trip.
    /// </summary>
    private string Descompact(MemoryStream ms)
    {
      // Armazena a string com os binários descompactados
      var decompString = string.Empty;

      // Armazena os binários temporariamente
      var buffer = new byte[2048];
      
      // Cria uma MemoryStream local
      using (var mso = new MemoryStream())
      {
        // Cria uma GZipStream referenciando a MemoryStream para descompactar com o método Decompress
        using (var gzip = new GZipStream(ms, CompressionMode.Decompress))
        {
          int readByteLen;
          // Reads in 2048-byte chunks until Read returns 0 at the end of the GZip stream.
          while ((readByteLen = gzip.Read(buffer, 0, buffer.Length)) > 0)
          {
            // Escrever os binários descompactados em uma nova MemoryStream
            mso.Write(buffer, 0, readByteLen);
          }
        }
        
        // Converte os binários em string novamente
        decompString = Encoding.Default.GetString(mso.ToArray());
      }

      // Retorna a string com os binários descompactados
      return decompString;
    }

    /// <summary>
    /// True for both null and empty text.
    /// </summary>
    public bool IsEmpty
    {
      get
      {
        return string.IsNullOrEmpty(_text);
      }
    }
  }
}
