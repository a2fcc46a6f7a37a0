using GarlaLio.MVVM.Trees;
using GarlaLio.Models.Entities;
using System;
using System.Collections.Generic;


namespace GarlaLio.Documents.AuftragsPlanung.ViewModel
{
    // Members nothing calls (grep src/, XAML too); they need names that exist nowhere. Kept out of the build.
    public partial class MenuVItemViewModel
    {
        #region Methods
        /// <summary>
        /// Init must run before any setter that saves, because AktualisiereUndSpeichere uses
        /// _repository.Context.
        /// </summary>
        public void Init(AuftragsPlanungRepository repository)
        {
            _repository = repository;

            AktualisiereAnzeigen();
        }

        private void AktualisiereUndSpeichere()
        {
            // The display is refreshed first, then the pending document changes are written
            // through the repository context.
            AktualisiereAnzeigen();

            _repository.Context.SaveChanges();
        }

        #endregion
        public AuditStrategyItem Audit
        {
            get
            {
                // The item is loaded lazily and cached, and the load passes _repository. Init must
                // therefore run before the first access.
                if (_audit == null)
                    _audit = AuftragsPlanungRepository.LoadStrategyItemOfDocument(_repository, this);

                return _audit;
            }
        }

       
        public bool IsVorabeinschaetzungJa
        {
            get
            {
                return Document.HatVorabeinschaetzungJa();
            }
            set
            {
                if (Document.HatVorabeinschaetzungJa() != value)
                {
                    Document.SetVorabeinschaetzungJa(value);

                    OnPropertyChanged("VorabschlaetzungJa");

                    // The IKS fields are re-derived from the risk answers before saving, so the
                    // saved state already includes them.
                    Vorabeinschaetzung();

                    AktualisiereUndSpeichere();

                }
            }
        }     
        
        public bool IsVorabeinschaetzungNein
        {
            get
            {
                return Document.HatVorabeinschaetzungNein();

            }
            set
            {
                if (Document.HatVorabeinschaetzungNein() != value)
                {
                    Document.SetVorabeinschaetzungNein(value);

                    OnPropertyChanged("VorabschlaetzungNein");  

                    // Only a Nein of true triggers re-derivation of the IKS fields. Clearing Nein
                    // just stores the value and saves.
                    if(value)
                    {
                        OnPropertyChanged("VorabschlaetzungJa");

                        Vorabeinschaetzung();
                    }
                    

                    AktualisiereUndSpeichere();

                }
            }
        }

        public bool IsWesentlichJa
        {
            get
            {
                return Document.GetWesentlichJa();
            }
            set
            {
                if (Document.GetWesentlichJa() != value)
                {
                    Document.SetWesentlichJa(value);

                    // This keeps Ja and Nein mutually exclusive. Setting Ja to true clears Nein,
                    // and setting Ja to false sets Nein to true.
                    Document.SetWesentlichNein(value.Equals(true) ? false : true);
                    OnPropertyChanged("WesentlichJa");
                    Vorabeinschaetzung();

                    AktualisiereAnzeigen();


                }
            }
        }

   
        public bool IsWesentlichNein
        {
            get
            {
                return Document.GetWesentlichNein();
            }
            set
            {
                if (Document.GetWesentlichNein() != value)
                {
                    Document.SetWesentlichNein(value);

                    OnPropertyChanged("WesentlichNein");
                    // Only a true Nein clears Ja and re-derives the IKS fields. Setting Nein to
                    // false leaves Ja unchanged, so both answers can end up false.
                    if (value)
                    {
                        Document.SetWesentlichJa(value == true ? false : true);
                        OnPropertyChanged("WesentlichJa");
                        Vorabeinschaetzung();
                    }


                   AktualisiereAnzeigen();


                }
            }
        }


