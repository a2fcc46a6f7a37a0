/*
 * A document row typed as a group; it adds nothing to its base.
 */
namespace GarlaLio.Documents.Reports.AuflistungDerDateianhangsDokumente;

internal class GroupElementViewModel : DefaultElementViewModel
{
}
