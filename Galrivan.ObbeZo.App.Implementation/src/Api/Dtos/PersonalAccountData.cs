namespace Galrivan.ObbeZo.App.Implementation.Api;

/// <summary>
/// EncryptedEphemeralKey is an AES key under RSA-OAEP-SHA512 for the key the request sent; each
/// other text is base64 of a 16-byte IV followed by the AES-CBC (PKCS7) encrypted value.
/// </summary>
public class EncryptedPersonalAccountDataDto
{
    public string EncryptedEphemeralKey { get; set; }

    public string Name { get; set; }

    public string Birthdate { get; set; }

    public string PhotoData { get; set; }

    public bool IsTagged { get; set; }

    public bool IsNameChangeLimitReached { get; set; }

    public bool IsBirthDateChangeLimitReached { get; set; }

    public bool IsPhotoChangeLimitReached { get; set; }

    public TariffProfileInstance AgeDiscountProfile { get; set; }
}

public class NameRecordDto
{
    public string Initials { get; set; }

    public string Prefix { get; set; }

    public string LastName { get; set; }
}

public class BirthdateRecordDto
{
    public DateTime Birthdate { get; set; }
}

public class PhotoRecordDto
{
    public string ImageAsBase64 { get; set; }

    public string Hash { get; set; }
}

public class PersonalAccountDataCreationDto
{
    public NameRecordDto Name { get; set; }

    public BirthdateRecordDto Birthdate { get; set; }

    public PhotoRecordDto Photo { get; set; }
}

public class GetPhotoRequest
{
    public string Token { get; set; }

    public Guid UserId { get; set; }
}

public class GetPhotoResponse
{
    public string Photo { get; set; }

    public string Hash { get; set; }
}

public class GetTokenResponse
{
    public string Token { get; set; }
}
