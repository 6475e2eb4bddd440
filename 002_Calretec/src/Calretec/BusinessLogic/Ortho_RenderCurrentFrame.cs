/*
 * Record with no members, so any two instances compare equal.
 */
namespace Calretec.BusinessLogic
{
    public record Ortho_RenderCurrentFrame;
}
