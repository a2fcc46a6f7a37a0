namespace GarlaLio.MVVM.Helpers.ViewModel
{
    public partial class SignatureViewModel
    {
        private bool canBeCancelled;
        /// <summary>
        /// Set by the signature control as the opposite of CanBeFinished; nothing reads it yet.
        /// </summary>
        public bool CanBeCancelled
        {
            get
            {
                return canBeCancelled;
            }
            set
            {
                if (canBeCancelled != value)
                {
                    canBeCancelled = value;
                    RaisePropertyChanged(nameof(CanBeCancelled));
                }
            }
        }
    }
}
