/*
 * System-level job that gives the manager's other jobs up to closingTimeout (ten seconds) through
 * WaitForOthers. It then abandons the rest and logs each one's class name, name and the timeout in
 * seconds.
 */
using System;
using uCoreServices.Jobs;

#nullable enable

internal sealed class CloseCalretecJob : Job
{
    public static readonly TimeSpan closingTimeout = TimeSpan.FromSeconds(10.0);

    public override string ClassName() => StringLookup.Get(1614617783);

    public override JobLevel Level => JobLevel.System;

    protected override string WaitingName => uPhoto.TR.Jobs.Closing_Calretec;

    protected override void Execute()
    {
        msName = uPhoto.TR.Jobs.Closing_Calretec;
        SetJobSizeNoEvent(1);
        // A true result ends the job here; only on false are the others abandoned and logged.
        if (base.Manager.WaitForOthers(this, closingTimeout)) return;
        foreach (var item in base.Manager.AbandonOthers(this))
            uCoreServices.Logger.Logger.Append($"{StringLookup.Get(1614617946)}{item.ClassName()}{StringLookup.Get(1614648638)}{item.Name}{StringLookup.Get(1614617967)}{closingTimeout.TotalSeconds.ToString(StringLookup.Get(1614659438))}{StringLookup.Get(1614617972)}");
    }
}
