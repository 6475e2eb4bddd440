/*
 * Contract with a single parameterless Translate method.
 */
namespace uPhoto.Controls
{
    public interface ITranslate
    {
        void Translate();
    }
}
