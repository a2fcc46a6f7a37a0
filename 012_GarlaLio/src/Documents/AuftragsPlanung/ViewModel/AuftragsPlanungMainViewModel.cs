using System.Windows.Input;
using Microsoft.Win32;
using Syncfusion.DocIO.DLS;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.Documents.AuftragsPlanung.ViewModel {
    public class AuftragsPlanungMainViewModel : WpTabbedViewModel {

        #region CONSTRUCTOR


        public AuftragsPlanungMainViewModel(Models.Entities.WpDocument wpDocument) : base(wpDocument) {
            
            
            this.Key = "AuftragsPlanungView";
        }


        #endregion

        #region METHODES
        AuftragsPlanungRepository AuftragsPlanungRepository;
        public void LoadData() {
            
            // Loading runs only once per view model; later calls keep the first repository and its
            // event subscriptions, so no handler is attached twice.
            if (AuftragsPlanungRepository == null) {
                this.AuftragsPlanungRepository = new AuftragsPlanungRepository();
                AuftragsPlanungRepository.MainPage = this;
                WpDataHelper.LoadFromSid(this.AuftragsPlanungRepository, this.GetInnerWpDocument().ParentWpDocumentId);
                Tabs.Add(AuftragsPlanungRepository.Tab1);
                Tabs.Add(AuftragsPlanungRepository.GetTab2(this));
                // Any property change on Tab1 resets Tab2's key.
                AuftragsPlanungRepository.Tab1.PropertyChanged += (sender, e) => {
                    AuftragsPlanungRepository.Tab2.Key = "Abschlussrechnung";
                };
               AuftragsPlanungRepository.Tab1.AfterLoadData();
                // Tab1.AfterLoadData may mark Tab2 dirty through the handler above, so the flag is
                // cleared after it; swapping these two lines would show a freshly loaded order as
                // unsaved.
                // Tab2 is dirty while its form field is changed (AuftragsPlanungRepository.IsTab2Dirty).
                if (AuftragsPlanungRepository.Tab2Formalfeld != null)
                    AuftragsPlanungRepository.Tab2Formalfeld.EntityState = GarlaLio.DataAccess.DataModels.Utils.EntityState.Unchanged;
            }
        }
       
    
      

        #endregion

        #region PROPERTIES

        public string Key { get; set; }

        // Host members the checklist tab calls on its parent. Nothing sets the flag (default false:
        // the checklist's finish tick stays off); nothing in the build gives the signature and
        // version refresh more to do.
        public bool IsLagerOrRolle { get; set; }

        public bool CheckIsFinishedAndApproved() {
            return IsFinished() && IsApproved();
        }

        public void UpdateSignatures() {
        }

        public void UpdateCurrentVersion() {
        }

        public AuftragsPlanungTab1ViewModel Tab1 { get { return AuftragsPlanungRepository.QueryTab(1) as AuftragsPlanungTab1ViewModel; } }
        public AuftragsPlanungTab2ViewModel Tab2 { get { return AuftragsPlanungRepository.QueryTab(2) as AuftragsPlanungTab2ViewModel; } }

        /// <summary>
        /// The order counts as changed when either tab is dirty; this throws if read before
        /// LoadData creates the repository.
        /// </summary>
        public override bool IsDirty {
            get { 
                
                if(AuftragsPlanungRepository.Tab1.IsDirty) 
                    return AuftragsPlanungRepository.Tab1.IsDirty;
                if (AuftragsPlanungRepository.Tab2.IsDirty)
                    return AuftragsPlanungRepository.Tab2.IsDirty;
                    return false;
            }
        }


        #endregion
    }
}
