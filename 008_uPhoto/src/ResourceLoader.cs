/*
 * Process-wide state for resource loading: a downloader, a load counter, two memory streams,
 * loaded and closed callbacks, a resource assembly, a load state and a store proxy. Every field is
 * static, so all callers share them. Nested holders keep cached dynamic call sites, a path and two
 * event handlers.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Calretec.UI.Controller;
using uCoreServices;
using uCoreServices.Interfaces;
using uCoreServices.Logger;
using uCoreServices.Server;
using uCoreServices.TreeView;
using uCoreServices.WIN32;
using uPhoto;
using uPhoto.Controls;
using uStorage;
using uStorage.Data;
using uStorage.ViewModel;

internal static partial class ResourceLoader
{
  /// <summary>
  /// Readonly and created with the type, so every caller shares this one downloader instance.
  /// </summary>
  private static readonly FileDownloader downloader = new FileDownloader();
  private static int loadCounter;
  private static MemoryStream primaryStream;
  private static MemoryStream secondaryStream;
  private static EventHandler loadedCallback;
  private static EventHandler closedCallback;
  internal static object state;
  private static Assembly resourceAssembly;
  /// <summary>
  /// Starts at the default value of LoadState.
  /// </summary>
  private static LoadState loadState = default;
  private static StoreProxy storeProxy;

  /// <summary>
  /// Each CallSite caches the binding for one operation on a dynamic value, so repeated calls reuse
  /// it instead of binding again. The delegate signature gives the operands; for example,
  /// addHandlerSite takes a target object and an EventHandler.
  /// </summary>
  private static class DynamicCallSites
  {
    public static CallSite<Func<CallSite, object, object, object>> concatSite;
    public static CallSite<Func<CallSite, object, bool>> conditionSite;
    public static CallSite<Func<CallSite, object, object>> getSite;
    public static CallSite<Func<CallSite, object, bool>> testSite;
    public static CallSite<Func<CallSite, object, EventHandler, object>> addHandlerSite;
    public static CallSite<Func<CallSite, object, EventHandler, object>> removeHandlerSite;
    public static CallSite<Func<CallSite, object, object, object>> setSite;
    public static CallSite<Func<CallSite, object, object>> readSite;
    public static CallSite<Func<CallSite, object, bool>> checkSite;
    public static CallSite<Func<CallSite, object, EventHandler, object>> subscribeSite;
    public static CallSite<Func<CallSite, object, EventHandler, object>> unsubscribeSite;
    public static CallSite<Func<CallSite, object, object, object>> assignSite;
    public static CallSite<Action<CallSite, object>> invokeSite;
    public static CallSite<Action<CallSite, object, object, string>> logSite;
    public static CallSite<Action<CallSite, object>> disposeSite;
  }

  private sealed class PathHolder
  {
    public string path;
  }

  private static class EventHandlerHolder
  {
    public static EventHandler loadedHandler;
    public static EventHandler closedHandler;
  }
}
