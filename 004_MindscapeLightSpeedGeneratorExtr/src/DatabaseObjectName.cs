using System;

namespace Mindscape.LightSpeed.Generator.Extraction
{
    /// <summary>
    /// A database object named by Name and an optional Owner (schema). Two names are equal when
    /// both parts match ignoring case, so a name can serve as a dictionary key.
    /// </summary>
    public abstract class DatabaseObjectName
    {
        private readonly string _name;
        private readonly string _owner;

        protected DatabaseObjectName(string name, string owner)
        {
            _name = name;
            _owner = owner;
        }

        public string Name
        {
            get { return _name; }
        }

        public string Owner
        {
            get { return _owner; }
        }

        public override bool Equals(object obj)
        {
            var other = obj as DatabaseObjectName;
            // Comparing the runtime types keeps a TableName and a ViewName with the same parts
            // unequal, so a table and a view of one name stay apart as dictionary keys.
            return other != null && other.GetType() == GetType()
                && string.Equals(_name, other._name, StringComparison.OrdinalIgnoreCase)
                && string.Equals(_owner, other._owner, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            // Uses the same case-insensitive comparer as Equals, so "dbo.Orders" and "DBO.ORDERS"
            // hash alike. A null part hashes as an empty one.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(_name ?? string.Empty) ^ StringComparer.OrdinalIgnoreCase.GetHashCode(_owner ?? string.Empty);
        }

        public override string ToString()
        {
            // A null or empty owner gives only the name, e.g. "Orders"; otherwise "dbo.Orders".
            return string.IsNullOrEmpty(_owner) ? _name : _owner + "." + _name;
        }
    }

    public class TableName : DatabaseObjectName
    {
        public TableName(string name)
            : this(name, null)
        {
        }

        public TableName(string name, string owner)
            : base(name, owner)
        {
        }
    }

    public class ViewName : DatabaseObjectName
    {
        public ViewName(string name, string owner)
            : base(name, owner)
        {
        }
    }

    public class ProcedureName : DatabaseObjectName
    {
        public ProcedureName(string name, string owner)
            : base(name, owner)
        {
        }
    }
}
