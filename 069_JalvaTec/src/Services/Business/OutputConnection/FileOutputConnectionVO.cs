/*
 * Holds the one setting a file output connection needs, the output file path, and tags the
 * connection type as File when constructed.
 */
using System;
using JalvaTec.eForms.VO.Connection.OutputConnection;

namespace JalvaTec.Services.Business.OutputConnection
{
    public class FileOutputConnectionVO : OutputConnectionVO
    {

        private String _outputFilePath = JalvaTec.eForms.VO.Util.InitField.iTextOpt;

        public FileOutputConnectionVO()
        {
            this.ConnectionType = OutputConnectionType.File;
        }

        public String OutputFilePath { get { return _outputFilePath; } set { _outputFilePath = value; } }


    }

    
}
