/*
 * Supports hybrid decryption. GeneratePem exports a key pair for the other side.
 * DecryptEphemeralKey unwraps an RSA-OAEP-SHA512 encrypted symmetric key with the private PEM.
 * DecryptAttribute uses that key to decrypt Base64 AES-CBC data whose first block is the IV.
 */
using System.Security.Cryptography;

namespace Galrivan.ObbeZo.App.Implementation.Helpers;

public static class PadpEncryptionHelper
{
    /// <summary>
    /// The two branches return different formats: a PKCS#1 PEM text block with private parameters,
    /// or bare Base64 of the DER SubjectPublicKeyInfo without PEM header lines.
    /// </summary>
    public static string GeneratePem(RSA rsa, bool includePrivateParameters = false)
    {
        if (includePrivateParameters)
        {
            return rsa.ExportRSAPrivateKeyPem();
        }

        return Convert.ToBase64String(rsa.ExportSubjectPublicKeyInfo());
    }

    public static byte[] DecryptEphemeralKey(string privateKey, string encryptedEphemeralKey)
    {
        RSA rsa = RSA.Create();
        rsa.ImportFromPem(privateKey);
        // The padding must match the sender's OAEP-SHA512; a wrong key or padding makes Decrypt
        // throw CryptographicException.
        return rsa.Decrypt(Convert.FromBase64String(encryptedEphemeralKey), RSAEncryptionPadding.OaepSHA512);
    }

    public static async Task<byte[]> DecryptAttribute(byte[] decryptedEphemeralKey, string encryptedData)
    {
        var container = Convert.FromBase64String(encryptedData);
        using var inputStream = new MemoryStream(container);

        using var aes = Aes.Create();
        aes.Mode = CipherMode.CBC;
        aes.Padding = PaddingMode.PKCS7;

        // Unfortunately, we can't assume that the entire IV will be
        // read at once from the source stream so we use the following
        // loop to ensure that we get it all.
        var buffer = new byte[aes.IV.Length];
        // The IV length is the AES block size, so the first 16 bytes of the container are read as
        // the IV.
        var bytesRemainingToRead = aes.IV.Length;
        var currentReadPosition = 0;
        while (bytesRemainingToRead > 0)
        {
            var bytesRead = inputStream.Read(buffer, currentReadPosition, bytesRemainingToRead);

            // A container shorter than 16 bytes ends the loop early, and the unread IV bytes stay
            // zero.
            if (bytesRead == 0)
            {
                break;
            }

            currentReadPosition += bytesRead;
            bytesRemainingToRead -= bytesRead;
        }

        // The key length selects AES-128, 192 or 256 (16, 24 or 32 bytes); any other length
        // throws.
        var transform = aes.CreateDecryptor(decryptedEphemeralKey, buffer);
        await using var cryptoStream = new CryptoStream(inputStream, transform, CryptoStreamMode.Read);
        await using var ms = new MemoryStream();
        // The CryptoStream reads on from just after the IV, so only the ciphertext is decrypted,
        // and bad padding throws at the final block.
        await cryptoStream.CopyToAsync(ms);

        return ms.ToArray();
    }
}
