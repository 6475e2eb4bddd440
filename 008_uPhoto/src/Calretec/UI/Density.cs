/*
 * Two-value density setting; Compact is zero, so an unset Density field reads Compact.
 */
using System.Windows.Forms;

using Calretec.BusinessLogic;
using uPhoto.Settings;
using uPhoto;
using uPhoto.Controls;
using uStorage;
using uStorage.Data;
using uStorage.ViewModel;
using Calretec.UI;

namespace Calretec.UI
{
    public enum Density
	{
        Compact,
        Normal,
	}
}
