namespace Calretec.BusinessLogic;

/// <summary>
/// Событие перестройки дерева каталогов.
/// </summary>
public record FoldersTreeRebuilt;
