/*
 * Names the table for a class or struct, and BiometryUtils.TableName reads it; a type without the
 * attribute falls back to its own name.
 */
namespace Module.Common.Attributes
{
    using System;
    using JetBrains.Annotations;

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    [MeansImplicitUse(ImplicitUseTargetFlags.WithMembers)]
    public sealed class TableAttribute : Attribute
    {
        #region Properties

        public string Name { get; private set; }

        #endregion

        #region Constructors

        public TableAttribute(string name)
        {
            // Null, empty or whitespace-only names such as "  " throw, so Name is never blank
            // after construction.
            if (string.IsNullOrEmpty(name) || string.IsNullOrWhiteSpace(name))
                throw new ArgumentNullException("Nome da tabela deve ser informado");

            this.Name = name;
        }

        #endregion

    }
}
