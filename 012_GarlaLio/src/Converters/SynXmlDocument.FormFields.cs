/*
 * Fills named WPF controls on the current page from a selected data item, and adds missing key
 * attributes to XML nodes for the exam-procedure summary page. Both methods branch on the runtime
 * type of the shared field wpBasicPage, so that field must be set before either is called.
 * PopulateFormFields finds each control with FindName on the element it is given, fills only the
 * controls it finds, and returns right after the branch that matches the page type.
 * AddMissingAttributes changes the XmlElement it is given in place.
 */
namespace GarlaLio.Converters
{
	#region Using Directives

	using Microsoft.Office.Interop.Outlook;

	using MinoTia;

	using System;
	using System.Drawing;
	using System.IO.Compression;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using System.Windows.Media;
	using System.Windows.Threading;
	using System.Xml;

	using GarlaLio.DataAccess;
	using GarlaLio.Models;
	using GarlaLio.Models.Entities;
	using GarlaLio.Reports;

	using ObjectType = DataAccess.DataTypes.ObjectType;
	using Size = System.Drawing.Size;

	#endregion

	public partial class SynXmlDocument : BaseExport
	{
		private void ResetElement(DependencyObject sender)
		{
		}

		/// <summary>
		/// The item is cast to the entry type of each page branch. A null sender or a null item
		/// leaves the controls unchanged and skips the layout flush at the end.
		/// </summary>
		private void PopulateFormFields(FrameworkElement receivedSender, object itemToDelete)
		{
			if (receivedSender != null)
			{
				if (itemToDelete == null)
				{
					return;
				}

				// Both team pages share one item type and one set of control names, so they share
				// this branch.
				if (wpBasicPage.GetType() == typeof(PruefungsteamPage) || wpBasicPage.GetType() == typeof(KonzernpruefungsteamTeilbereichsprueferPage))
				{
					// The cast gives null when the item is another type. The method then stops if
					// TypeCheck.IsNull reports true.
					PruefungsTeamMitglied pruefungsTeamMitglied = itemToDelete as PruefungsTeamMitglied;
					if (TypeCheck.IsNull(pruefungsTeamMitglied, ObjectCheckJobs.CheckOnly))
					{
						return;
					}

					// Controls missing from this sender's name scope give null and are skipped, so
					// a page without a field is not an error.
					TextBox UnternehmenFIRMENNAME = receivedSender.FindName(@"UNTERNEHMEN_FIRMENNAME") as TextBox;

					if (UnternehmenFIRMENNAME != null)
					{
						UnternehmenFIRMENNAME.Text = pruefungsTeamMitglied.UNTERNEHMEN_FIRMENNAME;
					}

					TextBox UnternehmenINITIALZEILE = receivedSender.FindName(@"UNTERNEHMEN_INITIALZEILE") as TextBox;

					if (UnternehmenINITIALZEILE != null)
					{
						UnternehmenINITIALZEILE.Text = pruefungsTeamMitglied.UNTERNEHMEN_INITIALZEILE;
					}

					SynRadioCheckBox PTM_MITGL_KAMMERMITGLIEDWP = receivedSender.FindName(@"PTM_MITGL_KAMMERMITGLIEDWP") as SynRadioCheckBox;
					if (PTM_MITGL_KAMMERMITGLIEDWP != null)
					{
						PTM_MITGL_KAMMERMITGLIEDWP.IsChecked = pruefungsTeamMitglied.PTM_MITGL_KAMMERMITGLIEDWP;
					}

					SynRadioCheckBox PTM_MITGL_KAMMERMITGLIEDSTB = receivedSender.FindName(@"PTM_MITGL_KAMMERMITGLIEDSTB") as SynRadioCheckBox;
					if (PTM_MITGL_KAMMERMITGLIEDSTB != null)
					{
						PTM_MITGL_KAMMERMITGLIEDSTB.IsChecked = pruefungsTeamMitglied.PTM_MITGL_KAMMERMITGLIEDSTB;
					}

					SynRadioCheckBox PTM_MITGL_KAMMERMITGLIEDRA = receivedSender.FindName(@"PTM_MITGL_KAMMERMITGLIEDRA") as SynRadioCheckBox;
					if (PTM_MITGL_KAMMERMITGLIEDRA != null)
					{
						PTM_MITGL_KAMMERMITGLIEDRA.IsChecked = pruefungsTeamMitglied.PTM_MITGL_KAMMERMITGLIEDRA;
					}

					SynRadioCheckBox PTM_MITGL_PASSIVBZAENDERUNGBEI = receivedSender.FindName(@"PTM_MITGL_PASSIVBZAENDERUNGBEI") as SynRadioCheckBox;
					if (PTM_MITGL_PASSIVBZAENDERUNGBEI != null)
					{
						PTM_MITGL_PASSIVBZAENDERUNGBEI.IsChecked = pruefungsTeamMitglied.PTM_MITGL_PASSIVBZAENDERUNGBEI;
					}

					SynRadioCheckBox PTM_MITGL_PASSIVBZAENDERUNGINTERNATIONAL = receivedSender.FindName(@"PTM_MITGL_PASSIVBZAENDERUNGINTERNATIONAL") as SynRadioCheckBox;
					if (PTM_MITGL_PASSIVBZAENDERUNGINTERNATIONAL != null)
					{
						PTM_MITGL_PASSIVBZAENDERUNGINTERNATIONAL.IsChecked = pruefungsTeamMitglied.PTM_MITGL_PASSIVBZAENDERUNGINTERNATIONAL;
					}

					SynRadioCheckBox PTM_MITGL_PASSIVBZAENDERUNGSONSTIGES = receivedSender.FindName(@"PTM_MITGL_PASSIVBZAENDERUNGSONSTIGES") as SynRadioCheckBox;
					if (PTM_MITGL_PASSIVBZAENDERUNGSONSTIGES != null)
					{
						PTM_MITGL_PASSIVBZAENDERUNGSONSTIGES.IsChecked = pruefungsTeamMitglied.PTM_MITGL_PASSIVBZAENDERUNGSONSTIGES;
					}

					return;
				}

				// Uses the same null-check pattern as the team branch but fills the contact's
				// address and phone fields, including the ORIGINAL_ variants.
				if (wpBasicPage.GetType() == typeof(AnsprechpartnerPage))
				{
					AnsprechpartnerMitglied ansprechpartnerMitglied = itemToDelete as AnsprechpartnerMitglied;

					if (TypeCheck.IsNull(ansprechpartnerMitglied, ObjectCheckJobs.CheckOnly))
					{
						return;
					}

					TextBox UnternehmenFIRMENNAME = receivedSender.FindName(@"UNTERNEHMEN_FIRMENNAME") as TextBox;
					if (UnternehmenFIRMENNAME != null)
					{
						UnternehmenFIRMENNAME.Text = ansprechpartnerMitglied.UNTERNEHMEN_FIRMENNAME;
					}

					TextBox UnternehmenINITIALZEILE = receivedSender.FindName(@"UNTERNEHMEN_INITIALZEILE") as TextBox;
					if (UnternehmenINITIALZEILE != null)
					{
						UnternehmenINITIALZEILE.Text = ansprechpartnerMitglied.UNTERNEHMEN_INITIALZEILE;
					}

					TextBox ANPA_UNTERNEHMEN_BRIEFADRESSENZEILE = receivedSender.FindName(@"ANPA_UNTERNEHMEN_BRIEFADRESSENZEILE") as TextBox;
					if (ANPA_UNTERNEHMEN_BRIEFADRESSENZEILE != null)
					{
						ANPA_UNTERNEHMEN_BRIEFADRESSENZEILE.Text = ansprechpartnerMitglied.ANPA_UNTERNEHMEN_BRIEFADRESSENZEILE;
					}

					TextBox ANPA_UNTERNEHMEN_TELEFON = receivedSender.FindName(@"ANPA_UNTERNEHMEN_TELEFON") as TextBox;
					if (ANPA_UNTERNEHMEN_TELEFON != null)
					{
						ANPA_UNTERNEHMEN_TELEFON.Text = ansprechpartnerMitglied.ANPA_UNTERNEHMEN_TELEFON;
					}

					TextBox ANPA_UNTERNEHMEN_TELEFAX = receivedSender.FindName(@"ANPA_UNTERNEHMEN_TELEFAX") as TextBox;
					if (ANPA_UNTERNEHMEN_TELEFAX != null)
					{
						ANPA_UNTERNEHMEN_TELEFAX.Text = ansprechpartnerMitglied.ANPA_UNTERNEHMEN_TELEFAX;
					}

					TextBox ANPA_UNTERNEHMEN_ORIGINAL_TELEFON = receivedSender.FindName(@"ANPA_UNTERNEHMEN_ORIGINAL_TELEFON") as TextBox;
					if (ANPA_UNTERNEHMEN_ORIGINAL_TELEFON != null)
					{
						ANPA_UNTERNEHMEN_ORIGINAL_TELEFON.Text = ansprechpartnerMitglied.ANPA_UNTERNEHMEN_ORIGINAL_TELEFON;
					}

					TextBox ANPA_UNTERNEHMEN_ORIGINAL_TELEFAX = receivedSender.FindName(@"ANPA_UNTERNEHMEN_ORIGINAL_TELEFAX") as TextBox;
					if (ANPA_UNTERNEHMEN_ORIGINAL_TELEFAX != null)
					{
						ANPA_UNTERNEHMEN_ORIGINAL_TELEFAX.Text = ansprechpartnerMitglied.ANPA_UNTERNEHMEN_ORIGINAL_TELEFAX;
					}

					return;
				}

				// Unlike the branches above, this branch writes a value only when it is present.
				// Empty strings and a null capital share leave the current text of the control
				// unchanged.
				if (wpBasicPage.GetType() == typeof(GrundsatzfragenPage))
				{
					ShareHolder shareHolder = itemToDelete as ShareHolder;

					if (shareHolder == null)
					{
						return;
					}

					// On this page UNTERNEHMEN_INITIALZEILE is a TextBlock, and it shows the
					// shareholder's firm name, not an initial line.
					TextBlock UnternehmenInitialzeile = receivedSender.FindName(@"UNTERNEHMEN_INITIALZEILE") as TextBlock;
					if (UnternehmenInitialzeile != null)
					{
						if (!string.IsNullOrEmpty(shareHolder.UnternehmenFirmenName))
						{
							UnternehmenInitialzeile.Text = shareHolder.UnternehmenFirmenName;
						}
					}

					TextBox UnternehmenFIRMENNAME = receivedSender.FindName(@"ANSH_VORNAME") as TextBox;
					if (UnternehmenFIRMENNAME != null)
					{
						if (!string.IsNullOrEmpty(shareHolder.ANSH_VORNAME))
						{
							UnternehmenFIRMENNAME.Text = shareHolder.ANSH_VORNAME;
						}
					}

					TextBox ANSH_KAPITALANTEIL = receivedSender.FindName(@"ANSH_KAPITALANTEIL") as TextBox;
					if (ANSH_KAPITALANTEIL != null)
					{
						double? kapital = shareHolder.ANSH_KAPITALANTEIL;
						if (kapital.HasValue)
						{
							// Formats the double with the current culture. For example, 12.5
							// appears as "12,5" under a German culture.
							ANSH_KAPITALANTEIL.Text = shareHolder.ANSH_KAPITALANTEIL.ToString();
						}
					}

					return;
				}

				// Reached only for page types that match no branch above. Invoke with an empty
				// action at Render priority blocks until operations queued ahead of it have run.
				// UpdateLayout then measures and arranges the element synchronously.
				receivedSender.Dispatcher.Invoke(() => { }, DispatcherPriority.Render);
				receivedSender.UpdateLayout();

				return;
			}
		}

