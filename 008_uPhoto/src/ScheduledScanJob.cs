/*
 * Runs RunScan on a FluentScheduler schedule every Interval minutes, starting as soon as the job
 * is constructed.
 */
using FluentScheduler;

internal sealed partial class ScheduledScanJob
{
    private bool isRunning;

    private readonly Calretec.BusinessLogic.FileImporter.ImportScopeMini importScope = new();

    private readonly Schedule schedule;

    private bool isPending;

    public ScheduledScanJob()
    {
        schedule = new Schedule(
            RunScan,
            rs => rs.Every(Interval).Minutes());
        schedule.Start();
    }
}
