using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System;
using Vanara.PInvoke;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Windows.ApplicationModel.Core;
using Microsoft.Win32;

namespace Calretec.BusinessLogic
{
    public static partial class AppAssoc
    {
        /// <summary>
        /// Direct shlwapi import whose output goes into a caller-supplied StringBuilder; cchOutBuf
        /// must match that builder's capacity, as LoadFromIndirectStringAsync does with 4096 for
        /// both.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("shlwapi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern Vanara.PInvoke.HRESULT SHLoadIndirectString(
            string pszSource, System.Text.StringBuilder pszOutBuf, uint cchOutBuf, IntPtr pvReserved);

        // 使用 Vanara 获取与文件扩展名关联的应用列表
        public static List<AppHandler> GetAssociatedApps(string fileExtension)
        {
            var apps = new List<AppHandler>();
            // Blank input gives an empty list, never null, so callers can iterate the result
            // without a check.
            if (string.IsNullOrWhiteSpace(fileExtension)) return apps;

            fileExtension = fileExtension.Trim();
            // Normalises input such as " png " to ".png", the dotted form that SHAssocEnumHandlers
            // and AssocQueryString below take.
            if (!fileExtension.StartsWith(".")) fileExtension = "." + fileExtension;

            // 使用 Vanara 枚举处理器：SHAssocEnumHandlers(".png", ASSOC_FILTER.ASSOC_FILTER_RECOMMENDED, out IEnumAssocHandlers)
            HRESULT hr = Vanara.PInvoke.Shell32.SHAssocEnumHandlers(fileExtension, Vanara.PInvoke.Shell32.ASSOC_FILTER.ASSOC_FILTER_RECOMMENDED, out Vanara.PInvoke.Shell32.IEnumAssocHandlers enumHandlers);
            // On failure the HRESULT is logged and the empty list returned before the try, so the
            // finally never releases a null enumerator.
            if (!hr.Succeeded || enumHandlers == null)
            {
                Console.WriteLine($"SHAssocEnumHandlers 失败 for '{fileExtension}': {hr}");
                return apps;
            }

            try
            {
                // One-slot buffer reused by every Next call, so each loop pass handles exactly one
                // handler.
                Vanara.PInvoke.Shell32.IAssocHandler[] handlers = new Vanara.PInvoke.Shell32.IAssocHandler[1];
                // The loop ends when Next returns anything other than S_OK (0), such as S_FALSE at
                // the end of the list, or when it fetches nothing.
                while (enumHandlers.Next(1, handlers, out uint fetched) == 0 && fetched > 0)
                {
                    Vanara.PInvoke.Shell32.IAssocHandler handler = handlers[0];
                    if (handler == null) continue;
                    // A handler that throws while being read is logged and skipped; handlers
                    // before and after it are still added.
                    try
                    {
                        handler.GetUIName(out var uiName);
                        // The executable path is resolved before the record is built because Name
                        // falls back to it: a blank UI name with "C:\Tools\viewer.exe" gives the
                        // name "viewer".
                        string exePath = GetHandlerExecutablePath(handler, fileExtension);
                        handler.GetIconLocation(out var iconPath, out var iconIndex);

                        // The COM handler itself is kept in NativeHandler and not released here,
                        // because LaunchApp later passes it to LaunchUwpWithHandler.
                        apps.Add(new AppHandler
                        {
                            Name = string.IsNullOrWhiteSpace(uiName) ? Path.GetFileNameWithoutExtension(exePath) : uiName,
                            IconPath = iconPath,
                            IconIndex = iconIndex,
                            ExecutablePath = exePath,
                            NativeHandler = handler
                        });
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("枚举处理器时读取信息失败: " + ex.Message);
                    }
                }
            }
            finally
            {
                // 释放 IEnumAssocHandlers（SHAssocEnumHandlers 返回的对象实现了 IEnumAssocHandlers）
                Marshal.ReleaseComObject(enumHandlers);
            }

            return apps;
        }

