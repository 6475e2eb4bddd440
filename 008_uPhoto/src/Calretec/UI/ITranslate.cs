/*
 * Contract with one parameterless Translate method that each implementer must supply.
 */
namespace Calretec.UI
{
    public interface ITranslate
    {
        void Translate();
    }
}
