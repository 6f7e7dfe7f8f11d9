using System;
using System.Collections.Generic;

namespace ELDANOR.Data.Models
{
    /// <summary>
    /// Only a container for the nested License and LicenseInfo types; it holds no state itself.
    /// </summary>
    public class LicenseManager
    {
        /// <summary>
        /// This class will determine what the user has access to. So everytime a new license is added to Eldanor, 
        /// this class will allow the Frontend application to determine what the Eldanor has access to given the customer with the specific license.
        /// </summary>

        public class License
        {
            /// <summary>
            /// Public fields rather than properties, so serializers that only map properties will
            /// skip them.
            /// </summary>
            public DateTime expiresDate;
            public string Name = "";
            public int ID;

            /// <summary>
            /// Stores the arguments as given; a null Name replaces the empty default.
            /// </summary>
            public License(DateTime expiresDate, string Name, int ID)
            {
                this.expiresDate = expiresDate;
                this.Name = Name;
                this.ID = ID;
            }
        }
        /// <summary>
        /// Groups all licences of one customer; Licenses keeps the list reference passed in, so
        /// later changes to that list show here.
        /// </summary>
        public class LicenseInfo
        {
            public int CustomerID;
            public string CustomerName = "";
            public List<License> Licenses;

            public LicenseInfo(int CustomerID, string CustomerName, List<License> License)
            {
                this.CustomerID = CustomerID;
                this.CustomerName = CustomerName;
                this.Licenses = License;
            }
        }
    }
}
