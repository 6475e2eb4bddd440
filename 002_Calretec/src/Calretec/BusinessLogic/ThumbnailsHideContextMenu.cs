/*
 * Empty record, so all instances are equal under value equality.
 */
using uCoreServices.Interfaces;

namespace Calretec.BusinessLogic;

public record ThumbnailsHideContextMenu;