        public bool IsSonstigeRisikenJa
        {
            get
            {
                return Document.GetSonstigeRisikenJa();
            }
            set
            {
                if (Document.GetSonstigeRisikenJa() != value)
                {
                    Document.SetSonstigeRisikenJa(value);
                    // This keeps Ja and Nein mutually exclusive. Setting Ja to true clears Nein,
                    // and setting Ja to false sets Nein to true.
                    Document.SetSonstigeRisikenNein(value == true ? false : true);
                    OnPropertyChanged("SonstigeRisikenJa");
                    Vorabeinschaetzung();

                     AktualisiereAnzeigen();

                }
            }
        }

        public bool IsSonstigeRisikenNein
        {
            get
            {
                return Document.GetSonstigeRisikenNein();
            }
            set
            {
                if (Document.GetSonstigeRisikenNein() != value)
                {
                    Document.SetSonstigeRisikenNein(value);

                    OnPropertyChanged("SonstigeRisikenNein");
                    // Only a true Nein clears Ja and re-derives the IKS fields. Setting Nein to
                    // false leaves Ja unchanged, so both answers can end up false.
                    if (value)
                    {
                        Document.SetSonstigeRisikenJa(value == true ? false : true);
                        OnPropertyChanged("SonstigeRisikenJa");
                        Vorabeinschaetzung();
                    }


                    AktualisiereAnzeigen(); 

                }
            }
        }

        private void SetVorabeinschaetzungFelder()
        {
            {
                // A Ja on either risk question takes precedence and selects IKS with measures.
                // Only when neither is Ja does a Nein switch to the selection option. When all
                // four answers are false, the IKS fields are left as they are.
                if (Document.GetSonstigeRisikenJa() || Document.GetWesentlichJa())
                {
                    Document.SetIksJa(false);
                    Document.SetIksMitMassnahmen(true);
                }
                else
                {
                    if (Document.GetWesentlichNein() || Document.GetSonstigeRisikenNein())
                    {
                        Document.SetIksJa(false);
                        Document.SetIksAuswahl(true);
                        Document.SetIksMitMassnahmen(false);
                    }
                }
            }
        }

        public bool IsIKSJa
        {
            get
            {
                return Document.GetIksJa();
            }
            set
            {
                if (Document.GetIksJa() != value)
                {
                    Document.SetIksJa(value); 

                    OnPropertyChanged("IKSJa");

                    AktualisiereUndSpeichere();


                }
            }
        }

        public bool IsIKSNein
        {
            get
            {
                return Document.GetIksNein();
            }
            set
            {
                if (Document.GetIksNein() != value)
                {
                    Document.SetIksNein(value); 
                    OnPropertyChanged("IKSNein");


                    AktualisiereUndSpeichere();


                }
            }
        }
        public bool IsEinzelfallJa        {            get            {return Document.GetIksMitMassnahmenEinzelfall();            }            set            {
                if (Document.GetIksMitMassnahmenEinzelfall() != value)
                {
                    Document.SetIksMitMassnahmenEinzelfall(value);
                    OnPropertyChanged("IKSMitMassnahmenEinzelfall");
                    AktualisiereUndSpeichere();
                }            }        }

        public bool IsEinzelfallNein        {            get            {return Document.GetIksMitMassnahmenGrundsätzlich();            }            set            {
                if (Document.GetIksMitMassnahmenGrundsätzlich() != value)
                {
                    Document.SetIksMitMassnahmenGrundsätzlich (value);
                    OnPropertyChanged("IKSMitMassnahmenGrundsätzlich");
                    AktualisiereUndSpeichere();
                }            }
        }


