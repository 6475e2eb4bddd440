/*
 * Stores thumbnail images as files in three subfolders of AppSetting.Folder_Thumbs, one for
 * generic items, one for persons and one for faces, each file named from an integer id and a fixed
 * suffix. The static constructor builds the single instance and creates the folders, so every
 * static member sees set paths on first use. Writers overwrite existing files, readers return open
 * streams or null, and ClearFile wipes and recreates all three folders.
 */
using System.IO;
using System.Threading;
using static uStorage.AppSettings;

namespace uCoreServices;

public class ThumbnailsEngine
{
	private readonly ManualResetEventSlim _manualResetEventSlim = new ManualResetEventSlim(initialState: true);

	private static string _personsPath;

	private static string _genericPath;

	private static string _facesPath;

	private static readonly ThumbnailsEngine _instance;

	public static string PathGeneric => _genericPath;

	public static string PathPerson => _personsPath;

	public static string PathFaces => _facesPath;

	public static ThumbnailsEngine Instance => _instance;

	static ThumbnailsEngine()
	{
		_instance = new ThumbnailsEngine();
		CreatePaths();
	}

	public static void CreatePaths()
	{
		_personsPath = Path.Combine(AppSetting.Folder_Thumbs, f.bg(-767694119));
		_genericPath = Path.Combine(AppSetting.Folder_Thumbs, f.bg(-767694134));
		_facesPath = Path.Combine(AppSetting.Folder_Thumbs, f.bg(-767694276));
		if (!Directory.Exists(_personsPath))
		{
			Directory.CreateDirectory(_personsPath);
		}
		if (!Directory.Exists(_genericPath))
		{
			Directory.CreateDirectory(_genericPath);
		}
		if (!Directory.Exists(_facesPath))
		{
			Directory.CreateDirectory(_facesPath);
		}
	}

	public static bool WriteThumbnail(MemoryStream ms, int id)
	{
		return Instance.WriteThumbnail_(ms, id);
	}

	private bool WriteThumbnail_(MemoryStream raw, int id)
	{
		if (raw == null)
		{
			Logger.Logger.Append(f.bg(-767694304));
			return false;
		}
		// Up to five attempts: an IOException such as a locked file waits 50 ms and retries, and
		// the fifth failure returns false.
		for (int i = 0; i < 5; i++)
		{
			try
			{
				using FileStream fileStream = new FileStream(Path.Combine(_genericPath, $"{id}{f.bg(-767694233)}"), FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
				// Rewinds so the whole stream is copied regardless of where the caller left its
				// position.
				raw.Position = 0L;
				raw.CopyTo(fileStream);
				break;
			}
			catch (DirectoryNotFoundException)
			{
				// This catch sits before the IOException catch because DirectoryNotFoundException
				// derives from IOException, so a missing folder fails at once without retries.
				Logger.Logger.Append(f.bg(-767694230) + id + f.bg(-767694245) + _genericPath);
				return false;
			}
			catch (IOException)
			{
				if (i == 4)
				{
					return false;
				}
				Thread.Sleep(50);
			}
		}
		return true;
	}

	public static bool ThumbnailExists(int id)
	{
		return File.Exists(Path.Combine(_genericPath, $"{id}{f.bg(-767694233)}"));
	}

	public static void DeleteThumbnail(int id)
	{
		File.Delete(Path.Combine(_genericPath, $"{id}{f.bg(-767694233)}"));
	}

	public static Stream GetThumbnail(int id)
	{
		return Instance.GetThumbnail_(id);
	}

	/// <summary>
	/// Unlike GetThumbnail, File.ReadAllBytes throws when the file is absent.
	/// </summary>
	public static byte[] GetThumbnailBytes(int id)
	{
		return File.ReadAllBytes(Path.Combine(_genericPath, $"{id}{f.bg(-767694233)}"));
	}

	/// <summary>
	/// Only builds the path; the file may not exist.
	/// </summary>
	public static string GetThumbnailUrl(int id)
	{
		return Path.Combine(_genericPath, $"{id}{f.bg(-767694233)}");
	}

	private Stream GetThumbnail_(int id)
	{
		string text = Path.Combine(_genericPath, $"{id}{f.bg(-767694233)}");
		// The caller owns and must dispose the returned stream; a missing file or a failed open
		// yields null.
		if (File.Exists(text))
		{
			try
			{
				return File.Open(text, FileMode.Open, FileAccess.Read, FileShare.Read);
			}
			catch
			{
			}
		}
		return null;
	}

	public static bool WritePersonThumbnail(MemoryStream ms, int id)
	{
		// There is no retry here: any IO failure propagates to the caller.
		ms.Seek(0L, SeekOrigin.Begin);
		using FileStream destination = new FileStream(Path.Combine(_personsPath, $"{id}{f.bg(-767694233)}"), FileMode.Create, FileAccess.ReadWrite);
		ms.WriteTo(destination);
		return true;
	}

	public static Stream GetPersonThumbnail(int id)
	{
		// Open errors propagate here, unlike GetThumbnail, which returns null.
		if (File.Exists(Path.Combine(_personsPath, $"{id}{f.bg(-767694233)}")))
		{
			return File.Open(Path.Combine(_personsPath, $"{id}{f.bg(-767694233)}"), FileMode.Open, FileAccess.Read, FileShare.Read);
		}
		return null;
	}

	public static bool WriteFaceThumbnail(MemoryStream ms, int id)
	{
		// Same five-attempt, 50 ms retry as WriteThumbnail_, but every IOException, including a
		// missing folder, is retried.
		for (int i = 0; i < 5; i++)
		{
			try
			{
				ms.Seek(0L, SeekOrigin.Begin);
				using FileStream destination = new FileStream(Path.Combine(_facesPath, $"{id}{f.bg(-767694233)}"), FileMode.Create, FileAccess.ReadWrite);
				ms.WriteTo(destination);
				break;
			}
			catch (IOException)
			{
				if (i == 4)
				{
					return false;
				}
				Thread.Sleep(50);
			}
		}
		return true;
	}

	public static Stream GetFaceThumbnail(int id)
	{
		if (File.Exists(Path.Combine(_facesPath, $"{id}{f.bg(-767694233)}")))
		{
			return File.Open(Path.Combine(_facesPath, $"{id}{f.bg(-767694233)}"), FileMode.Open, FileAccess.Read, FileShare.Read);
		}
		return null;
	}

	public static string GetFaceThumbnailUrl(int id)
	{
		return Path.Combine(_facesPath, $"{id}{f.bg(-767694233)}");
	}

	/// <summary>
	/// The recursive delete removes every stored thumbnail; CreatePaths then restores empty folders
	/// so later writes succeed.
	/// </summary>
	public void ClearFile()
	{
		if (Directory.Exists(_genericPath))
		{
			Directory.Delete(_genericPath, recursive: true);
		}
		if (Directory.Exists(_personsPath))
		{
			Directory.Delete(_personsPath, recursive: true);
		}
		if (Directory.Exists(_facesPath))
		{
			Directory.Delete(_facesPath, recursive: true);
		}
		CreatePaths();
	}
}
