/*
 * Declares two record types, one wrapping a command string and one a sender object.
 */
using System;

namespace Calretec.BusinessLogic;

public record FacesRecognitionStopStartEngine(string command);
public record FacesStartConfirming(System.Object sender);
