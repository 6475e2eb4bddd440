// PictureRecord.Kind's type; nothing reads or sets a value of it, so it names no members.
internal enum PictureKind
{
}
