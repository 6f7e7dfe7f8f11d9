/*
 * Picture kinds, sizes and privacy levels. PictureTypes numbers its members by position, so
 * Original, OriginalRejected and OriginalPending equal the 1, 2 and 3 their comments give, while
 * NoPicture is 4.
 */
namespace ELDANOR.Common
{
    public enum PictureTypes
    {
        WebProfilePicture,

        /// <summary>
        /// [ObservationUserPictureID] = 1
        /// [UserPictureName] = ''
        /// </summary>
        Original,    

        /// <summary>
        /// [ObservationUserPictureID] = 2
        /// [UserPictureName] = ''
        /// </summary>
        OriginalRejected,

        /// <summary>
        /// [ObservationUserPictureID] = 3
        /// [UserPictureName] = ''
        /// </summary>
        OriginalPending,
        
        
        /// <summary>
        /// [ObservationUserPictureID] = NULL
        /// [UserPictureName] = ELDANOR74b75eec-0383-48f8-be97-95e0dfc6e2d0-ELDANOR.jpg
        /// </summary>
        NoPicture
    }

    
  


    /// <summary>
    /// Original is 0; the other sizes double from 64 to 256.
    /// </summary>
    public enum PictureSize
    {
        Original = 0,
        Small = 64,
        Medium = 128,
        Large = 256,
    }

    /// <summary>
    /// AllowAll is 0 and so is the default.
    /// </summary>
    public enum PicturePrivacySettings
    {
        AllowAll,
        AllowInternally,
        DenyAll,
        
    }
}
