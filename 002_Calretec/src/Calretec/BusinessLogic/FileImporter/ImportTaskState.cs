/*
 * Three import task states, numbered 0 to 2 in declaration order.
 */
namespace Calretec.BusinessLogic.FileImporter
{
    public enum ImportTaskState : int
    {
        WaitingToStart, Running, Completed
    };
}
