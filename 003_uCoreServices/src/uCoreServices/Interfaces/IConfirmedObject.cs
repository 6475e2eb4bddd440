/*
 * Reports an object's confirmation state as a text and ThumbConfirmation pair, for the normal
 * state and for hover.
 */
using System;
using uCoreServices.Enumerations;

namespace uCoreServices.Interfaces
{
    public interface IConfirmedObject
    {
        Tuple<string, ThumbConfirmation> GetConfirmState();

        Tuple<string, ThumbConfirmation> GetConfirmHoverState(bool noReject);
    }
}
