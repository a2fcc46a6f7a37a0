/*
 * Maps one contact person row of dbo.AnsprechpartnerMitglieder. Its key column is named
 * AnsprechpartnerMitgliedId, while the class exposes it as Id. Only the key and JahresabschlussId
 * are required, and the latter ties each contact to one other row by its Guid.
 */
using LinqToDB.Mapping;
using GarlaLio.DataAccess.DataModels.Utils;
using System;

namespace GarlaLio.Models.Entities
{
	[Table(Schema = "dbo", Name = "AnsprechpartnerMitglieder")]
	public class AnsprechpartnerMitglied : Entity
	{
		private string m_EMail;
		private string m_Fax;
		private string m_Funktion;
		private string m_Handy;
		private string m_Nachname;
		private string m_Telefon;
		private string m_Vorname;
		private Guid m_JahresabschlussId;

        public AnsprechpartnerMitglied()
		{

		}

		/// <summary>
		/// Because the column name differs from the property name, code uses Id while the table
		/// keeps AnsprechpartnerMitgliedId.
		/// </summary>
		[Column(Name = "AnsprechpartnerMitgliedId"), PrimaryKey, NotNull]
		public override Guid Id { get => _id; set => SetProperty(ref _id, value); }

		/// <summary>
		/// Every contact detail is nullable, so an entry may hold only some of them.
		/// </summary>
		[Column, Nullable]
		public string EMail { get => m_EMail; set => SetProperty(ref m_EMail, value); }

		[Column, Nullable]
		public string Fax { get => m_Fax; set => SetProperty(ref m_Fax, value); }

		[Column, Nullable]
		public string Funktion { get => m_Funktion; set => SetProperty(ref m_Funktion, value); }

		[Column, Nullable]
		public string Handy { get => m_Handy; set => SetProperty(ref m_Handy, value); }

		[Column, Nullable]
		public string Nachname { get => m_Nachname; set => SetProperty(ref m_Nachname, value); }

		[Column, Nullable]
		public string Telefon { get => m_Telefon; set => SetProperty(ref m_Telefon, value); }

		[Column, Nullable]
		public string Vorname { get => m_Vorname; set => SetProperty(ref m_Vorname, value); }

		[Column, NotNull]
		public Guid JahresabschlussId { get => m_JahresabschlussId; set => SetProperty(ref m_JahresabschlussId, value); }
	}
}
