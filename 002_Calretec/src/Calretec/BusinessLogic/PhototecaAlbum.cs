using System.Collections.Generic;

namespace Calretec.BusinessLogic;

/// <summary>
/// Альбом фототеки
/// </summary>
/// <param name="Id">
/// Идентификатор альбома
/// </param>
/// <param name="Name">
/// Название альбома
/// </param>
/// <param name="Files">
/// Список имён файлов, входящих в альбом
/// </param>
public sealed record PhototecaAlbum(int Id, string Name, IReadOnlyList<string> Files) : PhototecaAlbumBase(Id, Name)
{
}
