/*
 * Models book lending data. LendingItem is a flat description of a lent book. BOSS mirrors an XML
 * document with a header and a body of student lending lists, teacher lending lists, teacher
 * receipts and a book list. Lowercase and odd member names map directly to XML element names, and
 * the XmlElement and XmlArrayItem attributes rename members whose element names are not valid
 * identifiers or differ from the type name.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ELDANOR.Data.Models.Lending
{
    public class LendingItem
    {
        public string Title { get; set; }
        public string SubTitle { get; set; }
        public string Author { get; set; }
        public string Publisher { get; set; }
        public string Edition { get; set; }
        public string ISBN { get; set; }
        public bool Recalled { get; set; }
        public decimal Price { get; set; }
    }

    /// <summary>
    /// Without XmlRoot, XmlSerializer uses the class name as the root element, and header and body
    /// map to elements with exactly those lowercase names, so renaming these properties changes the
    /// XML they read and write.
    /// </summary>
    public class BOSS
    {
        public XmlHeader header { get; set; }
        public XmlBody body { get; set; }

        [XmlType(AnonymousType = true)]
        public class XmlHeader
        {
            public string sourcesystem { get; set; }
            public string signatur { get; set; }
            public string institutionname { get; set; }
            /// <summary>
            /// Must parse as an integer; non-numeric text in this element makes XmlSerializer
            /// deserialization fail.
            /// </summary>
            public int DepartmentCode { get; set; }
            /// <summary>
            /// XmlSerializer reads and writes DateTime in xs:dateTime format, so other date layouts
            /// in the source XML will not parse.
            /// </summary>
            public DateTime datetime { get; set; }
        }

        [XmlType(AnonymousType = true)]
        public class XmlBody
        {
            /// <summary>
            /// Lists without XmlArrayItem use the item type name as the element name, so student
            /// entries are read from Student elements and books from Book elements.
            /// </summary>
            public List<Student> Studentlist { get; set; }
            public List<Teacher> Teacherlist { get; set; }
            /// <summary>
            /// The items are Teacher2 objects, but their element name is forced to Teacher,
            /// matching the element name used in Teacherlist. IsNullable = false means null items
            /// are not written with xsi:nil.
            /// </summary>
            [XmlArrayItem("Teacher", IsNullable = false)]
            public List<Teacher2> Teacherreceipt { get; set; }
            public List<Book> Booklist { get; set; }

            [XmlType(AnonymousType = true)]
            public class Student
            {
                public string SSN { get; set; }
                [XmlArrayItem("Lending", IsNullable = false)]
                public List<Lending> LendingList { get; set; }

                [XmlType(AnonymousType = true)]
                public class Lending
                {
                    public string Subject { get; set; }
                    public string Title { get; set; }
                    public int BookId { get; set; }
                    public string isbn { get; set; }
                    /// <summary>
                    /// Kept as raw text, while LendingItem.Recalled is a bool, so moving data
                    /// between the two needs an explicit conversion.
                    /// </summary>
                    public string Recalled { get; set; }
                }
            }

            [XmlType(AnonymousType = true)]
            public class Book
            {
                /// <summary>
                /// The XML element name contains a hyphen, which a C# identifier cannot, so the
                /// name is given here.
                /// </summary>
                [XmlElement("Book-ID")]
                public int BookID { get; set; }
                public string Title { get; set; }
                public string Subtitle { get; set; }
                public string Isbn { get; set; }
                public string Edition { get; set; }
                /// <summary>
                /// Year is text, not a number, so any value in the element is accepted as-is.
                /// </summary>
                public string Year { get; set; }
                public string Author { get; set; }
                public string Publisher { get; set; }
            }

            public class Teacher
            {
                [XmlElement("ID")]
                public string UserID { get; set; }
                public string SSN { get; set; }
                [XmlArrayItem("Lending", IsNullable = false)]
                public List<Lending> LendingList { get; set; }

                /// <summary>
                /// A separate type from Student.Lending despite the same name: teacher lending
                /// carries class, subject code and price data instead of a title and recall flag.
                /// </summary>
                public class Lending
                {
                    public string Class { get; set; }
                    public string ClassID { get; set; }
                    public string ClassStart { get; set; }
                    public string SubjectCode { get; set; }
                    public string Subject { get; set; }
                    [XmlElement("Book-ID")]
                    public int BookID { get; set; }
                    public string Isbn { get; set; }
                    public decimal Price { get; set; }
                }
            }

            public class Teacher2
            {
                [XmlElement("ID")]
                public string UserID { get; set; }
                public string SSN { get; set; }
                /// <summary>
                /// No XmlArrayItem here, so the receipt elements must be named Receipt after the
                /// item type.
                /// </summary>
                public List<Receipt> ReceiptList { get; set; }

                public class Receipt
                {
                    public string Class { get; set; }
                    public string Subject { get; set; }
                    public string Title { get; set; }
                    public int BookId { get; set; }
                    public string Isbn { get; set; }
                    public DateTime Date { get; set; }
                }
            }
        }
    }
}
