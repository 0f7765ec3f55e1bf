/*
 * Records one cache update event: which entity, by id and kind, had which operation, and when it
 * was created.
 */
using System;

namespace JalvaTec.eForms.VO.Cache
{
    public class CacheUpdateEventVO
    {
        #region Propriedades

        public long Id { get; set; }

        public long EntityId { get; set; }

        public EntityKindEnum EntityKind { get; set; }

        public OperationKindEnum OperationKind { get; set; }

        /// <summary>
        /// Nullable, so an event can carry no instance id at all.
        /// </summary>
        public long? InstanceId { get; set; }

        public DateTime CreateDate { get; set; }

        #endregion Propriedades
    }
}
