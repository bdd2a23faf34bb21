/*
 * Attribute that attaches one integer size to a property or field; only the constructor sets
 * Value, and Value reads it.
 */
namespace Module.Common.Attributes
{
    using System;
    using System.Runtime.CompilerServices;
    using JetBrains.Annotations;

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    [MeansImplicitUse(ImplicitUseTargetFlags.WithMembers)]
    public sealed class SizeAttribute : Attribute
    {
        public int Value { get; private set; }

        public SizeAttribute(int value)
        {
            this.Value = value;
        }
    }
}
