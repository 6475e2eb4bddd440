/*
 * Message carrying a command string together with a LocationManual location value.
 */
using System;
using Calretec.BusinessLogic.Models;

namespace Calretec.BusinessLogic {
	public record PlacesElementSelected(String command, LocationManual location);
}
