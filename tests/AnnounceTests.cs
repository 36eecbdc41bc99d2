/*
 * Checks the announcement parsers. Text in both list formats must parse and write back unchanged,
 * version ranges and grade lists must match as expected, and urgency and login conditions must be
 * read correctly. A list built from native pointers with no fields set must apply to everyone.
 * Each input is built by hand, so no connection is needed.
 */
using System;
using System.Runtime.InteropServices;
using IxtaNia;
using Xunit;

namespace IxtaNia.Tests
{
    public class AnnounceTests
    {
        /// <summary>
        /// Builds a one-entry common list: the C prefix, then title, date, time, version, grades
        /// and body separated by tabs, ending in a newline.
        /// </summary>
        static AnnounceCommon Common(string version, string grades = "", string date = "20261230", string time = "1500")
        {
            AnnounceCommonList list = new AnnounceCommonList();
            list.FormString("C\x01休市\t" + date + "\t" + time + "\t" + version + "\t" + grades + "\t內容\n");
            return list.AnnounceCommons[0];
        }

        [Fact]
        public void CommonListTextGoesBothWays()
        {
            // The second line has no prefix and continues the same list, giving two entries.
            // ToString must rebuild the exact input.
            string text = "C\x01休市\t20261230\t1500\t1.0.*.*~\tA,B\t元旦休市\n緊急\t\t\t\t\t行情延遲\n";
            AnnounceCommonList list = new AnnounceCommonList();
            list.FormString(text);
            Assert.Equal(2, list.AnnounceCommons.Count);
            Assert.Equal("1.0.*.*~", list.AnnounceCommons[0].Version);
            Assert.Equal("行情延遲", list.AnnounceCommons[1].Text);
            Assert.Equal(text, list.ToString());

            AnnounceCommonList wrong = new AnnounceCommonList();
            // Text with the wrong leading letter yields no entries.
            wrong.FormString("L\x01休市\t20261230\t1500\t\t\t元旦休市\n");
            Assert.Empty(wrong.AnnounceCommons);
        }

        [Fact]
        public void LoginListTextGoesBothWays()
        {
            // After the L prefix, each login line has ten tab-separated fields. The next line
            // starts without a letter and switches to common entries, so one of each is parsed.
            string text = "L\x01更新\t版號警告\t20261231\t1.0.0.0~1.2.*.*\tA\tq64\tt64\tq86\tt86\t請更新\n\x01休市\t20261230\t1500\t\t\t元旦休市\n";
            AnnounceLoginList list = new AnnounceLoginList();
            list.FormString(text);
            Assert.Single(list.AnnounceLogins);
            Assert.Single(list.AnnounceCommons);
            Assert.Equal("t86", list.AnnounceLogins[0].x86TradeDownLoad);
            Assert.Equal("元旦休市", list.AnnounceCommons[0].Text);
            Assert.Equal(text, list.ToString());

            AnnounceLoginList wrong = new AnnounceLoginList();
            wrong.FormString("C\x01更新\t版號警告\n");
            Assert.Empty(wrong.AnnounceLogins);
        }

        [Fact]
        public void CommonVersionRangeHasWildcardsAndOpenEnds()
        {
            AnnounceCommon range = Common("1.0.*.*~1.2.*.*");
            Assert.True(range.chkVersion("1.0.9.9"));
            Assert.True(range.chkVersion("1.2.0.0"));
            Assert.False(range.chkVersion("0.9.0.0"));
            Assert.False(range.chkVersion("1.3.0.0"));

            Assert.True(Common("1.*.3.0~").chkVersion("9.0.0.0"));
            Assert.False(Common("1.*.3.0~").chkVersion("1.5.2.0"));
            // A missing side leaves that end open, and an empty version matches every version.
            Assert.True(Common("~2.0.0.0").chkVersion("0.1.0.0"));
            Assert.False(Common("~2.0.0.0").chkVersion("2.0.0.1"));
            Assert.True(Common("").chkVersion("5.0.0.0"));
        }

        [Fact]
        public void CommonGradesAndUrgency()
        {
            // Grades form a comma list matched by item, and an empty list matches any grade.
            Assert.True(Common("", "A,B").chkGrades("B"));
            Assert.False(Common("", "A,B").chkGrades("C"));
            Assert.True(Common("", "").chkGrades("C"));

            // An entry with neither date nor time is urgent; one with a date is not, even without
            // a time.
            Assert.True(Common("", "", "", "").IsUrgent);
            Assert.False(Common("", "", "20261230", "").IsUrgent);
        }

        [Fact]
        public void CommonWithoutVersionGradesDateAndTimePointersAppliesToAllAndIsUrgent()
        {
            // One record of six pointer-sized slots, all zero, for the pointer-reading
            // constructor.
            IntPtr block = Marshal.AllocHGlobal(6 * IntPtr.Size);
            for (int i = 0; i < 6; i++)
                Marshal.WriteIntPtr(block, i * IntPtr.Size, IntPtr.Zero);
            AnnounceCommon common = new AnnounceCommonList(1, block).AnnounceCommons[0];
            // The asserts run after the block is freed, so the entry must already hold everything
            // it reports.
            Marshal.FreeHGlobal(block);
            Assert.True(common.chkVersion("1.0.0.0"));
            Assert.True(common.chkGrades("A"));
            Assert.True(common.IsUrgent);
        }

        [Fact]
        public void LoginVersionConditionAndDownloadsByArchitecture()
        {
            AnnounceLoginList list = new AnnounceLoginList();
            // The condition text decides which flag is set, and each login line carries four
            // download fields.
            list.FormString("L\x01舊版\t版號拒絕\t\t\t\tq64\tt64\tq86\tt86\t\n警告\t版號警告\t\t\t\t\t\t\t\t\n");
            AnnounceLogin old = list.AnnounceLogins[0], warning = list.AnnounceLogins[1];
            Assert.True(old.IsOldVersion);
            Assert.False(old.IsWarningVersion);
            Assert.True(warning.IsWarningVersion);
            Assert.False(warning.IsOldVersion);

            // true picks the 64-bit links and false the x86 ones.
            Assert.Equal("q64", old.QuoteDownLoad(true));
            Assert.Equal("q86", old.QuoteDownLoad(false));
            Assert.Equal("t64", old.TradeDownLoad(true));
            Assert.Equal("t86", old.TradeDownLoad(false));
        }
    }
}
