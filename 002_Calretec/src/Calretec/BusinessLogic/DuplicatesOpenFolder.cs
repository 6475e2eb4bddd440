/*
 * Message asking a subscriber to open the folder at Path.
 */
#nullable enable
namespace Calretec.BusinessLogic;

public record DuplicatesOpenFolder(string Path);
