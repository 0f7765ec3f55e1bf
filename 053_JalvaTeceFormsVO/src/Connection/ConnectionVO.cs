/*
 * Serializable id and name pair whose backing fields start from the shared InitField defaults
 * rather than the type defaults.
 */
using JalvaTec.eForms.VO.Util;
using System;

namespace JalvaTec.eForms.VO.Connection
{       
    [Serializable()]
    public class ConnectionVO : ICloneable
    {
        private int _id = InitField.iNumberOpt;
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _name = InitField.iTextOpt;
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }        

        /// <summary>
        /// MemberwiseClone copies both fields, and since they are an int and an immutable string,
        /// later assignments on the copy never reach the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
