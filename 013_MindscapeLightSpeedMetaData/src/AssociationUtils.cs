/*
 * Classifies an association as one-to-one or one-to-many for AssociationInfo.
 */
using System.Diagnostics.CodeAnalysis;
using Mindscape.LightSpeed.Model;

namespace Mindscape.LightSpeed.MetaData
{
    internal static class AssociationUtils
    {
        internal static AssociationType GetAssociationType(AssociationModel field)
        {
            // A HasOneModel on either side makes it one-to-one; every other pairing is
            // one-to-many.
            if (field is HasOneModel || field.ReverseAssociationModel is HasOneModel)
            {
                return AssociationType.OneToOne;
            }
            else
            {
                return AssociationType.OneToMany;
            }
        }
    }
}
