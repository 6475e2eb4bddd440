// PictureRecord.Kind's type, which the first commit does not hold; nothing reads or sets a value
// of it, so it names no members.
internal enum PictureKind
{
}
