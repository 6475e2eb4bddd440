/*
 * Turns a smart album's list of conditions into the set of picture files that match them. Each
 * condition is handled by a branch chosen by its attribute and then its operation, and that branch
 * builds a candidate sequence of files. The candidates come from different places:
 * FilesWithOutProtected, _library.Files, album or event contents, or the id indexes in
 * _library.PictureFiles, which are turned back into files through Obj. The candidates are merged
 * by union or by intersection, depending on the album's matchAll flag. The merged set then loses
 * every object returned by GetDelObjects and passes through Filter_PictureFile_RemoveProtected. A
 * condition whose operation its branch does not handle leaves its candidate null and is skipped,
 * so it neither widens nor narrows the result.
 */
using GraphicProcessor;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using uCoreServices;
using uCoreServices.Enumerations;
using uCoreServices.Interfaces;
using uStorage.Data;
using uStorage.Data.Albums;
using uStorage.Query;
using SmartAlbumValues = uStorage.Data.SmartAlbumValues;

namespace uStorage
{
    public partial class InstanceExecutor
    {
        /// <summary>
        /// Walks obj.conditions in order and folds each condition's matches into one running set. A
        /// null or empty condition list, or a list in which no condition produced a candidate,
        /// gives a new empty list. Most candidate sequences are deferred LINQ queries, so their
        /// lookups run when the final ToList forces them.
        /// </summary>
        private IEnumerable<PictureFile> SmartAlbum_GetPictureFilesByConditions(SmartAlbum obj)
        {
            // Null here means that no condition has contributed yet, which is not the same as an
            // empty set. The first condition that yields a candidate replaces it outright, and
            // each later one is merged into it.
            IEnumerable<PictureFile> iefs = null;

            if (obj.conditions != null)
            {
                foreach (var cond in obj.conditions)
                {
                    // Candidate files for this one condition. It stays null when the attribute or
                    // operation is not handled below, and the merge step then skips the condition.
                    IEnumerable<PictureFile> iq = null;
                    if (cond.attribute == SAAttribute.Album)
                    {
                        // Gathers every album in the folder tree under RootFolder, as returned by
                        // Folder_AlbumsWithOutProtected, and keeps only those that are
                        // PictureFileParent. The comparisons below use the argument's ToString().
                        // String.Contains and Equals compare ordinally and are case-sensitive,
                        // while StartsWith and EndsWith with a single string argument use the
                        // current culture.
                        var similarAlbums = Folder_GetFolderTree(RootFolder).SelectMany(folder => Folder_AlbumsWithOutProtected(folder)).Where(a => a is PictureFileParent).Cast<PictureFileParent>();
                        IEnumerable<PictureFileParent> searchAlbum = null;
                        if (cond.operation == SAOperation.Contains)
                            searchAlbum = similarAlbums.Where(album => album.Name.Contains(cond.argument1.ToString()));
                        else if (cond.operation == SAOperation.DoesNotContain)
                            searchAlbum = similarAlbums.Where(album => !album.Name.Contains(cond.argument1.ToString()));
                        else if (cond.operation == SAOperation.EndsWith)
                            searchAlbum = similarAlbums.Where(album => album.Name.EndsWith(cond.argument1.ToString()));
                        else if (cond.operation == SAOperation.StartsWith)
                            searchAlbum = similarAlbums.Where(album => album.Name.StartsWith(cond.argument1.ToString()));
                        else if (cond.operation == SAOperation.Is)
                            searchAlbum = similarAlbums.Where(album => album.Name.Equals(cond.argument1.ToString()));
                        else if (cond.operation == SAOperation.IsNot)
                            searchAlbum = similarAlbums.Where(album => !album.Name.Equals(cond.argument1.ToString()));

                        // Any other operation leaves searchAlbum null, so the condition
                        // contributes nothing.
                        if (searchAlbum != null)
                        {
                            // A file that sits in two matching albums appears twice in this
                            // sequence. Union and Intersect remove such repeats, but the first
                            // condition is copied as it stands.
                            iq = searchAlbum.SelectMany(album => PictureFileParent_Files(album));
                        }
                    }
                    else if (cond.attribute == SAAttribute.AnyText)
                    {
                        // AnyText returns a list of the file's text values, and a file matches
                        // Contains if any of them contains the argument. The test is
                        // case-sensitive. ToList runs the scan over FilesWithOutProtected straight
                        // away.
                        var ss = cond.argument1.ToString();

                        if (cond.operation == SAOperation.Contains)
                            iq = FilesWithOutProtected().Where(
                                (file) => (AnyText(file).Exists((y) => y.Contains(ss)))
                                ).ToList();
                        else if (cond.operation == SAOperation.DoesNotContain)
                            iq = FilesWithOutProtected().Where(
                                (file) => (!AnyText(file).Exists((y) => y.Contains(ss)))
                                ).ToList();
                    }
                    else if (cond.attribute == SAAttribute.Description ||
                         cond.attribute == SAAttribute.Filename ||
                         cond.attribute == SAAttribute.FilePath ||
                         cond.attribute == SAAttribute.Title
                         )
                    {
                        // Lower-cased once so the comparisons below ignore case; FilePath values
                        // are lowered as well, like the other attributes.
                        string txt = cond.argument1.Value.ToLower();
                        // Pairs each library file with the text that is compared for the chosen
                        // attribute. Exactly one of the four ifs below assigns it, because this
                        // branch is only entered for those four attributes.
                        IEnumerable<KeyValuePair<PictureFile, string>> definedStrings = null;

                        if (cond.attribute == SAAttribute.Description)
                        {
                            // A missing description becomes an empty string. "Is" with an empty
                            // argument therefore matches files that have no description, and
                            // Contains with an empty argument matches every file.
                            definedStrings = _library.Files.Select(file => new KeyValuePair<PictureFile, string>(file, file.MetaDataArray.Description != null ? file.MetaDataArray.Description.ToLower() : String.Empty));
                        }

                        if (cond.attribute == SAAttribute.Filename)
                        {
                            // The full file name is lower-cased, so it can be compared with the
                            // lower-cased argument.
                            definedStrings = _library.Files.Select(file => new KeyValuePair<PictureFile, string>(file, file.GetFullFileName().ToLower()));
                        }

                        if (cond.attribute == SAAttribute.FilePath)
                        {
                            definedStrings = _library.Files.Select(file => new KeyValuePair<PictureFile, string>(file, Pic_FullFilePath(file)));
                        }

                        if (cond.attribute == SAAttribute.Title)
                        {
                            // Title is read from the Caption metadata field. As with Description,
                            // a null caption compares as an empty string.
                            definedStrings = _library.Files.Select(file => new KeyValuePair<PictureFile, string>(file, file.MetaDataArray.Caption != null ? file.MetaDataArray.Caption.ToLower() : String.Empty));
                        }

                        // Operations other than these six leave iq null, and the text condition is
                        // then ignored.
                        if (cond.operation == SAOperation.Contains)
                        {
                            iq = definedStrings.Where(file => file.Value.Contains(txt)).Select(f => f.Key);
                        }
                        else if (cond.operation == SAOperation.DoesNotContain)
                        {
                            iq = definedStrings.Where(file => !file.Value.Contains(txt)).Select(f => f.Key);
                        }
                        else if (cond.operation == SAOperation.StartsWith)
                        {
                            iq = definedStrings.Where(file => file.Value.StartsWith(txt)).Select(f => f.Key);
                        }
                        else if (cond.operation == SAOperation.EndsWith)
                        {
                            iq = definedStrings.Where(file => file.Value.EndsWith(txt)).Select(f => f.Key);
                        }
                        else if (cond.operation == SAOperation.Is)
                        {
                            iq = definedStrings.Where(file => file.Value.Equals(txt)).Select(f => f.Key);
                        }
                        else if (cond.operation == SAOperation.IsNot)
                        {
                            iq = definedStrings.Where(file => !file.Value.Equals(txt)).Select(f => f.Key);
                        }
                    }
                    else if (cond.attribute == SAAttribute.Date)
                    {
                        // When the argument is not a DateValue, dd stays at DateTime.MinValue.
                        DateTime dd = DateTime.MinValue;
                        if (cond.argument1 is SmartAlbumValues.DateValue)
                            dd = (cond.argument1 as SmartAlbumValues.DateValue).date;
                        // This is the last millisecond of dd's day. A dd at midnight gives
                        // 23:59:59.999 on that same day.
                        DateTime dd_TillLateNight = dd.AddDays(1).AddMilliseconds(-1);

                        if (cond.operation == SAOperation.Is)
                        {
                            // "Is" searches from one millisecond before dd's midnight up to the
                            // last millisecond of the day, which covers the whole calendar day of
                            // dd.
                            iq = SearchDate_ByDateInterval(dd.AddMilliseconds(-1), dd_TillLateNight);
                        }
                        else if (cond.operation == SAOperation.IsNot)
                        {
                            // The complement is taken against Library.Files. Except also drops any
                            // repeats in the result.
                            iq = Library.Files.Except(SearchDate_ByDateInterval(dd.AddMilliseconds(-1), dd_TillLateNight));
                        }
                        else if (cond.operation == SAOperation.IsAfter)
                        {
                            dd_TillLateNight = dd.AddDays(1).AddMilliseconds(-1);
                            // "After" begins at the end of dd's day, so pictures taken on dd
                            // itself do not count as after it.
                            iq = SearchDate_ByDateInterval(dd_TillLateNight, DateTime.MaxValue);
                        }
                        else if (cond.operation == SAOperation.IsBefore)
                        {
                            // "Before" ends one millisecond before dd's midnight, so dd's own day
                            // is excluded.
                            iq = SearchDate_ByDateInterval(DateTime.MinValue, dd.AddMilliseconds(-1));
                        }
                        else if (cond.operation == SAOperation.IsInTheRange)
                        {
                            if (cond.argument1 is SmartAlbumValues.DateRangeValue)
                            {
                                var drv = cond.argument1 as SmartAlbumValues.DateRangeValue;
                                // The upper bound is moved to the last millisecond of date_to, so
                                // the whole final day is included. date_from is used unchanged. If
                                // the argument is not a DateRangeValue, iq stays null and the
                                // condition is skipped.
                                iq = SearchDate_ByDateInterval(drv.date_from, drv.date_to.AddDays(1).AddMilliseconds(-1));
                            }
                        }
                        else if (cond.operation == SAOperation.IsInTheLast)
                        {
                            // The start stays at DateTime.MaxValue, after the end, unless the
                            // argument is a DateIsInTheLastValue with one of the four known
                            // periods.
                            DateTime dtInLast_BeginDate = DateTime.MaxValue;
                            // The window always ends at the last millisecond of today.
                            DateTime dtInLast_EndDate = DateTime.Now.Date.AddDays(1).AddMilliseconds(-1);
                            if (cond.argument1 is SmartAlbumValues.DateIsInTheLastValue)
                            {
                                var dateInLast = cond.argument1 as SmartAlbumValues.DateIsInTheLastValue;
                                // Worked example: Week with PeriodsCount 2 starts at today's
                                // midnight minus 14 days. Together with the end of today, that
                                // window covers 15 calendar days.
                                if (dateInLast.period == SmartAlbumValues.DateIsInTheLast.Day)
                                    dtInLast_BeginDate = DateTime.Now.Date.AddDays(-dateInLast.PeriodsCount);
                                else if (dateInLast.period == SmartAlbumValues.DateIsInTheLast.Month)
                                    dtInLast_BeginDate = DateTime.Now.Date.AddMonths(-dateInLast.PeriodsCount);
                                else if (dateInLast.period == SmartAlbumValues.DateIsInTheLast.Week)
                                    dtInLast_BeginDate = DateTime.Now.Date.AddDays(-dateInLast.PeriodsCount * 7);
                                else if (dateInLast.period == SmartAlbumValues.DateIsInTheLast.Year)
                                    dtInLast_BeginDate = DateTime.Now.Date.AddYears(-dateInLast.PeriodsCount);
                            }
                            iq = SearchDate_ByDateInterval(dtInLast_BeginDate, dtInLast_EndDate);
                        }
                        else if (cond.operation == SAOperation.IsEmpty)
                        {
                            // "Is empty" selects files whose metadata is marked NoCaptureDate,
                            // taken from FilesWithOutProtected.
                            iq = FilesWithOutProtected().Where(x => x.MetaDataArray.NoCaptureDate).ToList();
                        }
                    }
                    else if (cond.attribute == SAAttribute.DateAdded)
                    {
                        // Date-added conditions compare only the date part of AddedDate, so the
                        // time of day never matters. With no DateValue argument, dt1 stays at
                        // DateTime.MinValue.
                        DateTime dt1 = DateTime.MinValue;

                        if (cond.argument1 is SmartAlbumValues.DateValue)
                            dt1 = (cond.argument1 as SmartAlbumValues.DateValue).date;

                        if (cond.operation == SAOperation.Is)
                        {
                            // Matches files added on the same calendar day as dt1. ToList runs the
                            // scan at once.
                            iq = FilesWithOutProtected().Where(x => x.AddedDate.Date == dt1.Date).ToList();
                        }
                        else if (cond.operation == SAOperation.IsNot)
                        {
                            iq = FilesWithOutProtected().Where(x => x.AddedDate.Date != dt1.Date).ToList();
                        }
                        else if (cond.operation == SAOperation.IsAfter)
                        {
                            // After and before are strict, so files added on dt1's own day fall
                            // into neither.
                            iq = FilesWithOutProtected().Where(x => x.AddedDate.Date > dt1.Date).ToList();
                        }
                        else if (cond.operation == SAOperation.IsBefore)
                        {
                            iq = FilesWithOutProtected().Where(x => x.AddedDate.Date < dt1.Date).ToList();
                        }
                        else if (cond.operation == SAOperation.IsInTheRange)
                        {
                            if (cond.argument1 is SmartAlbumValues.DateRangeValue)
                            {
                                var drv = cond.argument1 as SmartAlbumValues.DateRangeValue;
                                // Both ends of the range are inclusive. AddedDate.Date is compared
                                // with date_from and date_to exactly as they are stored.
                                iq = FilesWithOutProtected().Where(x => x.AddedDate.Date >= drv.date_from && x.AddedDate.Date <= drv.date_to).ToList();
                            }
                        }
                        else if (cond.operation == SAOperation.IsInTheLast)
                        {
                            // With the MaxValue start kept, no AddedDate.Date can be at or after
                            // it, so an unrecognised argument or period matches no file.
                            DateTime dtInLast_BeginDate = DateTime.MaxValue;
                            DateTime dtInLast_EndDate = DateTime.Now.Date.AddDays(1).AddMilliseconds(-1);
                            if (cond.argument1 is SmartAlbumValues.DateIsInTheLastValue)
                            {
                                var dateInLast = cond.argument1 as SmartAlbumValues.DateIsInTheLastValue;
                                // The start is computed the same way as for the capture-date
                                // window above. For example, Month with PeriodsCount 3 starts at
                                // today's midnight three calendar months back.
                                if (dateInLast.period == SmartAlbumValues.DateIsInTheLast.Day)
                                    dtInLast_BeginDate = DateTime.Now.Date.AddDays(-dateInLast.PeriodsCount);
                                else if (dateInLast.period == SmartAlbumValues.DateIsInTheLast.Month)
                                    dtInLast_BeginDate = DateTime.Now.Date.AddMonths(-dateInLast.PeriodsCount);
                                else if (dateInLast.period == SmartAlbumValues.DateIsInTheLast.Week)
                                    dtInLast_BeginDate = DateTime.Now.Date.AddDays(-dateInLast.PeriodsCount * 7);
                                else if (dateInLast.period == SmartAlbumValues.DateIsInTheLast.Year)
                                    dtInLast_BeginDate = DateTime.Now.Date.AddYears(-dateInLast.PeriodsCount);

                            }

                            // The window is inclusive at both ends: from the start day through
                            // today.
                            iq = FilesWithOutProtected().Where(x => x.AddedDate.Date >= dtInLast_BeginDate && x.AddedDate.Date <= dtInLast_EndDate).ToList();
                        }

                    }
                    else if (cond.attribute == SAAttribute.CameraModel)
                    {
                        // A null argument becomes an empty model string.
                        string camModel = cond.argument1 != null ? cond.argument1.Value.ToString() : "";

                        // The index maps a camera model string to a collection of pairs whose Key
                        // is a file's ObjID. Those keys go through Obj and are cast to
                        // PictureFile.
                        var searchIndex = _library.PictureFiles.index_CameraModelToPictureFile;
                        // Collects every file id listed under any model, as a dictionary used like
                        // a set. The "is empty" operation then picks library files whose id is
                        // missing from it.
                        var allIndexed = searchIndex.SelectMany((x) => x.Value).Select((x) => x.Key).Distinct().ToDictionary(x => x, x => x);
                        // "Is" is an exact key lookup in the index. When the model is not in the
                        // index, iq stays null and the condition is skipped instead of matching
                        // nothing.
                        if (cond.operation == SAOperation.Is)
                        {
                            if (searchIndex.ContainsKey(camModel))
                            {
                                iq = searchIndex[camModel].Select((x) => (PictureFile)Obj(x.Key));
                            }
                        }
                        else if (cond.operation == SAOperation.IsNot)
                        {
                            // "Is not" returns the files listed under every other model. Files
                            // without any indexed model are not included. Contains and
                            // does-not-contain lower-case both the model key and the argument.
                            iq = searchIndex.Where(pair => pair.Key != camModel).SelectMany((pair) => pair.Value.Select((x) => (PictureFile)Obj(x.Key)));
                        }
                        else if (cond.operation == SAOperation.Contains)
                            iq = searchIndex.Where(pair => pair.Key.ToLower().Contains(camModel.ToLower())).SelectMany((pair) => pair.Value.Select((x) => (PictureFile)Obj(x.Key)));
                        else if (cond.operation == SAOperation.DoesNotContain)
                            iq = searchIndex.Where(pair => !pair.Key.ToLower().Contains(camModel.ToLower())).SelectMany((pair) => pair.Value.Select((x) => (PictureFile)Obj(x.Key)));
                        else if (cond.operation == SAOperation.IsEmpty)
                            iq = _library.Files.Where((x) => !allIndexed.ContainsKey(x.ObjID));
                    }
                    else if (cond.attribute == SAAttribute.Lens)
                    {
                        // The argument is lower-cased and may be empty, in which case Contains
                        // matches every file. "Is" and "Is not" ignore case anyway, through
                        // OrdinalIgnoreCase.
                        string lens = cond.argument1 != null ? cond.argument1.Value.ToString().ToLower() : "";
                        if (cond.operation == SAOperation.Is)
                            iq = _library.Files.Where(x => x.MetaDataArray.EXIF.LensModel.Equals(lens, StringComparison.OrdinalIgnoreCase));
                        else if (cond.operation == SAOperation.IsNot)
                            iq = _library.Files.Where(x => !(x.MetaDataArray.EXIF.LensModel.Equals(lens, StringComparison.OrdinalIgnoreCase)));
                        else if (cond.operation == SAOperation.Contains)
                            iq = _library.Files.Where(x => x.MetaDataArray.EXIF.LensModel.ToLower().Contains(lens));
                        else if (cond.operation == SAOperation.DoesNotContain)
                            iq = _library.Files.Where(x => !(x.MetaDataArray.EXIF.LensModel.ToLower().Contains(lens)));
                    }
                    else if (cond.attribute == SAAttribute.Aperture)
                    {
                        decimal aperture = 0;
                        // Both '.' and ',' are replaced with the current culture's decimal
                        // separator, so "2.8" and "2,8" parse to the same value. In a culture that
                        // uses ',', "2.8" becomes "2,8" and parses to 2.8.
                        string sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                        // TryParse uses the current culture. If it fails, aperture stays 0 and is
                        // compared as 0.
                        decimal.TryParse((cond.argument1 != null ? cond.argument1.Value.ToString() : "").Replace(".", sep).Replace(",", sep), out aperture);

                        if (cond.operation == SAOperation.Is)
                            iq = _library.Files.Where(x => x.MetaDataArray.EXIF.Aperture == aperture);
                        else if (cond.operation == SAOperation.IsNot)
                            iq = _library.Files.Where(x => x.MetaDataArray.EXIF.Aperture != aperture);
                        else if (cond.operation == SAOperation.GreaterThan)
                            iq = _library.Files.Where(x => x.MetaDataArray.EXIF.Aperture > aperture);
                        else if (cond.operation == SAOperation.LessThan)
                            iq = _library.Files.Where(x => x.MetaDataArray.EXIF.Aperture < aperture);
                    }
                    else if (cond.attribute == SAAttribute.FocalLength)
                    {
                        decimal focal = 0;
                        // The focal length is parsed with the current culture and without
                        // separator normalisation. Text that cannot be parsed compares as 0.
                        decimal.TryParse((cond.argument1 != null ? cond.argument1.Value.ToString() : ""), out focal);

                        if (cond.operation == SAOperation.Is)
                            iq = _library.Files.Where(x => x.MetaDataArray.EXIF.FocalLength == focal);
                        else if (cond.operation == SAOperation.IsNot)
                            iq = _library.Files.Where(x => x.MetaDataArray.EXIF.FocalLength != focal);
                        else if (cond.operation == SAOperation.GreaterThan)
                            iq = _library.Files.Where(x => x.MetaDataArray.EXIF.FocalLength > focal);
                        else if (cond.operation == SAOperation.LessThan)
                            iq = _library.Files.Where(x => x.MetaDataArray.EXIF.FocalLength < focal);
                    }
                    else if (cond.attribute == SAAttribute.ISO)
                    {
                        int iso = 0;
                        // A non-integer or missing argument leaves iso at 0.
                        int.TryParse((cond.argument1 != null ? cond.argument1.Value.ToString() : ""), out iso);

                        if (cond.operation == SAOperation.Is)
                            iq = _library.Files.Where(x => x.MetaDataArray.EXIF.ISO == iso);
                        else if (cond.operation == SAOperation.IsNot)
                            iq = _library.Files.Where(x => x.MetaDataArray.EXIF.ISO != iso);
                        else if (cond.operation == SAOperation.GreaterThan)
                            iq = _library.Files.Where(x => x.MetaDataArray.EXIF.ISO > iso);
                        else if (cond.operation == SAOperation.LessThan)
                            iq = _library.Files.Where(x => x.MetaDataArray.EXIF.ISO < iso);
                    }
                    else if (cond.attribute == SAAttribute.ShutterSpeed)
                    {
                        // speed holds the argument in seconds and is used only for the
                        // greater-than and less-than comparisons.
                        decimal speed = 0;
                        var value = cond.argument1 != null ? cond.argument1.Value.ToString().Trim() : "";
                        // A "1/N" value is turned into seconds. Example: "1/250" parses 250 and
                        // gives 0.004. Parsing "1/0" or a bad denominator leaves 0, and the
                        // value then stays 0.
                        if (value.StartsWith("1/"))
                        {
                            decimal.TryParse(value.Replace("1/", ""), out speed);
                            if (speed != 0)
                                speed = decimal.One / speed;
                        }
                        else
                        {
                            decimal.TryParse(value, out speed);
                        }

                        // "Is" and "Is not" compare text, not numbers. ShutterSpeedString of the
                        // file's EXIF value must equal the trimmed argument exactly, so "1/250"
                        // and "0.004" are different values here.
                        if (cond.operation == SAOperation.Is)
                            iq = _library.Files.Where(x => ShutterSpeedString(x.MetaDataArray.EXIF.ShutterSpeed) == value);
                        else if (cond.operation == SAOperation.IsNot)
                            iq = _library.Files.Where(x => ShutterSpeedString(x.MetaDataArray.EXIF.ShutterSpeed) != value);
                        else if (cond.operation == SAOperation.GreaterThan)
                            iq = _library.Files.Where(x => x.MetaDataArray.EXIF.ShutterSpeed > speed);
                        else if (cond.operation == SAOperation.LessThan)
                            iq = _library.Files.Where(x => x.MetaDataArray.EXIF.ShutterSpeed < speed);
                    }
                    else if (cond.attribute == SAAttribute.Flash)
                    {
                        // Matching is left to FlashValue.Match, which is applied to each file's
                        // EXIF flash field.
                        SmartAlbumValues.FlashValue value = cond.argument1 as SmartAlbumValues.FlashValue;

                        if (cond.operation == SAOperation.Is)
                            iq = _library.Files.Where(x => value.Match(x.MetaDataArray.EXIF.Flash));
                        else if (cond.operation == SAOperation.IsNot)
                            iq = _library.Files.Where(x => !(value.Match(x.MetaDataArray.EXIF.Flash)));
                    }
                    else if (cond.attribute == SAAttribute.Event)
                    {
                        // Unlike most branches, this one starts from an empty list instead of
                        // null. An unhandled operation therefore yields an empty candidate that
                        // still takes part in the merge, and under matchAll it empties the result.
                        IEnumerable<Event> ev = new List<Event>();
                        if (cond.operation == SAOperation.Contains)
                            ev = EventSet_Events(EventsSet).Where(e => e.Name.Contains(cond.argument1.ToString()));
                        else if (cond.operation == SAOperation.DoesNotContain)
                            ev = EventSet_Events(EventsSet).Where(e => !(e.Name.Contains(cond.argument1.ToString())));
                        else if (cond.operation == SAOperation.EndsWith)
                            ev = EventSet_Events(EventsSet).Where(e => e.Name.EndsWith(cond.argument1.ToString()));
                        else if (cond.operation == SAOperation.StartsWith)
                            ev = EventSet_Events(EventsSet).Where(e => e.Name.StartsWith(cond.argument1.ToString()));
                        else if (cond.operation == SAOperation.Is)
                            ev = EventSet_Events(EventsSet).Where(e => e.Name.Equals(cond.argument1.ToString()));
                        else if (cond.operation == SAOperation.IsNot)
                            ev = EventSet_Events(EventsSet).Where(e => !(e.Name.Equals(cond.argument1.ToString())));

                        // Takes the files of each matching event through
                        // PictureFileParent_FilesWithOutProtected. A file in two matching events
                        // appears twice.
                        iq = ev.SelectMany(e => PictureFileParent_FilesWithOutProtected(e));
                    }
                    else if (cond.attribute == SAAttribute.Keyword)
                    {
                        // ff collects file ids. cp maps each keyword to a dictionary keyed by the
                        // ids of the files that carry it.
                        IEnumerable<int> ff = null;
                        var cp = _library.PictureFiles.index_KeyWordsToPictureFile;
                        if (cond.operation == SAOperation.Is)
                        {
                            if (cond.argument1 is SmartAlbumValues.KeywordNoneValue) //None keyword
                            {
                                // The "None" keyword selects files with no IPTC keywords at all.
                                ff = _library.PictureFiles.files.Values.Where(x => x.MetaDataArray.IPTC_Keywords.Count == 0).Select(x => x.ObjID);
                            }
                            else
                            {
                                var kw = cond.argument1.Value.ToString();
                                // The keyword must equal an index key exactly. An unknown keyword
                                // gives an empty id list, and with it an empty candidate.
                                if (cp.ContainsKey(kw))
                                    ff = cp[kw].Keys.ToList();
                                else
                                    ff = new List<int>();
                            }
                        }
                        else if (cond.operation == SAOperation.IsNot)
                        {

                            if (cond.argument1 is SmartAlbumValues.KeywordNoneValue) //None keyword
                            {
                                // "Is not None" yields every file id listed under any keyword,
                                // that is, files with at least one indexed keyword. Distinct
                                // removes ids that carry several keywords.
                                ff = cp.SelectMany(c => c.Value.Keys).Distinct();
                            }
                            else
                            {
                                var kw = cond.argument1.Value.ToString();
                                if (cp.ContainsKey(kw))
                                    ff = cp[kw].Keys.ToList();
                                else
                                    ff = new List<int>();
                                // "Is not" some keyword is every file id in the container minus
                                // the ids that carry that keyword.
                                ff = _library.PictureFiles.files.Keys.Except(ff);
                            }
                        }
                        else if (cond.operation == SAOperation.Contains)
                        {
                            string keyword = cond.argument1.Value.ToString();
                            // The keyword comparisons here are case-sensitive. A file with two
                            // matching keywords contributes its id twice.
                            ff = cp.Where(pair => pair.Key.Contains(keyword)).Select(x => x.Value).SelectMany(pair => pair.Keys).ToList();
                        }
                        else if (cond.operation == SAOperation.DoesNotContain)
                        {
                            string keyword = cond.argument1.Value.ToString();
                            ff = cp.Where(pair => !pair.Key.Contains(keyword)).Select(x => x.Value).SelectMany(pair => pair.Keys).ToList();
                        }
                        else if (cond.operation == SAOperation.EndsWith)
                        {
                            string keyword = cond.argument1.Value.ToString();
                            ff = cp.Where(pair => pair.Key.EndsWith(keyword)).Select(x => x.Value).SelectMany(pair => pair.Keys).ToList();
                        }
                        else if (cond.operation == SAOperation.StartsWith)
                        {
                            string keyword = cond.argument1.Value.ToString();
                            ff = cp.Where(pair => pair.Key.StartsWith(keyword)).Select(x => x.Value).SelectMany(pair => pair.Keys).ToList();
                        }
                        // The null-conditional keeps iq null for operations that set no id list,
                        // so those conditions are skipped. Each id is turned back into its file
                        // through Obj.
                        iq = ff?.Select(x => (PictureFile)Obj(x));
                    }
                    else if (cond.attribute == SAAttribute.Face)
                    {
                        // Face conditions first choose a set of persons and then collect the files
                        // in which those persons' faces appear. A picture with no faces can
                        // therefore never match a face condition, not even "is not".
                        IEnumerable<Person> ff = null;
                        var fs = Faces_GetPersons();
                        if (cond.operation == SAOperation.Is)
                        {
                            if (cond.argument1 is SmartAlbumValues.FaceUnnamedValue)
                            {
                                ff = fs.Where(x => string.IsNullOrEmpty(x.Name));
                            }
                            else
                            {
                                // The exact name test is ordinal and case-sensitive. The other
                                // text operations lower-case both sides.
                                ff = fs.Where(x => string.Equals(cond.argument1.Value, x.Name, StringComparison.Ordinal));
                            }
                        }
                        else if (cond.operation == SAOperation.IsNot)
                        {
                            if (cond.argument1 is SmartAlbumValues.FaceUnnamedValue)
                            {
                                // "Is not unnamed" selects every person who has a name.
                                ff = fs.Where(x => !string.IsNullOrEmpty(x.Name));
                            }
                            else
                            {
                                ff = fs.Where(x => !string.Equals(cond.argument1.Value, x.Name, StringComparison.Ordinal));
                            }
                        }
                        else if (cond.operation == SAOperation.Contains)
                        {
                            var t = cond.argument1.Value.ToLower();
                            ff = fs.Where(x => x.Name.ToLower().Contains(t));
                        }
                        else if (cond.operation == SAOperation.DoesNotContain)
                        {
                            var t = cond.argument1.Value.ToLower();
                            // Selects persons whose name does not contain the text; pictures that
                            // also show a person whose name contains it are removed below.
                            ff = fs.Where(x => !x.Name.ToLower().Contains(t));
                        }
                        else if (cond.operation == SAOperation.EndsWith)
                        {
                            var t = cond.argument1.Value.ToLower();
                            ff = fs.Where(x => x.Name.ToLower().EndsWith(t));
                        }
                        else if (cond.operation == SAOperation.StartsWith)
                        {
                            var t = cond.argument1.Value.ToLower();
                            ff = fs.Where(x => x.Name.ToLower().StartsWith(t));
                        }

                        // One entry is added for each face of each selected person, so a picture
                        // that shows two selected people is listed twice.
                        List<PictureFile> files = new List<PictureFile>();
                        foreach (var f in ff)
                            files.AddRange(Faces_PersonGetAllFaces(f, false).Select(x => x.File));

                        // Choosing persons other than the named one still admits pictures that
                        // show the named person alongside someone else. For example, a picture
                        // with A and B comes in through B when the condition is "is not A". Files
                        // with a face of exactly that name are therefore removed.
                        if (cond.operation == SAOperation.IsNot)
                        {
                            if (!(cond.argument1 is SmartAlbumValues.FaceUnnamedValue))
                            {
                                files.RemoveAll((x) => x.MetaDataArray.Faces.Any((y) => string.Equals(cond.argument1.Value, y.Name, StringComparison.Ordinal)));
                            }
                        }
                        else if (cond.operation == SAOperation.DoesNotContain)
                        {
                            var t = cond.argument1.Value.ToLower();
                            // Same clean-up for "does not contain": any picture with a named face
                            // whose lower-cased name contains the text is dropped. Faces with a
                            // null name are skipped.
                            files.RemoveAll((x) => x.MetaDataArray.Faces.Any((y) => y.Name != null && y.Name.ToLower().Contains(t)));
                        }

                        iq = files;
                    }
                    else if (cond.attribute == SAAttribute.Photo)
                    {
                        // The kind of argument selects the photo property, and "Is not" is always
                        // the complement against _library.Files. Except also removes repeated
                        // entries.
                        if (cond.argument1 is SmartAlbumValues.PhotoFlaggedValue)
                        {
                            var add = GetContentOfTaggedAlbum();
                            if (cond.operation == SAOperation.Is)
                                iq = add;
                            else if (cond.operation == SAOperation.IsNot)
                                iq = _library.Files.Except(add);
                        }
                        else if (cond.argument1 is SmartAlbumValues.PhotoGPSTaggedValue)
                        {
                            var add = GetContentOfGPSTaggedAlbum();
                            if (cond.operation == SAOperation.Is)
                                iq = add;
                            else if (cond.operation == SAOperation.IsNot)
                                iq = _library.Files.Except(add);
                        }
                        else if (cond.argument1 is SmartAlbumValues.PhotoFavoritedValue)
                        {
                            var tagged = GetContentOfFavouritesAlbum();
                            if (cond.operation == SAOperation.Is)
                                iq = tagged;
                            else if (cond.operation == SAOperation.IsNot)
                                iq = _library.Files.Except(tagged);
                        }
                        else if (cond.argument1 is SmartAlbumValues.PhotoDuplicatedValue)
                        {
                            var dups = GetDuplicate();
                            List<PictureFile> f = new List<PictureFile>();
                            // GetDuplicate returns groups. All files from all groups are pooled,
                            // so every file that belongs to any duplicate group matches.
                            dups.ForEach(x => f.AddRange(x.PictureFiles));

                            if (cond.operation == SAOperation.Is)
                                iq = f;
                            else if (cond.operation == SAOperation.IsNot)
                                iq = _library.Files.Except(f);
                        }
                        else if (cond.argument1 is SmartAlbumValues.PhotoMovieValue)
                        {
                            if (cond.operation == SAOperation.Is)
                                iq = _library.Files.Where(x => x.FileFormat == BinaryFormat.Video);
                            else if (cond.operation == SAOperation.IsNot)
                                iq = _library.Files.Where(x => !(x.FileFormat == BinaryFormat.Video));
                        }
                        else if (cond.argument1 is SmartAlbumValues.PhotoEditedValue)
                        {
                            if (cond.operation == SAOperation.Is)
                                iq = _library.Files.Where(x => x.EditedInternally);
                            else if (cond.operation == SAOperation.IsNot)
                                iq = _library.Files.Where(x => !x.EditedInternally);
                        }
                    }
                    else if (cond.attribute == SAAttribute.Rating)
                    {
                        // argument1 must be a RatingValue, because the direct cast throws
                        // otherwise. The comparisons are on the numeric rating.
                        if (cond.operation == SAOperation.Is)
                            iq = _library.Files.Where(x => x.MetaDataArray.Rating == ((SmartAlbumValues.RatingValue)cond.argument1).rating);
                        else if (cond.operation == SAOperation.IsNot)
                            iq = _library.Files.Where(x => !(x.MetaDataArray.Rating == ((SmartAlbumValues.RatingValue)cond.argument1).rating));
                        else if (cond.operation == SAOperation.GreaterThan)
                            iq = _library.Files.Where(x => x.MetaDataArray.Rating > ((SmartAlbumValues.RatingValue)cond.argument1).rating);
                        else if (cond.operation == SAOperation.LessThan)
                            iq = _library.Files.Where(x => x.MetaDataArray.Rating < ((SmartAlbumValues.RatingValue)cond.argument1).rating);
                    }
                    else if (cond.attribute == SAAttribute.FileFormat)
                    {
                        // The direct cast requires a FileFormatValue argument. Matching is left to
                        // its Match method, which is applied to the file's format.
                        SmartAlbumValues.FileFormatValue ffv = (SmartAlbumValues.FileFormatValue)cond.argument1;

                        if (cond.operation == SAOperation.Is)
                            iq = _library.Files.Where(x => ffv.Match(x.FileFormat));
                        else if (cond.operation == SAOperation.IsNot)
                            iq = _library.Files.Where(x => !(ffv.Match(x.FileFormat)));
                    }
                    else if (cond.attribute == SAAttribute.MediaType)
                    {
                        // The direct cast requires a MediaTypeValue argument. Its Match method
                        // receives the whole file.
                        SmartAlbumValues.MediaTypeValue mtv = (SmartAlbumValues.MediaTypeValue)cond.argument1;

                        if (cond.operation == SAOperation.Is)
                            iq = _library.Files.Where(x => mtv.Match(x));
                        else if (cond.operation == SAOperation.IsNot)
                            iq = _library.Files.Where(x => !(mtv.Match(x)));
                    }
                    else if (cond.attribute == SAAttribute.SharedIn)
                    {
                        // The direct cast requires a ShareTargetValue argument. Its target chooses
                        // which service's web albums are read.
                        SmartAlbumValues.ShareTargetValue stv = (SmartAlbumValues.ShareTargetValue)cond.argument1;
                        List<WebAlbum> albs = null;

                        switch (stv.target)
                        {
                            case SmartAlbumValues.ShareTargets.Flickr:
                                albs = Flickr_GetAlbums().Cast<WebAlbum>().ToList();
                                break;
                            case SmartAlbumValues.ShareTargets.Google:
                                albs = Google_GetAlbums().Cast<WebAlbum>().ToList();
                                break;
                            case SmartAlbumValues.ShareTargets.SmugMug:
                                albs = Smugmug_GetAlbums().Cast<WebAlbum>().ToList();
                                break;
                        }

                        // The files of all albums on the chosen target are materialised once. The
                        // "is not" test then checks each library file against that list.
                        List<PictureFile> files = GetFilesOfParents(albs).ToList();
                        if (cond.operation == SAOperation.Is)
                            iq = files;
                        else if (cond.operation == SAOperation.IsNot)
                            iq = _library.Files.Where(x => !files.Contains(x));
                    }
                    else if (cond.attribute == SAAttribute.Place)
                    {
                        if (cond.operation == SAOperation.IsInRadius)
                        {
                            SmartAlbumValues.DistanceMeasureValue dm = cond.argument1 as SmartAlbumValues.DistanceMeasureValue;
                            GPSDecimal point = dm.Point;
                            // The radius is kept in kilometres, and miles are converted with the
                            // factor 1.609344. For example, a value of 10 miles gives 16.09344.
                            var rad = dm.Measure == SmartAlbumValues.DistanceMeasure.Kilometers ? Convert.ToDouble(dm.Value) : Convert.ToDouble(dm.Value) * 1.609344;

                            IEnumerable<int> byfiles = null;
                            // Reading the locations and index_LocationsFiles happens under
                            // PictureFilesContainer._syncRoot. The ToList at the end forces the
                            // deferred query to run while the lock is held.
                            lock (PictureFilesContainer._syncRoot)
                            {
                                // Locations with an empty GPS value are skipped. Each remaining
                                // location is kept when its distance from the point, computed with
                                // 'K', is at most rad.
                                byfiles = _library.PictureFiles.locations.Values.Where(x => !x.GPS.Empty()).Where(x =>
                                {
                                    return GPSDecimal.distance(Convert.ToDouble(point.Latitude), Convert.ToDouble(point.Longitude), Convert.ToDouble(x.GPS.Latitude), Convert.ToDouble(x.GPS.Longitude), 'K') <= rad;
                                }).Select(x => x.ObjID).Distinct().SelectMany(x =>
                                {
                                    HashSet<int> v = null;
                                    // A location id maps to the set of file ids at that location.
                                    // A location without an entry adds no files.
                                    if (!_library.PictureFiles.index_LocationsFiles.TryGetValue(x, out v))
                                    {
                                        return Enumerable.Empty<int>();
                                    }
                                    return v;
                                }).ToList();
                            }

                            // Ids are turned into files after the lock has been released.
                            iq = byfiles.Select(x => (PictureFile)Obj(x)).ToList();
                        }
                        else
                        {
                            // Text conditions on places compare the string form of each location's
                            // IPTC data. Locations with null or empty IPTC are left out, so "does
                            // not contain" and "is not" never match pictures without IPTC place
                            // data.
                            string txt = cond.argument1.Value.ToLower();
                            IEnumerable<int> byfiles = null;

                            lock (PictureFilesContainer._syncRoot)
                            {
                                List<Location> locs = _library.PictureFiles.locations.Values.Where(x => x.IPTC != null && !x.IPTC.IsEmpty()).ToList();
                                // Starts as an empty list, so an operation not handled here
                                // produces an empty candidate instead of null, and that candidate
                                // still takes part in the merge.
                                IEnumerable<Location> searchIptc = new List<Location>();
                                if (cond.operation == SAOperation.Contains)
                                    searchIptc = locs.Where(file => file.IPTC.ToString().ToLower().Contains(txt));
                                else if (cond.operation == SAOperation.DoesNotContain)
                                    searchIptc = locs.Where(file => !file.IPTC.ToString().ToLower().Contains(txt));
                                else if (cond.operation == SAOperation.StartsWith)
                                    searchIptc = locs.Where(file => file.IPTC.ToString().StartsWith(txt, StringComparison.OrdinalIgnoreCase));
                                else if (cond.operation == SAOperation.EndsWith)
                                    searchIptc = locs.Where(file => file.IPTC.ToString().EndsWith(txt, StringComparison.OrdinalIgnoreCase));
                                else if (cond.operation == SAOperation.Is)
                                    searchIptc = locs.Where(file => file.IPTC.ToString().ToLower().Equals(txt, StringComparison.OrdinalIgnoreCase));
                                else if (cond.operation == SAOperation.IsNot)
                                    searchIptc = locs.Where(file => !file.IPTC.ToString().ToLower().Equals(txt));

                                byfiles = searchIptc.Select(x => x.ObjID).Distinct().SelectMany(x =>
                                {
                                    HashSet<int> v = null;
                                    if (!_library.PictureFiles.index_LocationsFiles.TryGetValue(x, out v))
                                    {
                                        return Enumerable.Empty<int>();
                                    }
                                    return v;
                                }).ToList();
                            }

                            iq = byfiles.Select(x => (PictureFile)Obj(x)).ToList();
                        }
                    }

                    // Worked example of the merge: if the first condition yields {1,2,3} and the
                    // second yields {2,4}, matchAll gives {2}. Otherwise the result is {1,2,3,4}.
                    if (iq != null)
                    {
                        if (iefs == null)
                            iefs = iq.ToList();
                        else
                        {
                            // Union and Intersect use the default equality comparer for
                            // PictureFile and both drop repeated entries.
                            if (!obj.matchAll)
                                iefs = iefs.Union(iq);
                            else
                            {
                                iefs = iefs.Intersect(iq);
                            }
                        }
                    }
                }
            }

            // This covers null conditions and conditions that were all skipped. Both return an
            // empty list rather than the whole library.
            if (iefs == null)
                return new List<PictureFile>();

            // The ids of the objects returned by GetDelObjects form a dictionary used like a set.
            // Distinct is required, because ToDictionary throws on a repeated key.
            Dictionary<int, int> map = GetDelObjects().Select(x => x.ObjID).Distinct().ToDictionary(x => x, x => x);
            // This ToList runs the whole deferred chain of merged conditions, including the index
            // lookups and Obj calls, and drops every file whose id is in that set.
            iefs = iefs.Where(x => !map.ContainsKey(x.ObjID)).ToList();

            // Every branch ends up here, including the branches that drew straight from
            // _library.Files without any earlier filter.
            return Filter_PictureFile_RemoveProtected(iefs);
        }
    }
}
