namespace Galrivan.ObbeZo.App.Implementation.Extensions;

public static class InitialsExtensions
{
    /// <summary>
    /// Writes initials as letters each followed by a dot ("jp" gives "J.P."), while the user
    /// types. When the input got shorter and no longer ends with a dot, the user erased a dot, so
    /// the letter before it goes as well.
    /// </summary>
    public static string ParseInitials(string value, int? previousLength)
    {
        if (string.IsNullOrEmpty(value))
        {
            return value;
        }

        var letters = value.Where(char.IsLetter).Select(char.ToUpperInvariant).ToList();
        if (value.Length < previousLength && !value.EndsWith('.') && letters.Count > 0)
        {
            letters.RemoveAt(letters.Count - 1);
        }

        return string.Concat(letters.Select(letter => letter + "."));
    }
}
