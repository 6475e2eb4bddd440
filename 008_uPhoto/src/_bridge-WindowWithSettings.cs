/*
 * Declares callbacks that return a person's face view models or a list of physical storage items,
 * and a holder pairing library backup settings with a backup path.
 */
using System.Collections.Generic;
using uStorage.ViewModel;

internal delegate List<FaceViewModel> PersonFacesProvider(uStorage.Data.Person p);

internal delegate List<uStorage.Data.DbPhysical> PhysicalItemsProvider();

internal sealed class BackupEntry
{
    internal uCoreServices.Settings_LibraryBackup Settings;
    internal string BackupPath;
}
