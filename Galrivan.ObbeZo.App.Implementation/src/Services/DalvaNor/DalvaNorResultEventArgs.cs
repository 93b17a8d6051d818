/*
 * Carries a photo and its hash as event data; the photo arrives Base64-encoded and is decoded to
 * bytes here, while Empty leaves both properties null.
 */
namespace Galrivan.ObbeZo.App.Implementation.Services.DalvaNor
{
    public class DalvaNorResultEventArgs: EventArgs
    {
        public byte[]? Photo { get; private set; }

        public string? PhotoHash { get; private set; }
        
        public DalvaNorResultEventArgs()
        {
        }
        public DalvaNorResultEventArgs(string photoBase64, string hash)
        {
            // Decoding happens eagerly, so malformed Base64 raises a FormatException from the
            // constructor rather than later.
            Photo = Convert.FromBase64String(photoBase64);
            PhotoHash = hash;
        }
        public static DalvaNorResultEventArgs Empty => new DalvaNorResultEventArgs();
    }
}
