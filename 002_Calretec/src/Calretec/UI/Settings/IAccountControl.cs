/*
 * Settings control that is initialized with a single web account.
 */
namespace Calretec.UI.Settings
{
    public interface IAccountControl
    {
        void Init(uStorage.Data.WebAccount acc);
    }

}
