/*
 * Holds the settings for a database integration target: the provider, connection string, table
 * name, file path and file type. It also keeps a numeric encoding code, and setting that code
 * picks the matching System.Text.Encoding.
 */
using System;
using System.Text;

using JalvaTec.Core.DAL;
using Newtonsoft.Json;



namespace JalvaTec.Services.Business.Integration
{
    public class DatabaseIntegrationVO : AbstractIntegrationVO, ICloneable
    {
        private int _encoding;
        public DBProviders DataBaseProvider { get; set; }
        public string FilePath { get; set; }
        public string TypeFile { get; set; }
        public string ConnectionString { get; set; }
        public string TableName { get; set; }
        public int Encoding
        {
            get { return this._encoding; }

            // Maps the code to an encoding: 1 gives UTF8, 2 gives Encoding.Default and 3 gives
            // ASCII. Any other value is stored but leaves EncodingType unchanged, which is null on
            // a new instance.
            set
            {
                this._encoding = value;

                switch (value)
                {
                    case 1:
                        this.EncodingType = System.Text.Encoding.UTF8;
                        break;
                    case 2:
                        this.EncodingType = System.Text.Encoding.Default;
                        break;
                    case 3:
                        this.EncodingType = System.Text.Encoding.ASCII;
                        break;
                }
            }
        }

        /// <summary>
        /// Only the numeric Encoding is serialized. When Json.NET deserializes the object, it calls
        /// the Encoding setter, which rebuilds this value.
        /// </summary>
        [JsonIgnore]
        public System.Text.Encoding EncodingType { get; set; }

        public DatabaseIntegrationVO()
        {
            this.EncodingType = null;
            this.Type = IntegrationType.Database;
        }

        public new object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
