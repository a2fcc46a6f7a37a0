/*
 * Splits creation and update timestamps into separate interfaces so an entity can implement either
 * one independently.
 */
using System;

namespace GarlaLio.DataAccess.DataModels.Utils
{
    public interface ICreatedOn
    {
        DateTime CreatedOn { get; set; }
    }

    public interface IUpdatedOn
    {
        DateTime UpdatedOn { get; set; }
    }
}
