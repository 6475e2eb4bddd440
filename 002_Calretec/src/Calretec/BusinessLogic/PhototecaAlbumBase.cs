namespace Calretec.BusinessLogic;

/// <summary>
/// Базовый класс альбома
/// </summary>
/// <param name="Id">Идентификатор альбома</param>
/// <param name="Name">Название альбома</param>
public abstract record PhototecaAlbumBase(int Id, string Name)
{
}
