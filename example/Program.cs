/*
 * Builds a subscriber with two disabilities and one health coverage, and a dependent with only a
 * name, subscriber number, indicator and relationship code. It then passes both to one C834Export
 * and writes its CSV text to the console. The export object is created once and given each member
 * in turn through Enrollment, and its CSV is read once, after both calls.
 */
using System;
using Calvirix.Hipaa.Data.H834;
using Calvirix.Hipaa.Enroll2Excel;
namespace Calvirix.Hipaa.Example
{
    /// <summary>
    /// Fills two members in code, as a caller that has read an 834 file would, and prints the CSV.
    /// </summary>
    public class Program
    {
        public static void Main()
        {
            // Member's constructor already creates Person, with its Name and Address, and the
            // empty HealthCoverages and Disabilities lists, so the chained assignments and Add
            // calls below need no setup.
            Member subscriber = new Member();
            subscriber.Person.Name.Last = "Smith";
            subscriber.Person.Name.First = "Anna";
            subscriber.Person.Address.Address = "12 Oak Street";
            subscriber.Person.Address.Address2 = "Apt 4";
            subscriber.Person.Address.City = "Springfield";
            subscriber.Person.Address.State = "IL";
            subscriber.Person.Address.Zip = "62701";
            subscriber.SubscriberNumber = "S1001";
            subscriber.SubscriberIndicator = "Y";
            subscriber.RelationshipCode = "18";
            subscriber.MaintenanceTypeCode = "021";
            subscriber.BenefitStatusCode = "A";
            subscriber.Disabilities.Add(new Disability { TypeCode = "1", MedicalCodeQualifier = "ABK", MedicalCode = "E119", StartDate = "20260101" });
            subscriber.Disabilities.Add(new Disability { TypeCode = "2", MedicalCodeQualifier = "ABK", MedicalCode = "I10", StartDate = "20260301" });
            // This coverage holds one provider and two COBs. Under the position pairing the tests
            // expect, it spans two rows, with the provider filling only the first, which matches
            // the count of the two disabilities.
            HealthCoverage hc = new HealthCoverage { MaintenanceCode = "021", InsuranceLineCode = "HLT", CoverageLevelCode = "FAM", BenefitBeginDate = "20260101", PremiumAmt = "250.00" };
            Provider834 doctor = new Provider834 { LineNumber = "1" };
            doctor.Provider.Name.Last = "Jones";
            doctor.Provider.Name.First = "Mark";
            hc.Providers.Add(doctor);
            hc.COBs.Add(new COB { PayerResponsibilityCode = "P", PolicyNumber = "C-77", CobCode = "1", CobBeginDate = "20260101" });
            hc.COBs.Add(new COB { PayerResponsibilityCode = "S", PolicyNumber = "C-78", CobCode = "5", CobServiceTypeCode = "30" });
            subscriber.HealthCoverages.Add(hc);

            // The dependent shares the subscriber's SubscriberNumber but has no address, coverage
            // or disability, and the tests expect such a member to still give one row.
            Member dependent = new Member();
            dependent.Person.Name.Last = "Smith";
            dependent.Person.Name.First = "Leo";
            dependent.SubscriberNumber = "S1001";
            dependent.SubscriberIndicator = "N";
            dependent.RelationshipCode = "19";

            C834Export export = new C834Export(false, new C834ExportOptions());
            export.Enrollment(subscriber);
            export.Enrollment(dependent);
            Console.Write(export.CSV);
        }
    }
}
