using System;
using GarlaLio.DataAccess.DataModels.Utils;

namespace Holders
{
    /// <summary>
    /// The key of a stored record; a null record throws NullReferenceException.
    /// </summary>
    internal sealed class EntityIdReader
    {
        internal static Guid GetRequiredGuid(IEntity entity) { return entity.Id; }
    }
}
