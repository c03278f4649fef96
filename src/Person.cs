/*
 * Name and address holders shared by members and providers. Person creates both in its
 * constructor, so a new Person's Name and Address can be filled at once.
 */
using System;
namespace Calvirix.Hipaa.Data
{
    public class PersonName
    {
        public String Last { get; set; }
        public String First { get; set; }
    }
    public class PersonAddress
    {
        public String Address { get; set; }
        public String Address2 { get; set; }
        public String City { get; set; }
        public String State { get; set; }
        public String Zip { get; set; }
    }
    public class Person
    {
        public PersonName Name { get; set; }
        public PersonAddress Address { get; set; }

        public Person()
        {
            Name = new PersonName();
            Address = new PersonAddress();
        }
    }
}
