/*
 * Pairs a picture-privacy code with its translated label; ToString returns the label, so anything
 * that formats the object as text shows the translated text.
 */
namespace ELDANOR.App.Core.ViewModels.UserInfo
{
    public class PicturePrivacyWrapper
    {
        public PicturePrivacyWrapper(int picturePrivacy, string translatedPicturePrivacy)
        {
            PicturePrivacy = picturePrivacy;
            TranslatedPicturePrivacy = translatedPicturePrivacy;
        }

        public int PicturePrivacy { get; set; }
        public string TranslatedPicturePrivacy { get; set; }

        public override string ToString()
        {
            return TranslatedPicturePrivacy;
        }
    }
}
