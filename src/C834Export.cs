/*
 * Flattens 834 enrollment members into CSV text that starts with a header row of 43 column names.
 * The constructor writes the header into a shared StringBuilder, and each Enrollment call appends
 * the rows for one member. The CSV property returns everything accumulated so far, so members must
 * be added before CSV is read. Each row joins 18 member cells, 5 disability cells and 20 coverage
 * cells, where a coverage block is 11 coverage cells, 3 provider cells and 6 COB cells. Nested
 * lists are laid side by side by index rather than multiplied, and missing entries are padded with
 * blank cells so every row keeps the header's width.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Calvirix.Hipaa.Data;
using Calvirix.Hipaa.Data.H834;
using Calvirix.Hipaa.App.ExportUtil;
namespace Calvirix.Hipaa.Enroll2Excel
{
    public class C834ExportOptions
    {
        public Boolean IncludeHeader { get; set; }
        public Boolean IncludeDisability { get; set; }
        public Boolean IncludeHealthCoverage { get; set; }
        public Boolean IncludeHcProvider { get; set; }
        public Boolean IncludeHcCOB { get; set; }

        /// <summary>
        /// All five flags start as true here.
        /// </summary>
        public C834ExportOptions()
        {
            IncludeHeader = true;
            IncludeDisability = true;
            IncludeHealthCoverage = true;
            IncludeHcProvider = true;
            IncludeHcCOB = true;
        }
    }
    public class C834Export
    {
        private Boolean _licensed;
        private C834ExportOptions _options;
        /// <summary>
        /// Holds the header and every appended row. 10240 is only the starting capacity, and the
        /// builder grows past it as rows are added.
        /// </summary>
        StringBuilder _sb = new StringBuilder(10240);

        /// <summary>
        /// The header order must match the order in which cells are added: 18 member columns, then
        /// 5 disability, 11 coverage, 3 provider and 6 COB columns, 43 in all. Some names repeat,
        /// such as Last Name, Policy No and End Date, because each section carries its own.
        /// </summary>
        List<String> columns = new List<String>(new String[] {
                 "Last Name","First",	"Policy No"	,"Address"	,"City"	,"State"	,"Zip"	,"Subscriber Indicator"	,"Relationship"	,"Maintenance Type"	,"M Reason",	"Benefit Status"	,"Medicare Plan"	,"MC Eligibility"	,"COBRA Event"	,"Employment"	,"Student"	,"Handicap"	,"Disability Type"	,"Medical Code Qualifier",	"Medical Code",	"Start Date",	"End Date",
"Maintenance Code",	"Insurance Line Code",	"Coverage Level",	"Late Enrollment",	"Benefit Begin",	"End Date",	"Co-Insurace",	"Co-Payment",	"Deductible", "Premium","Spend Down",
"Line No","Last Name","First Name","Payer Resp code","Policy No","COB code",	"COB Service Type","Benefit Begin","End Date"

        });
        public C834Export(Boolean bLicensed, C834ExportOptions options)
        {
            _licensed=bLicensed;
            _options = options;
            // Joins the names with commas and no trailing comma, then ends the header line with
            // the platform newline.
            for(int idx=0; idx< columns.Count; idx++)
            {
                _sb.Append(columns[idx]);
                if (idx<columns.Count-1)
                {_sb.Append(",");}
            }
            _sb.Append(Environment.NewLine);
        }
        /// <summary>
        /// Builds a new string from everything written so far. Reading it does not clear the
        /// builder, so later Enrollment calls add to the same text.
        /// </summary>
        public String CSV
        {
            get
            {
                return _sb.ToString();            }
        }
        public void Enrollment(Member mem)
        {
            // The 18 member cells are built once and reused as the prefix of every row this member
            // produces.
            Cells cs = new Cells();
            cs.Add(mem.Person.Name.Last);
            cs.Add(mem.Person.Name.First);
            cs.Add(mem.SubscriberNumber);
            // When Address2 is present, it is appended to the first address line after a comma so
            // both fit in the single Address cell.
            String address = mem.Person.Address.Address;
            if (!String.IsNullOrEmpty(mem.Person.Address.Address2))
                address = address + "," + mem.Person.Address.Address2;
             cs.Add(address);
             cs.Add(mem.Person.Address.City);
             cs.Add(mem.Person.Address.State);
             cs.Add(mem.Person.Address.Zip);
             cs.Add(mem.SubscriberIndicator);
             cs.Add(mem.RelationshipCode);
             cs.Add(mem.MaintenanceTypeCode);
             cs.Add(mem.MaintenanceReasonCode);
             cs.Add(mem.BenefitStatusCode);
             cs.Add(mem.MedicarePlanCode);
             cs.Add(mem.MedicareEligibilityReasonCode);
             cs.Add(mem.COBRAEventCode);
             cs.Add(mem.EmploymentStatusCode);
             cs.Add(mem.StudentStatusCode);
             cs.Add(mem.HandicapIndicator);
            List<Cells> disabilityColumns = getDisabilitiesColumns(mem);
            List<Cells> healthcoverageColumns = getHealthCoverageColumns(mem);
            // One row is written per index up to the longer of the disability and coverage lists,
            // and the shorter side is padded with blanks. A member with neither disabilities nor
            // coverages still gets one row, so its own values are not dropped.
            for (int rowCount = Math.Max(1, Math.Max(healthcoverageColumns.Count, disabilityColumns.Count)), i = 0; i < rowCount; i++)
            {
                Cells record = new Cells();
                record.Append(cs);
                // Example: two disabilities and one coverage with three providers and one COB give
                // three coverage rows, so three rows are written, and the third carries five blank
                // disability cells.
                Cells disabilities = (i < disabilityColumns.Count) ? disabilityColumns[i] : getDisabilityRow(null);
                Cells healthcoverage = (i < healthcoverageColumns.Count) ? healthcoverageColumns[i] : healthcoverageEmptyRow();
                record.Append(disabilities);
                record.Append(healthcoverage);
              
                _sb.Append(record.ToCSV());
            }
        }
        /// <summary>
        /// Expands each coverage into rows by pairing its providers and COBs by index, so each
        /// coverage yields as many rows as the larger of the two lists, and at least one. Rows for
        /// all coverages are concatenated in list order, and each row repeats that coverage's 11
        /// cells.
        /// </summary>
        private List<Cells> getHealthCoverageColumns(Member mem)
        {
            List<Cells> result = new List<Cells>();
            foreach (HealthCoverage hc in mem.HealthCoverages)
            {
                Cells healthRow = healthcoverageRow(hc);
                List<Cells> providers = getHcProviders(hc);
                List<Cells> cobs = getHcCOBs(hc);
                int cnt = Math.Max(providers.Count,cobs.Count);
                // Without this branch, a coverage with no providers and no COBs would produce no
                // row and vanish from the export.
                if (cnt == 0)
                {
                    Cells row = new Cells();
                    row.Append(healthRow);
                    row.Append(providerRow(null));
                    row.Append(cobRow(null));
                    result.Add(row);
                }
                else
                {
                    for (int idx = 0; idx < cnt; idx++)
                    {
                        Cells row = new Cells();
                        row.Append(healthRow);
                        Cells provider = (idx < providers.Count) ? providers[idx] : providerRow(null);
                        Cells cob = (idx < cobs.Count) ? cobs[idx] : cobRow(null);
                        row.Append(provider);
                        row.Append(cob);
                        result.Add(row);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// The 20 blanks equal 11 coverage, 3 provider and 6 COB cells, which is the width of one
        /// row from getHealthCoverageColumns.
        /// </summary>
        private Cells healthcoverageEmptyRow()
        {
            Cells result = new Cells();
            for (int i = 0; i < 20; i++) result.Add("");
            return result;
        }
            private Cells healthcoverageRow(HealthCoverage hc)
        {
            Cells result = new Cells();
            // A null coverage gives 11 blank cells, the width of the coverage columns, so later
            // columns do not shift.
            if (hc == null) for (int i = 0; i < 11; i++) result.Add("");
            else
            {
                result.Add(hc.MaintenanceCode);
                result.Add(hc.InsuranceLineCode);
                result.Add(hc.CoverageLevelCode);
                result.Add(hc.LateEnrollmentIndicator);
                result.Add(hc.BenefitBeginDate);
                result.Add(hc.BenefitEndDate);
                result.Add(hc.CoInsuranceAmt);
                result.Add(hc.CoPaymentAmt);
                result.Add(hc.DeductibleAmt);
                result.Add(hc.PremiumAmt);
                result.Add(hc.SpendDownAmt);
            }
            return result;
        }
            /// <summary>
            /// Produces one three-cell row per provider, in the coverage's list order.
            /// </summary>
            private List<Cells> getHcProviders(HealthCoverage hc)
            {
                List<Cells> result = new List<Cells>();
                foreach (Provider834 p in hc.Providers)
                {
                    result.Add(providerRow(p));
                }
                return result;
            }
            private List<Cells> getHcCOBs(HealthCoverage hc)
            {
                List<Cells> result = new List<Cells>();
                foreach (COB c in hc.COBs)
                {
                    result.Add(cobRow(c));
                }
                return result;
            }
            /// <summary>
            /// Fills the Line No, Last Name and First Name columns. A null provider gives three
            /// blanks so the COB cells that follow stay aligned.
            /// </summary>
            private Cells providerRow(Provider834 p)
            {
                Cells result = new Cells();
                if (p == null) for (int i = 0; i < 3; i++) result.Add("");
                else
                {
                    result.Add(p.LineNumber);
                    result.Add(p.Provider.Name.Last);
                    result.Add(p.Provider.Name.First);
                }
                return result;
            }
            /// <summary>
            /// Fills six cells in header order, from Payer Resp code through End Date. A null COB
            /// gives six blanks so the row width stays fixed.
            /// </summary>
            private Cells cobRow(COB c)
            {
                Cells result = new Cells();
                if (c == null) for (int i = 0; i < 6; i++) result.Add("");
                else
                {
                    result.Add(c.PayerResponsibilityCode);
                    result.Add(c.PolicyNumber);
                    result.Add(c.CobCode);
                    result.Add(c.CobServiceTypeCode);
                    result.Add(c.CobBeginDate);
                    result.Add(c.CobEndDate);
                }
                return result;
            }
            /// <summary>
            /// Produces one five-cell row per disability, in list order. An empty list yields an
            /// empty result, which Enrollment then pads.
            /// </summary>
            private List<Cells> getDisabilitiesColumns(Member mem)
            {
                List<Cells> result = new List<Cells>();
                foreach (Disability d in mem.Disabilities)
                {
                    result.Add(getDisabilityRow(d));
                }
                return result;
            }
            /// <summary>
            /// Enrollment passes null to request padding, which yields five blanks to match the
            /// five disability columns.
            /// </summary>
            private Cells getDisabilityRow(Disability d)
            {
                Cells result = new Cells();
                if (d == null) for (int i = 0; i < 5; i++) result.Add("");
                else
                {
                    result.Add(d.TypeCode);
                    result.Add(d.MedicalCodeQualifier);
                    result.Add(d.MedicalCode);
                    result.Add(d.StartDate);
                    result.Add(d.EndDate);
                }

                return result;
            }
    }
}
