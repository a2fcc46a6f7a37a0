/*
 * Mandant deletion contract: a count of deletion steps, and a delete call that can ask for
 * confirmation, show errors and return a bool.
 */
using GarlaLio.Models.Entities;

namespace GarlaLio.Services.Mandants.Deleting
{
    public interface IMandantDeletionService
    {
        int StepsToDeleteCount { get; }

        bool DeleteMandant(Mandant mandant, bool askForConfirmationAndShowErrors);
    }
}
