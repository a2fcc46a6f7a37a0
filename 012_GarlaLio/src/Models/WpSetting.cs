using System;
using System.Diagnostics;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Validation;
using System.CodeDom.Compiler;
using GarlaLio.Reports;
using System.Linq.Expressions;
using System.ComponentModel;

namespace GarlaLio.Models
{
    [GeneratedCode("LightSpeedModelGenerator", "1.0.0.0")]
    [Serializable]
    [DataObject]
    [Table(IdentityMethod = IdentityMethod.GuidComb)]
    public class WpSetting : Entity<Guid>
    {
        [DebuggerNonUserCode]
        public string Name
        {
            get { return Get(ref _name, "Name"); }
            set { Set(ref _name, value, "Name"); }
        }
        [ValidateLength(0, 100)]
        private string _name;

        /// <summary>Identifies the <see cref="Name"/> property.</summary>
        public const string NameField = "Name";

        [DebuggerNonUserCode]
        public string Type
        {
            get { return Get(ref _type, "Type"); }
            set { Set(ref _type, value, "Type"); }
        }
        [ValidateLength(0, 100)]
        private string _type;

        /// <summary>Identifies the <see cref="Type"/> property.</summary>
        public const string TypeField = "Type";

        [DebuggerNonUserCode]
        public string Value
        {
            get { return Get(ref _value, "Value"); }
            set { Set(ref _value, value, "Value"); }
        }
        [ValidateLength(0, 1024)]
        private string _value;

        /// <summary>Identifies the <see cref="Value"/> property.</summary>
        public const string ValueField = "Value";

        /// <summary>The value of the DomainType field.</summary>
        [DebuggerNonUserCode]
        public DomainType DomainType
        {
            get { return Get(ref _domainType, "DomainType"); }
            set { Set(ref _domainType, value, "DomainType"); }
        }
        [ValueField]
        private DomainType _domainType;

        /// <summary>Identifies the <see cref="DomainType"/> property.</summary>
        public const string DomainTypeField = "DomainType";

        #region domainid

        /// <summary>The value of the DomainId field.</summary>
        [DebuggerNonUserCode]
        public Guid? DomainId
        {
            get { return Get(ref _domainId, "DomainId"); }
            set { Set(ref _domainId, value, "DomainId"); }
        }
        private Guid? _domainId;

        /// <summary>Identifies the <see cref="DomainId"/> property.</summary>
        public const string DomainIdField = "DomainId";

        #endregion domainid
        #region createdon updatedon

        /// <summary>The value of the CreatedOn field.</summary>
        [DebuggerNonUserCode]
        public DateTime CreatedOn
        {
            get { return _createdOn; }
        }
        private readonly DateTime _createdOn;

        /// <summary>Identifies the <see cref="CreatedOn"/> property.</summary>
        public const string CreatedOnField = "CreatedOn";

        /// <summary>The value of the UpdatedOn field.</summary>
        [DebuggerNonUserCode]
        public DateTime UpdatedOn
        {
            get { return _updatedOn; }
        }
        private readonly DateTime _updatedOn;

        /// <summary>Identifies the <see cref="UpdatedOn"/> property.</summary>
        public const string UpdatedOnField = "UpdatedOn";

        #endregion createdon updatedon

        public WpPrintMargin GetPrintMargin()
        {
            return Value.ToWpPrintMargin();
        }

        public void SetPrintMargin(WpPrintMargin margin)
        {
            if (margin == null)
            {
                Value = String.Empty;
                return;
            }
            Value = margin.ToXmlString();
        }


        public WpPrintStyle GetPrintStyle()
        {
            return Value.ToWpPrintStyle();
        }

        public void SetPrintStyle(WpPrintStyle style)
        {
            Value = style?.ToXmlString() ?? String.Empty;
        }


        public bool? GetBoolValue()
        {
            if (Value.TryToBool(out bool val))
            {
                return val;
            }
            else
            {
                return new bool?();
            }
        }

        public void SetBoolValue(bool? val)
        {
            if (val.HasValue)
            {
                Value = val.Value.ToString();
            }
            else
            {
                Value = String.Empty;
            }
        }

        public DateTime? GetDateTimeValue()
        {
            if (Value.TryToDateTime(out DateTime val))
            {
                return val;
            }
            else
            {
                return new DateTime?();
            }
        }

    }
}
