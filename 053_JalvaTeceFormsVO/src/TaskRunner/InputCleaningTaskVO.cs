/*
 * Input cleaning task settings holding one cleaning entry per connection; the list starts empty
 * and the type is set on construction.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.VO.TaskRunner
{
    public class InputCleaningTaskVO : TaskVO
    {
        public InputCleaningTaskVO()
        {
            this.Connections = new List<InputConnectionCleaningVO>();
            this.Type = TaskRunnerTypeEnum.InputCleaning;
        }

        public List<InputConnectionCleaningVO> Connections { get; set; }
    }
}