        /// <summary>
        /// This recomputes the dependent IKS fields from the current risk answers and then notifies
        /// bindings of the change.
        /// </summary>
        private void Vorabeinschaetzung()
        {
            SetVorabeinschaetzungFelder();
            OnPropertyChanged("Vorabeinschaetzung");
            OnPropertyChanged("OhneGrobeBetrachtungBoolean.Value");
    
        }
        /// <summary>
        /// This is true unless a preliminary assessment exists and it is not based on material
        /// risks. In that case the result follows IstKeinRisiko.
        /// </summary>
        public bool IksStatusCBs
        {
            get
            {
                if (IstVorabeinschaetzungSet)
                {
                    if(Document.EinschaetzungAufWesentlichenRisiken==false)
                            return Document.IstKeinRisiko;
                    else 
                    return true;
                }
                else
                    return true;
            }
        }
        /// <summary>
        /// Within the assessed, non-material branch this is the inverse of IksStatusCBs. In every
        /// other case it is false.
        /// </summary>
        public bool IksStatusText
        {
            get
            {
                if (IstVorabeinschaetzungSet)
                {
                    if (Document.EinschaetzungAufWesentlichenRisiken == false)
                        return Document.IstKeinRisiko == false ?  true : false;
                    else
                        return false;
                }
                else
                    { 
                    return false;
                    }
            }
        }

        public List<byte> ZusatzHinweise1
        {
            get
            {
                // The note is stored gzip-compressed, and every read decompresses it again,
                // producing a new list.
                return GzipHelper.DecompressStringToBytes(Document.GetZusatzHinweise1Zipped());
            }
            set
            {
                // Every assignment recompresses and stores the whole note, even when the content
                // is unchanged.
                Document.SetZusatzHinweise1Zipped(GzipHelper.CompressStringFromByte(value));
                OnPropertyChanged("Zusatzhinweise1");
            }
        }
        public bool ZusatzHinweise1Entered
        {
            get
            {
                // The flag is read from the document once and cached. Later changes to the stored
                // note are not re-read here; only this setter updates the cache.
                if (_ZusatzHinweise1EnteredLoaded == null)
                _ZusatzHinweise1EnteredLoaded = Document.HatZusatzHinweise1();

                return (bool)_ZusatzHinweise1EnteredLoaded;
            }
            set
            {
                // The first call to this setter only arms the flag and returns, so the first value
                // pushed in after construction is discarded and the value loaded from the document
                // stays in effect.
                if (!_ZusatzHinweise1EnteredEndable)
                {
                    _ZusatzHinweise1EnteredEndable = true;
                    return;   
                }

                if (_ZusatzHinweise1EnteredLoaded != value)
                {
                    _ZusatzHinweise1EnteredLoaded = value;
                    OnPropertyChanged("ZusatzHinweise1EnteredBoolean");
                    AktualisiereAnzeigen();
                }
            }
        }


        public List<byte> ZusatzHinweise2
        {
            get
            {
                // The note is stored gzip-compressed, and every read decompresses it again,
                // producing a new list.
                return GzipHelper.DecompressStringToBytes(Document.GetZusatzHinweise2Zipped());
            }
            set
            {
                // Every assignment recompresses and stores the whole note, even when the content
                // is unchanged.
                Document.SetZusatzHinweise2Zipped(GzipHelper.CompressStringFromByte(value));
                OnPropertyChanged("Zusatzhinweise2");
            }
        }
        public bool ZusatzHinweise2Entered
        {
            get
            {
                // The flag is read from the document once and cached. Later changes to the stored
                // note are not re-read here; only this setter updates the cache.
                if (_ZusatzHinweise2EnteredLoaded == null)
                _ZusatzHinweise2EnteredLoaded = Document.HatZusatzHinweise2();

                return (bool)_ZusatzHinweise2EnteredLoaded;
            }
            set
            {
                // The first call to this setter only arms the flag and returns, so the first value
                // pushed in after construction is discarded and the value loaded from the document
                // stays in effect.
                if (!_ZusatzHinweise2EnteredEndable)
                {
                    _ZusatzHinweise2EnteredEndable = true;
                    return;
                }

                if (_ZusatzHinweise2EnteredLoaded != value)
                {
                    _ZusatzHinweise2EnteredLoaded = value;
                    OnPropertyChanged("ZusatzHinweise2EnteredBoolean");
                    AktualisiereAnzeigen();
                }
            }
        }
    }
}
