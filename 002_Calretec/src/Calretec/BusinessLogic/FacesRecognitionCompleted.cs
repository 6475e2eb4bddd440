/*
 * Carries no data; any two instances are equal under record equality.
 */
namespace Calretec.BusinessLogic;

public record FacesRecognitionCompleted;
