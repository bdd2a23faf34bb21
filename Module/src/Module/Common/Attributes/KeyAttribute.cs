/*
 * Marks a property or field as a key; BiometryUtils.Key finds the marked properties, and Order
 * stays 0 unless it is given.
 */
namespace Module.Common.Attributes
{
    using System;
    using JetBrains.Annotations;

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    [MeansImplicitUse(ImplicitUseTargetFlags.WithMembers)]
    public sealed class KeyAttribute : Attribute
    {
        public KeyAttribute()
        {
        }

        public KeyAttribute(int order)
        {
            this.Order = order;
        }

        public int Order { get; set; }
    }
}
