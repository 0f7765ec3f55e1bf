/// <summary>
///  
///  Classe que carrega informações de configuração a partir de uma string
///  em vez de um arquivo XML de configuração
///  
/// </summary>

#region Imports

using System;
using System.IO;
using System.Text;
using Spring.Core.IO;

#endregion

namespace JalvaTec.eForms.New.SpringContext.Application
{
    /// <summary>
    /// Spring resource that serves an inline XML string; only Description and InputStream are
    /// usable, and the other members throw.
    /// </summary>
    public class XmlStringResource : IResource
    {   
        #region Private Fields

        private String _data;

        #endregion

        #region Constructors

        public XmlStringResource()
        {
        }

        public XmlStringResource(string content)
        {
            _data = content.Replace("string://", string.Empty);

        }

        #endregion

        #region IResource Members

        public IResource CreateRelative(string relativePath)
        {
            throw new NotImplementedException();
        }

        public string Description
        {
            get { return "String resource"; }
        }

        public bool Exists
        {
            get { throw new NotImplementedException(); }
        }

        public FileInfo File
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsOpen
        {
            get { throw new NotImplementedException(); }
        }

        public Uri Uri
        {
            get { throw new NotImplementedException(); }
        }

        public Stream InputStream
        {
            // Bytes are encoded as UTF-8 to match the utf-8 declaration in the XML header.
            get { return new MemoryStream(Encoding.UTF8.GetBytes(_data.ToCharArray())); }
        }

        #endregion
    }
}
