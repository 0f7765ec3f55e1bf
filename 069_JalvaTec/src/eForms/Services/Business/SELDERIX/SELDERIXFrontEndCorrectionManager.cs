using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.SELDERIX
{
    /// <summary>
    /// The groups of the import file, and the fields of each, that a hand correction (a rejection the screen does not
    /// map) names: those of the mapped rejections, each group once (by its name) and each field once in its group
    /// (by its description). Built once per process.
    /// </summary>
    public class SELDERIXFrontEndCorrectionManager
    {
        private static readonly SELDERIXFrontEndCorrectionManager _instance = new SELDERIXFrontEndCorrectionManager();

        public static SELDERIXFrontEndCorrectionManager Instance
        {
            get { return _instance; }
        }

        public IDictionary<int, SELDERIXFrontEndCorrectionGroupVO> Groups { get; private set; }

        private SELDERIXFrontEndCorrectionManager()
        {
            Groups = new Dictionary<int, SELDERIXFrontEndCorrectionGroupVO>();
            var byName = new Dictionary<string, SELDERIXFrontEndCorrectionGroupVO>();

            foreach (var rejection in MappedRejectionsManager.GetMappedRejections().Values)
            {
                SELDERIXFrontEndCorrectionGroupVO group;
                if (!byName.TryGetValue(rejection.Group, out group))
                {
                    group = new SELDERIXFrontEndCorrectionGroupVO { GroupId = Groups.Count + 1, GroupName = rejection.Group };
                    byName[rejection.Group] = group;
                    Groups[group.GroupId] = group;
                }

                foreach (var field in rejection.Fields)
                {
                    bool known = false;
                    foreach (var f in group.Fields.Values)
                        known |= f.FieldName == field.Description;
                    if (known) continue;

                    int id = group.Fields.Count + 1;
                    group.Fields[id] = new SELDERIXFrontEndCorrectionFieldVO { FieldId = id, FieldName = field.Description, MaxSize = field.MaxLength };
                }
            }
        }
    }
}
