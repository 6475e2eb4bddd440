/*
 * Wraps one TitleTextSize value in an internal field.
 */
using uCoreServices;

namespace uPhoto.Settings
{
  public class TitleSize_Base
  {
    internal TitleTextSize Value;
  }
}
