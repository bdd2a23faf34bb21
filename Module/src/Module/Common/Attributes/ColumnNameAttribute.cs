/*
 * Attribute that attaches a column name to a property or field; ColumnName is set only through a
 * constructor, and the parameterless one leaves it null.
 */
namespace Module.Common.Attributes
{
    using System;
    using JetBrains.Annotations;

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    [MeansImplicitUse(ImplicitUseTargetFlags.WithMembers)]
    public sealed class ColumnNameAttribute : Attribute
    {
        public string ColumnName { get; private set; }
        public ColumnNameAttribute()
        {
        }

        public ColumnNameAttribute(string columnName)
        {
            this.ColumnName = columnName;
        }
    }
}
