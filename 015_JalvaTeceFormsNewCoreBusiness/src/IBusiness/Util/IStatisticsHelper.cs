/*
 * Declares one call that takes StatisticsVO rows, a file name and a separator string, for building
 * a CSV file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using JalvaTec.eForms.New.Core.Business.Model.VO.Statistics;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util
{
    /// <summary>
    /// Statistics Helper, as StatisticsHelper (015) implements it.
    /// </summary>
    public interface IStatisticsHelper
    {
        void CreateCSVFile(List<StatisticsVO> statistics, string fileName, string separator);
    }
}
