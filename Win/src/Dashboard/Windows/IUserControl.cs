/*
 * Declares two calls a user control must implement: refreshing itself and handling its closing.
 */
namespace Dashboard.Windows
{
    public interface IUserControl
    {
        void RefreshUserControl();

        void ClosingUserControl();
    }
}
