/*
 * Writes an accounts table into an XML print layout: each account in the list becomes one or more
 * table elements appended to the given row element. The first line of an account carries the
 * account number, the description and the values from its first row. Each later row of that
 * account gets a shorter line with only the per-row values. Vertical position is shared with the
 * caller through the ref parameter top, which is advanced after every printed line.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Xml;
using Holders;
using log4net;
using GarlaLio.Documents.Umbuchungsliste.ViewModel;
using GarlaLio.Reports;

namespace GarlaLio.Converters
{
	public partial class SynXmlDocument : BaseExport
	{
		/// <summary>
		/// Handles accounts in list order, so printed order matches list order; on return, top
		/// points just below the last line written.
		/// </summary>
		private void AppendAccountRows(List<ApDeckblattAccountVM> ap, ref int top, ref int right, XmlElement row) {
			int i = 0;
			while (i < ap.Count) {
				ApDeckblattAccountVM t = ap[i];

				// An account with no rows is logged as an error and produces no output, and top
				// stays unchanged.
				if (t.Rows.Count == 0) {
					Logger.Error(@"required Umsatzliste empty");
				}
				else {
					ApDeckblattRowVM q = t.Rows[0];

					XmlElement ElementPrintGroup = CreateElement(PrintType.Table);

					// The row count goes to the account number and description cells where other
					// cells get a fixed value. For example, an account with 3 rows passes 3. It
					// also bounds the loop below.
					int uCol1 = t.Rows.Count;
					// w1Col is a running x position: each cell is placed at w1Col, then w1Col is
					// moved on by a stored step.
					int w1Col = EmbeddedData.ReadInt32(92300);

					ElementPrintGroup.AppendChild(CreateTextElement(w1Col, top, EmbeddedData.ReadInt32(92308), uCol1, t.NrAccount.ToString(), TextAlignment.Left));
					w1Col += EmbeddedData.ReadInt32(92304);
					ElementPrintGroup.AppendChild(CreateTextElement(w1Col, top, EmbeddedData.ReadInt32(92320), EmbeddedData.ReadInt32(92324), q.SalesToBooksForm == null ? "" : q.SalesToBooksForm, TextAlignment.Center));
					w1Col += EmbeddedData.ReadInt32(92316);

					ElementPrintGroup.AppendChild(CreateTextElement(w1Col, top, EmbeddedData.ReadInt32(92336), uCol1, t.Description ?? "", TextAlignment.Left));
					w1Col += EmbeddedData.ReadInt32(92332);

					ElementPrintGroup.AppendChild(CreateTextElement(w1Col, top, EmbeddedData.ReadInt32(92348), EmbeddedData.ReadInt32(92352), q.UMNr, TextAlignment.Left));
					w1Col += EmbeddedData.ReadInt32(92344);

					// All three amounts use the same format string from the pool.
					ElementPrintGroup.AppendChild(CreateTextElement(w1Col, top, EmbeddedData.ReadInt32(92364), EmbeddedData.ReadInt32(92368), string.Format(StringPool.ReadPackedString(96564), (object)q.Uml), TextAlignment.Right));
					w1Col += EmbeddedData.ReadInt32(92360);
					ElementPrintGroup.AppendChild(CreateTextElement(w1Col, top, EmbeddedData.ReadInt32(92380), EmbeddedData.ReadInt32(92384), string.Format(StringPool.ReadPackedString(96564), (object)q.Uml01), TextAlignment.Right));
					w1Col += EmbeddedData.ReadInt32(92376);
					ElementPrintGroup.AppendChild(CreateTextElement(w1Col, top, EmbeddedData.ReadInt32(92396), EmbeddedData.ReadInt32(92400), string.Format(StringPool.ReadPackedString(96564), (object)q.Uml02), TextAlignment.Right));
					w1Col += EmbeddedData.ReadInt32(92392);
					// top moves down once after the whole first line, not once per cell.
					top += EmbeddedData.ReadInt32(92408);

					row.AppendChild(ElementPrintGroup);

					// Starts at 1 because row 0 was written above; an account with one row skips
					// this loop.
					for (int x1 = 1; x1 < uCol1; x1 = x1 + 1) {
						ElementPrintGroup = CreateElement(PrintType.Table);

						q = t.Rows[x1];

						// Later rows use fixed x positions instead of w1Col and leave out account
						// number and description.
						ElementPrintGroup.AppendChild(CreateTextElement(EmbeddedData.ReadInt32(92420), top, EmbeddedData.ReadInt32(92424), EmbeddedData.ReadInt32(92428), q.SalesToBooksForm == null ? "" : q.SalesToBooksForm, TextAlignment.Left));
						ElementPrintGroup.AppendChild(CreateTextElement(EmbeddedData.ReadInt32(92436), top, EmbeddedData.ReadInt32(92440), EmbeddedData.ReadInt32(92444), q.UMNr, TextAlignment.Left));
						ElementPrintGroup.AppendChild(CreateTextElement(EmbeddedData.ReadInt32(92452), top, EmbeddedData.ReadInt32(92456), EmbeddedData.ReadInt32(92460), string.Format(StringPool.ReadPackedString(96564), (object)q.Uml), TextAlignment.Right));
						ElementPrintGroup.AppendChild(CreateTextElement(EmbeddedData.ReadInt32(92468), top, EmbeddedData.ReadInt32(92472), EmbeddedData.ReadInt32(92476), string.Format(StringPool.ReadPackedString(96564), (object)q.Uml01), TextAlignment.Right));
						// The last column is placed relative to right, which is only read here.
						ElementPrintGroup.AppendChild(CreateTextElement(right - EmbeddedData.ReadInt32(92484), top, EmbeddedData.ReadInt32(92488), EmbeddedData.ReadInt32(92492), string.Format(StringPool.ReadPackedString(96564), (object)q.Uml02), TextAlignment.Right));

						top += EmbeddedData.ReadInt32(92500);

						row.AppendChild(ElementPrintGroup);
					}
				}


				// The index also advances past empty accounts, so they are skipped rather than
				// retried.
				i += 1;

			}
		}
	}
}
