/*
 * Drives VelreniaSession against the sample data file and checks what its events deliver:
 * connection states, announcements, commodity, continuous, quotation and history answers, and the
 * static price helpers. The helpers read a response right after the request returns, so these
 * tests rely on each answer being raised during the request call. xUnit builds a new instance for
 * each test, so the recorded lists start empty every time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IxtaNia;
using Xunit;

namespace IxtaNia.Tests
{
    /// <summary>
    /// 經由 stubs/velrenia 的替代原生程式庫與 sample.txt 測試 VelreniaSession
    /// </summary>
    public class VelreniaSessionTests
    {
        /// <summary>
        /// The sample file is resolved next to the test binaries, independent of the working
        /// directory.
        /// </summary>
        static readonly string Sample = Path.Combine(AppContext.BaseDirectory, "sample.txt");

        /// <summary>
        /// Filled by the handlers that Create attaches; tests clear them before the step they
        /// check.
        /// </summary>
        readonly List<ConnectionState> states = new List<ConnectionState>();
        readonly List<Tuple<Quotation, QuotationState>> quotations = new List<Tuple<Quotation, QuotationState>>();

        /// <summary>
        /// Initial is asserted for each session, and the handlers are attached before any call so
        /// no event is missed.
        /// </summary>
        VelreniaSession Create(bool autoReconnect, bool keepSubscribe)
        {
            Assert.True(VelreniaSession.Initial());
            VelreniaSession session = new VelreniaSession(autoReconnect, keepSubscribe);
            session.OnConnectionState += (state, description) => states.Add(state);
            session.OnQuotationChange += (quotation, state) => quotations.Add(Tuple.Create(quotation, state));
            return session;
        }

        /// <summary>
        /// Logs in with auto reconnect and kept subscriptions on; a file argument replaces the
        /// sample data.
        /// </summary>
        VelreniaSession Open(string file = null)
        {
            VelreniaSession session = Create(true, true);
            Assert.True(session.Start(file ?? Sample, "demo", "secret", "test", "1.0.0.0"));
            return session;
        }

        /// <summary>
        /// response stays null unless OnCommodityResponse fires before RequestCommodity returns.
        /// Each call adds one more handler to the session.
        /// </summary>
        static CommodityResponse RequestCommodity(VelreniaSession session, string exchange, string root)
        {
            CommodityResponse response = null;
            session.OnCommodityResponse += (rid, r) => response = r;
            Assert.True(session.RequestCommodity(1, exchange, root, ""));
            return response;
        }

        [Fact]
        public void StartDeliversAnnouncementsAndCloseDisconnects()
        {
            VelreniaSession session = Create(true, true);
            AnnounceLoginList logins = null;
            AnnounceCommonList commons = null;
            session.OnAnnounceLogin += list => logins = list;
            session.OnAnnounceCommon += list => commons = list;

            // Start raises only Connected and delivers both announcement events; the login list
            // also carries the two common entries.
            Assert.True(session.Start(Sample, "demo", "secret", "test", "1.0.0.0"));
            Assert.Equal(new[] { ConnectionState.Connected }, states);
            Assert.Equal(2, logins.AnnounceLogins.Count);
            Assert.True(logins.AnnounceLogins[0].IsWarningVersion);
            Assert.Equal("https://download.example.com/x86/trade.zip", logins.AnnounceLogins[0].TradeDownLoad(false));
            Assert.Equal(2, logins.AnnounceCommons.Count);
            Assert.Equal("行情延遲", commons.AnnounceCommons[1].Title);
            Assert.True(commons.AnnounceCommons[1].IsUrgent);
            // IpList echoes the data file path passed to Start.
            Assert.Equal(Sample, session.IpList());

            Assert.True(session.Close());
            Assert.Equal(ConnectionState.Disconnected, states.Last());
        }

        [Fact]
        public void StartWithoutPasswordFails()
        {
            VelreniaSession session = Create(true, true);
            // An empty password makes Start return false, raises LoginFailed and leaves a message
            // that names the password.
            Assert.False(session.Start(Sample, "demo", "", "test", "1.0.0.0"));
            Assert.Equal(new[] { ConnectionState.LoginFailed }, states);
            Assert.Contains("password", session.LastErrorMessage);
        }

        [Fact]
        public void ErrorCloseReconnectsAndResendsKeptSubscriptions()
        {
            VelreniaSession session = Open();
            Assert.True(session.Subscribe("TAIFEX", "TXFL6", QuotationType.All));
            states.Clear();
            quotations.Clear();

            // With auto reconnect on, the error close is followed at once by a reconnect, and the
            // kept subscription is resent as one quote flagged both Snapshot and Reconnect.
            Assert.True(session.DoErrorClose());
            Assert.Equal(new[] { ConnectionState.Disconnected, ConnectionState.Connected }, states);
            Assert.Equal("TXFL6", quotations.Single().Item1.Commodity.Code);
            Assert.Equal(QuotationState.Snapshot | QuotationState.Reconnect, quotations.Single().Item2);

            states.Clear();
            // With auto reconnect off, the session stays down and a new subscription is refused;
            // only an explicit Reconnect restores the connection.
            Assert.True(session.AutoReconnect(false));
            Assert.True(session.DoErrorClose());
            Assert.Equal(new[] { ConnectionState.Disconnected }, states);
            Assert.False(session.Subscribe("TAIFEX", "TXFA7", QuotationType.All));
            Assert.True(session.Reconnect());
            Assert.Equal(ConnectionState.Connected, states.Last());
        }

        [Fact]
        public void CommodityRequestDecodesExchangesRootsAndCommodities()
        {
            VelreniaSession session = Open();
            // Empty exchange and root return the whole sample: one exchange, with the roots listed
            // TXF first and then TXO.
            CommodityResponse response = RequestCommodity(session, "", "");
            Assert.Equal(0, response.ErrorCode);
            Assert.Equal("臺灣期貨交易所", response.Exchanges.Single().Name);
            Assert.Equal(ExchOrderType.Limit, response.Exchanges.Single().OrderType);

            CommodityRoot txf = response.CommodityRoots[0], txo = response.CommodityRoots[1];
            Assert.Equal(new[] { "525,825", "900,1740" }, txf.TradeSessions.Select(t => t.ToString()));
            Assert.Equal("臺指選擇權", txo.Name);
            Assert.Equal(5, txo.PriceScales.Length);
            Assert.Equal("10<=V<50 1x0.5(1/2)", txo.PriceScales[1].ToString());

            Commodity future = response.Commoditys.Single(c => c.Code == "TXFL6");
            Assert.Equal(new DateTime(2026, 12, 16), future.ExpireDate);
            Assert.Equal(CommodityCategory.Future, future.Category);
            Commodity put = response.Commoditys.Single(c => c.Code == "TXO23000X6");
            Assert.Equal(23000, put.StrikePrice);
            Assert.Equal(CommodityCategoryCondition.Put, put.CategoryCondition);
            Assert.Equal("臺指選擇權 23000 賣權 2026/12", put.Name);

            // An unknown exchange still gets an answer, with error code -4, a message naming the
            // exchange and no commodities.
            CommodityResponse unknown = RequestCommodity(session, "NOPE", "");
            Assert.Equal(-4, unknown.ErrorCode);
            Assert.Contains("NOPE", unknown.ErrorMessage);
            Assert.Empty(unknown.Commoditys);
        }

        [Fact]
        public void ContinuousPutsTheNearestMonthFirst()
        {
            VelreniaSession session = Open();
            uint id = 0;
            ContinuousResponse response = null;
            session.OnContinuousResponse += (rid, r) => { id = rid; response = r; };
            // The request id comes back with the answer. The nearest month leads the list, and
            // ContinuousCode returns that same code.
            Assert.True(session.RequestContinuous(3, "TAIFEX", "TXF"));
            Assert.Equal(3u, id);
            Assert.Equal(new[] { "TXFL6", "TXFA7" }, response.Commoditys.Select(c => c.Code));
            Assert.Equal("TXFL6", session.ContinuousCode("TAIFEX", "TXF"));
        }

        [Fact]
        public void SubscribeSendsOneSnapshotWithTheBasicQuote()
        {
            VelreniaSession session = Open();
            // A subscription brings exactly one snapshot, whose basic quote marks the reference
            // price among its set columns.
            Assert.True(session.Subscribe("TAIFEX", "TXFL6", QuotationType.All));
            Quotation quotation = quotations.Single().Item1;
            Assert.Equal(QuotationState.Snapshot, quotations.Single().Item2);
            Assert.Equal("TAIFEX", quotation.Exchange.Abbr);
            Assert.Equal(TradeSessionState.Open, quotation.Basic.TsState);
            Assert.Equal(20261211, quotation.Basic.TradingDay);
            Assert.Equal(25300, quotation.Basic.UpperLimitPrice);
            Assert.Equal(23000, quotation.Basic.ReferencePrice);
            Assert.True(quotation.Basic._flag.Flag.HasFlag(QuotColumnBasic.ReferencePrice));

            // Subscribing the same code again succeeds without a second snapshot. Subscribing an
            // unknown code, or unsubscribing a code never subscribed, returns false.
            Assert.True(session.Subscribe("TAIFEX", "TXFL6", QuotationType.All));
            Assert.Single(quotations);
            Assert.False(session.Subscribe("TAIFEX", "NOPE", QuotationType.All));
            Assert.False(session.Unsubscribe("TAIFEX", "TXFA7", QuotationType.All));
            Assert.True(session.Unsubscribe("TAIFEX", "TXFL6", QuotationType.All));
        }

        [Fact]
        public void RequestQuotationAnswersTheKnownCodes()
        {
            VelreniaSession session = Open();
            QuotationResponse response = null;
            session.OnQuotationResponse += (rid, r) => response = r;
            // Unknown codes in the list are dropped without an error, and the known ones keep
            // their order.
            Assert.True(session.RequestQuotation(5, "TAIFEX", "TXFL6,NOPE,TXO23000L6"));
            Assert.Equal(0, response.ErrorCode);
            Assert.Equal(new[] { "TXFL6", "TXO23000L6" }, response.Quotations.Select(q => q.Commodity.Code));
            Assert.Equal(0.1, response.Quotations[1].Basic.LowerLimitPrice);
        }

        [Fact]
        public void HistoryRequestAnswersItsHeader()
        {
            VelreniaSession session = Open();
            uint id = 0;
            HistoryResponse response = null;
            session.OnHistoryResponse += (rid, r) => { id = rid; response = r; };
            // Only the header is answered, so Count is 0, and the id 9 comes back with it.
            Assert.True(session.RequestHistory(9, "TAIFEX", "TXFL6", DataType.Candlestick, DockMode.Minute, 1, true, Condition.Range, 20261201, 0, 20261211, 0));
            Assert.Equal(9u, id);
            Assert.Equal(0, response.ErrorCode);
            Assert.Equal(ResponseDataType.Candlestick, response.RespDataType);
            Assert.Equal(0u, response.Count);
            Assert.True(session.UnsubscribeHistory(9));

            // A request for an unknown commodity is still accepted; its failure arrives in the
            // response as -4. Unsubscribing an id that was never requested returns false.
            Assert.True(session.RequestHistory(10, "TAIFEX", "NOPE", DataType.Tick, DockMode.Day, 1, false, Condition.Range, 0, 0, 0, 0));
            Assert.Equal(-4, response.ErrorCode);
            Assert.Contains("NOPE", response.ErrorMessage);
            Assert.False(session.UnsubscribeHistory(99));
        }

        /// <summary>
        /// NoInlining keeps the session and the original root inside this method's frame. Once the
        /// method returns, the caller's GC.Collect can reclaim them while the copy is still in use.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        CommodityRoot SerializedCopy(string root)
        {
            DataContractSerializer serializer = new DataContractSerializer(typeof(CommodityRoot));
            MemoryStream stream = new MemoryStream();
            serializer.WriteObject(stream, RequestCommodity(Open(), "TAIFEX", root).CommodityRoots.Single());
            stream.Position = 0;
            return (CommodityRoot)serializer.ReadObject(stream);
        }

        [Fact]
        public void PriceScalesFollowTheOptionLadder()
        {
            CommodityRoot txo = RequestCommodity(Open(), "TAIFEX", "TXO").CommodityRoots.Single();
            // 9.9 and 10 print as 9.9 and 10.0, and a negative price fails and yields null.
            Assert.Equal("9.9", VelreniaSession.PriceString(txo, 9.9));
            Assert.Equal("10.0", VelreniaSession.PriceString(txo, 10));
            Assert.Null(VelreniaSession.PriceString(txo, -1));

            Assert.True(VelreniaSession.StringPrice(txo, "10.5", out double price));
            Assert.Equal(10.5, price);
            Assert.False(VelreniaSession.StringPrice(txo, "10.5x", out price));

            // Three ticks up from 9.8 pass 9.9 and 10.0 to reach 10.5, because the tick grows at
            // 10. Two ticks down from 10.5 land on 9.9.
            price = 9.8;
            Assert.True(VelreniaSession.PriceScaleOffset(txo, ref price, 3));
            Assert.Equal(10.5, price);
            Assert.True(VelreniaSession.PriceScaleOffset(txo, ref price, -2));
            Assert.Equal(9.9, price);

            // Both limits are included, and a negative lower limit makes either helper return
            // null.
            Assert.Equal(new[] { 9.8, 9.9, 10, 10.5, 11 }, VelreniaSession.PriceScaleValues(txo, 9.8, 11));
            Assert.Equal(new[] { "9.8", "9.9", "10.0", "10.5", "11.0" }, VelreniaSession.PriceScaleStrings(txo, 9.8, 11));
            Assert.Null(VelreniaSession.PriceScaleValues(txo, -1, 11));
            Assert.Null(VelreniaSession.PriceScaleStrings(txo, -1, 11));

            // The copy made through DataContractSerializer must still produce the same ladder
            // after a full collection.
            CommodityRoot copy = SerializedCopy("TXO");
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.Equal(new[] { 9.8, 9.9, 10, 10.5, 11 }, VelreniaSession.PriceScaleValues(copy, 9.8, 11));
        }

        [Fact]
        public void PriceStringGrowsItsBufferForLongPrices()
        {
            string file = Path.Combine(Path.GetTempPath(), "velrenia-" + Guid.NewGuid() + ".txt");
            // A data file with one exchange and one root, written only for this test.
            File.WriteAllText(file, "E\tBIG\tBig\t1\nR\tBIG\tB\tBig\t1\t1\tUSD\t1\t0\t0\t0\t\t0:0:0:1:1:1\n");
            CommodityRoot root = RequestCommodity(Open(file), "BIG", "B").CommodityRoots.Single();
            File.Delete(file);
            // 1e40 prints to more than 32 characters, so PriceString must take its grow-and-retry
            // path, and parsing the text back gives the same value.
            string text = VelreniaSession.PriceString(root, 1e40);
            Assert.True(text.Length > 32);
            Assert.Equal(1e40, double.Parse(text));
        }
    }
}
