/*
 * Process-wide index from each Person to the FaceViewModel objects for them, plus an isLoaded
 * flag; both are static, so all callers see one shared copy. Nested holder classes carry the data
 * an operation passes between steps: face lists, face rectangles with a metadata-to-Face map,
 * start and end uState pairs, per-person page contexts and thumbnail lists. FaceDelegateCache
 * keeps static delegate slots for the filters, projections, groupings and sort keys applied to
 * faces, pictures, thumbnails and people.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Forms;
using uCoreServices;
using uCoreServices.Interfaces;
using uCoreServices.Logger;
using uPhoto;
using uPhoto.Controls;
using uStorage.Data;
using uStorage.ViewModel;

internal sealed partial class PersonFaceIndex
{
  /// <summary>
  /// Starts false by default and is a plain field with no synchronization of its own.
  /// </summary>
  internal static bool isLoaded;
  /// <summary>
  /// Created with the type, so it starts empty rather than null. ConcurrentDictionary guards its
  /// own entries, but each List value gets no locking from it.
  /// </summary>
  internal static ConcurrentDictionary<Person, List<FaceViewModel>> personFaces = new ConcurrentDictionary<Person, List<FaceViewModel>>();

  private sealed class FaceHolder
  {
    public FaceViewModel face;
  }

  /// <summary>
  /// faceByMetadata maps each face metadata record to its Face, so a record finds its Face by key
  /// lookup.
  /// </summary>
  private sealed class FaceDataSet
  {
    public List<Face> faces;
    public List<Calretec.BusinessLogic.GLRect> rects;
    public Dictionary<GraphicProcessor.MetaData_Face, Face> faceByMetadata;
  }

  /// <summary>
  /// Holds a start and an end uState together with an IndexHolder, so one object carries a range
  /// and its context.
  /// </summary>
  private sealed class FaceRangeState
  {
    public uState startState;
    public uState endState;
    public IndexHolder context;
  }

  /// <summary>
  /// An ordinary Dictionary, unlike the static ConcurrentDictionary, with no built-in
  /// synchronization.
  /// </summary>
  private sealed class PersonFaceMap
  {
    public Dictionary<Person, List<FaceViewModel>> personFaceMap;
  }

  /// <summary>
  /// [Serializable] covers instance fields only, and this class has none, so serializing Instance
  /// writes none of these static delegates.
  /// </summary>
  [Serializable]
  private sealed class FaceDelegateCache
  {
    public static readonly PersonFaceIndex.FaceDelegateCache Instance = new PersonFaceIndex.FaceDelegateCache();
    public static Func<Person, bool> personFilter;
    public static Func<Calretec.BusinessLogic.GLRect, bool> rectFilter;
    public static Func<Calretec.BusinessLogic.GLRect, bool> rectValidator;
    public static Func<Calretec.BusinessLogic.GLRect, Face> rectToFace;
    public static Action<Calretec.BusinessLogic.GLRect> rectAction;
    public static Action<PictureFile> pictureAction;
    public static GraphicProcessor.Commands.AsyncCommandCallback commandCallback;
    public static Func<PictureFile, GraphicProcessor.Commands.CommandBase> pictureToCommand;
    public static Func<ThumbInfo, FaceViewModel> thumbToFaceViewModel;
    public static Func<FaceViewModel, PictureFile> faceToPicture;
    public static Func<ThumbInfo, IThumbObject> thumbToObject;
    public static Func<ThumbInfo, IThumbObject> thumbToThumbObject;
    public static Func<FaceViewModel, Person> faceToPerson;
    public static Action<Person> personAction;
    public static Func<ThumbInfo, IThumbObject> thumbToItem;
    public static Func<FaceViewModel, PictureFile> faceToPhoto;
    public static Func<PictureFile, bool> pictureFilter;
    public static Action<ThumbInfo> thumbAction;
    public static Func<IThumbObject, ThumbInfo> objectToThumb;
    public static Action refreshAction;
    /// <summary>
    /// Both read the same KeyValuePair&lt;Person, double&gt;: one yields the double and the other
    /// the Person.
    /// </summary>
    public static Func<KeyValuePair<Person, double>, double> scoreSelector;
    public static Func<KeyValuePair<Person, double>, Person> scorePersonSelector;
    public static Func<FaceViewModel, Person> facePersonSelector;
    /// <summary>
    /// These turn an IGrouping of faces keyed by Person into its key and a List, the two parts of a
    /// Person-to-faces entry like those in personFaces.
    /// </summary>
    public static Func<IGrouping<Person, FaceViewModel>, Person> groupKeySelector;
    public static Func<IGrouping<Person, FaceViewModel>, List<FaceViewModel>> groupToList;
    public static Func<Person, int> personCount;
    public static Func<List<Person>, int> personListCount;
    public static Func<Person, int> personOrder;
    public static Func<List<Person>, int> personListOrder;
    public static Func<Person, int> personRank;
    public static Func<List<Person>, int> personListRank;
    public static Func<Person, int> personWeight;
    public static Func<Person, int> personScore;
    public static Func<List<Person>, IEnumerable<Person>> personListFlatten;
    public static Func<FaceViewModel, int> faceIndex;
    public static Action completedAction;
    public static Func<ThumbInfo, FaceViewModel> thumbToFace;
    public static Func<FaceViewModel, bool> faceIsValid;
    public static Func<FaceViewModel, bool> faceIsVisible;
    public static Func<FaceViewModel, bool> faceIsConfirmed;
    public static Func<FaceViewModel, int> faceSortKey;
    public static Func<FaceViewModel, bool> faceIsHidden;
    public static Func<FaceViewModel, Face> faceToData;
    public static Func<FaceViewModel, PictureFile> faceToFile;
    public static Func<FaceViewModel, bool> faceIsNew;
    public static Func<FaceViewModel, bool> faceIsSelected;
    public static Func<FaceViewModel, PictureFile> faceToSourcePicture;
    public static Func<FaceViewModel, bool> faceHasPicture;
    public static Func<uState, bool> stateFilter;
    public static Func<FaceViewModel, int> faceRank;
    public static Func<FaceViewModel, int> faceOrder;
    public static Func<KeyValuePair<GroupInfo, List<IThumbObject>>, IEnumerable<IThumbObject>> groupToThumbObjects;
    public static Func<FaceViewModel, PictureFile> faceToMainPicture;
  }

  private sealed class FaceSelectionState
  {
    public List<FaceViewModel> faces;
    public PersonPageContext context;
  }

  private sealed class ThumbListHolder
  {
    public List<ThumbInfo> thumbs;
  }

  private static class PictureEventHolder
  {
    public static Func<PictureFile, bool> pictureFilter;
    public static EventHandler changedHandler;
    public static EventHandler clickedHandler;
  }

  /// <summary>
  /// onSelect is a callback taking one FaceViewModel, carried together with the person and page it
  /// applies to.
  /// </summary>
  private sealed class PersonPageContext
  {
    public Person person;
    public Calretec.WinUI.ThumbnailsPage page;
    public Action<FaceViewModel> onSelect;
  }

  private sealed class FaceListHolder
  {
    public List<FaceViewModel> faces;
  }
}
