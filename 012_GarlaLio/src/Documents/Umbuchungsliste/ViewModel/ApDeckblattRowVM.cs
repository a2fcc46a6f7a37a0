/*
 * Row view model that keeps source and target booking values, the source-account flag and a
 * position effect in plain fields, and can copy itself.
 */
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.Documents.Umbuchungsliste.ViewModel
{
    public class ApDeckblattRowVM : BaseRow
    {
        private double? _sourceBookingValue;
        private double? _targetBookingValue;
        private bool _isSourceAccount;
        
        private double? _positionEffect;
        
        public ApDeckblattRowVM(Account currentAccount) : base(currentAccount)
        {
            
        }

        /// <summary>
        /// These setters raise no change notifications, so after changing values call
        /// OnSourceTargetChanged in BaseRow to update bindings.
        /// </summary>
        public override double? SourceBookingValue
        {
            get => _sourceBookingValue; 
            set => _sourceBookingValue = value; 
        }

        public override double? TargetBookingValue
        {
            get => _targetBookingValue; 
            set => _targetBookingValue = value; 
        }

        public override bool IsSourceAccount
        {
            get => _isSourceAccount; 
            set => _isSourceAccount = value; 
        }
        
        public double? PositionEffect
        {
            get => _positionEffect; 
            set => _positionEffect = value; 
        }

        /// <summary>
        /// MemberwiseClone copies every field as is, so any reference-type fields, inherited ones
        /// included, are shared by the copy and the original.
        /// </summary>
        public ApDeckblattRowVM ShallowCopy()
        {
            return (ApDeckblattRowVM) this.MemberwiseClone();
        }
    }
}
