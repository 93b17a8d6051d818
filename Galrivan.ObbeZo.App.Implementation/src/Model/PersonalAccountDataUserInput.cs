/*
 * Holds personal data entered by the user, plus an optional photo and its hash.
 */
using System;

namespace Galrivan.ObbeZo.App.Implementation.Model;

public class PersonalAccountDataUserInput
{
    public Guid Xtat { get; set; }
    public string Initials { get; private set; }
    public string Prefix { get; private set; }
    public string LastName { get; private set; }
    public DateTime BirthDate { get; private set; }

    public byte[] Photo { get; private set; }
    public string PhotoHash { get; private set; }

    /// <summary>
    /// This also clears Photo, so call SetPhoto after Initialize or the photo is lost.
    /// </summary>
    public void Initialize(string initials, string prefix, string lastName, DateTime birthDate)
    {
        Initials = initials;
        Prefix = prefix;
        LastName = lastName;
        BirthDate = birthDate;
        Photo = null;
    }

    /// <summary>
    /// The photo and its hash are replaced together.
    /// </summary>
    public void SetPhoto(byte[] photo, string hash)
    {
        Photo = photo;
        PhotoHash = hash;
    }
}
