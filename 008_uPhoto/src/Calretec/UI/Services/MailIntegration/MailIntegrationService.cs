/*
 * Lists the mail programs that can be offered. Default is always first, and Outlook is added only
 * when its COM ProgID is registered on this machine.
 */
using System;
using System.Collections.Generic;

namespace Calretec.UI.Services.MailIntegration
{
    public class MailIntegrationService
    {
        public static List<MailApp> GetAvailableApps()
        {
            var list = new List<MailApp>();
            list.Add(MailApp.Default);

            if (Type.GetTypeFromProgID("Outlook.Application") != null)
            {
                list.Add(MailApp.Outlook);
            }

            return list;
        }
    }
}
