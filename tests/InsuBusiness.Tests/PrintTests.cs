/*
 * Tests the Print agent function, which opens the SettlementChecklist form. Each test answers the
 * form through On: it fills fields and clicks buttons found by name, then closes the form.
 * Clicking btnDownload on the current row writes print.json in Dir, and the tests check its
 * identifiers against the seeded settlements. An insuAdmObj with setl_id pre-lists that
 * settlement. One with only mdtrt_id shows a single manual-query message and leaves the grid
 * unbound.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MedicalInsurance.Forms;
using Newtonsoft.Json.Linq;
using Xunit;
using static InsuBusiness.Tests.Host;

namespace InsuBusiness.Tests
{
    public class PrintTests
    {
        /// <summary>
        /// The cast assumes the grid is bound straight to a DataTable. With no DataSource it
        /// returns null, which the last test relies on.
        /// </summary>
        static DataTable Grid(Form f) => (DataTable)Field<DataGridView>(f, "dgvSettlRecord").DataSource;

        [Fact]
        public void Print_finds_a_saved_settlement_and_sends_it_to_the_print_control()
        {
            string printed = Path.Combine(Dir, "print.json");
            // Deleting first makes sure the file parsed at the end was written by this run's
            // download.
            File.Delete(printed);
            DataTable found = null;
            JObject reply = Call("AgentFun", Input("Print"), On<SettlementChecklist>(f =>
            {
                // Querying by settlement number must list exactly one row, checked after the form
                // closes.
                Field<TextBox>(f, "tbPatSettlID").Text = "SETL-SEED-0001";
                Click(f, "btnQuery");
                found = Grid(f);
                Click(f, "btnDownload");
                f.Close();
            }));

            Assert.Equal(0, (int)reply["errorCode"]);
            // Messages must stay empty: any message box shown during query or download fails the
            // test.
            Assert.Empty(Messages);
            Assert.Equal("张三", found.Rows[0]["PatientName"]);
            Assert.Equal(1, found.Rows.Count);
            JObject doc = JObject.Parse(File.ReadAllText(printed));
            Assert.Equal("SETL-SEED-0001", (string)doc["setl_id"]);
            Assert.Equal("MDTRT-SEED-0001", (string)doc["mdtrt_id"]);
            Assert.Equal("11000000000000000001", (string)doc["psn_no"]);
            Assert.Equal("11", (string)doc["med_type"]);
            Assert.Equal("H11010100001", (string)doc["fixmedins_code"]);
            Assert.Equal("110100", (string)doc["mdtrtarea_admvs"]);
        }

        [Fact]
        public void Print_of_a_sorted_list_sends_the_settlement_that_is_picked()
        {
            string printed = Path.Combine(Dir, "print.json");
            JObject reply = Call("AgentFun", Input("Print"), On<SettlementChecklist>(f =>
            {
                // Starting two months back widens the query enough for SETL-SEED-0002 to be
                // listed; First throws if it is not.
                Field<Control>(f, "dpST").Text = System.DateTime.Today.AddMonths(-2).ToString("yyyy-MM-dd 00:00:00");
                Click(f, "btnQuery");
                var g = Field<DataGridView>(f, "dgvSettlRecord");
                // Sorting descending makes the grid order differ from the DataTable's, so the
                // download must follow the current grid row, not its index in the source.
                g.Sort(g.Columns["SettlementID"], System.ComponentModel.ListSortDirection.Descending);
                g.CurrentCell = g.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["SettlementID"].Value == "SETL-SEED-0002").Cells[0];
                Click(f, "btnDownload");
                f.Close();
            }));
            Assert.Equal(0, (int)reply["errorCode"]);
            JObject doc = JObject.Parse(File.ReadAllText(printed));
            Assert.Equal("SETL-SEED-0002,MDTRT-SEED-0002", doc["setl_id"] + "," + doc["mdtrt_id"]);
        }

        [Fact]
        public void Print_with_an_insuAdmObj_lists_its_setl_id_or_asks_for_a_manual_query_without_one()
        {
            DataTable listed = null;
            JObject input = Input("Print");
            input["insuAdmObj"] = new JObject { ["setl_id"] = "SETL-SEED-0001" };
            // The handler copies the grid as the form opens, before any query is run by hand.
            JObject reply = Call("AgentFun", input, On<SettlementChecklist>(f => { listed = Grid(f); f.Close(); }));
            Assert.Equal(0, (int)reply["errorCode"]);
            Assert.Equal("SETL-SEED-0001", listed.Rows[0]["SettlementID"]);
            Assert.Equal(1, listed.Rows.Count);

            // The same input is reused, with insuAdmObj replaced by one that has only mdtrt_id.
            input["insuAdmObj"] = new JObject { ["mdtrt_id"] = "MDTRT-SEED-0001" };
            reply = Call("AgentFun", input, On<SettlementChecklist>(f => { listed = Grid(f); f.Close(); }));
            Assert.Equal(0, (int)reply["errorCode"]);
            Assert.Equal(new[] { "根据传入的结算编号为查询到相关信息，请手动输入查询！" }, Messages);
            // listed still held the first call's table, so it turns null only because the form
            // reopened with no DataSource bound.
            Assert.Null(listed);
        }
    }
}
