/*
 * Finds the programs that can open a file extension and turns each one into a descriptor holding a
 * display name and the command that launches it. It reads the current user's registry for program
 * identifiers, then resolves each identifier through classes-root entries, with a local-machine
 * entry as the fallback. Display names come from the executable's version resource, preferring the
 * file description over the product name. Both lookup methods fill the shared static Icons cache
 * keyed by display name, so a name already in the cache is not extracted again.
 */
namespace Calretec.Platform.Win
{
    using Microsoft.Win32;

    using System.Diagnostics;
    using System.Collections.Generic;
    using System;
    using System.Drawing;
    using System.Linq;
    using System.IO;

    public class FileAssociations
    {
        /// <summary>
        /// Pairs a display name with a launch command; GetApplicationDescriptor stores the bare
        /// executable path as OpenCommand, while GetAssociations stores the full registry command
        /// line including its arguments.
        /// </summary>
        public class AssociationDescriptor
        {
            public string AppName;

            public string OpenCommand;
        }

        /// <summary>
        /// Keyed by display name, so different executables reporting the same name share the entry
        /// of whichever was seen first; a null value records that no usable icon was found, so that
        /// name is not tried again.
        /// </summary>
        public static Dictionary<string, Bitmap> Icons = new Dictionary<string, Bitmap>();

        /// <summary>
        /// Gets the application descriptor.
        /// </summary>
        public static AssociationDescriptor GetApplicationDescriptor(string pathToExecutable)
        {
            AssociationDescriptor retValue = new AssociationDescriptor();
            FileInfo fileInfoExecutable = new FileInfo(pathToExecutable);
            // A missing file yields null rather than a descriptor, so callers must check the
            // result before use.
            if (!fileInfoExecutable.Exists)
            {
                return null;
            }
            FileVersionInfo fileVersionInfoExecutable = FileVersionInfo.GetVersionInfo(pathToExecutable);
            string appName = string.IsNullOrEmpty(fileVersionInfoExecutable.FileDescription)
                ? fileVersionInfoExecutable.ProductName
                : fileVersionInfoExecutable.FileDescription;
            // When both FileDescription and ProductName are empty, the file name with its
            // extension removed is used; for example C:\Tools\app.exe gives app.
            if (string.IsNullOrEmpty(appName))
            {
                appName = fileInfoExecutable.Name.Replace(fileInfoExecutable.Extension, string.Empty);
            }

            retValue = new AssociationDescriptor { AppName = appName, OpenCommand = pathToExecutable };
            // Extraction runs only the first time a name is seen; later calls reuse the cached
            // bitmap or the cached null.
            if (!Icons.ContainsKey(appName))
            {
                Icon associatedIcon = Icon.ExtractAssociatedIcon(pathToExecutable);
                // The icon is converted to a bitmap before disposal, so the cache keeps its own
                // image; zero-sized icons count as missing and are cached as null.
                if (associatedIcon != null && associatedIcon.Width > 0 && associatedIcon.Height > 0)
                {
                    Icons.Add(appName, associatedIcon.ToBitmap());
                    associatedIcon.Dispose();
                    return retValue;
                }
                Icons.Add(appName, null);
            }
            return retValue;
        }

