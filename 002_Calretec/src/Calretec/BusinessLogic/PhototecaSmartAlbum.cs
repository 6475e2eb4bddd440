using System.Collections.Generic;

namespace Calretec.BusinessLogic;

/// <summary>
/// スマートアルバム。
/// </summary>
public sealed record PhototecaSmartAlbum(int Id, string Name, bool MatchAll, IReadOnlyList<PhototecaCondition> Conditions) : PhototecaAlbumBase(Id, Name);
