/*
 * xUnit tests that run one Member through a new C834Export, parse its CSV back with a small
 * quote-aware reader, and check which cells land where. The helper also checks that every row, the
 * header included, has 43 cells and ends in a line break.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Calvirix.Hipaa.Data.H834;
using Calvirix.Hipaa.Enroll2Excel;
using Xunit;
namespace Calvirix.Hipaa.Tests
{
    public class C834ExportTests
    {
        /// <summary>
        /// Runs the member through a fresh export and reads its CSV back into rows of cells.
        /// </summary>
        static List<List<String>> export(Member m)
        {
            C834Export export = new C834Export(false, new C834ExportOptions());
            export.Enrollment(m);
            List<List<String>> rows = new List<List<String>>();
            String[] lines = export.CSV.Split(Environment.NewLine);
            // Splitting on the line ending leaves an empty last piece only when the CSV ends with
            // one, so this checks that the final row is terminated. The loop bound then skips that
            // piece.
            Assert.Equal("", lines[lines.Length - 1]);
            for (int l = 0; l < lines.Length - 1; l++)
            {
                List<String> cells = new List<String>();
                StringBuilder cell = new StringBuilder();
                Boolean quoted = false;
                String line = lines[l];
                for (int i = 0; i < line.Length; i++)
                {
                    // Inside quotes, a doubled quote stands for one literal quote and both
                    // characters are consumed. Any other quote toggles quoted mode, so a comma
                    // separates cells only outside quotes. For "O""Brien" this yields O"Brien.
                    if (quoted && line[i] == '"' && i + 1 < line.Length && line[i + 1] == '"') { cell.Append('"'); i++; }
                    else if (line[i] == '"') quoted = !quoted;
                    else if (line[i] == ',' && !quoted) { cells.Add(cell.ToString()); cell.Clear(); }
                    else cell.Append(line[i]);
                }
                // The last cell has no trailing comma, so it is added after the loop; an empty
                // line still yields one empty cell.
                cells.Add(cell.ToString());
                Assert.Equal(43, cells.Count);
                rows.Add(cells);
            }
            Assert.Equal("Last Name", rows[0][0]);
            return rows;
        }

        static Member member(String last)
        {
            Member m = new Member();
            m.Person.Name.Last = last;
            return m;
        }

        [Fact]
        public void MemberRowsPairProvidersAndCobsByPosition()
        {
            Member m = member("Smith");
            m.Person.Address.Address = "12 Oak Street";
            m.Person.Address.Address2 = "Apt 4";
            m.Person.Address.City = "Springfield";
            m.Disabilities.Add(new Disability { TypeCode = "D1" });
            m.Disabilities.Add(new Disability { TypeCode = "D2" });
            HealthCoverage hc = new HealthCoverage { MaintenanceCode = "021", SpendDownAmt = "9" };
            for (int i = 1; i <= 2; i++)
            {
                Provider834 p = new Provider834 { LineNumber = "L" + i };
                p.Provider.Name.First = "F" + i;
                hc.Providers.Add(p);
            }
            for (int i = 1; i <= 3; i++) hc.COBs.Add(new COB { PayerResponsibilityCode = "P" + i, CobEndDate = "E" + i });
            m.HealthCoverages.Add(hc);

            List<List<String>> rows = export(m);

            // Two disabilities sit beside one coverage whose two providers and three COBs pair
            // into max(2, 3) = 3 rows, giving three data rows plus the header.
            Assert.Equal(4, rows.Count);
            for (int r = 1; r <= 3; r++)
            {
                Assert.Equal("Smith", rows[r][0]);
                // Member cells repeat on every row. Address and Address2 share cell 3, joined by a
                // comma, which stays one cell only because the CSV quotes it.
                Assert.Equal("12 Oak Street,Apt 4", rows[r][3]);
                Assert.Equal("Springfield", rows[r][4]);
                Assert.Equal("021", rows[r][23]);
                Assert.Equal("9", rows[r][33]);
                Assert.Equal("P" + r, rows[r][37]);
                Assert.Equal("E" + r, rows[r][42]);
            }
            // The disability side runs out after two rows and is padded with an empty cell on the
            // third.
            Assert.Equal(new[] { "D1", "D2", "" }, new[] { rows[1][18], rows[2][18], rows[3][18] });
            Assert.Equal(new[] { "L1", "", "F1" }, new[] { rows[1][34], rows[1][35], rows[1][36] });
            Assert.Equal(new[] { "L2", "", "F2" }, new[] { rows[2][34], rows[2][35], rows[2][36] });
            // With two providers and three COBs, the third row has empty provider cells 34 to 36,
            // while cell 37 still holds P3.
            Assert.Equal(new[] { "", "", "" }, rows[3].GetRange(34, 3));
        }

        [Fact]
        public void MemberWithoutDisabilitiesOrCoveragesStillGivesOneRow()
        {
            Member m = member("Smith");
            m.MaintenanceTypeCode = "001";
            List<List<String>> rows = export(m);
            Assert.Equal(2, rows.Count);
            Assert.Equal(new[] { "Smith", "001" }, new[] { rows[1][0], rows[1][9] });
            // With no disabilities and no coverages there is still one row, and all 25 cells from
            // 18 to 42 are empty.
            Assert.All(rows[1].GetRange(18, 25), c => Assert.Equal("", c));
        }

        [Fact]
        public void CoverageWithoutProvidersOrCobsGivesOneRow()
        {
            Member m = member("Smith");
            m.HealthCoverages.Add(new HealthCoverage { MaintenanceCode = "021" });
            List<List<String>> rows = export(m);
            Assert.Equal(2, rows.Count);
            Assert.Equal("021", rows[1][23]);
            Assert.All(rows[1].GetRange(34, 9), c => Assert.Equal("", c));
        }

        [Fact]
        public void MoreDisabilitiesThanCoverageRowsPadsTheCoverageSide()
        {
            Member m = member("Smith");
            m.Disabilities.Add(new Disability { TypeCode = "D1" });
            m.Disabilities.Add(new Disability { TypeCode = "D2" });
            m.HealthCoverages.Add(new HealthCoverage { MaintenanceCode = "021" });
            List<List<String>> rows = export(m);
            Assert.Equal(3, rows.Count);
            Assert.Equal("021", rows[1][23]);
            Assert.Equal("D2", rows[2][18]);
            // The single coverage row sits beside D1, so beside D2 all 20 coverage-side cells, 23
            // to 42, are empty.
            Assert.All(rows[2].GetRange(23, 20), c => Assert.Equal("", c));
        }

        [Fact]
        public void ValueWithDoubleQuoteStaysOneCell()
        {
            // The CSV must quote this cell and double its quote for the reader above to return it
            // as one cell.
            Member m = member("O\"Brien");
            m.Disabilities.Add(new Disability());
            Assert.Equal("O\"Brien", export(m)[1][0]);
        }
    }
}
