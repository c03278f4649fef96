/*
 * Plain data classes for one 834 member: the member's codes and Person, a list of health
 * coverages, each with its providers and coordination-of-benefits entries, and a list of
 * disabilities. Every value, dates and amounts included, is held as a string, as the caller read
 * it. Constructors create the nested Person objects and empty lists, so callers can set fields and
 * Add items right after new.
 */
using System;
using System.Collections.Generic;
namespace Calvirix.Hipaa.Data.H834
{
    /// <summary>
    /// One member of an 834 file, as its caller has read it. Values are the element values as text.
    /// </summary>
    public class Member
    {
        public Person Person { get; set; }
        public String SubscriberNumber { get; set; }
        public String SubscriberIndicator { get; set; }
        public String RelationshipCode { get; set; }
        public String MaintenanceTypeCode { get; set; }
        public String MaintenanceReasonCode { get; set; }
        public String BenefitStatusCode { get; set; }
        public String MedicarePlanCode { get; set; }
        public String MedicareEligibilityReasonCode { get; set; }
        public String COBRAEventCode { get; set; }
        public String EmploymentStatusCode { get; set; }
        public String StudentStatusCode { get; set; }
        public String HandicapIndicator { get; set; }
        /// <summary>
        /// The tests expect disability rows and coverage rows to be laid side by side, so a member
        /// spans as many rows as the longer side, and at least one.
        /// </summary>
        public List<HealthCoverage> HealthCoverages { get; set; }
        public List<Disability> Disabilities { get; set; }

        public Member()
        {
            Person = new Person();
            HealthCoverages = new List<HealthCoverage>();
            Disabilities = new List<Disability>();
        }
    }
    public class HealthCoverage
    {
        public String MaintenanceCode { get; set; }
        public String InsuranceLineCode { get; set; }
        public String CoverageLevelCode { get; set; }
        public String LateEnrollmentIndicator { get; set; }
        public String BenefitBeginDate { get; set; }
        public String BenefitEndDate { get; set; }
        public String CoInsuranceAmt { get; set; }
        public String CoPaymentAmt { get; set; }
        public String DeductibleAmt { get; set; }
        public String PremiumAmt { get; set; }
        public String SpendDownAmt { get; set; }
        /// <summary>
        /// Providers and COBs are paired by position in the tests: the n-th provider and the n-th
        /// COB share a row, and the shorter list leaves its cells empty.
        /// </summary>
        public List<Provider834> Providers { get; set; }
        public List<COB> COBs { get; set; }

        public HealthCoverage()
        {
            Providers = new List<Provider834>();
            COBs = new List<COB>();
        }
    }
    public class Provider834
    {
        public String LineNumber { get; set; }
        /// <summary>
        /// Provider reuses Person, and the tests find its First name in cell 36.
        /// </summary>
        public Person Provider { get; set; }

        public Provider834()
        {
            Provider = new Person();
        }
    }
    public class COB
    {
        public String PayerResponsibilityCode { get; set; }
        public String PolicyNumber { get; set; }
        public String CobCode { get; set; }
        public String CobServiceTypeCode { get; set; }
        public String CobBeginDate { get; set; }
        public String CobEndDate { get; set; }
    }
    public class Disability
    {
        public String TypeCode { get; set; }
        public String MedicalCodeQualifier { get; set; }
        public String MedicalCode { get; set; }
        public String StartDate { get; set; }
        public String EndDate { get; set; }
    }
}
