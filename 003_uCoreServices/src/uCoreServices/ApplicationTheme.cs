/*
 * Application color theme setting, where Auto is the default value zero.
 */
namespace uCoreServices
{
    public enum ApplicationTheme
    { 
        Auto,
        Light,
        Dark
    }
}
