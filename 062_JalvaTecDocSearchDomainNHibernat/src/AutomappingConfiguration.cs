/*
 * Only subclasses of Entity become mapped classes, and a member named ProtocolID is their
 * identifier.
 */
using FluentNHibernate.Automapping;
using JalvaTec.DocSearch.Domain.VO;
using System;

namespace JalvaTec.DocSearch.Domain.NHibernate.Context
{
    public class AutomappingConfiguration : DefaultAutomappingConfiguration
    {
        public override bool ShouldMap(Type type)
        {
            // The namespace test is an exact match, so nested namespaces are excluded, and
            // IsSubclassOf leaves out Entity itself.
            return type.Namespace == "JalvaTec.DocSearch.Domain.VO" && type.IsSubclassOf(typeof(Entity));
        }

        public override bool IsId(FluentNHibernate.Member member)
        {
            return member.Name == "ProtocolID";
        }
    }
}
