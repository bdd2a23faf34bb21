/*
 * Contract for converting any object into the implementing type, as EnumCondoGuestbookType.To
 * does.
 */
namespace Module.Common.Interfaces
{
    public interface IEnumConverter
    {
        object To(object value);
    }
}
