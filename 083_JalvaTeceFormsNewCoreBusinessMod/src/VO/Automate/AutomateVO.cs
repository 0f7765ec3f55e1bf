/*
 * Holds one automation record tied to an instance and a process-data row, keeping the process-data
 * id in step with the loaded reference so that either one can set the link.
 */
using System;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Instance;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Automate
{    
    public class AutomateVO : JalvaTec.eForms.New.Core.VO.Entity
    {
        private ProcessDataVO _processData;
        private long _processDataId;

        public virtual InstanceVO Instance { get; set; }
        public virtual bool KeepNumericValues { get; set; }
        public virtual Int32 DocumentNumber { get; set; }
        public virtual Int16 Serie { get; set; }
        public virtual Int16 Type { get; set; }
        public virtual String xJust { get; set; }

        public virtual ProcessDataVO ProcessData
        {
            get { return _processData; }
            // Assigning a non-null value copies its Id first; assigning null drops the reference
            // but keeps the id stored earlier.
            set
            {
                if (value != null)
                    ProcessDataId = value.Id;
                
                _processData = value;
            }
        }

        public virtual long ProcessDataId 
        {
            get
            {
                // A stored id of 0 with a loaded ProcessData whose Id is 42 reads as 42.
                if (_processDataId <= 0 && ProcessData != null)
                    return ProcessData.Id;

                return _processDataId;

            }
            set { _processDataId = value; }
        }
    }
}