        // 尝试获取处理器注册的 exe 路径（Command / Application）
        private static string GetHandlerExecutablePath(Vanara.PInvoke.Shell32.IAssocHandler handler, string ext)
        {
            // First choice: the handler's own name, used as-is when it is a path to an existing
            // file.
            handler.GetName(out var handlerName);
            if (!string.IsNullOrEmpty(handlerName) && File.Exists(handlerName)) return handlerName;
            try
            {
                // AssocQueryString is called twice: first with a null buffer so it writes the
                // needed length into cchOut, then with a builder of that size.
                uint cchOut = 0;
                var attrs = Vanara.PInvoke.ShlwApi.ASSOCF.ASSOCF_NONE;
                var type = Vanara.PInvoke.ShlwApi.ASSOCSTR.ASSOCSTR_EXECUTABLE;
                // 第一次调用以查询长度（使用 ASSOCSTR_EXECUTABLE）
                Vanara.PInvoke.ShlwApi.AssocQueryString(attrs, type, ext, null, null, ref cchOut);
                // The query is keyed on the extension, not the handler, so it yields the
                // extension's default executable; every handler whose name is not a file gets that
                // same path whenever this succeeds.
                if (cchOut > 0)
                {
                    var sb = new System.Text.StringBuilder((int)cchOut);
                    HRESULT hr = Vanara.PInvoke.ShlwApi.AssocQueryString(attrs, type, ext, null, sb, ref cchOut);
                    if (hr.Succeeded)
                    {
                        var val = sb.ToString().Trim();
                        // Any successful query returns here, even if the trimmed result is empty.
                        return val;
                    }
                }
            }
            catch
            {
                // ignore
            }

            // 回退：尝试从注册表查找 CLSID 对应的 Application（如果可能）
            var exe = string.Empty;
            // Reached only when the length query gives 0, or the second query fails or throws.
            handler.GetName(out var name);
            if (!name.Contains("reg://") && !name.Contains("app://"))
            {
                // CLSID?
                using var key = Registry.ClassesRoot.OpenSubKey($"CLSID\\{name}\\Apps");
                // Reads the default value of HKCR\CLSID\{name}\Apps; a missing key or value leaves
                // raw null and skips the parse.
                var raw = key?.GetValue(string.Empty)?.ToString();
                if (!string.IsNullOrEmpty(raw))
                {
                    // Splitting on quotes isolates a quoted path: "\"C:\App\a.exe\" %1" splits
                    // into "", "C:\App\a.exe" and " %1", giving "C:\App\a.exe". When no piece
                    // contains ".exe" the result is null, which the next line turns into the name.
                    exe = raw.Split('"').FirstOrDefault(p => p.Contains(".exe"));
                }
            }
            if (string.IsNullOrEmpty(exe)) exe = name; // 否则把名字当作 app id
            return exe ?? string.Empty;
        }

        // 生成Winui3的SoftwareBitmapSource
        public static async Task<global::Windows.Graphics.Imaging.SoftwareBitmap> GetWinUI3BitmapSourceFromHIcon(
            Vanara.PInvoke.HICON hIcon)
        {
            // A null or invalid handle gives null without touching GDI+.
            if (hIcon == Vanara.PInvoke.HICON.NULL || hIcon.IsInvalid)
                return null;

            try
            {
                // Icon.FromHandle does not take ownership of the HICON, so disposing the Icon
                // leaves the handle alive; GetAppIcon destroys it in its finally.
                using var icon = System.Drawing.Icon.FromHandle(hIcon.DangerousGetHandle());
                using var bmp = icon.ToBitmap();
                using var ms = new MemoryStream();
                // The round trip through PNG in memory turns the GDI+ bitmap into bytes
                // BitmapDecoder can read, keeping the icon's alpha channel.
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                // Rewinding is needed, because after Save the stream sits at its end and the
                // decoder would find no data.
                ms.Position = 0;

                var decoder = await global::Windows.Graphics.Imaging.BitmapDecoder.CreateAsync(ms.AsRandomAccessStream());
                // Bgra8 with premultiplied alpha is the format SoftwareBitmapSource.SetBitmapAsync
                // accepts, which LoadIconsForAppsAsync relies on.
                var softwareBitmap = await decoder.GetSoftwareBitmapAsync(
                    global::Windows.Graphics.Imaging.BitmapPixelFormat.Bgra8,
                    global::Windows.Graphics.Imaging.BitmapAlphaMode.Premultiplied);

                return softwareBitmap;
            }
            catch (Exception ex)
            {
                // Errors are logged and mapped to null, the same failure result as the other icon
                // loaders.
                Console.WriteLine("生成Winui3的SoftwareBitmapSource失败: " + ex.Message);
                return null;
            }
        }

