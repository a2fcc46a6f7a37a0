/*
 * Summarizes one client and one of its annual financial statements as bindable values. The
 * constructor stores the Mandant and Jahresabschluss objects and works out the other values from
 * optional inputs: the responsible auditor, the first-audit flag, the fee and the summed recorded
 * times. The client data properties read through to the stored Mandant on every access, and Id and
 * Stichtag read through to the Jahresabschluss, so both must be non-null for those getters to
 * work. No setter here raises a change notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaLio.MVVM.ViewModel;
using GarlaLio.Models.Entities;

namespace Holders
{
    class MandantSummaryViewModel: ViewModelBase
    {
        private readonly Mandant _mandantList;
        private readonly Jahresabschluss _jahresabschluss;

        #region Constructor
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// 
        private MandantSummaryViewModel()
        { }

        public MandantSummaryViewModel(Mandant mandatn, Jahresabschluss jahresabschluss, PruefungsTeamMitglied member, bool isRisikoMandant, WpDocumentValue erstpruefungValue, WpDocumentValue honorarValue, List<TimeManagementItem> prueferzeiten)
        {
            _mandantList = mandatn;
            _jahresabschluss = jahresabschluss;

            // VerantwortlicherWp stays null when no team member is given or the member's
            // Mitarbeiter is null or empty.
            if (member != null)
            {
                if (!string.IsNullOrEmpty(member.Mitarbeiter))
                {
                    this.VerantwortlicherWp = member.Mitarbeiter;
                }
            }

            this.IsRisikoMandant = isRisikoMandant;
            Boolean isErstpruefung = false;
            // Boolean.TryParse accepts only true or false, ignoring case and surrounding white
            // space; any other text, such as "ja", fails and IsErstpruefung keeps false.
            if (erstpruefungValue != null && Boolean.TryParse(erstpruefungValue.Value, out isErstpruefung))
            {
                this.IsErstpruefung = isErstpruefung;
            }
            decimal honorarLocal = 0m;

            // Decimal.TryParse uses the current culture, so under a German culture "1.500,50"
            // parses to 1500.50; a missing or unparseable value leaves PruefungsHonorar null
            // rather than zero, which keeps an absent fee apart from a zero fee.
            if (honorarValue != null && Decimal.TryParse(honorarValue.Value, out honorarLocal))
            {
                this.PruefungsHonorar = honorarLocal;
            }
            if (prueferzeiten != null)
            {
                // Adds up the Minuten values of all items, e.g. entries of 90 and 30 give 120; an
                // empty list gives 0, and a null list leaves the field at 0.0.
                this.PrueferStunden = prueferzeiten.Sum(x => x.Minuten);
            }
        }
        #endregion // Constructor

        #region Properties

        /// <summary>
        /// Taken from the Jahresabschluss, not the client, so summaries of the same client for
        /// different statements have different Ids.
        /// </summary>
        public Guid Id
        {
            get
            {
                return _jahresabschluss.Id;
            }
        }

        public string Name
        {
            get
            {
                return _mandantList.MName;
            }
        }

        public string Anschrift
        {
            get
            {
                return _mandantList.Adresse;
            }
        }

        public string Ort
        {
            get
            {
                return _mandantList.Ort;
            }
        }

        public string Rechtsform
        {
            get
            {
                return _mandantList.Rechtsform;
            }
        }

        /// <summary>
        /// Stichtag des Mandanten
        /// </summary>
        public Nullable<DateTime> Stichtag
        {
            get
            {
                return _jahresabschluss.BilanzStichtag;
            }
        }

        private string _veranwortlicherWP = null;
        public String VerantwortlicherWp
        {
            get
            {
                return _veranwortlicherWP;
            }
            private set
            {
                _veranwortlicherWP = value;
            }
        }

        private Boolean _isErstpruefung = false;
        public Boolean IsErstpruefung
        {
            get
            {
                return _isErstpruefung;
            }
            private set
            {
                _isErstpruefung = value;
            }
        }

        private Boolean _isRisikoMandant = false;
        /// <summary>
        /// determines wether the ViewModel references a Risiko Mandant
        /// </summary>
        public Boolean IsRisikoMandant
        {
            get
            {
                return _isRisikoMandant;
            }
            // Unlike the other computed values, this one can be changed after construction.
            set
            {
                _isRisikoMandant = value;
            }
        }

        private Nullable<Decimal> _pruefungsHonorar = null;
        /// <summary>
        /// Basis to calculate the working Pruefungs-Qoute
        /// </summary>
        public Nullable<Decimal> PruefungsHonorar
        {
            get
            {
                return _pruefungsHonorar;
            }
            private set
            {
                _pruefungsHonorar = value;
            }
        }

        private Double _prueferStunden = 0.0;
        /// <summary>
        /// Summe der erfassten Zeiten der Pruefer
        /// </summary>
        public Double PrueferStunden
        {
            get
            {
                return _prueferStunden;
            }
            private set
            {
                _prueferStunden = value;
            }
        }

        public bool IsKonzernAp
        {
            get
            {
                return _mandantList.IsKonzernAp;
            }
        }
        #endregion // Properties
    }
}
