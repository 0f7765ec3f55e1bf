using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.InputConnection;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.Connection
{
    /// <summary>
    /// Input connections: the name in TBCONNECTION; a folder (KIND 0) or spool (KIND 1) input in TBINPUTCONNECTION,
    /// a database input in TBDATABASEINPUTCONNECTION (no KIND there: 2, as the Connector service reads it).
    /// </summary>
    public class InputConnectionVOMap : AbstractMap<InputConnectionVO>
    {
        public InputConnectionVOMap()
        {
            Table("TBCONNECTION");
            DiscriminateSubClassesOnColumn("KIND", "not null").CustomType<int>().Formula("COALESCE((SELECT INP.KIND FROM TBINPUTCONNECTION INP WHERE INP.ID = ID), 2)");
            Id(x => x.Id).GeneratedBy.Native("TBCONNECTION_SEQ");
            Map(x => x.Name).Not.Nullable();
        }
    }

    /// <summary>A folder or spool input: its settings in TBINPUTCONNECTION, under the KIND the subclass stands for.</summary>
    public abstract class FileInputConnectionVOMap<T> : AbstractSubclassMap<T> where T : FileInputConnectionVO
    {
        protected FileInputConnectionVOMap(int kind)
        {
            DiscriminatorValue(kind);
            Join("TBINPUTCONNECTION", join =>
            {
                join.KeyColumn("ID");
                join.Map(x => x.InputFilePath).Length(255);
                join.Map(x => x.Kind);
                join.Map(x => x.NumberOfLines);
            });
        }
    }

    public class XmlTxtInputConnectionVOMap : FileInputConnectionVOMap<XmlTxtInputConnectionVO>
    {
        public XmlTxtInputConnectionVOMap() : base(0) { }
    }

    public class SpoolInputConnectionVOMap : FileInputConnectionVOMap<SpoolInputConnectionVO>
    {
        public SpoolInputConnectionVOMap() : base(1) { }
    }

    public class DataBaseInputConnectionVOMap : AbstractSubclassMap<DataBaseInputConnectionVO>
    {
        public DataBaseInputConnectionVOMap()
        {
            DiscriminatorValue(2);
            Join("TBDATABASEINPUTCONNECTION", join =>
            {
                join.KeyColumn("ID");
                join.Map(x => x.ConnectionString).Length(1000);
                join.Map(x => x.TableName).Length(60);
                join.Map(x => x.ProviderKind);
            });
        }
    }
}
