/*
 * Event handler signature that returns a bool to the code raising it.
 */
using System;

namespace uCoreServices.Delegates
{
    public delegate bool EventHandlerWithBoolResult(object sender, EventArgs e);
}
