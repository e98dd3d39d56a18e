/*
 * Immutable reference to an entity by id and division, with an optional name.
 */
using System;

namespace Ixdalin.MessageBroker.Contracts.Payloads
{
    public class Entity
    {
		public Entity(string entityId, string entityDivisionId, string entityName = null)
        {
            if (string.IsNullOrEmpty(entityId))
            {
                throw new ArgumentNullException(nameof(entityId));
            }

            // entityName is optional here and may stay null; the Required attributes below take
            // effect only through a DataAnnotations validator.
            if (string.IsNullOrEmpty(entityDivisionId))
            {
                throw new ArgumentNullException (nameof(entityDivisionId));
            }

            this.EntityId = entityId;
            this.EntityName = entityName;
            this.EntityDivisionId = entityDivisionId;
		}

        [System.ComponentModel.DataAnnotations.Required]
        public string EntityId { get; }

        [System.ComponentModel.DataAnnotations.Required]
        public string EntityName { get; }

        [System.ComponentModel.DataAnnotations.Required]
        public string EntityDivisionId { get; }
    }
}
