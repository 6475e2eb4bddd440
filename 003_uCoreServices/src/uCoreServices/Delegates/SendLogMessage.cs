/*
 * Callback signature for passing a caught exception on to logging.
 */
using System;

namespace uCoreServices.Delegates
{
    public delegate void SendLogMessage(Exception ex);
}
