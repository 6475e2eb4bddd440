
#region Namespaces

using uCoreServices.Interfaces;
using uStorage.ViewModel;

#endregion

namespace Calretec.BusinessLogic;

// Info Panel messages

public record InfoPanelKeywordChange(string keyword);
public record InfoPanelKeywordDelete(string keyword);
public record InfoPanelSetCaption(IThumbObject obj, string description);
public record InfoPanelSetDescription(IThumbObject obj, string description);
public record InfoPanelSetRating(IThumbObject obj, int rating);
public record InfoPanelSetLines(InfoPanel2ViewModel model);

// Job Queue messages

public record JobQueueChanged();
