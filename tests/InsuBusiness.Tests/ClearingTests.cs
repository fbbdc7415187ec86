// The reconciliation and clearing screen (AgentFun "CheckAndClearing"), worked as a cashier does: its controls set, its
// buttons and menu items clicked, its grids read; then what the stand-in centre and platform now hold.
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using MedicalInsurance.Forms;
using Newtonsoft.Json.Linq;
using Xunit;
using static InsuBusiness.Tests.Host;

namespace InsuBusiness.Tests
{
    public class ClearingTests
    {
        // The seed's settlements of last month: SETL-SEED-0006 (place 519900, inpatient) and 0007 (510000, outpatient) on
        // both sides; 0008 (510000) only at the centre; 0002..0005 (110100/120100) are the other-place list.
        static readonly DateTime LastMonth = DateTime.Today.AddDays(1 - DateTime.Today.Day).AddMonths(-1);

        /// <summary>Opens the screen through AgentFun as the HIS does (from the DLL's folder), works it, closes it.</summary>
        static void Screen(Action<Clearing> act)
        {
            Exception error = null;
            // The working directory is switched to Dir for the screen's run and put back in the
            // finally block, so the Download folder the later assertions read lies under Dir.
            string cwd = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Dir;
            try
            {
                JObject reply = Call("AgentFun", Input("CheckAndClearing"), On<Clearing>(f =>
                {
                    // A failure inside act is stored rather than thrown out of the form's handler,
                    // and the form is closed whatever act does, so the AgentFun call can end and
                    // still report its errorCode.
                    try { act(f); } catch (Exception ex) { error = ex; } finally { f.Close(); }
                }));
                Assert.Equal(0, (int)reply["errorCode"]);
            }
            finally { Environment.CurrentDirectory = cwd; }
            // Rethrown only after the directory is restored; ExceptionDispatchInfo keeps the
            // assertion's original stack trace.
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// The grid must be bound to a DataTable, or this cast throws.
        /// </summary>
        static DataTable Grid(Form f, string grid) => (DataTable)Field<DataGridView>(f, grid).DataSource;

        /// <summary>
        /// Sorted so assertions do not depend on the order of query or grid; a DBNull cell reads as
        /// "".
        /// </summary>
        static string[] Column(Form f, string grid, string column) =>
            Grid(f, grid).Rows.Cast<DataRow>().Select(r => Convert.ToString(r[column])).OrderBy(s => s).ToArray();

        /// <summary>Makes the grid row whose column holds value the current row, as a click on it does; gives that row.</summary>
        static DataRow Pick(Form f, string grid, string column, string value)
        {
            var g = Field<DataGridView>(f, grid);
            // First throws when no row holds value. Making cell 0 current is what moves
            // CurrentRow, as a mouse click would.
            g.CurrentCell = g.Rows.Cast<DataGridViewRow>().First(r => Convert.ToString(r.Cells[column].Value) == value).Cells[0];
            return Grid(f, grid).Rows[g.CurrentRow.Index];
        }

        static void Page(Form f, string page) => Field<TabControl>(f, "uiTabControl1").SelectedTab = Field<TabPage>(f, page);

        /// <summary>Page 1: the summary of last month's settlements, then the row of one clearing organ picked.</summary>
        static DataRow Summary(Form f, string organ)
        {
            Click(f, "btnQuerySettlSummary");
            return Pick(f, "dgvSettlSummary", "setl_optins", organ);
        }

        /// <summary>
        /// The row with the highest rowid is taken as the last one written; [0] throws on an empty
        /// table.
        /// </summary>
        static JObject Newest(string table) => (JObject)Sql("select * from " + table + " order by rowid desc limit 1")[0];

        /// <summary>
        /// Comma-joined cells, so a whole row can be compared as one string; a null cell joins as
        /// an empty field.
        /// </summary>
        static string Values(DataRow r, params string[] columns) => string.Join(",", columns.Select(c => r[c]));

        static string Values(JObject r, params string[] columns) => string.Join(",", columns.Select(c => r[c]));

        [Fact]
        public void Summary_query_sums_last_months_settlements_of_the_places_519900_and_510000()
        {
            Screen(f =>
            {
                DataRow a = Summary(f, "519900");
                Assert.Equal(new[] { "510000", "519900" }, Column(f, "dgvSettlSummary", "setl_optins"));
                // The 519900 row balances: 1350 fund + 360 account + 90 cash = 1800, from one
                // settlement.
                Assert.Equal("310,21,1800,1350,360,90,1",
                    Values(a, "insutype", "clr_type", "medfee_sumamt", "fund_pay_sumamt", "acct_pay", "cash_payamt", "fixmedins_setl_cnt"));
            });
        }

        [Fact]
        public void Total_check_3201_agrees_on_a_balanced_row_and_names_each_difference_otherwise()
        {
            Screen(f =>
            {
                Summary(f, "519900");
                Click(f, "tsmCheck_Single");
                Pick(f, "dgvSettlSummary", "setl_optins", "510000");
                Click(f, "tsmCheck_Single");
            });
            // The balanced 519900 row succeeds. The 510000 row differs in fee (260 against 348)
            // and in count, because the centre holds SETL-SEED-0008 as well.
            Assert.Equal("对总账成功", Messages[0]);
            Assert.StartsWith("对总账失败：医疗费总额不符（医药机构260，中心348）", Messages[1]);
            Assert.EndsWith("结算笔数不符（医药机构1，中心2）", Messages[1]);
        }

        [Fact]
        public void Batch_total_check_logs_each_summary_row_that_disagrees_with_its_particulars()
        {
            Screen(f =>
            {
                Summary(f, "519900");
                Click(f, "btnBatchCheck");
                string log = Field<RichTextBox>(f, "rtbCheckLog").Text.Trim();
                // Only the row that disagrees is logged, once: 510000 with clearing type 11. The
                // batch writes to the log and shows no message.
                Assert.StartsWith("【当前汇总】：险种：310，清算类别：11，清算机构：510000;对总账失败：医疗费总额不符（医药机构260，中心348）", log);
                Assert.Single(log.Split('\n'));
            });
            Assert.Empty(Messages);
        }

        [Fact]
        public void Batch_detail_check_runs_every_summary_row_down_to_the_last()
        {
            // TradeLog rows of 3202 before the run, so the assertion counts exactly one new 3202
            // call per summary row.
            int checks = Sql("select * from MedInsu_Tables.TradeLog where infno = '3202'").Count;
            Screen(f =>
            {
                Summary(f, "510000");
                Click(f, "tsmCheckDetail_Batch");
                DataTable summary = Grid(f, "dgvSettlSummary");
                Assert.Equal(checks + summary.Rows.Count, Sql("select * from MedInsu_Tables.TradeLog where infno = '3202'").Count);
                // The batch starts from a picked 510000 row, yet it ends on the grid's last row,
                // 519900. The centre grid then shows that last row's result.
                Assert.Equal("519900", summary.Rows[summary.Rows.Count - 1]["setl_optins"]);
                Assert.Equal(new[] { "SETL-SEED-0006" }, Column(f, "dgvCenterSettlRec", "setl_id"));
                Assert.Equal("当前所有汇总对明细账成功！", Field<RichTextBox>(f, "rtbCheckLog").Text.Trim());
            });
            Assert.Empty(Messages);
        }

        [Fact]
        public void Detail_check_3202_exports_zips_uploads_checks_downloads_unzips_and_shows_the_centres_result()
        {
            Screen(f =>
            {
                Summary(f, "519900");
                Click(f, "tsmCheckDetail_Single");
                Assert.Empty(Messages);
                Assert.Equal(new[] { "SETL-SEED-0006" }, Column(f, "dgvHisSettlRec", "SettlementID"));
                DataRow r = Grid(f, "dgvCenterSettlRec").Rows.Cast<DataRow>().Single();
                Assert.Equal("SETL-SEED-0006,0,一致,1800", Values(r, "setl_id", "stmt_rslt", "memo", "medfee_sumamt"));
            });
            // Newest first: files[0] is the centre's result and files[1] the upload, whose name
            // without extension names the export's folder and text file.
            var files = Sql("select filename from CtrFile order by rowid desc limit 2");
            string result = (string)files[0]["filename"], upload = (string)files[1]["filename"], stamp = Path.GetFileNameWithoutExtension(upload);
            // the upload carries the export's own name; the centre's result is saved and unpacked under its whole name
            Assert.Equal("SETL-SEED-0006\tMDTRT-SEED-0006\t11000000000000000003\t1800\t1350\t360\t0",
                File.ReadAllText(Path.Combine(Dir, "Download", stamp, stamp + ".txt")).Trim());
            Assert.True(File.Exists(Path.Combine(Dir, "Download", upload)));
            Assert.True(File.Exists(Path.Combine(Dir, "Download", result)));
            Assert.StartsWith("11000000000000000003\tMDTRT-SEED-0006\tSETL-SEED-0006",
                File.ReadAllText(Path.Combine(Dir, "Download", Path.GetFileNameWithoutExtension(result), "result.txt")));
        }

        [Fact]
        public void A_second_detail_check_of_the_same_statement_replaces_the_old_result_under_its_whole_name()
        {
            Screen(f =>
            {
                Summary(f, "519900");
                Click(f, "tsmCheckDetail_Single");
                // Cutting the last four characters drops an extension such as ".zip", which gives
                // the folder the result was unpacked into.
                string name = (string)Newest("CtrFile")["filename"], dir = Path.Combine(Dir, "Download", name.Substring(0, name.Length - 4));
                // A file planted in that folder must be gone after the second check, so the result
                // folder is replaced, not merged, while the file name stays the same.
                File.WriteAllText(Path.Combine(dir, "old.txt"), "");
                Click(f, "tsmCheckDetail_Single");
                Assert.Empty(Messages);
                Assert.Equal(name, (string)Newest("CtrFile")["filename"]);
                Assert.False(File.Exists(Path.Combine(dir, "old.txt")));
                Assert.True(File.Exists(Path.Combine(dir, "result.txt")));
                Assert.Equal(new[] { "SETL-SEED-0006" }, Column(f, "dgvCenterSettlRec", "setl_id"));
            });
        }

        [Fact]
        public void A_sorted_summary_grid_checks_sends_and_logs_the_row_that_is_picked()
        {
            Screen(f =>
            {
                Click(f, "btnQuerySettlSummary");
                var g = Field<DataGridView>(f, "dgvSettlSummary");
                // Sorting descending puts 519900 first, so the grid's row order no longer matches
                // the order the rows were loaded in.
                g.Sort(g.Columns["setl_optins"], ListSortDirection.Descending);
                Pick(f, "dgvSettlSummary", "setl_optins", "519900");
                Click(f, "tsmCheck_Single");
                Click(f, "tsm3202");
                // The input of the newest TradeLog row must carry the picked row's place and fee,
                // not those of another row.
                var sent = JObject.Parse((string)Newest("MedInsu_Tables.TradeLog")["inParam"])["input"]["data"];
                Assert.Equal("519900,1800", Values((JObject)sent, "setl_optins", "medfee_sumamt"));
                Click(f, "tsmCheckDetail_Single");
                Assert.Equal(new[] { "SETL-SEED-0006" }, Column(f, "dgvCenterSettlRec", "setl_id"));
                Click(f, "btnBatchCheck");
                // Batch checking still reaches 510000, the only disagreeing row, after the sort.
                Assert.StartsWith("【当前汇总】：险种：310，清算类别：11，清算机构：510000;", Field<RichTextBox>(f, "rtbCheckLog").Text);
            });
            Assert.Equal(new[] { "对总账成功" }, Messages);
        }

        [Fact]
        public void Checks_before_a_query_or_without_a_grouping_column_prompt_or_do_nothing()
        {
            const string prompt = "对总账失败：请先勾选险种、清算类别、清算机构查询汇总结算信息，并选中一条记录！";
            Screen(f =>
            {
                // Before any query, the single total check prompts, while the batch checks write
                // nothing to the log.
                Click(f, "tsmCheck_Single");
                Click(f, "btnBatchCheck");
                Click(f, "tsmCheckDetail_Batch");
                Assert.Equal("", Field<RichTextBox>(f, "rtbCheckLog").Text);
                // With item 1 of the grouping set unchecked, the summary's 险种 is empty in the log,
                // so the single check prompts again and the batch logs that prompt for the row.
                Field<Sunny.UI.UICheckBoxGroup>(f, "cbgGroupSet").SetItemCheckState(1, false);
                Summary(f, "519900");
                Click(f, "tsmCheck_Single");
                Click(f, "btnBatchCheck");
                Assert.StartsWith("【当前汇总】：险种：，清算类别：11，清算机构：510000;" + prompt, Field<RichTextBox>(f, "rtbCheckLog").Text);
            });
            // The batch check logs the prompt rather than showing it, so only the two single
            // checks add messages.
            Assert.Equal(new[] { prompt, prompt }, Messages);
        }

        [Fact]
        public void His_records_lists_the_settlements_behind_a_summary_row()
        {
            Screen(f =>
            {
                Summary(f, "510000");
                Click(f, "tsmHisRecord");
                // Only SETL-SEED-0007 lies behind the 510000 row on the HIS side.
                Assert.Equal(new[] { "SETL-SEED-0007" }, Column(f, "dgvHisSettlRec", "SettlementID"));
            });
        }

        [Fact]
        public void Compare_marks_the_centres_settlement_that_the_HIS_lacks()
        {
            Screen(f =>
            {
                Summary(f, "510000");
                Click(f, "tsmCheckDetail_Single");
                // The centre's detail for 510000 has one settlement more than the HIS, and the
                // compare step paints only that row red and logs its id.
                Assert.Equal(new[] { "SETL-SEED-0007", "SETL-SEED-0008" }, Column(f, "dgvCenterSettlRec", "setl_id"));
                Click(f, "tsmAICheck");
                Assert.Equal("中心结算ID:SETL-SEED-0008在HIS明细中未找到数据！", Field<RichTextBox>(f, "rtbCheckDetailLog").Text.Trim());
                var red = Field<DataGridView>(f, "dgvCenterSettlRec").Rows.Cast<DataGridViewRow>().Where(r => r.DefaultCellStyle.BackColor == Color.Red);
                Assert.Equal("SETL-SEED-0008", red.Single().Cells["setl_id"].Value);
                Assert.DoesNotContain(Field<DataGridView>(f, "dgvHisSettlRec").Rows.Cast<DataGridViewRow>(), r => r.DefaultCellStyle.BackColor == Color.Red);
            });
        }

        /// <summary>Page 2: last month's clearing summary (local places, or the other places), its inpatient row applied for.</summary>
        [Theory]
        [InlineData(2, 1800, 1, "清算成功", "3203", 0)]
        [InlineData(1, 2000, 2, "异地清算成功", "S3203", 1)]
        public void Clearing_summary_and_application(int placeFlag, int sumamt, int psntime, string message, string infno, int othPlcFlag)
        {
            Screen(f =>
            {
                Page(f, "tabPage2");
                Field<ComboBox>(f, "cbOtherPlaceFlag").SelectedIndex = placeFlag;
                Field<ComboBox>(f, "cbClrType_2").SelectedValue = "21";
                Field<ComboBox>(f, "cbClrWay_2").SelectedValue = "1";
                Click(f, "btnQueryClrSum");
                DataRow r = Pick(f, "dgvClearingSum", "clr_type", "21");
                Assert.Equal(1, Grid(f, "dgvClearingSum").Rows.Count);
                Assert.Equal(sumamt + "," + psntime, Values(r, "medfee_sumamt", "psntime"));
                Click(f, "tmsClearing_2");
            });
            Assert.Equal(new[] { message }, Messages);
            JObject rec = Newest("MedInsu_Tables.ClearingRecord");
            // The platform's ClearingRecord and the centre's CtrClr are joined through ApplyID =
            // clr_appy_evt_id; both must hold last month as yyyyMM and be valid.
            var ctr = (JObject)Sql("select * from CtrClr where clr_appy_evt_id='" + rec["ApplyID"] + "'").Single();
            string ym = LastMonth.ToString("yyyyMM");
            Assert.Equal($"{infno},21,{ym},1", Values(ctr, "infno", "clr_type", "data_ym", "valid"));
            Assert.Equal($"21,1,{ym},{psntime},{othPlcFlag},1", Values(rec, "ClrType", "ClrWay", "ClearYearMonth", "PersonTime", "OthPlcFlag", "ValidFlag"));
        }

        [Fact]
        public void Clearing_records_by_either_time_and_cancel_3204_then_a_second_cancel_is_refused()
        {
            string id = null;
            Screen(f =>
            {
                Page(f, "tabPage2");
                Field<ComboBox>(f, "cbOtherPlaceFlag").SelectedIndex = 2;
                Click(f, "btnQueryClrSum");
                Pick(f, "dgvClearingSum", "clr_type", "11");
                Click(f, "tmsClearing_2");
                id = (string)Newest("MedInsu_Tables.ClearingRecord")["ApplyID"];

                Page(f, "tabPage3");
                Click(f, "btnQueryClearing");
                Assert.Contains(id, Column(f, "dgvClearingData", "ApplyID"));
                // The second time mode queries by the range set below: the 1st of last month to
                // LastMonth + 1 month - 1 day, the last day of that month.
                Field<Sunny.UI.UIRadioButtonGroup>(f, "rbgTimeWay").SelectedIndex = 1;
                Field<DateTimePicker>(f, "dpST_3").Value = LastMonth;
                Field<DateTimePicker>(f, "dpED_3").Value = LastMonth.AddMonths(1).AddDays(-1);
                Click(f, "btnQueryClearing");
                Pick(f, "dgvClearingData", "ApplyID", id);
                Click(f, "btnCancleClearing");
                // The second cancel of the same application must be refused by the centre with the
                // application's id in the message.
                Click(f, "btnCancleClearing");
            });
            Assert.Equal(new[] { "清算成功", "撤销清算成功", "撤销清算失败：清算申请不存在或已撤销：" + id }, Messages);
            // After cancelling, the centre marks the application 0 and the platform marks its
            // record -1.
            Assert.Equal(0L, (long)Sql("select valid from CtrClr where clr_appy_evt_id='" + id + "'")[0]["valid"]);
            Assert.Equal(-1L, (long)Sql("select ValidFlag from MedInsu_Tables.ClearingRecord where ApplyID='" + id + "'")[0]["ValidFlag"]);
        }

        [Fact]
        public void Other_place_list_and_single_check_S3501()
        {
            Screen(f =>
            {
                Page(f, "tabPage10");
                Click(f, "uiButton3");
                // The list shows the four other-place settlements of the seed; single checks on
                // any two of them each succeed.
                Assert.Equal(new[] { "SETL-SEED-0002", "SETL-SEED-0003", "SETL-SEED-0004", "SETL-SEED-0005" }, Column(f, "dgvOthCheck", "SettlementID"));
                Pick(f, "dgvOthCheck", "SettlementID", "SETL-SEED-0003");
                Click(f, "tsmOthPlcCheck");
                Pick(f, "dgvOthCheck", "SettlementID", "SETL-SEED-0005");
                Click(f, "tsmOthPlcCheck");
            });
            Assert.Equal(new[] { "对账成功", "对账成功" }, Messages);
        }

        [Fact]
        public void Other_place_batch_check_S3501_runs_every_listed_row()
        {
            Screen(f =>
            {
                Page(f, "tabPage10");
                Click(f, "uiButton3");
                var log = Field<RichTextBox>(f, "rtbOthCheckResultRecord");
                int writer = 0;
                // TextChanged records which thread wrote the log. The loop pumps messages for up
                // to 30 seconds, because the batch may finish after the click returns.
                log.TextChanged += (s, e) => writer = Thread.CurrentThread.ManagedThreadId;
                Click(f, "uiButton2");
                for (DateTime end = DateTime.Now.AddSeconds(30); log.Text == "" && DateTime.Now < end; ) Application.DoEvents();
                Assert.Equal("当前所有人员对账成功！", log.Text.Trim());
                // The log must be written on the test's own thread, the one that owns the form.
                Assert.Equal(Thread.CurrentThread.ManagedThreadId, writer);
                // Row 3 is the last of the four listed rows, so the batch walked down to it.
                Assert.Equal(3, Field<DataGridView>(f, "dgvOthCheck").CurrentRow.Index);
            });
        }
    }
}
