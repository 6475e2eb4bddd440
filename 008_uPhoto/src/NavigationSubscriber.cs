/*
 * A static constructor subscribes once to navigation messages for the "MemoryCardBrowser" page.
 * When a message brings a different view model, it is stored as the browser view, given the shared
 * drive node, and updated with the message's drive if one is given.
 */
#pragma warning disable
using System;
using System.Reactive.Linq;
using Calretec.BusinessLogic;
using Calretec.UI;
using Calretec.WinUI.MemoryCardBrowser;

internal sealed partial class NavigationSubscriber
{
    static NavigationSubscriber()
    {
        var vCoreSections = Messages.Instance.Observe<NavigationToState>();

        vCoreSections.Where(x => x.Page == "MemoryCardBrowser")
            .Subscribe(z =>
            {
                // Reference comparison: repeated messages with the same view model are ignored, so
                // the update runs only when the view model changes.
                if (browserView != z.FleetViewModel)
                {
                    browserView = z.FleetViewModel as McBrowserView;

                    browserView.McBrowser = driveNode;

                    if (z.Drive != null)
                    {
                        browserView.Update(z.Drive);
                    }
                }
            });
    }

    private static McBrowserView browserView;
    private static DriveNode driveNode;
}
