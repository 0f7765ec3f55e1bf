/*
 * Defines the tools configuration serialized to XML under a ConfigTools root, holding a migrated
 * flag and a last id for each of NFe, CTe and MDFe.
 */
using System;
using JalvaTec.eForms.VO;

namespace JalvaTec.eForms.Services.Tools.ToolsVO
{
    [Serializable]
    [System.Xml.Serialization.XmlRoot("ConfigTools")]
    public class ConfigToolsVO
    {
        public EventMessageTransferConfigVO EventMessageTransferConfig { get; set; }

        /// <summary>
        /// A new instance starts with a non-null EventMessageTransferConfig whose flags are false
        /// and whose ids are zero.
        /// </summary>
        public ConfigToolsVO()
        {
            EventMessageTransferConfig = new EventMessageTransferConfigVO();
        }
    }

    public class EventMessageTransferConfigVO
    {
        public bool NFeMigrated { get; set; }
        public bool CTeMigrated { get; set; }
        public bool MDFeMigrated { get; set; }

        public long NFeLastId { get; set; }
        public long CTeLastId { get; set; }
        public long MDFeLastId { get; set; }
    }
}
