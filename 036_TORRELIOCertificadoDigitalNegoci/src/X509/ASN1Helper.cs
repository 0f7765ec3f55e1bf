using System;
using System.Collections.Generic;

namespace TORRELIO.CertificadoDigital.Negocio.X509
{
    /// <summary>
    /// This is a helper class to interprate few ASN1 byte arrays.
    /// </summary>
    internal class ASN1Helper
    {
        private byte[] _rawdata;
        public List<Tag> TagList;
        /// <summary>
        /// This is the constructure that accepts usual ASN byte array.
        /// </summary>
        /// <param name="rawdata">Byte Array of ASN.1 encoded data.</param>
        public ASN1Helper(ref byte[] rawdata)
        {
            this._rawdata = rawdata;
            this.TagList = new List<Tag>();
            this.LoadTagList();
        }

        private void LoadTagList()
        {
            int index = 0;
            while (index < this._rawdata.Length)
            {
                Tag tag = new Tag(ref this._rawdata, ref index);
                if (tag != null)
                {
                    this.TagList.Add(tag);
                }
            }
        }
    }
}
