using uStorage.Data;
using uStorage.Legacy.uStorage1;

namespace Calretec.BusinessLogic;

/// <summary>
/// Условие
/// </summary>
/// <param name="Attribute">Атрибут</param>
/// <param name="Operation">Операция</param>
/// <param name="Argument">Аргумент</param>
public sealed record PhototecaCondition(SAAttribute Attribute, SAOperation Operation, BaseValue Argument)
{
}
