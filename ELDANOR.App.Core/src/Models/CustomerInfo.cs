using ELDANOR.Data.Models.App;

namespace ELDANOR.App.Core.Models
{
    /// <summary>
    /// The chosen school: the name, address and id from the school directory, and the public
    /// settings its server returned.
    /// </summary>
    public class CustomerInfo
    {
        public string CustomerName { get; set; }

        public string Url { get; set; }

        public int CustomerId { get; set; }

        public PublicSettings PublicSettings { get; set; }
    }
}