        // 由间接字符串转换BitmapSource对象
        public static async Task<global::Windows.Graphics.Imaging.SoftwareBitmap> LoadFromIndirectStringAsync(
            string indirectString)
        {
            if (string.IsNullOrWhiteSpace(indirectString) || !indirectString.StartsWith("@"))
                return null;

            // The 4096-character capacity must equal the cchOutBuf argument below, or the native
            // call could write past the buffer.
            var iconPath = new System.Text.StringBuilder(4096);
            try
            {
                HRESULT hr = SHLoadIndirectString(indirectString, iconPath, 4096, IntPtr.Zero);
                if (!hr.Succeeded)
                {
                    Console.WriteLine($"SHLoadIndirectString 失败 → HRESULT = {hr}");
                    return null;
                }

                string actualPath = iconPath.ToString().Trim();
                if (string.IsNullOrWhiteSpace(actualPath))
                {
                    Console.WriteLine("解析后实际路径为空");
                    return null;
                }

                Console.WriteLine($"解析成功 → 实际路径: {actualPath}");

                // 检查解析出来的路径本身是否存在
                Uri uri = null;
                if (actualPath.StartsWith("appexefile:", StringComparison.OrdinalIgnoreCase) ||
                    actualPath.StartsWith("ms-appx:///", StringComparison.OrdinalIgnoreCase))
                {
                    uri = new Uri(actualPath);
                }
                else if (File.Exists(actualPath))
                {
                    uri = new Uri(actualPath, UriKind.Absolute);
                }
                else
                {
                    // 解析路径中的文件不存在，尝试在同一目录下查找可能的替代文件
                    string directory = Path.GetDirectoryName(actualPath) ?? string.Empty;
                    // When the resolved file is missing, scaled variants in the same folder are
                    // tried smallest first: for "C:\Pkg\Logo.png" that means
                    // "Logo.targetsize-24.png", then 32, 48 and 256, and the first existing one
                    // wins.
                    string fileNameWithoutExt = Path.GetFileNameWithoutExtension(actualPath);
                    string ext = Path.GetExtension(actualPath);

                    string[] patterns = new string[]
                    {
                        $"{fileNameWithoutExt}.targetsize-24{ext}",
                        $"{fileNameWithoutExt}.targetsize-32{ext}",
                        $"{fileNameWithoutExt}.targetsize-48{ext}",
                        $"{fileNameWithoutExt}.targetsize-256{ext}"
                    };

                    foreach (var pattern in patterns)
                    {
                        string filePath = Path.Combine(directory, pattern);
                        if (File.Exists(filePath))
                        {
                            actualPath = filePath;
                            uri = new Uri(actualPath, UriKind.Absolute);
                            break;
                        }
                    }

                    // None of the variants exist, so the method gives up with null.
                    if (uri == null)
                    {
                        Console.WriteLine("解析后的路径不存在");
                        return null;
                    }
                }

                global::Windows.Storage.Streams.RandomAccessStreamReference streamRef = null;
                global::Windows.Storage.Streams.IRandomAccessStreamWithContentType stream = null;
                global::Windows.Storage.Streams.IRandomAccessStream fileStream = null;
                if (!uri.ToString().StartsWith("appexefile:///"))
                {
                    streamRef = global::Windows.Storage.Streams.RandomAccessStreamReference.CreateFromUri(uri);
                    stream = await streamRef.OpenReadAsync();
                }
                try
                {
                    global::Windows.Graphics.Imaging.BitmapDecoder decoder;
                    if (stream == null)
                    {
                        fileStream = System.IO.WindowsRuntimeStreamExtensions.AsRandomAccessStream(System.IO.File.OpenRead(uri.LocalPath));
                        decoder = await global::Windows.Graphics.Imaging.BitmapDecoder.CreateAsync(fileStream);
                    }
                    else
                    {
                        decoder = await global::Windows.Graphics.Imaging.BitmapDecoder.CreateAsync(stream);
                    }
                    var softwareBitmap = await decoder.GetSoftwareBitmapAsync(
                        global::Windows.Graphics.Imaging.BitmapPixelFormat.Bgra8,
                        global::Windows.Graphics.Imaging.BitmapAlphaMode.Premultiplied);
                    // fileStream is disposed once the pixels have been copied into softwareBitmap;
                    // stream is disposed in the finally on every path.
                    fileStream?.Dispose();
                    return softwareBitmap;
                }
                finally
                {
                    stream?.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including file or decode errors, is logged with the full exception
                // and returns null.
                Console.WriteLine($"加载图片失败: {indirectString}，错误: {ex}");
                return null;
            }
        }

        /// <summary>
        /// 获取应用图标（SoftwareBitmap）：优先使用间接字符串，其次直接读取图片文件，否则尝试 ExtractIconEx 从 exe 中提取
        /// </summary>
        public static async Task<global::Windows.Graphics.Imaging.SoftwareBitmap> GetAppIcon(AppHandler app)
        {
            // 1. 优先解析间接字符串（如 @shell32.dll,-21 或系统图标资源）
            if (string.IsNullOrWhiteSpace(app.IconPath))
                return null;

            // Attempts run in this order: ms-resource strings, strings containing "@", an existing
            // file decoded as an image, then icon extraction.
            string iconRef = app.IconPath.Trim();

            // 支持直接 URI、环境变量展开以及以 ms-resource 为键的间接资源
            if (iconRef.StartsWith("ms-resource://", StringComparison.OrdinalIgnoreCase))
            {
                return await LoadFromIndirectStringAsync(iconRef);
            }

            // Any "@" anywhere routes here, and no later step is tried;
            // LoadFromIndirectStringAsync returns null unless the string starts with "@".
            if (iconRef.Contains("@", StringComparison.OrdinalIgnoreCase) ||
                iconRef.StartsWith("@", StringComparison.OrdinalIgnoreCase))
            {
                return await LoadFromIndirectStringAsync(iconRef);
            }

            // 2. 展开环境变量或处理相对路径（例如 "%SystemRoot%\system32\shell32.dll"、"imageres.dll"）
            string expanded = Environment.ExpandEnvironmentVariables(iconRef);

            // 3. 如果是存在的文件，先尝试直接作为图片解码
            if (File.Exists(expanded))
            {
                try
                {
                    var uri = new Uri(expanded);
                    if (uri.ToString().StartsWith("appexefile:///"))
                    {
                        var fileDecoder = await global::Windows.Graphics.Imaging.BitmapDecoder.CreateAsync(
                            System.IO.WindowsRuntimeStreamExtensions.AsRandomAccessStream(System.IO.File.OpenRead(uri.LocalPath)));
                        return await fileDecoder.GetSoftwareBitmapAsync(
                            global::Windows.Graphics.Imaging.BitmapPixelFormat.Bgra8,
                            global::Windows.Graphics.Imaging.BitmapAlphaMode.Premultiplied);
                    }

                    // Decoding an .exe or .dll as an image throws; the empty catch then falls
                    // through to icon extraction from the same path.
                    using var stream = await global::Windows.Storage.Streams.RandomAccessStreamReference.CreateFromUri(uri).OpenReadAsync();
                    var decoder = await global::Windows.Graphics.Imaging.BitmapDecoder.CreateAsync(stream);
                    return await decoder.GetSoftwareBitmapAsync(
                        global::Windows.Graphics.Imaging.BitmapPixelFormat.Bgra8,
                        global::Windows.Graphics.Imaging.BitmapAlphaMode.Premultiplied);
                }
                catch
                {
                    // 忽略，尝试后续解析
                }
            }

            // 4. 尝试用 ExtractIconEx 提取图标
            var hSmall = new Vanara.PInvoke.HICON[1];
            // ExtractIconEx fills one slot in each array; IconIndex comes from the handler, and a
            // negative value selects an icon by resource id rather than by position.
            var hLarge = new Vanara.PInvoke.HICON[1];

            try
            {
                // If the requested index yields no icons or no small icon, extraction is retried
                // with index 0, the file's first icon.
                if (Vanara.PInvoke.Shell32.ExtractIconEx(expanded, app.IconIndex, hSmall, hLarge, 1) == 0 || hSmall[0] == Vanara.PInvoke.HICON.NULL)
                {
                    // 尝试默认提取（index 0）
                    Vanara.PInvoke.Shell32.ExtractIconEx(expanded, 0, hSmall, hLarge, 1);
                }

                // Only the small icon is converted; the large one is extracted alongside it and
                // freed in the finally.
                if (hSmall.Length > 0 && hSmall[0] != Vanara.PInvoke.HICON.NULL && !hSmall[0].IsInvalid)
                {
                    // The conversion is awaited before the finally runs, so the bitmap is fully
                    // copied before DestroyIcon frees the handle.
                    return await GetWinUI3BitmapSourceFromHIcon(hSmall[0]);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"提取图标失败: {expanded}，错误: {ex.Message}");
            }
            finally
            {
                // 释放图标句柄，避免泄露（如果创建成功）
                if (hSmall.Length > 0 && hSmall[0] != Vanara.PInvoke.HICON.NULL)
                {
                    // Runs on every path, including the return above, so each handle ExtractIconEx
                    // created is destroyed once.
                    Vanara.PInvoke.User32.DestroyIcon(hSmall[0]);
                }
                if (hLarge.Length > 0 && hLarge[0] != Vanara.PInvoke.HICON.NULL)
                {
                    Vanara.PInvoke.User32.DestroyIcon(hLarge[0]);
                }
            }

            // Every attempt failed, so the caller gets null and LoadIconsForAppsAsync clears
            // IconSource.
            return null;
        }

        /// <summary>
        /// 异步按需为每个 AppHandler 加载图标并设置到 IconSource
        /// </summary>
        public static async Task LoadIconsForAppsAsync(List<AppHandler> apps)
        {
            // Apps are handled one after another, each awaited before the next starts.
            foreach (var app in apps)
            {
                // 如果已经有已加载的图标，选择跳过

                // 异步加载，不阻塞 UI 线程
                try
                {
                    // ??= keeps an already loaded Bitmap, so a repeat call only fetches missing
                    // icons, while IconSource is still rebuilt for each app.
                    app.Bitmap ??= await GetAppIcon(app);
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"设置图标源失败: {app.Name}，错误: {ex.Message}");
                }

                if (app.Bitmap != null)
                {
                    // 使用 SoftwareBitmapSource并在其上设置位图
                    app.IconSource = new Microsoft.UI.Xaml.Media.Imaging.SoftwareBitmapSource();
                    await (app.IconSource as Microsoft.UI.Xaml.Media.Imaging.SoftwareBitmapSource).SetBitmapAsync(app.Bitmap);
                }
                else
                {
                    // Clearing IconSource keeps an earlier image from staying visible when no
                    // bitmap could be loaded.
                    app.IconSource = null;
                }
            }
        }

