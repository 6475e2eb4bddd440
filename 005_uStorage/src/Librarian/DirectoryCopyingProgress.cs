namespace uStorage.Librarian;

/// <summary>
/// Reports the files copied so far against the number to copy.
/// </summary>
public delegate void DirectoryCopyingProgress(int copied, int total);
