/*
 * Sends the user's selected pictures or album to an outside channel: the Windows share sheet, an
 * email client (the default MAPI client, Outlook or Gmail), or Flickr and Google Photos uploads
 * and syncs. Each action is a static entry point that reads the thumbnail selection or the
 * library's selected object and checks the accounts and subscription limits. It then shows a
 * dialog to gather options. After that it either composes the message directly, or creates a web
 * album in the database and enqueues a background task through DBInstance.Executor. The Flickr and
 * Google share actions loop, so a user who asks for account settings from the share form comes
 * back to a freshly built form afterwards. Email sends append a share event to project settings,
 * and later email forms receive the recipient data of those events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using uCoreServices;
using uCoreServices.Interfaces;
using static uCoreServices.Settings;
using uPhoto;
using uPhoto.Controls;
using uPhoto.Settings;
using uStorage;
using uStorage.Command;
using uStorage.Data;
using uStorage.Data.Albums;
using static uStorage.DB;
using static uPhoto.TR;
using Calretec.BusinessLogic;
using Calretec.BusinessLogic.FlickrAPI;
using Calretec.BusinessLogic.GDataAPI;
using Calretec.Models;
using Calretec.UI.Services.MailIntegration;
using uCoreServices.Logger;
using uCoreServices.Text;
using Calretec.Platform.Win;
using GraphicProcessor.JpegProcessor;
using Rectangle = System.Drawing.Rectangle;
using Environment = System.Environment;
using Calretec.BusinessLogic.Gmail;

internal sealed partial class ImageActions
{
    #region Online Actions
    /// <summary>
    /// Only checks that at least one picture is selected and then hands over to
    /// ActionHandlers.Action_Share. The computed list is not passed on.
    /// </summary>
    internal static void Action_ShareImagesWin10()
    {
        var selectedPics = ActionHandlers.GetSelectedPictureFiles(GetThumbnailView().ViewModel.Selection, false);
        if (selectedPics.Count == 0)
        {
            MessageBox.Show(frmMain.Please_select_one_or_several_images_to_share_them,
                BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }
        ActionHandlers.Action_Share();
    }

    /// <summary>
    /// Builds an email from resized copies of the selected pictures. It validates the selection,
    /// stores it in the app model, shows EmailImagesForm, empties the temporary attachment folder
    /// and resizes each picture into it. It then branches on the mail app chosen in the form. Only
    /// the Gmail account-settings step is awaited.
    /// </summary>
    internal static async void Action_EmailImages()
    {
        var selectedPics = ActionHandlers.GetSelectedPictureFiles(GetThumbnailView().ViewModel.Selection, false);
        if (selectedPics.Count == 0)
        {
            MessageBox.Show(frmMain.Please_select_one_or_several_images, BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }
        // From here on, the shared model's PendingPictures is the list read by the form setup, the
        // share event and the attachment loop, rather than the local selectedPics.
        Calretec.Models.ApplicationModel.CurrentModel.PendingPictures = selectedPics;

        // The share event built below stores the recipient in Data. So this list holds every
        // recipient string from earlier email events, duplicates included, and the form receives
        // it.
        var doNotAskAnymore = uCoreServices.Settings.ProjectSettings.ShareEvents.Events
            .Where(x => x.Type == SharedEvent_Type.Email)
            .Select(x => x.Data).ToList();

        var f = new EmailImagesForm();
        // The OS major-version check passes true on Windows 10 or later. The resize default comes
        // from settings and is overwritten with the user's choice further down.
        f.Setup(Calretec.Models.ApplicationModel.CurrentModel.PendingPictures, 
            Calretec.Models.ApplicationModel.CurrentModel.IsPendingRefresh,
            (Calretec.Models.ApplicationModel.CurrentModel.OSVersion.Major >= 10), 
            uCoreServices.Settings.ProjectSettings.MainWindow.EmailResizeOptionDefault, 
            doNotAskAnymore);
        // Any result other than OK leaves before anything else happens: no temporary files are
        // deleted, nothing is resized and no share event is recorded.
        if (f.ShowDialog() != DialogResult.OK)
            return;
       
        // The event is built now but appended only at the very end. Paths that return early (no
        // Gmail account, a failed token refresh, a failed Gmail send) record nothing.
        var shareEvent = new Settings_ShareEvents_Event
        {
            Type = SharedEvent_Type.Email,
            Time = DateTime.Now,
            Data = f.SendTo,
            Objects = Calretec.Models.ApplicationModel.CurrentModel.PendingPictures.Select(x => x.ObjID).ToList()
        };
        
        // The signature template is filled with the formatted photo count of the pending pictures,
        // for example FormatPhotos(3) for three pictures.
        var defaultSignature = string.Format(frmEmailImages.Email_signature, TextFormatter.FormatPhotos(Calretec.Models.ApplicationModel.CurrentModel.PendingPictures.Count));

        // Text typed by the user always wins. An empty body gets the default signature only when
        // ConvertRawEnabled is false; otherwise the body stays empty.
        string body = string.Empty;
        if (f.EmailBody != string.Empty)
            body = f.EmailBody;
        else if (!f.ConvertRawEnabled)
            body = defaultSignature;

        // Files left in the temporary attachments folder under LocalApplicationData are removed
        // before new ones are written. Only top-level files are touched, and a file that cannot be
        // deleted is skipped without stopping the send.
        var temporaryDir = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Calretec\TemporaryAttachments");
        if (temporaryDir.Exists)
        {
            foreach (var f1 in temporaryDir.GetFiles())
            {
                try
                {
                    f1.Delete();
                }
                catch
                {
                }
            }
        }
        var listAttachments = new List<string>();
        foreach (var p in Calretec.Models.ApplicationModel.CurrentModel.PendingPictures)
        {
            // ResizeAndSavePhoto returns the path of the written copy. Null or empty results are
            // skipped, so there can be fewer attachments than pending pictures, and the Gmail
            // confirmation counts the attachments, not the pictures.
            var htmlPath = JpegResize.ResizeAndSavePhoto(p, f.ResizeOptions, f.StripEXIFFromEmailImages);
            if (!string.IsNullOrEmpty(htmlPath))
                listAttachments.Add(htmlPath);
        }

        // The chosen resize option is saved as text so the next email form starts with it.
        uCoreServices.Settings.ProjectSettings.MainWindow.EmailResizeOptionDefault = f.ResizeOptions.ToString();

        var mailApp = f.MailApp;
        // Analytics receives the mail app's name before any composing is tried.
        AnalyticsService.Instance.ShareEmail(mailApp.ToString());

        if (mailApp == MailApp.Default)
        {
            // The wait cursor covers the whole MAPI call and is reset afterwards, whether or not
            // composing succeeded.
            Cursor.Current = Cursors.WaitCursor;
            MAPI mapi = new MAPI();
            listAttachments.ForEach(a => mapi.AddAttachment(a));
            if (!string.IsNullOrEmpty(f.SendTo))
                mapi.AddRecipientTo(f.SendTo);
            // A SendMailPopup return of 0 or 1 counts as success. Any value above 1 is logged with
            // the MAPI last error and reported to the user.
            if (mapi.SendMailPopup(f.Subject, body) > 1)
            {
                Logger.Append($"MAPI: {mapi.GetLastError()}");
                MessageBox.Show(frmMain.Oops_Failed_to_compose_an_email,  BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            Cursor.Current = Cursors.Default;
        }
        else if (mailApp == MailApp.Outlook)
        {
            try
            {
                // Outlook is driven through COM interop. Display(true) shows the composed item
                // modally, so this call blocks until the user closes it.
                var oApp = new Microsoft.Office.Interop.Outlook.Application();
                var mailItem = (Microsoft.Office.Interop.Outlook.MailItem)oApp.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem);
                mailItem.Subject = f.Subject;
                mailItem.Body = body;
                if (!string.IsNullOrEmpty(f.SendTo))
                    mailItem.Recipients.Add(f.SendTo);
                listAttachments.ForEach(a => mailItem.Attachments.Add(a));
                mailItem.Display(true);
            }
            catch (System.Runtime.InteropServices.COMException ce)
            {
                Logger.Append($"MailApp.Outlook:{ce}");
                // One specific COM error code gets the attachment-size message. Every other COM
                // failure gets the general Outlook message, with the exception text included in
                // both.
                if (ce.ErrorCode == -2147467259)
                    MessageBox.Show(string.Format(frmMain.Oops_Attachments_size_it_too_big_for_Outlook, ce.Message), BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                    MessageBox.Show(string.Format(frmMain.Oops_Failed_to_compose_an_email_with_Outlook, ce.Message), BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception e2)
            {
                // Non-COM failures are logged and reported the same way as a general Outlook
                // failure. In both catch paths the code still falls through to record the share
                // event.
                Logger.Append($"MailApp.Outlook:{e2}");
                MessageBox.Show(string.Format(frmMain.Oops_Failed_to_compose_an_email_with_Outlook, e2.Message), BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        else if (mailApp == MailApp.Gmail)
        {
            // When the stored Gmail account is missing, or lacks a token or email, the user is
            // offered the account settings. Whatever the answer, the account is read again below.
            var wa = DBInstance.Executor.WebAccounts_GetGmail();
            if ((wa == null || wa.Token == null || wa.email == null) && 
                MessageBox.Show(frmMain.Do_you_want_to_set_up_Calretec_to_send_emails, BasicConstant.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
            {
                await ActionHandlers.Action_Settings(SettingTypeEnum.Accounts, AccountType.Gmail);
            }
            
            // Reading the account again picks up anything saved in settings. If there is still no
            // account or no access token (for example, the user answered No), the action ends
            // without recording the event.
            wa = DBInstance.Executor.WebAccounts_GetGmail();
            if (wa == null)
                return;
            if (string.IsNullOrEmpty(wa?.Token?.access_token))
                return;

            // Get new Token
            WebAccountGoogleToken tok = null;
            try
            {
                // Uses the stored refresh token and the Gmail client credentials to get a fresh
                // token, then copies its four fields into the stored token. Any exception clears
                // the access token, tells the user access was lost, and ends the action.
                tok = GoogleAuth.refreshCode(wa.Token.refresh_token, Secrets2.GmailClientID, Secrets2.GmailClientSecret);
                wa.Token.access_token = tok.access_token;
                wa.Token.expires_in = tok.expires_in;
                wa.Token.id_token = tok.id_token;
                wa.Token.token_type = tok.token_type;
            }
            catch (Exception)
            {
                wa.Token.access_token = string.Empty;
                MessageBox.Show(frmMain.Calretec_has_lost_access_to_your_Gmail_account, BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The refreshed token is saved before sending, so later actions start from it.
            DBInstance.Executor.WebAccounts_SetGmail(wa);

            var gMailer = new GoogleMailer();

            // The confirmation shows the attachment count and the recipient. Answering No sends
            // nothing and continues to record the share event.
            if (MessageBox.Show(string.Format(frmMain.You_are_about_to_send_0, TextFormatter.FormatPhotos(listAttachments.Count), f.SendTo),
                BasicConstant.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
            {
                try
                {
                    gMailer.SendIt(wa, f.Subject, f.SendTo, listAttachments, body);
                }
                catch (Exception e3)
                {
                    // A send failure shows the full exception text and returns, so no share event
                    // is recorded.
                    MessageBox.Show(frmMain.Failed_to_send_the_message_with_the_error + e3.ToString(), BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                MessageBox.Show(frmMain.The_message_has_been_sent_successfully, BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        // Reached after the default-client and Outlook paths (including their failures) and after
        // a Gmail send that succeeded or was declined.
        uCoreServices.Settings.ProjectSettings.ShareEvents.Events.Add(shareEvent);
    }

    //Google Drive/Photos
    internal static void Action_GoogleSynchronizeSet()
    {
        // Uses the first Google account found among the stored web accounts.
        var wa = DBInstance.Executor.WebAccounts_Get().Where(w => w is WebAccountGoogle).FirstOrDefault() as WebAccountGoogle;
        if (wa == null)
        {
            MessageBox.Show(frmMain.There_is_no_associated_Google_Photos, BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }
        // The library's current selection is read as a GoogleAlbum. An album that is already
        // synchronizing is skipped silently.
        var album = uCoreServices.DataContext.Instance.CurrentState.SelectedObject as GoogleAlbum;
        if (album.IsSynchronizing)
            return;

        // A PublishedTime of DateTime.MinValue marks an album that was never uploaded, so there is
        // nothing to sync.
        if (album.PublishedTime == DateTime.MinValue)
        {
            MessageBox.Show(frmMain.This_album_has_not_been_uploaded_to_Google_Photos, BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }
        // An album published under another email only triggers a warning. The action carries on
        // with the current account, and UserScreenname is the email set when the album was
        // created.
        if (album.UserScreenname != wa.email)
        {
            MessageBox.Show(string.Format(frmMain.This_album_has_been_uploaded_to_0_account, album.UserScreenname, wa.email),
                BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        PlanPrepareResult plan = PlanPrepareResult.None;
        WebAccountGoogleToken token = null;
        try
        {
            // The token refresh uses the Google Photos client credentials, which differ from the
            // Gmail ones above. A failure clears the access token, informs the user and stops.
            token = GoogleAuth.refreshCode(wa.Token.refresh_token, Secrets2.GoogleClientID, Secrets2.GoogleClientSecret);
            wa.Token.access_token = token.access_token;
            wa.Token.expires_in = token.expires_in;
            wa.Token.id_token = token.id_token;
            wa.Token.token_type = token.token_type;
        }
        catch (Exception)
        {
            //the application lost the access
            wa.Token.access_token = string.Empty;
            MessageBox.Show(SharePhotos.Google_lost_access, BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }

        // The confirmation and the enqueue run on a worker thread, so the action returns at once.
        // With plan still at None, this only shows the no-action message and enqueues nothing.
        Task.Factory.StartNew(() =>
        {
            if (plan == PlanPrepareResult.None)
            {
                MessageBox.Show(ResourceForms.GoogleAccount_NoActionSyncronize,
                    BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            else
            {
                // The confirmation text is the sync question followed by the plan's album and
                // picture summaries, one per line.
                string syncMessage = ResourceForms.GoogleAccount_SyncronizeQuestion;
                var TO_SHOW = new System.Text.StringBuilder();
                TO_SHOW.AppendLine(syncMessage);
                TO_SHOW.AppendLine(plan.AlbumsText);
                TO_SHOW.AppendLine(plan.PicturesText);
                if (MessageBox.Show(TO_SHOW.ToString(), BasicConstant.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                {
                    return;
                }
            }
            // Enqueuing is the last step, reached only after the user confirms with OK.
            var task = new TaskGoogleSync(album);
            DBInstance.Executor.Tasks_Enqueue(task);
        });
    }

    /// <summary>
    /// Mirrors the Google sync check for the selected Flickr album, but compares the album's
    /// UserScreenname with the account's Username. It then prepares the sync plan before asking.
    /// </summary>
    internal static void Action_FlickrSynchronizeSet()
    {
        var wa = DBInstance.Executor.WebAccounts_Get().Where(w => w is WebAccountFlickr).FirstOrDefault() as WebAccountFlickr;
        if (wa == null)
        {
            MessageBox.Show(frmMain.There_is_no_associated_Flickr_account, BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }
        var album = uCoreServices.DataContext.Instance.CurrentState.SelectedObject as FlickrAlbum;
        if (album.IsSynchronizing)
            return;

        if (album.PublishedTime == DateTime.MinValue)
        {
            MessageBox.Show(frmMain.This_album_has_not_been_uploaded_to_Flickr, BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }
        if (album.UserScreenname != wa.Username)
        {
            MessageBox.Show(string.Format(frmMain.This_album_has_been_uploaded_to_account_Flickr, album.UserScreenname, wa.Username),
                BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        PlanPrepareResult plan = PlanPrepareResult.None;
        // The worker lambda is async, so PreparePlanSync is awaited inside it while the action
        // itself returns at once.
        Task.Factory.StartNew(async () =>
        {
            // dr starts as Retry. A successful plan breaks out with dr still Retry, which passes
            // the cancel check below. A CoreException asks the user: Retry repeats, and Cancel or
            // null stops the action. Any other answer leaves the loop with plan unchanged.
            DialogResult? dr = DialogResult.Retry;
            while (dr == DialogResult.Retry)
            {
                try
                {
                    // The first callback lets the user respond to a time warning about planning.
                    // The second shows exceptions raised during planning and logs the ones the
                    // user chooses to retry.
                    plan = await album.PreparePlanSync((info) =>
                    {
                        return ActionHandlers.PlanSyncTimeWarning(info);
                    }, 
                    (e) =>
                    {
                        var dr1 = ActionHandlers.ShowRetryException(e);
                        if (dr1 == DialogResult.Retry)
                            Logger.Append($"Retry PreparePlanSync after exception: {e}");
                        return dr1;
                    });
                    break;
                }
                catch (CoreException e)
                {
                    dr = ActionHandlers.ShowRetryException(e);
                }
            }
            if (dr == DialogResult.Cancel || dr == null)
            {
                //action was cancelled
                return;
            }
            // A plan of None means the album is already in step, so the user is told and nothing
            // is queued.
            if (plan == PlanPrepareResult.None)
            {
                MessageBox.Show(ResourceForms.FlickrAccount_NoActionSyncronize,
                    BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            else
            {
                string syncMessage = ResourceForms.FlickrAccount_SyncronizeQuestion;
                var TO_SHOW = new System.Text.StringBuilder();
                TO_SHOW.AppendLine(syncMessage);
                TO_SHOW.AppendLine(plan.AlbumsText);
                TO_SHOW.AppendLine(plan.PicturesText);
                if (MessageBox.Show(TO_SHOW.ToString(), BasicConstant.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                {
                    return;
                }
            }
            // A TaskFlickrSync is queued only when a plan exists and the user confirms with OK.
            var task = new TaskFlickrSync(album);
            DBInstance.Executor.Tasks_Enqueue(task);
        });
    }
    #endregion

    /// <summary>
    /// Uploads into a new Flickr album (newSet true).
    /// </summary>
    internal static void Action_FlickrImages_NewSet()
    {
        _Action_FlickrImages(true);
    }
    /// <summary>
    /// Passing false sets NoSet on the task and album, so the upload is not grouped into a set.
    /// </summary>
    internal static void Action_FlickrImages_Photostream()
    {
        _Action_FlickrImages(false);
    }

    /// <summary>
    /// Behaves the same as Action_FlickrImages_NewSet.
    /// </summary>
    internal static void Action_FlickrImages()
    {
        _Action_FlickrImages(true);
    }

    /// <summary>
    /// Builds a TaskFlickrShare from the current selection and creates a matching FlickrAlbum
    /// record. It fills in the album's pictures, description and cover, then enqueues the task.
    /// Every path returns except the continue taken after account settings are requested from the
    /// share form.
    /// </summary>
    private static async void _Action_FlickrImages(bool newSet)
    {
        // When IsSubscriptionFree is false, the number of existing Flickr albums is compared with
        // the parsed limit. For example, with a limit of 5 and 5 albums, the register prompt
        // appears and nothing is uploaded.
        if (!Subscription.IsSubscriptionFree)
        {
            if (DBInstance.Executor.Flickr_GetAlbums().Count >= int.Parse(Subscription.FREE_VERSION_ALBUMS_NUMBER_MAX))
            {
                ufrmPleaseRegister.Execute(frmPleaseRegister.TextFlickr, null);
                return;
            }
        }
        WebAccountFlickr wa = DBInstance.Executor.WebAccounts_Get().Where(w => w is WebAccountFlickr).FirstOrDefault() as WebAccountFlickr;
        if (wa == null)
        {
            // Offers account setup when no Flickr account exists. The loop below reads the account
            // again and stops if there is still none.
            if (MessageBox.Show(frmMain.Do_you_want_to_set_up_Calretec_Flickr, BasicConstant.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
            {
                await ActionHandlers.Action_Settings(SettingTypeEnum.Accounts, AccountType.Flickr);
            }
        }

        while (true)
        {
            // The account is read again on every pass, so settings changed after a cancelled form
            // take effect.
            wa = DBInstance.Executor.WebAccounts_Get().Where(w => w is WebAccountFlickr).FirstOrDefault() as WebAccountFlickr;
            if (wa == null)
                return;

            var task = new TaskFlickrShare();
            // The selection descriptor's flags decide where the pictures, title, description and
            // cover come from. Only the first selected item is used for albums, events, live
            // albums and smart albums.
            var selection = ThumbInfo.ConvertList(GetThumbnailView().ViewModel.Selection);
            var sd = SelectionDescriptor.Create(selection);

            string AlbumTitle = string.Empty;
            PictureFile coverFile = null;
            string initialDescription = string.Empty;
            List<PictureFile> pictures;
            if (sd.allAlbums || sd.allEvents || sd.allLiveAlbums)
            {
                var folder = selection[0] as PictureFileParent;
                initialDescription = folder.GetDescription();
                pictures = DBInstance.Executor.PictureFileParent_GetPictures(folder);
                coverFile = (PictureFile)DBInstance.Executor.Obj(folder.GetCoverFileId());
                AlbumTitle = folder.Name;
            }
            else if (sd.allSmartAlbums)
            {
                var smart = selection[0] as SmartAlbum;
                AlbumTitle = smart.Name;
                initialDescription = smart.GetDescription();
                pictures = DBInstance.Executor.SmartAlbum_GetPictures(smart);
                coverFile = (PictureFile)DBInstance.Executor.Obj(smart.GetCoverFileId());
            }
            else if (sd.allPics)
            {
                // For loose pictures, the title is the name of the first parent of the first
                // selected picture, read inside a read session.
                pictures = selection.Select(t => t as PictureFile).ToList();
                using (var rs = new DBSessionRead(DBInstance))
                {
                    AlbumTitle = (DBInstance.Executor.PictureFile_GetParents(pictures[0]).First() as PictureFileParent).Name;
                }
            }
            else
                return;

            // Pictures whose files are missing on disk are dropped. If none remain, the user is
            // warned and nothing is created.
            pictures = pictures.Where(t => !t.PathIsMissing).ToList();
            if (pictures.Count == 0)
            {
                MessageBox.Show(frmMain.There_are_no_existing_files_on_a_disk, BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // AllPictures is a separate copy of the upload list, not the same list object.
            task.PicturesToUpload = pictures.Select(a => a.ObjID).ToList();
            task.AllPictures = task.PicturesToUpload.ToList();
            task.FlickAlbumName = AlbumTitle;
            // These are starting values that FlickrShareForm receives through Setup. RAWPresent is
            // true when at least one remaining picture has a raw original extension.
            task.Resize = FlickrUploadResize.Photo_largeDefault;
            task.NoSet = !newSet;
            task.Privacy = FlickrUploadPrivacy.Public;
            task.RAWPresent = pictures.Where(t => t.PathExtensionOriginal.IsRaw()).Count() > 0;
            var f = new FlickrShareForm();
            f.Setup(task, wa);
            // Cancel ends the action unless the form asked for account settings. In that case the
            // settings open and the loop builds a fresh task and form.
            if (f.ShowDialog() == DialogResult.Cancel)
            {
                if (!f.AccountSettingsRequested)
                    return;
                await ActionHandlers.Action_Settings(SettingTypeEnum.Accounts, AccountType.Flickr);
                continue;
            }

            // The new album's ObjID becomes the task's web album. Each following GetAlbum call
            // looks that album up again to copy the task's options and the account's names onto
            // it, and to link the task.
            task.WebAlbumId = (DBInstance.ExecCommand(new FlickrAlbum_CreateNew(task.FlickAlbumName)) as FlickrAlbum).ObjID;
            task.GetAlbum(DBInstance.Executor).NoSet = task.NoSet;
            (task.GetAlbum(DBInstance.Executor) as FlickrAlbum).Privacy = task.Privacy;
            (task.GetAlbum(DBInstance.Executor) as FlickrAlbum).Resize = task.Resize;
            task.GetAlbum(DBInstance.Executor).Task = task;
            task.GetAlbum(DBInstance.Executor).UserFullname = wa.FullName;
            task.GetAlbum(DBInstance.Executor).UserScreenname = wa.Username;
            // Pictures are attached first. The description and cover are set only when the source
            // supplied them.
            DBInstance.ExecCommand(new PictureFileParent_AddPictureFiles(
                task.GetAlbum(DBInstance.Executor) as PictureFileParent, 
                pictures));
            if (!string.IsNullOrEmpty(initialDescription))
            {
                DBInstance.ExecCommand(new DbPhysical_SetDescription(task.GetAlbum(DBInstance.Executor), initialDescription));
            }
            if (coverFile != null)
            {
                DBInstance.ExecCommand(new PictureFileParent_SetCover(task.GetAlbum(DBInstance.Executor), coverFile));
            }
            // Announces the new album through the messenger, then moves library navigation to the
            // Flickr albums node and refreshes it. The task is queued only after the album is
            // fully stored.
            uCoreServices.Messenger.Default.Send(new uState(task.GetAlbum(DBInstance.Executor)));
            Calretec.Models.ApplicationModel.CurrentModel.LibraryNavigationModel.Selection_SetByNode(Calretec.Models.ApplicationModel.CurrentModel.NodeStore.lib_FlickrAlbumsSet);
            Calretec.Models.ApplicationModel.CurrentModel.LibraryNavigationModel.Refresh();

            DBInstance.Executor.Tasks_Enqueue(task);
            return;
        }
    }

    /// <summary>
    /// Follows the Flickr share flow for Google Photos. The album count is read inside a read
    /// session, a description comes only from smart albums, and files in formats incompatible with
    /// Google Photos are left out.
    /// </summary>
    internal static async void Action_GoogleImages()
    {
        int albumsCount = 0;
        using (var session = new DBSessionRead(DBInstance))
        {
            albumsCount = DBInstance.Executor.Google_GetAlbums().Count;
        }
        // Same subscription check as for Flickr, here counting existing Google albums.
        if (!Subscription.IsSubscriptionFree && albumsCount >= int.Parse(Subscription.FREE_VERSION_ALBUMS_NUMBER_MAX))
        {
            ufrmPleaseRegister.Execute(frmPleaseRegister.TextGoogle, null);
            return;
        }
        var wa = DBInstance.Executor.WebAccounts_Get().Where(w => w is WebAccountGoogle).FirstOrDefault() as WebAccountGoogle;
        if (wa == null)
        {
            if (MessageBox.Show(frmMain.Do_you_want_to_set_up_Calretec_Google, BasicConstant.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
            {
                // After settings, the loop below reads the Google account again and stops if there
                // is still none.
                await ActionHandlers.Action_Settings(SettingTypeEnum.Accounts, AccountType.Google);
            }
        }

        while (true)
        {
            wa = DBInstance.Executor.WebAccounts_Get().Where(w => w is WebAccountGoogle).FirstOrDefault() as WebAccountGoogle;
            if (wa == null)
                return;

            var task = new TaskGoogleShare();
            // The selection is converted and classified just as in the Flickr flow, with the first
            // selected item supplying the title and cover.
            var selection = ThumbInfo.ConvertList(GetThumbnailView().ViewModel.Selection);
            var sd = SelectionDescriptor.Create(selection);

            string AlbumTitle = string.Empty;
            PictureFile coverFile = null;
            string initialDescription = string.Empty;
            List<PictureFile> pictures;
            if (sd.allAlbums || sd.allEvents || sd.allLiveAlbums)
            {
                var folder = selection[0] as PictureFileParent;
                pictures = DBInstance.Executor.PictureFileParent_GetPictures(folder);
                coverFile = (PictureFile)DBInstance.Executor.Obj(folder.GetCoverFileId());
                AlbumTitle = folder.Name;
            }
            else if (sd.allSmartAlbums)
            {
                var smart = selection[0] as SmartAlbum;
                AlbumTitle = smart.Name;
                initialDescription = smart.GetDescription();
                pictures = DBInstance.Executor.SmartAlbum_GetPictures(smart);
                coverFile = (PictureFile)DBInstance.Executor.Obj(smart.GetCoverFileId());
            }
            else if (sd.allPics)
            {
                pictures = selection.Select(t => t as PictureFile).ToList();
                using (var rs = new DBSessionRead(DBInstance))
                {
                    // For loose pictures, the title is the name of the first selected picture's
                    // first parent.
                    AlbumTitle = (DBInstance.Executor.PictureFile_GetParents(pictures[0]).First() as PictureFileParent).Name;
                }
            }
            else
                return;

            // The flag is set before filtering, so the form can tell the user that some existing
            // files were left out because of their format.
            task.GoogleIncompatibleFormatsPresent = pictures.Where(t => !t.PathIsMissing && t.PathExtensionOriginal.IsGoogle_Incompatible_File_Format_for_Photos()).Count() > 0;

            // Keeps only files that exist on disk and are in a compatible format. For example, a
            // selection of three pictures with one missing file and one incompatible file uploads
            // one picture.
            pictures = pictures.Where(t => !t.PathIsMissing && !t.PathExtensionOriginal.IsGoogle_Incompatible_File_Format_for_Photos()).ToList();
            if (pictures.Count == 0)
            {
                MessageBox.Show(frmMain.There_are_no_existing_files_of_proper_formats, BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            task.PicturesToUpload = pictures.Select(a => a.ObjID).ToList();
            task.AllPictures = task.PicturesToUpload.ToList();
            task.FlickAlbumName = AlbumTitle;
            // FlickAlbumName carries the Google album title. Resize starts at the enum's default
            // value.
            task.Privacy = FlickrUploadPrivacy.Public;
            task.Resize = default(FlickrUploadResize);
            var f = new GooglePhotosShareForm();
            f.Setup(task, wa);
            // Cancel with AccountSettingsRequested opens Google account settings and repeats the
            // loop. Any other cancel ends the action.
            if (f.ShowDialog() == DialogResult.Cancel)
            {
                if (!f.AccountSettingsRequested)
                    return;
                await ActionHandlers.Action_Settings(SettingTypeEnum.Accounts, AccountType.Google);
                continue;
            }

            // The created GoogleAlbum records the account email as UserScreenname, which the
            // Google sync action later compares with the current account.
            task.WebAlbumId = (DBInstance.ExecCommand(new GoogleAlbum_CreateNew(task.FlickAlbumName)) as GoogleAlbum).ObjID;
            task.GetAlbum(DBInstance.Executor).Privacy = task.Privacy;
            task.GetAlbum(DBInstance.Executor).Resize = task.Resize;
            task.GetAlbum(DBInstance.Executor).Task = task;
            task.GetAlbum(DBInstance.Executor).UserFullname = wa.name;
            task.GetAlbum(DBInstance.Executor).UserScreenname = wa.email;
            // Attaches the filtered pictures, then the smart-album description and the cover when
            // they exist.
            DBInstance.ExecCommand(new PictureFileParent_AddPictureFiles(task.GetAlbum(DBInstance.Executor) as PictureFileParent, pictures));
            if (!string.IsNullOrEmpty(initialDescription))
            {
                DBInstance.ExecCommand(new DbPhysical_SetDescription(task.GetAlbum(DBInstance.Executor), initialDescription));
            }
            if (coverFile != null)
            {
                DBInstance.ExecCommand(new PictureFileParent_SetCover(task.GetAlbum(DBInstance.Executor), coverFile));
            }
            uCoreServices.Messenger.Default.Send(new uState(task.GetAlbum(DBInstance.Executor)));
            // Library navigation moves to the Google albums node and refreshes before the task is
            // queued.
            Calretec.Models.ApplicationModel.CurrentModel.LibraryNavigationModel.Selection_SetByNode(Calretec.Models.ApplicationModel.CurrentModel.NodeStore.lib_GoogleAlbumsSet);
            Calretec.Models.ApplicationModel.CurrentModel.LibraryNavigationModel.Refresh();

            // Queued last, after the album and its contents are stored.
            DBInstance.Executor.Tasks_Enqueue(task);
            return;
        }
    }
}
