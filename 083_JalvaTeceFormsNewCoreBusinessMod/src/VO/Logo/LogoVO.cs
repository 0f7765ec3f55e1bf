/*
 * Holds a named logo image as raw bytes. DataCompressed converts to and from compressed form
 * through CompressionHelper.
 */
using JalvaTec.eForms.New.Core.Util;
using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Logo
{
    public class LogoVO
    {
        #region Propriedades        
        public virtual long Id { get; set; }
        public virtual string Name { get; set; }
        public virtual byte[] Data { get; set; }        
        /// <summary>
        /// Data is compressed on every read and decompressed on every write, so Data is the only
        /// copy stored.
        /// </summary>
        public virtual byte[] DataCompressed { get { return CompressionHelper.Compress(this.Data); } set { this.Data = CompressionHelper.DeCompress(value); } }
        #endregion

        #region Construtores
        public LogoVO()
        {

        }

        public LogoVO(long id, string name, byte[] data)
        {
            this.Id = id;
            this.Name = name;
            this.Data = data;
        }
        #endregion

    }
}