		/// <summary>
		/// Does nothing unless the page is the exam-procedure summary page and the element has
		/// exactly IntEnums.IntLength01 children.
		/// </summary>
		private void AddMissingAttributes(XmlElement xmlElementToModify, int nodeList, UIElement parentControl)
		{
			if (wpBasicPage.GetType() != typeof(ZusammenfassungPruefungsvorgehenPage))
			{
				return;
			}

			if (xmlElementToModify.ChildNodes.Count != (int)IntEnums.IntLength01)
			{
				return;
			}

			// The foreach casts each child to XmlElement, so the children are expected to be
			// elements.
			foreach (XmlElement xmlElementAttribute in xmlElementToModify.ChildNodes)
			{
				if (xmlElementAttribute.ChildNodes.Count >= (int)IntEnums.IntLength01)
				{
					// If nodeList equals IntEnums.IntNumber01, the scan starts at index 1,
					// otherwise at 0. It then steps by IntEnums.IntNumber02, so only every such
					// grandchild from the start index is visited.
					int Count = nodeList == (int)IntEnums.IntNumber01 ? 1 : 0;
					while (Count < xmlElementAttribute.ChildNodes.Count)
					{
						XmlNode xmlNode = xmlElementAttribute.ChildNodes[Count];
						// A node that already has a Key attribute is left alone, so calling the
						// method again does not overwrite or duplicate keys.
						if (xmlNode.Attributes[AtributeType.Key.ToString()] == null)
						{
							// The key is built from the outer and inner element names. For
							// example, outer "A" and inner "B" give "[A]B", so every visited node
							// under the same inner element gets the same key.
							XmlAttribute xmlAttribute = MakeAttribute(AtributeType.Key, "[" + xmlElementToModify.Name + "]" + xmlElementAttribute.Name);
							// The null-conditional skips the append for nodes with no attribute
							// collection.
							xmlNode.Attributes?.Append(xmlAttribute);
						}

						Count += (int)IntEnums.IntNumber02;
					}
				}
			}
		}
	}
}
