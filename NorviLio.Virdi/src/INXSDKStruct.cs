/*
 * Two enums with explicit codes; neither names 0, the default value.
 */
namespace NorviLio.Virdi
{
    public enum EnumProcedureVirdi
    {
        Adicionar = 2,
        Modificar = 3,
        Deletar = 4
    }

    public enum EnumTargetVirdi
    {
        tEmploye = 2,
        tVisitor = 3
    }
}