        /// <summary>
        /// Collects the programs listed for the extension, in the order of the value read at line
        /// 75. Only entries whose executable yields a name are kept. Duplicates are removed by
        /// AssociationAppNameComparer. Any failure outside the per-entry handlers ends the scan and
        /// returns what was gathered so far.
        /// </summary>
        public static List<AssociationDescriptor> GetAssociations(string @extension)
        {
            int i;
            List<string> programIdentifiers = new List<string>();
            string appName;
            List<AssociationDescriptor> list = new List<AssociationDescriptor>();
            try
            {
                // The extension is lower-cased before it is added to the key path, so lookups do
                // not depend on the caller's casing.
                string keyType = ResourceStrings.Get(-767696673) + extension.ToLower();
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyType + ResourceStrings.Get(-767696870)))
                {
                    if (key != null)
                    {
                        // Each character of the string read here is used as the name of another
                        // value on the same key, and that value holds one program identifier; a
                        // string "ba" therefore reads value b, then value a.
                        var val = (string)key.GetValue(ResourceStrings.Get(-767696778));
                        if (val != null)
                        {
                            for (int j = 0; j < val.Length; j++ )
                            {
                                // An exception here reaches the outer catch before any identifier
                                // is resolved, so the method then returns an empty list.
                                programIdentifiers.Add(key.GetValue(val[j].ToString()).ToString());
                            }
                        }
                    }
                }
                // Each identifier is checked against up to three keys in priority order; if the
                // first key exists, the other two are not consulted even when the first yields no
                // entry.
                for (i = 0; i < programIdentifiers.Count; i++)
                {
                    RegistryKey keyApplication = Registry.ClassesRoot.OpenSubKey(ResourceStrings.Get(-767696776)
                                                                                 + programIdentifiers[i]
                                                                                 + ResourceStrings.Get(-767696812));

                    RegistryKey keyApplicationPath = Registry.ClassesRoot.OpenSubKey(ResourceStrings.Get(-767696776)
                                                                                     + programIdentifiers[i]
                                                                                     + ResourceStrings.Get(-767696822));

                    RegistryKey keyApplicationEx = Registry.LocalMachine.OpenSubKey(ResourceStrings.Get(-767695968) + programIdentifiers[i]);
                    if (keyApplication != null)
                    {
                        string name = (string)keyApplication.GetValue(string.Empty);
                        // The default value is a command line; splitting on double quotes puts a
                        // quoted executable at index 1, so "C:\App\app.exe" "%1" splits into
                        // empty, C:\App\app.exe, a space, %1 and empty; commands with no quotes
                        // give one piece and are skipped.
                        string[] s = name.Split('"');
                        if (s.Length > 1)
                        {
                            string name2 = s[1];
                            // When the quoted piece starts with the resource prefix, s[0], the
                            // text before the first quote, is used as the executable path instead.
                            if (name2.StartsWith(ResourceStrings.Get(-767695897)))
                            {
                                name2 = s[0];
                            }
                            // Failures for one entry, such as a path that is not an existing file,
                            // are swallowed so the remaining identifiers are still scanned.
                            try
                            {
                                FileVersionInfo fveApp = FileVersionInfo.GetVersionInfo(name2);
                                appName = string.IsNullOrEmpty(fveApp.FileDescription) ? fveApp.ProductName : fveApp.FileDescription;
                                if (string.IsNullOrEmpty(appName))
                                {
                                    // Entries with neither a description nor a product name are
                                    // dropped here instead of being named from the file name.
                                    continue;
                                }
                                AssociationDescriptor retValue2 = new AssociationDescriptor { AppName = appName, OpenCommand = name };
                                if (!Icons.ContainsKey(appName))
                                {
                                    Icon associatedIcon = Icon.ExtractAssociatedIcon(name2);
                                    if (associatedIcon != null && associatedIcon.Width > 0 && associatedIcon.Height > 0)
                                    {
                                        Icons.Add(appName, associatedIcon.ToBitmap());
                                        associatedIcon.Dispose();
                                    }
                                    else
                                    {
                                        Icons.Add(appName, null);
                                    }
                                }
                                list.Add(retValue2);
                            }
                            catch
                            {
                            }
                        }
                    }
                    else
                    {
                        if (keyApplicationPath != null)
                        {
                            string fileName = (string)keyApplicationPath.GetValue(string.Empty);
                            string[] tempCmd = fileName.Split('"');
                            
                            if (tempCmd.Length > 1)
                            {
                                string appTemp = tempCmd[1];
                                if (appTemp.StartsWith(ResourceStrings.Get(-767695897)))
                                {
                                    appTemp = tempCmd[0];
                                }

                                try
                                {
                                    FileVersionInfo fveAppPath = FileVersionInfo.GetVersionInfo(appTemp);
                                    // Only an exactly empty FileDescription falls back to
                                    // ProductName, and the entry is kept even if the resulting
                                    // name is empty.
                                    string appName1 = fveAppPath.FileDescription != string.Empty ? fveAppPath.FileDescription
                                                          : fveAppPath.ProductName;

                                    AssociationDescriptor retValue2 = new AssociationDescriptor { AppName = appName1, OpenCommand = fileName };
                                    if (!Icons.ContainsKey(appName1))
                                    {
                                        Icon associatedIcon = Icon.ExtractAssociatedIcon(appTemp);
                                        if (associatedIcon != null && associatedIcon.Width > 0 && associatedIcon.Height > 0)
                                        {
                                            Icons.Add(appName1, associatedIcon.ToBitmap());
                                            associatedIcon.Dispose();
                                        }
                                        else
                                        {
                                            Icons.Add(appName1, null);
                                        }
                                    }
                                    list.Add(retValue2);
                                }
                                catch
                                {
                                }
                            }
                        }
                        else if (keyApplicationEx != null)
                        {
                            // The default value of this key is used directly as both the
                            // version-info path and the command, with no quote splitting.
                            string value = (string)keyApplicationEx.GetValue(string.Empty);
                            try
                            {
                                FileVersionInfo fveApp2 = FileVersionInfo.GetVersionInfo(value);
                                string appName2 = fveApp2.FileDescription != string.Empty ? fveApp2.FileDescription
                                                      : fveApp2.ProductName;

                                AssociationDescriptor retValue2 = new AssociationDescriptor { AppName = appName2, OpenCommand = value };
                                if (!Icons.ContainsKey(appName2))
                                {
                                    Icon associatedIcon = Icon.ExtractAssociatedIcon(value);
                                    if (associatedIcon != null && associatedIcon.Width > 0 && associatedIcon.Height > 0)
                                    {
                                        Icons.Add(appName2, associatedIcon.ToBitmap());
                                        associatedIcon.Dispose();
                                    }
                                    else
                                    {
                                        Icons.Add(appName2, null);
                                    }
                                }
                                list.Add(retValue2);
                            }
                            catch
                            {
                            }
                        }
                    }
                    keyApplication?.Close();
                    keyApplicationPath?.Close();
                    keyApplicationEx?.Close();
                }
            }
            catch
            {
            }
            // Distinct keeps the first of any entries the comparer treats as equal, so scan order
            // is preserved in the result.
            return list.Distinct(new uCoreService.AssociationAppNameComparer()).ToList();
        }
    }
}
