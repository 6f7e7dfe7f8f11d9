using System.Threading.Tasks;
using Newtonsoft.Json;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Models;

namespace ELDANOR.Data.Api.API.Fakes
{
    /// <summary>
    /// Four fixed links, parsed into new objects on every call, so editing a returned item does not
    /// change later results.
    /// </summary>
    public class FakeLinksApi : ILinksApi
    {
        public Task<LinkItem[]> GetLinks()
        {
            // All entries have SortOrder 0 and PictureId 0. Sorting by SortOrder therefore leaves
            // the order to how the sort treats ties; a stable sort keeps array order. Sso is false
            // throughout, and one entry has an empty System string rather than null.
            return Task.FromResult(JsonConvert.DeserializeObject<LinkItem[]>("[{\"Id\":1,\"Description\":\"Fronter\",\"LinkText\":\"Fronter Text\",\"Url\":\"http://Fronter.com\",\"Sso\":false,\"Written2WebFolder\":true,\"System\":\"Fronter\",\"Picture\":true,\"PictureId\":0,\"SortOrder\":0,\"PicturePath\":\"https://portal.school.example/LinkPictures/1.png\"},{\"Id\":9,\"Description\":\"Download Office\",\"LinkText\":\"Download Office\",\"Url\":\"http://www.office365.com/getoffice\",\"Sso\":false,\"Written2WebFolder\":true,\"System\":\"CreatedFromWeb\",\"Picture\":true,\"PictureId\":0,\"SortOrder\":0,\"PicturePath\":\"https://portal.school.example/LinkPictures/9.png\"},{\"Id\":11,\"Description\":\"dalleFen app\",\"LinkText\":\"dalleFen app\",\"Url\":\"https://itunes.apple.com/us/app/dallefen/id509830171?ls=1&mt=8\",\"Sso\":false,\"Written2WebFolder\":true,\"System\":\"\",\"Picture\":true,\"PictureId\":0,\"SortOrder\":0,\"PicturePath\":\"https://portal.school.example/LinkPictures/11.png\"},{\"Id\":12,\"Description\":\"dallefen\",\"LinkText\":\"dalleFen.dk\",\"Url\":\"http://www.vendor.example/\",\"Sso\":false,\"Written2WebFolder\":true,\"System\":\"CreatedFromWeb\",\"Picture\":true,\"PictureId\":0,\"SortOrder\":0,\"PicturePath\":\"https://portal.school.example/LinkPictures/12.png\"}]\r\n"));
        }
    }
}
