namespace Calretec.UI
{
}
