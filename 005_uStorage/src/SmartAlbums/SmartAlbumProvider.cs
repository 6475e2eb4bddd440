/*
 * Builds the choices behind a smart-album condition: the list of attributes, the operations each
 * attribute allows with their display names, the candidate values for an attribute, and the input
 * style a given attribute/operation pair needs. Three public static tables are built once when the
 * class is first used. GetOperations joins two of them, so every operation listed for an attribute
 * must also have an entry in the operation table. GetValuesList and GetConditionStyle are separate
 * switches on the attribute that must stay in step with the attribute-to-operation table, so that
 * each allowed pair gets suitable values and a matching input style.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using uStorage.Data;
using uStorage.Data.SmartAlbumValues;

namespace uStorage.SmartAlbums
{
    /// <summary>
    /// Stateless apart from the three static tables, which are filled by the type initializer in
    /// the order they are declared, before any member is first used.
    /// </summary>
    public static class SmartAlbumProvider
    {

        /// <summary>
        /// One shared list built once; unlike calling GetAttributes, which builds a fresh list each
        /// time, its display names are read only once, at type initialization.
        /// </summary>
        public static List<AttributeItem> Attributes = GetAttributes();
        /// <summary>
        /// Each operation mapped to its display item. The names are read from the resource strings
        /// once, when the dictionary is built, so later reads of this table return those same
        /// strings.
        /// </summary>
        public static Dictionary<SAOperation, OperationItem> OperationToItem = Map_OperationToItem();
        /// <summary>
        /// For each attribute, the operations it allows, in display order. GetOperations indexes
        /// this with the attribute directly, so an attribute missing here makes that lookup throw
        /// KeyNotFoundException.
        /// </summary>
        public static Dictionary<SAAttribute, List<SAOperation>> AttributeToOperation = Map_AttributeToOperation();

        #region MAP ATTRIBUTE TO OPERATION

        /// <summary>
        /// Each Add throws ArgumentException if an attribute is added twice, so each attribute has
        /// exactly one entry. Every operation used in these lists also appears in
        /// Map_OperationToItem, which GetOperations relies on.
        /// </summary>
        private static Dictionary<SAAttribute, List<SAOperation>> Map_AttributeToOperation()
        {
            var _map = new Dictionary<SAAttribute, List<SAOperation>>();

            // None is given an empty list so that the separator entry in GetAttributes, which
            // carries None, yields no operations instead of failing the lookup.
            _map.Add(SAAttribute.None, new List<SAOperation>(
                new SAOperation[] { }));

            _map.Add(SAAttribute.Album, new List<SAOperation>(
                new SAOperation[] { SAOperation.Is, SAOperation.IsNot, SAOperation.Contains, SAOperation.DoesNotContain, SAOperation.StartsWith, SAOperation.EndsWith }));

            _map.Add(SAAttribute.AnyText, new List<SAOperation>(
                new SAOperation[] { SAOperation.Contains, SAOperation.DoesNotContain}));

            // Date is the only attribute here with both date operations and IsEmpty; DateAdded has
            // the same date operations without IsEmpty.
            _map.Add(SAAttribute.Date, new List<SAOperation>(new SAOperation[] { 
                SAOperation.Is, SAOperation.IsNot, SAOperation.IsAfter, SAOperation.IsBefore, SAOperation.IsInTheLast, SAOperation.IsInTheRange, SAOperation.IsEmpty }));

            _map.Add(SAAttribute.DateAdded, new List<SAOperation>(new SAOperation[] { 
                SAOperation.Is, SAOperation.IsNot, SAOperation.IsAfter, SAOperation.IsBefore, SAOperation.IsInTheLast, SAOperation.IsInTheRange }));

            _map.Add(SAAttribute.Description, new List<SAOperation>(
                new SAOperation[] { SAOperation.Is, SAOperation.IsNot, SAOperation.Contains, SAOperation.DoesNotContain, SAOperation.StartsWith, SAOperation.EndsWith }));

            _map.Add(SAAttribute.Event, new List<SAOperation>(
                new SAOperation[] { SAOperation.Is, SAOperation.IsNot, SAOperation.Contains, SAOperation.DoesNotContain, SAOperation.StartsWith, SAOperation.EndsWith }));

            _map.Add(SAAttribute.Face, new List<SAOperation>(
                new SAOperation[] { SAOperation.Is, SAOperation.IsNot, SAOperation.Contains, SAOperation.DoesNotContain, SAOperation.StartsWith, SAOperation.EndsWith }));

            _map.Add(SAAttribute.Filename, new List<SAOperation>(
                new SAOperation[] { SAOperation.Is, SAOperation.IsNot, SAOperation.Contains, SAOperation.DoesNotContain, SAOperation.StartsWith, SAOperation.EndsWith }));

            _map.Add(SAAttribute.FilePath, new List<SAOperation>(
                new SAOperation[] { SAOperation.Is, SAOperation.IsNot, SAOperation.Contains, SAOperation.DoesNotContain, SAOperation.StartsWith, SAOperation.EndsWith }));

            _map.Add(SAAttribute.Keyword, new List<SAOperation>(
                new SAOperation[] { SAOperation.Is, SAOperation.IsNot, SAOperation.Contains, SAOperation.DoesNotContain, SAOperation.StartsWith, SAOperation.EndsWith }));

            _map.Add(SAAttribute.Rating, new List<SAOperation>(
                new SAOperation[] { SAOperation.Is, SAOperation.IsNot, SAOperation.GreaterThan, SAOperation.LessThan }));

            _map.Add(SAAttribute.Photo, new List<SAOperation>(
                new SAOperation[] { SAOperation.Is, SAOperation.IsNot }));

            // Place offers the usual text operations plus IsInRadius, which GetConditionStyle maps
            // to the GPSPoint style.
            _map.Add(SAAttribute.Place, new List<SAOperation>(
                new SAOperation[] { SAOperation.Is, SAOperation.IsNot, SAOperation.Contains, SAOperation.DoesNotContain, SAOperation.StartsWith, SAOperation.EndsWith, SAOperation.IsInRadius }));

            _map.Add(SAAttribute.Title, new List<SAOperation>(
                new SAOperation[] { SAOperation.Is, SAOperation.IsNot, SAOperation.Contains, SAOperation.DoesNotContain, SAOperation.StartsWith, SAOperation.EndsWith }));

            _map.Add(SAAttribute.FileFormat, new List<SAOperation>(
                new SAOperation[] { SAOperation.Is, SAOperation.IsNot}));

            _map.Add(SAAttribute.MediaType, new List<SAOperation>(
                new SAOperation[] { SAOperation.Is, SAOperation.IsNot}));

            _map.Add(SAAttribute.SharedIn, new List<SAOperation>(
                new SAOperation[] { SAOperation.Is, SAOperation.IsNot}));

            _map.Add(SAAttribute.Aperture, new List<SAOperation>(
                new SAOperation[] { SAOperation.Is, SAOperation.IsNot, SAOperation.GreaterThan, SAOperation.LessThan }));

            // CameraModel mixes combo operations (Is, IsNot), text operations (Contains,
            // DoesNotContain) and IsEmpty, and GetConditionStyle gives each of these groups a
            // different style.
            _map.Add(SAAttribute.CameraModel, new List<SAOperation>(
                new SAOperation[] { SAOperation.Is, SAOperation.IsNot, SAOperation.Contains, SAOperation.DoesNotContain, SAOperation.IsEmpty }));

            _map.Add(SAAttribute.Flash, new List<SAOperation>(
                new SAOperation[] { SAOperation.Is, SAOperation.IsNot }));

            _map.Add(SAAttribute.FocalLength, new List<SAOperation>(
                new SAOperation[] { SAOperation.Is, SAOperation.IsNot, SAOperation.GreaterThan, SAOperation.LessThan }));

            _map.Add(SAAttribute.ISO, new List<SAOperation>(
                new SAOperation[] { SAOperation.Is, SAOperation.IsNot, SAOperation.GreaterThan, SAOperation.LessThan }));

            _map.Add(SAAttribute.Lens, new List<SAOperation>(
                new SAOperation[] { SAOperation.Is, SAOperation.IsNot, SAOperation.Contains, SAOperation.DoesNotContain }));

            _map.Add(SAAttribute.ShutterSpeed, new List<SAOperation>(
                new SAOperation[] { SAOperation.Is, SAOperation.IsNot, SAOperation.GreaterThan, SAOperation.LessThan }));

            // The returned dictionary becomes the shared AttributeToOperation table.
            return _map;

        }

        #endregion

        #region MAP OPERATION TO ITEM

        // NOTE:
        // Allow to localize from resource UI

        private static Dictionary<SAOperation, OperationItem> Map_OperationToItem()
        {
            // One entry per operation, 14 in all, each keyed by the same operation value it
            // stores, so a lookup by key and the item's own operation field always agree.
            return new Dictionary<SAOperation, OperationItem>()
            {
                { SAOperation.Contains, new OperationItem() 
                    { operation = SAOperation.Contains, 
                        name = uPhoto.TR.SmartAlbums.contains } },

                { SAOperation.DoesNotContain, new OperationItem() 
                    { operation = SAOperation.DoesNotContain, 
                        name = uPhoto.TR.SmartAlbums.does_not_contain } },

                { SAOperation.EndsWith, new OperationItem() 
                    { operation = SAOperation.EndsWith, 
                        name = uPhoto.TR.SmartAlbums.ends_with } },

                { SAOperation.Is, new OperationItem() 
                    { operation = SAOperation.Is, 
                        name = uPhoto.TR.SmartAlbums._is } },

                { SAOperation.IsAfter, new OperationItem() 
                    { operation = SAOperation.IsAfter, 
                        name = uPhoto.TR.SmartAlbums.is_after } },

                { SAOperation.IsBefore, new OperationItem() 
                    { operation = SAOperation.IsBefore, 
                        name = uPhoto.TR.SmartAlbums.is_before } },

                { SAOperation.IsInTheLast, new OperationItem() 
                    { operation = SAOperation.IsInTheLast, 
                        name = uPhoto.TR.SmartAlbums.is_in_the_last } },

                { SAOperation.IsInTheRange, new OperationItem() 
                    { operation = SAOperation.IsInTheRange, 
                        name = uPhoto.TR.SmartAlbums.is_in_the_range } },

                { SAOperation.IsNot, new OperationItem() 
                    { operation = SAOperation.IsNot, 
                        name = uPhoto.TR.SmartAlbums.is_not } },

                { SAOperation.StartsWith, new OperationItem() 
                    { operation = SAOperation.StartsWith, 
                        name = uPhoto.TR.SmartAlbums.starts_with } },

                { SAOperation.GreaterThan, new OperationItem() 
                    { operation = SAOperation.GreaterThan, 
                        name = uPhoto.TR.SmartAlbums.greater_than } },

                { SAOperation.LessThan, new OperationItem() 
                    { operation = SAOperation.LessThan, 
                        name = uPhoto.TR.SmartAlbums.less_than } },

                { SAOperation.IsEmpty, new OperationItem() 
                    { operation = SAOperation.IsEmpty, 
                        name = uPhoto.TR.SmartAlbums.is_empty } },

                { SAOperation.IsInRadius, new OperationItem() 
                    { operation = SAOperation.IsInRadius, 
                        name = uPhoto.TR.SmartAlbums.is_in_radius } } 
            };

        }

        #endregion

        #region GET ATTRIBUTES

        // NOTE:
        // get attribute collection
        // used to fill in the combo with the names

        public static List<AttributeItem> GetAttributes()
        {
            // Order here is display order. The None entry with the literal name "separator" sits
            // between the general attributes and the camera attributes, and it is the only name
            // that is not a resource string.
            return new List<AttributeItem>()
            {
                new AttributeItem(){ attribute = SAAttribute.Album, name = uPhoto.TR.Count.Album},
                new AttributeItem(){ attribute = SAAttribute.Event, name = uPhoto.TR.General.Event },                
                new AttributeItem(){ attribute = SAAttribute.Date, name = uPhoto.TR.General.DateCaptured },
                new AttributeItem(){ attribute = SAAttribute.DateAdded, name = uPhoto.TR.General.DateAdded },
                new AttributeItem(){ attribute = SAAttribute.Description, name = uPhoto.TR.General.Description },
                new AttributeItem(){ attribute = SAAttribute.Face, name = uPhoto.TR.General.Face },
                new AttributeItem(){ attribute = SAAttribute.Filename, name = uPhoto.TR.General.Filename },
                new AttributeItem(){ attribute = SAAttribute.FilePath, name = uPhoto.TR.General.Filepath },
                new AttributeItem(){ attribute = SAAttribute.Keyword, name = uPhoto.TR.General.Keyword },                
                new AttributeItem(){ attribute = SAAttribute.Photo, name = uPhoto.TR.General.Photo },
                new AttributeItem(){ attribute = SAAttribute.Place, name = uPhoto.TR.General.Place },
                new AttributeItem(){ attribute = SAAttribute.AnyText, name = uPhoto.TR.General.Any_text },
                new AttributeItem(){ attribute = SAAttribute.Title, name = uPhoto.TR.General.Title },
                new AttributeItem(){ attribute = SAAttribute.Rating, name = uPhoto.TR.General.Rating },
                new AttributeItem(){ attribute = SAAttribute.FileFormat, name = uPhoto.TR.General.FileFormat },
                new AttributeItem(){ attribute = SAAttribute.MediaType, name = uPhoto.TR.General.MediaType },
                new AttributeItem(){ attribute = SAAttribute.SharedIn, name = uPhoto.TR.General.SharedIn },
                new AttributeItem(){ attribute = SAAttribute.None, name = "separator" },
                new AttributeItem(){ attribute = SAAttribute.Aperture, name = uPhoto.TR.General.Aperture },
                new AttributeItem(){ attribute = SAAttribute.CameraModel, name = uPhoto.TR.General.Camera_model },
                new AttributeItem(){ attribute = SAAttribute.Flash, name = uPhoto.TR.General.Flash },
                new AttributeItem(){ attribute = SAAttribute.FocalLength, name = uPhoto.TR.General.FocalLength },
                new AttributeItem(){ attribute = SAAttribute.ISO, name = uPhoto.TR.General.ISO },
                new AttributeItem(){ attribute = SAAttribute.Lens, name = uPhoto.TR.General.Lens },
                new AttributeItem(){ attribute = SAAttribute.ShutterSpeed, name = uPhoto.TR.General.ShutterSpeed }
            };

        }

        #endregion

        #region GET OPERATIONS

        /// <summary>
        /// Get the allowed operations for the provided list
        /// Retrievd from the corresponding DICTIONARY "AttributeToOperation"
        /// </summary>
        /// <param name="attr"></param>
        /// <returns></returns>
        public static List<OperationItem> GetOperations(SAAttribute attr)
        {
            // A new list is built on each call, so a caller may change the list without affecting
            // the shared tables.
            List<OperationItem> _res = new List<OperationItem>();

            // Throws KeyNotFoundException if attr has no entry in AttributeToOperation; for None
            // the list is empty and the result is an empty list.
            foreach(var item in AttributeToOperation[attr])
            {
                // Each operation is turned into its display item from OperationToItem, keeping the
                // attribute's order; for example, Rating gives the items for Is, IsNot,
                // GreaterThan and LessThan, in that order.
                _res.Add(OperationToItem[item]);
            }

            return _res;

        }

        #endregion


        #region GET VALUES FOR THE SELECTED ATTRIBUTE


        /// <summary>
        /// This is the array(list) regularly populated inside the second combobox
        /// Each attribute has a different array
        /// </summary>
        /// <param name="attribute"></param>
        /// <returns></returns>
        public static ValueDescriptor GetValuesList(SAAttribute attribute, InstanceExecutor executor)
        {
            // Starts from a fresh descriptor; each case below sets whether the value can be typed
            // freely (IsEditable) and which predefined values, if any, are offered.
            var _res = new ValueDescriptor();

            // Attributes with Values set to null and IsEditable true offer no preset list, so the
            // value is entered as free text.
            switch (attribute)
            {
                // Album, AnyText, Date, DateAdded, Description, Event, Filename and FilePath all
                // take free input with no preset list.
                case SAAttribute.Album:
                    _res.IsEditable = true;
                    _res.Values = null;
                    break;

                case SAAttribute.AnyText:
                    _res.IsEditable = true;
                    _res.Values = null;
                    break;

                case SAAttribute.Date:
                    _res.IsEditable = true;
                    _res.Values = null;
                    break;

                case SAAttribute.DateAdded:
                    _res.IsEditable = true;
                    _res.Values = null;
                    break;

                case SAAttribute.Description:
                    _res.IsEditable = true;
                    _res.Values = null;
                    break;

                case SAAttribute.Event:
                    _res.IsEditable = true;
                    _res.Values = null;
                    break;

                case SAAttribute.Filename:
                    _res.IsEditable = true;
                    _res.Values = null;
                    break;

                case SAAttribute.FilePath:
                    _res.IsEditable = true;
                    _res.Values = null;
                    break;

                // Keyword stays editable but also offers one preset entry, the "none" keyword
                // value, alongside whatever the user types.
                case SAAttribute.Keyword:
                    _res.IsEditable = true;
                    _res.Values = SmartAlbum_GetKeywords();
                    break;
                    
                // Face stays editable and offers an "unnamed" entry followed by the named persons
                // that SmartAlbum_GetPersons reads through executor.
                case SAAttribute.Face:
                    _res.IsEditable = true;
                    _res.Values = SmartAlbum_GetPersons(executor);
                    break;

                // Rating, Photo, FileFormat, MediaType, SharedIn and Flash are not editable, so
                // the value must come from the fixed list built in this class.
                case SAAttribute.Rating:
                    _res.IsEditable = false;
                    _res.Values = SmartAlbum_GetRatingValues();
                    break;

                case SAAttribute.Photo:
                    _res.IsEditable = false;
                    _res.Values = SmartAlbum_GetPhotoValues();
                    break;

                case SAAttribute.Place:
                    _res.IsEditable = true;
                    _res.Values = null;
                    break;

                case SAAttribute.FileFormat:
                    _res.IsEditable = false;
                    _res.Values = SmartAlbum_GetFileFormats();
                    break;

                case SAAttribute.MediaType:
                    _res.IsEditable = false;
                    _res.Values = SmartAlbum_GetMediaTypes();
                    break;

                case SAAttribute.SharedIn:
                    _res.IsEditable = false;
                    _res.Values = SmartAlbum_GetShareTargets();
                    break;

                case SAAttribute.Title:
                    _res.IsEditable = true;
                    _res.Values = null;
                    break;

                case SAAttribute.Aperture:
                    _res.IsEditable = true;
                    _res.Values = null;
                    break;

                // CameraModel and Lens take their fixed lists from executor. Together with Face,
                // these are the only cases that use executor, so the other attributes never touch
                // it.
                case SAAttribute.CameraModel:
                    _res.IsEditable = false;
                    _res.Values = executor.SmartAlbum_GetCameraModels();
                    break;

                case SAAttribute.Flash:
                    _res.IsEditable = false;
                    _res.Values = SmartAlbum_GetFlashValues();
                    break;

                case SAAttribute.FocalLength:
                    _res.IsEditable = true;
                    _res.Values = null;
                    break;

                case SAAttribute.ISO:
                    _res.IsEditable = true;
                    _res.Values = null;
                    break;

                case SAAttribute.Lens:
                    _res.IsEditable = false;
                    _res.Values = executor.SmartAlbum_GetLens();
                    break;

                case SAAttribute.ShutterSpeed:
                    _res.IsEditable = true;
                    _res.Values = null;
                    break;

                // None and any attribute without a case return the descriptor exactly as it was
                // constructed, with neither field set here.
                default:
                    // not handled
                    break;

            }

            return _res;

        }

        /// <summary>
        /// Three fixed share targets; a new list and new value objects are created on every call.
        /// </summary>
        private static List<BaseValue> SmartAlbum_GetShareTargets()
        {
            return new List<BaseValue>()
            {
                new ShareTargetValue(){ target = ShareTargets.Flickr},
                new ShareTargetValue(){ target = ShareTargets.Google},
                new ShareTargetValue(){ target = ShareTargets.SmugMug}
            };

        }

        /// <summary>
        /// Seven fixed file-format entries, rebuilt on each call.
        /// </summary>
        private static List<BaseValue> SmartAlbum_GetFileFormats()
        {
            return new List<BaseValue>()
            {
                new FileFormatValue(){ format = FileFormats.Jpeg},
                new FileFormatValue(){ format = FileFormats.Bmp},
                new FileFormatValue(){ format = FileFormats.Gif},
                new FileFormatValue(){ format = FileFormats.Png},
                new FileFormatValue(){ format = FileFormats.RAW},
                new FileFormatValue(){ format = FileFormats.Movie},
                new FileFormatValue(){ format = FileFormats.Affinity}
            };

        }

        /// <summary>
        /// Four fixed media-type entries, rebuilt on each call.
        /// </summary>
        private static List<BaseValue> SmartAlbum_GetMediaTypes()
        {
            return new List<BaseValue>()
            {
                new MediaTypeValue(){ media = MediaTypes.HDR},
                new MediaTypeValue(){ media = MediaTypes.Panorama},
                new MediaTypeValue(){ media = MediaTypes.Portrait},
                new MediaTypeValue(){ media = MediaTypes.Video}
            };
        }

        /// <summary>
        /// One instance of each photo-state value type, six in all; none of them has a field set
        /// here.
        /// </summary>
        private static List<BaseValue> SmartAlbum_GetPhotoValues()
        {
            return new List<BaseValue>()
            {
                new PhotoFavoritedValue(),
                new PhotoGPSTaggedValue(),
                new PhotoFlaggedValue(),
                new PhotoDuplicatedValue(),
                new PhotoMovieValue(),
                new PhotoEditedValue()
            };

        }

        /// <summary>
        /// Six ratings, 0 through 5 inclusive, in ascending order.
        /// </summary>
        private static List<BaseValue> SmartAlbum_GetRatingValues()
        {
            return new List<BaseValue>()
            {
                new RatingValue(){ rating = 0},
                new RatingValue(){ rating = 1},
                new RatingValue(){ rating = 2},
                new RatingValue(){ rating = 3},
                new RatingValue(){ rating = 4},
                new RatingValue(){ rating = 5}
            };

        }

        /// <summary>
        /// A single-entry list holding only the "none" keyword value; the other keywords are typed
        /// by the user, since the Keyword case is editable.
        /// </summary>
        private static List<BaseValue> SmartAlbum_GetKeywords()
        {
            return new List<BaseValue>(){ new KeywordNoneValue()};
        }

        /// <summary>
        /// Result is the unnamed entry first, then the named persons from executor sorted by name.
        /// </summary>
        private static List<BaseValue> SmartAlbum_GetPersons(InstanceExecutor executor)
        {
            var _res = new List<BaseValue>();
            _res.Add(new FaceUnnamedValue());
            // Persons with a null or empty name are dropped, and the rest are ordered with the
            // default string comparison and wrapped as FaceValue. Duplicate names are not merged.
            // For example, names "Bob", "" and "Ann" give [unnamed, Ann, Bob].
            _res.AddRange(executor.Faces_GetPersons().Where(x => !string.IsNullOrEmpty(x.Name))
                .OrderBy(x => x.Name).Select(x => new FaceValue(){ Value = x.Name }).ToList());
            return _res;

        }

        /// <summary>
        /// Public, and typed as DateIsInTheLastValue rather than BaseValue. It lists the four
        /// periods Day, Week, Month and Year, and is not reached through GetValuesList.
        /// </summary>
        public static List<DateIsInTheLastValue> SmartAlbum_GetDateIsInTheLast()
        {
            return new List<DateIsInTheLastValue>()
            {
                new DateIsInTheLastValue(){ period = DateIsInTheLast.Day},
                new DateIsInTheLastValue(){ period = DateIsInTheLast.Week},
                new DateIsInTheLastValue(){ period = DateIsInTheLast.Month},
                new DateIsInTheLastValue(){ period = DateIsInTheLast.Year}
            };

        }

        /// <summary>
        /// Public, and not reached through GetValuesList. It offers the two distance units,
        /// kilometers and miles.
        /// </summary>
        public static List<DistanceMeasureValue> SmartAlbum_GetRadiusMeasures()
        {
            return new List<DistanceMeasureValue>()
            {
                new DistanceMeasureValue(){ Measure = DistanceMeasure.Kilometers},
                new DistanceMeasureValue(){ Measure = DistanceMeasure.Miles}
            };
           
        }

        /// <summary>
        /// Builds one FlashValue per entry of the tag table below, with the numeric key as TagValue
        /// and the localized text as Value.
        /// </summary>
        public static List<BaseValue> SmartAlbum_GetFlashValues()
        {
            // The collection initializer calls Add for each pair, so a repeated key would throw
            // ArgumentException when the table is built. The Select is lazy, and no FlashValue
            // exists until ToList runs below.
            IEnumerable<FlashValue> values =
                new Dictionary<int, string>
                {
                    {-1, uPhoto.TR.Exif._Flash_Fired_ },
                    {-2, uPhoto.TR.Exif._Flash_Did_Not_Fire_ },
                    {0x0, uPhoto.TR.Exif.No_Flash },
                    {0x1, uPhoto.TR.Exif.Fired },
                    {0x5, uPhoto.TR.Exif.Fired_Return_not_detected },
                    {0x7, uPhoto.TR.Exif.Fired_Return_detected },
                    {0x8, uPhoto.TR.Exif.On_Did_not_fire },
                    {0x9, uPhoto.TR.Exif.On_Fired },
                    {0xD, uPhoto.TR.Exif.On_Return_not_detected },
                    {0xF, uPhoto.TR.Exif.On_Return_detected },
                    {0x10, uPhoto.TR.Exif.Off_Did_not_fire },
                    {0x14, uPhoto.TR.Exif.Off_Did_not_fire_Return_not_detected },
                    {0x18, uPhoto.TR.Exif.Auto_Did_not_fire },
                    {0x19, uPhoto.TR.Exif.Auto_Fired },
                    {0x1D, uPhoto.TR.Exif.Auto_Fired_Return_not_detected },
                    {0x1F, uPhoto.TR.Exif.Auto_Fired_Return_detected },
                    {0x20, uPhoto.TR.Exif.No_flash_function },
                    {0x30, uPhoto.TR.Exif.Off_No_flash_function },
                    {0x41, uPhoto.TR.Exif.Fired_Red_eye_reduction },
                    {0x45, uPhoto.TR.Exif.Fired_Red_eye_reduction_Return_not_detected },
                    {0x47, uPhoto.TR.Exif.Fired_Red_eye_reduction_Return_detected },
                    {0x49, uPhoto.TR.Exif.On_Red_eye_reduction },
                    {0x4D, uPhoto.TR.Exif.On_Red_eye_reduction_Return_not_detected },
                    {0x4F, uPhoto.TR.Exif.On_Red_eye_reduction_Return_detected },
                    {0x50, uPhoto.TR.Exif.Off_Red_eye_reduction },
                    {0x58, uPhoto.TR.Exif.Auto_Did_not_fire_Red_eye_reduction },
                    {0x59, uPhoto.TR.Exif.Auto_Fired_Red_eye_reduction },
                    {0x5D, uPhoto.TR.Exif.Auto_Fired_Red_eye_reduction_Return_not_detected },
                    {0x5F, uPhoto.TR.Exif.Auto_Fired_Red_eye_reduction_Return_detected }
                }.Select(x =>
        new FlashValue
        {
            Value = x.Value,
            TagValue = x.Key

        });

            // Each FlashValue is upcast to BaseValue and the result is materialized, so the
            // returned list holds 29 new objects on every call.
            return values.Select(x => ((BaseValue)x)).ToList();

        }



        #endregion

        #region GET STYLE

        /// <summary>
        /// Get Condition Style
        /// 
        /// </summary>
        /// <param name="attr"></param>
        /// <param name="op"></param>
        /// <returns></returns>
        public static ValueStyle GetConditionStyle(SAAttribute attr, SAOperation op)
        {
            // Text is the fallback for None and for any attribute or operation that no branch
            // below handles.
            var _style = ValueStyle.Text;

            // The style decides how the condition's value is entered. Combo-style cases line up
            // with GetValuesList returning a fixed, non-editable list, and ComboText cases line up
            // with an editable list.
            switch(attr)
            {
                // For these text attributes, Is and IsNot get a combo that also accepts typed
                // text. Contains, DoesNotContain, StartsWith and EndsWith fall back to plain text.
                case SAAttribute.Album:
                case SAAttribute.AnyText:
                case SAAttribute.Description:
                case SAAttribute.Event:
                case SAAttribute.Face:
                    if (op == SAOperation.Is || op == SAOperation.IsNot)
                    {
                        _style = ValueStyle.ComboText;
                    }
                    else
                    {
                        _style = ValueStyle.Text;
                    }
                    break;

                // Only IsInRadius needs a GPS point; every other Place operation is plain text.
                case SAAttribute.Place:
                    if (op == SAOperation.IsInRadius)
                    {
                        _style = ValueStyle.GPSPoint;                       
                    }
                    else
                    {
                        _style = ValueStyle.Text;
                    }
                    break;

                // These attributes always use plain text, whatever the operation.
                case SAAttribute.Filename:
                case SAAttribute.Title:
                case SAAttribute.FilePath:
                    _style = ValueStyle.Text;
                    break;
               
                // Is and IsNot pick from a fixed list. IsEmpty needs no value at all (None), and
                // anything else, such as Contains on CameraModel or Lens, is free text.
                case SAAttribute.Photo:
                case SAAttribute.CameraModel:
                case SAAttribute.FileFormat:
                case SAAttribute.MediaType:
                case SAAttribute.SharedIn:
                case SAAttribute.Flash:
                case SAAttribute.Lens:
                    if (op == SAOperation.Is || op == SAOperation.IsNot)
                    {
                        _style = ValueStyle.Combo;
                    }
                    else if (op == SAOperation.IsEmpty)
                    {
                        // IsEmpty tests only for a missing value, so no input control is shown.
                        _style = ValueStyle.None;
                    }
                    else
                    {
                        _style = ValueStyle.Text;
                    }
                    break;
                
                // Rating always uses a combo, including for GreaterThan and LessThan, so the
                // compared value is one of the ratings 0 to 5 from SmartAlbum_GetRatingValues.
                case SAAttribute.Rating:
                    _style = ValueStyle.Combo;
                    break;

                // Same split as the text attributes above: Is and IsNot get an editable combo,
                // which here lists the "none" keyword entry, and other operations get plain text.
                case SAAttribute.Keyword:
                    if(op == SAOperation.Is || op == SAOperation.IsNot)
                    {
                        _style = ValueStyle.ComboText;
                    }
                    else
                    {
                        _style = ValueStyle.Text;
                    }
                    break;

                // Date and DateAdded share the date styles below.
                case SAAttribute.Date:
                case SAAttribute.DateAdded:

                    // The four single-date comparisons each take one date.
                    if(op == SAOperation.Is || op == SAOperation.IsAfter || op == SAOperation.IsBefore || op == SAOperation.IsNot)
                    {
                        _style = ValueStyle.Date;
                    }
                    else
                    {
                        // IsInTheRange needs two dates, so it gets the range style.
                        if(op == SAOperation.IsInTheRange)
                        {
                            _style = ValueStyle.DateRange;
                        }
                        else if(op == SAOperation.IsEmpty)
                        {
                            _style = ValueStyle.None;
                        }
                        else
                        {
                            // This else catches IsInTheLast and also any operation not tested
                            // above. For example, (Date, IsInTheLast) gives DateInTheLast, while
                            // (DateAdded, IsEmpty) still gives None even though DateAdded does not
                            // list IsEmpty.
                            _style = ValueStyle.DateInTheLast;
                        }
                    }

                    break;

                // Every operation listed for these numeric attributes ends up as Text. An
                // operation that is neither an equality nor a comparison keeps the Text default.
                case SAAttribute.Aperture:
                case SAAttribute.FocalLength:
                case SAAttribute.ISO:
                case SAAttribute.ShutterSpeed:
                    if (op == SAOperation.Is || op == SAOperation.IsNot)
                    {
                        _style = ValueStyle.Text;
                    }
                    else if(op == SAOperation.GreaterThan || op == SAOperation.LessThan)
                    {
                        _style = ValueStyle.Text;
                    }
                    break;

            }

            // Pairs that hit no case, such as (None, anything), return the Text default.
            return _style;

        }

        #endregion

    }
}
