/*
 * Gives every entity a Guid primary key, generated anew on construction, plus extension helpers
 * that compare entities by that key and find one in a sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;

namespace UMappe.Entities
{
    public abstract class EntityBase
    {
        protected EntityBase()
        {
        }

        [PrimaryKey]
        public virtual Guid Id { get; set; } = Guid.NewGuid();
    }

    public static class EntityBaseExtensionMethods
    {
        /// <summary>
        /// Two nulls count as equal, and one null with one non-null never does; otherwise only the
        /// Ids are compared, whatever the concrete types.
        /// </summary>
        public static bool EqualsByIdOrIsAlsoNull(this EntityBase entity1, EntityBase entity2)
        {
            var equal = false;

            if (entity1 == null &&
                entity2 == null)
            {
                equal = true;
            }
            else if (entity1 != null &&
                     entity2 != null)
            {
                equal = entity1.Id == entity2.Id;
            }

            return equal;
        }

        public static T FindByIdOf<T>(this IEnumerable<T> entities,
            T entity)
            where T : EntityBase
        {
            // SingleOrDefault throws if several elements share the Id and returns null if none
            // matches; a null entity matches null elements.
            return entities.SingleOrDefault(existing => existing.EqualsByIdOrIsAlsoNull(entity));
        }
    }
}
