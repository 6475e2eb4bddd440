/*
 * Record holding one integer Interval, compared by value.
 */
namespace Calretec.BusinessLogic;

public record ThumbnailsSetRowInterval(int Interval);
