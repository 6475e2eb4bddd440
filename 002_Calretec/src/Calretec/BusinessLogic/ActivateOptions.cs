/*
 * Flag values for activating an application; each option is its own bit, so options combine with
 * OR.
 */
using System;

namespace Calretec.BusinessLogic
{
    /// <summary>
    /// ACTIVATEOPTIONS of IApplicationActivationManager::ActivateApplication.
    /// </summary>
    [Flags]
    public enum ActivateOptions
    {
        None = 0x00000000,
        DesignMode = 0x00000001,
        NoErrorUI = 0x00000002,
        NoSplashScreen = 0x00000004,
    }
}
