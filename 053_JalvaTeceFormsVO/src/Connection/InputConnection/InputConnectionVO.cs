/*
 * InputConnectionVO extends ConnectionVO with an input file path, a numeric kind, a line count and
 * an attached TorrelioJobVO. Each value is a plain get/set property over its backing field. Clone
 * copies the object member by member.
 */
using JalvaTec.eForms.VO.Job;
using System;

namespace JalvaTec.eForms.VO.Connection.InputConnection
{
    public class InputConnectionVO : ConnectionVO, ICloneable
    {
        /// <summary>
        /// Starts from the shared Util.InitField.iTextOpt default rather than null. kind and
        /// numberOfLines start at 0.
        /// </summary>
        private string _inputFilePath = Util.InitField.iTextOpt;
        private int _kind = 0;
        private int _numberOfLines = 0;

        private TorrelioJobVO _objTORRELIOJob;

        public InputConnectionVO()
        {
        }

        public string inputFilePath
        {
            get { return _inputFilePath; }
            set { _inputFilePath = value; }
        }

        public int kind
        {
            get { return _kind; }
            set { _kind = value; }
        }

        public int numberOfLines
        {
            get { return _numberOfLines; }
            set { _numberOfLines = value; }
        }

        public TorrelioJobVO objTORRELIOJob
        {
            get { return _objTORRELIOJob; }
            set { _objTORRELIOJob = value; }
        }

        /// <summary>
        /// Shallow copy; the clone shares the same TorrelioJobVO instance.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
