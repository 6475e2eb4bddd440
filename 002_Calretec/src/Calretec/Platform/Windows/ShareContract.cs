/*
 * Offers a list of files to the Windows share UI for one window.
 */
using System;
using System.Collections.Generic;
using Windows.ApplicationModel.DataTransfer;
using Windows.Storage;

namespace Calretec.Platform.Windows;

public class ShareContract
{
	private List<string> files;

	public void Share(nint handle, List<string> files)
	{
		// The window's share manager asks this contract for the files when its share UI opens.
		if (this.files == null)
			DataTransferManagerInterop.GetForWindow(handle).DataRequested += OnDataRequested;
		this.files = files;
	}

	private void OnDataRequested(DataTransferManager sender, DataRequestedEventArgs args)
	{
		// The deferral keeps the request open while each path is resolved, blocking, to a
		// StorageFile; it is completed even if a lookup throws.
		var deferral = args.Request.GetDeferral();
		try
		{
			var data = args.Request.Data;
			data.Properties.Title = StringDecoder.abk(-1501271325);
			var items = new List<IStorageItem>();
			foreach (var path in files)
			{
				var file = StorageFile.GetFileFromPathAsync(path).AsTask().Result;
				items.Add(file);
			}
			data.SetStorageItems(items);
		}
		finally
		{
			deferral.Complete();
		}
	}
}
