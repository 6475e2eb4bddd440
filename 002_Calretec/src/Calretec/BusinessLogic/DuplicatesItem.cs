/*
 * View model for one group of duplicate photos shared by a pair of folders, bound to the UI
 * through ObservableObject. Its read-only properties turn the pair list and the wasted-space total
 * into localized labels. Its four relay commands do no work themselves: each publishes a message
 * on the shared Messages instance, and whatever subscribes views the photos, deletes them or opens
 * a folder.
 */
using System.Collections.Generic;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using uCoreServices.Text;
using uPhoto;
using WinRT;

namespace Calretec.BusinessLogic;

[WinRTRuntimeClassName("Microsoft.UI.Xaml.Data.INotifyPropertyChanged")]

public partial class DuplicatesItem : ObservableObject
{
    public string Folder1 { get; set; }

    /// <summary>
    /// Null when every pair in the group sits in a single folder, as DuplicatesModel.Init sets it.
    /// </summary>
    public string Folder2 { get; set; }

    public List<PicturesCouple> Pictures { get; set; }

    public long WastedSpace { get; set; }

    public int Count
    {
        get
        {
		    int num1 = this.Pictures.Count;
		    return num1;
        }
    }
    
    
    public string Identical
    {
	    get
	    {
		    // Plural text only when the group holds more than one pair; zero or one pair gets the
		    // singular.
		    if (this.Pictures.Count > 1)
		    {
			    string uiTextIdenticalPhotosInFolders = TR.Duplicates.identical_photos_in_folders;
			    return uiTextIdenticalPhotosInFolders;
		    }

		    string uiTextIdenticalPhotoInFolders = TR.Duplicates.identical_photo_in_folders;
		    return uiTextIdenticalPhotoInFolders;
	    }
    }
    
    
    public string Wasted
    {
	    get
	    {
		    string uiTextWastedSpace = TR.Duplicates.wasted_space;
		    // Joins the localized label, " : " and WastedSpace formatted as a file size by
		    // TextFormatter.
		    string str1 = uiTextWastedSpace + " : " + TextFormatter.Format_FileSize(this.WastedSpace);
		    return str1;
	    }
    }
    
    public string DeleteDuplicatesLabel
    {
	    get
	    {
		    string deleteDuplicates = TR.Duplicates.Delete_duplicates;
		    return deleteDuplicates;
	    }
    }

    public string ViewPhotosLabel
    {
	    get
	    {
		    string viewPhotos = TR.Duplicates.View_photos;
		    return viewPhotos;
	    }
    }
    
    
    [RelayCommand]
    private void ViewPhotos()
    {
	    Messages instance = Messages.Instance;
	    DuplicatesItem o = this;
	    instance.Publish<DuplicatesViewPhotos>(new DuplicatesViewPhotos(o));
    }
    
    [RelayCommand]
    private void Delete()
    {
	    Messages instance = Messages.Instance;
	    DuplicatesItem o = this;
	    instance.Publish<DuplicatesDeletePhotos>(new DuplicatesDeletePhotos(o));
    }

    [RelayCommand]
    private void OpenFolder1() => 
	    Messages.Instance.Publish<DuplicatesOpenFolder>(new DuplicatesOpenFolder(this.Folder1));

    [RelayCommand]
    private void OpenFolder2() => 
	    Messages.Instance.Publish<DuplicatesOpenFolder>(new DuplicatesOpenFolder(this.Folder2));
}
