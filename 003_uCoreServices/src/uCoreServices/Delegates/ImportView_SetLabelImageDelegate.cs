/*
 * Declares a delegate type that carries an image, a text, a percentage and a TimeSpan.
 */
using System;

namespace uCoreServices.Delegates
{
	public delegate void ImportView_SetLabelImageDelegate( System.Drawing.Image img, string text, double percentage, System.TimeSpan ts );
}
