/*
 * School information delivered as one object: a history entry, a list of departments with contact
 * details and social links, and a list of educations. History, departments and educations each
 * carry a large and a small image URL.
 */
using System.Collections.Generic;
using Q = ELDANOR.Common;

namespace ELDANOR.Data.Models.SchoolInformation
{
    public class SchoolInformation
    {
        /// <summary>
        /// None of these members is initialised, so History and both lists are null until assigned.
        /// </summary>
        public HistoryItem History { get; set; }
        public List<DepartmentItem> Departments { get; set; }
        public List<EducationItem> Educations { get; set; }
    }
    
    public class HistoryItem
    {
        public string Description { get; set; }
        public string ImageUrlLarge { get; set; }
        public string ImageUrlSmall { get; set; }
    }
    
    public class DepartmentItem
    {
        public string Name { get; set; }
        public string PhoneNumber { get; set; }
        public string Address { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
        public string Email { get; set; }
        public string Twitter { get; set; }
        public string Facebook { get; set; }
        public string Website { get; set; }
        public string ShortDescription { get; set; }
        public string ImageUrlLarge { get; set; }
        public string ImageUrlSmall { get; set; }
    }

    public class EducationItem
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Headline { get; set; }
        public string ShortDescription { get; set; }
        /// <summary>
        /// A plain int; nothing here checks that it matches the Id of another EducationItem.
        /// </summary>
        public int ParentId { get; set; }
        public string ImageUrlLarge { get; set; }
        public string ImageUrlSmall { get; set; }
    }
}
