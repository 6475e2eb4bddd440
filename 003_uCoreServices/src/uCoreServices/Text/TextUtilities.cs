/*
 * ASCII-only character classifiers, which IsValidPassword uses to accept passwords of 8 to 128
 * characters.
 */
using System.Linq;
namespace uCoreServices.Text;

public class TextUtilities
{
	public TextUtilities()
	{
	}

	public static bool IsLetter(char c)
	{
		if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z'))
		{
			return true;
		}
		return false;
	}

	public static bool IsDigit(char c)
	{
		if (c >= '0' && c <= '9')
		{
			return true;
		}
		return false;
	}

	public static bool IsSymbol(char c)
	{
		if (c > ' ' && c < (char)127 && !IsDigit(c) && !IsLetter(c))
		{
			return true;
		}
		return false;
	}

	public static bool IsValidPassword(string password)
	{
		if (string.IsNullOrEmpty(password))
		{
			return false;
		}
		// Rejects strings with no ASCII digit, letter or printable symbol, e.g. only spaces or
		// only non-ASCII characters.
		if (!password.Any(IsDigit) && !password.Any(IsLetter) && !password.Any(IsSymbol))
		{
			return false;
		}
		if (password.Length >= 8 && password.Length <= 128)
		{
			return true;
		}
		return false;
	}
}
