/*
 * A document row typed as a header; it adds nothing to its base.
 */
namespace GarlaLio.Documents.Reports.AuflistungDerDateianhangsDokumente;

internal class HeaderElementViewModel : DefaultElementViewModel
{
}
