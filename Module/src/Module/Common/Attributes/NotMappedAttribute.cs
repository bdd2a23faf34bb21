/*
 * Marker attribute with no data, for a class, interface, property or field.
 */
namespace Module.Common.Attributes
{
    using System;

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class NotMappedAttribute : Attribute
    {
        public NotMappedAttribute()
        {
        }
    }
}