        // 从间接路径中提取 AppID
        public static string ExtractAppId(string indirectPath)
        {
            if (string.IsNullOrWhiteSpace(indirectPath)) return null;

            // 提取 Applications\ 或 appexefile:\\ 之后的部分，直到 .exe
            var match = System.Text.RegularExpressions.Regex.Match(indirectPath, @"(?:Applications\\|appexefile:\\)([^\\]*)\.exe");
            if (!match.Success) return null;

            var partial = match.Groups[1].Value;
            var start = partial.IndexOf('_');
            var end = partial.LastIndexOf('_');
            // No underscore gives null. With a single underscore start equals end, so the text is
            // kept whole: "Foo_bar" becomes "Foo_bar!App".
            if (start < 0) return null;
            // Keeps the text before the first underscore and from the last underscore on,
            // dropping the middle fields. For example, "Name_1.0_x64__8abc" becomes "Name" +
            // "_8abc", then "!App" is appended, giving "Name_8abc!App".
            return (partial[..start] + partial[end..]) + "!App";
        }

        // 使用 handler 执行打开（对 UWP 走 IApplicationActivationManager）
        public static void LaunchApp(AppHandler app, string filePath)
        {
            // Every exception, including one from a null IconPath, is swallowed, so the caller
            // never learns whether the launch worked.
            try
            {
                // 判断是否为 UWP 应用
                if (app.IconPath.StartsWith("appexefile:///"))
                {
                    // UWP 应用：创建 Packaged App
                    string appId = ExtractAppId(app.IconPath);
                    // The boolean result of the packaged-app launch is discarded here.
                    LaunchUwpWithHandler(filePath, app.NativeHandler, app);
                }
                else
                {
                    // 传统应用：使用 ExecutablePath + 文件路径
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                    {
                        FileName = app.ExecutablePath,
                        Arguments = $"\"{filePath}\"",
                        UseShellExecute = true
                    });
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 使用 SHCreateItemFromParsingName + IShellItemArray + IApplicationActivationManager
        /// 激活 UWP 应用并让该应用打开文件
        /// </summary>
        public static bool LaunchUwpWithHandler(string filePath, Vanara.PInvoke.Shell32.IAssocHandler handler, AppHandler app)
        {
            // A null handler or empty path gives false before any COM work.
            if (handler == null || string.IsNullOrEmpty(filePath)) return false;

            try
            {
                // 1) 创建 IShellItem
                string itemPath = filePath;
                System.Runtime.InteropServices.ComTypes.IBindCtx bindCtx = null;
                Guid riid = typeof(Vanara.PInvoke.Shell32.IShellItem).GUID;
                object shellItemObj = null;
                // Parses the file path into an IShellItem; a null bind context uses default
                // parsing.
                var hr = Vanara.PInvoke.Shell32.SHCreateItemFromParsingName(itemPath, bindCtx, ref riid, ref shellItemObj);
                if (hr.Failed)
                {
                    return false;
                }

                // 2) 将 IShellItem 放入 IShellItemArray（Vanara 提供 SHCreateShellItemArrayFromShellItem）
                hr = Vanara.PInvoke.Shell32.SHCreateShellItemArrayFromShellItem((Vanara.PInvoke.Shell32.IShellItem)shellItemObj, out Vanara.PInvoke.Shell32.IShellItemArray shellItemArray);
                if (hr.Failed)
                {
                    return false;
                }

                // Exactly one item is required, the file to open.
                if (shellItemArray.GetCount() != 1)
                {
                    return false;
                }

                // 3) 获取目标 AppUserModelID
                var appId = ExtractAppId(app.IconPath);
                // The AppUserModelID comes from the icon path through ExtractAppId; a path it
                // cannot parse makes the launch fail with false.
                if (string.IsNullOrEmpty(appId))
                    return false;

                // 4) 通过 COM 调用 IApplicationActivationManager::ActivateForFile
                var clsid = new Guid(CLSID_ApplicationActivationManager);
                // Creates the activation manager from its CLSID and casts it to IUwpLauncher,
                // whose GUID is that manager's interface id.
                IUwpLauncher activator = (IUwpLauncher)Activator.CreateInstance(Type.GetTypeFromCLSID(clsid));
                // 注意：ActivateForFile 的第 2 个参数为 IShellItemArray（由 Vanara 映射为 Vanara.PInvoke.Shell32.IShellItemArray）
                var unknown = Marshal.GetComInterfaceForObject(shellItemArray, typeof(Vanara.PInvoke.Shell32.IShellItemArray));
                try
                {
                    uint pid;
                    var chr = activator.ActivateForFile(appId, unknown, "open", out pid);
                    // Any non-negative HRESULT counts as success; the returned process id is not
                    // used.
                    return chr >= 0;
                }
                finally
                {
                    Marshal.Release(unknown);
                }
            }
            catch
            {
                // Any COM or cast failure is reported only as false.
                return false;
            }
        }

        // IApplicationActivationManager 的 COM 互操作定义（用于对 UWP 应用进行激活并让其处理文件）
        const string CLSID_ApplicationActivationManager = "45BA127D-10A8-46EA-8AB7-56EA9078943C";

        /// <summary>
        /// Calls on an InterfaceIsIUnknown interface go by vtable slot, so these methods must stay
        /// in this declared order; reordering or removing one would make calls hit the wrong native
        /// method.
        /// </summary>
        [Guid("2e941141-7f97-4756-ba1d-9decde894a3d")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [ComImport]
        private interface IUwpLauncher
        {
            int ActivateApplication(
                [MarshalAs(UnmanagedType.LPWStr)] string appUserModelId,
                [MarshalAs(UnmanagedType.LPWStr)] string arguments,
                ActivateOptions options,
                out uint processId);

            // ActivateForFile 接受：appUserModelId (string), itemArray (IShellItemArray), verb (string), out processId (uint)
            int ActivateForFile(
                [MarshalAs(UnmanagedType.LPWStr)] string appUserModelId,
                IntPtr itemArray,
                [MarshalAs(UnmanagedType.LPWStr)] string verb,
                out uint processId);

            /// <summary>
            /// Declared to hold the third slot of the interface layout.
            /// </summary>
            int ActivateForProtocol(
                [MarshalAs(UnmanagedType.LPWStr)] string appUserModelId,
                IntPtr itemArray,
                out uint processId);
        }
    }
}
