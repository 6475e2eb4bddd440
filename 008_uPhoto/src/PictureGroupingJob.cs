/*
 * Job that processes PictureFile items in parallel at the shared job level; AnalyticsView returns
 * its MetadataFields as text. The constructor keeps one item per ObjID, and for each item the
 * score is invalidated before ProcessPicture runs. OnStarting invokes StartingCallback and sets
 * Parallelism to 4 before allowing the job to start. The finishing and finished hooks invoke their
 * own optional callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GraphicProcessor;
using GraphicProcessor.Commands;
using uCoreServices.Jobs;
using uStorage.Data;

internal sealed partial class PictureGroupingJob : ItemsJob<PictureFile>
{
    private readonly MetadataFields fields;
    internal Func<PictureFile, bool> ItemFilter;
    internal Func<PictureFile, CommandBase> ItemCommandFactory;
    internal Action<PictureFile> ItemProcessed;
    internal Action StartingCallback;
    internal Action FinishingCallback;
    internal Action FinishedCallback;
    internal bool ShowProgress;

    public PictureGroupingJob(string name, List<PictureFile> items, MetadataFields fields, bool visible = true)
    {
        msName = name;
        // GroupBy keeps first-seen order, so ObjIDs 5, 7, 5 leave the first 5 and then 7; a null
        // list throws ArgumentNullException here.
        Items = items.GroupBy(k1 => k1.ObjID).Select(k1 => k1.FirstOrDefault()).ToList();
        this.fields = fields;
        Visible = visible;
    }

    public override string ClassName()
    {
        return StringLookup.Get(1614617603);
    }

	public override JobLevel Level
	{
		get
		{
			return JobLevel.Shared;
		}
	}

	public override string AnalyticsView()
	{
		return fields.ToString();
	}

	protected override bool OnStarting()
    {
        StartingCallback?.Invoke();
        base.Parallelism = 4;

        return true;
    }

    protected override void OnFinishing()
    {
        FinishingCallback?.Invoke();
    }

    protected override void OnFinished()
    {
        FinishedCallback?.Invoke();
    }

    protected override void ProcessItem(PictureFile item)
    {
        item.InvalidateScore();
        ProcessPicture(item);
    }
}
