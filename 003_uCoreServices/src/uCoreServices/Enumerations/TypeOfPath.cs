/*
 * Serializable tag for where a path points: local, web, zip or pdf.
 */
using System;

namespace uCoreServices.Enumerations
{
    [Serializable]
    public enum TypeOfPath
    {
        Local,
        Web,
        Zip,
        Pdf,
    }
}
