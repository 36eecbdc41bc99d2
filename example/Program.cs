/*
 * Runs a console walkthrough of a quotation session: it loads the native library, logs in with the
 * three arguments, prints announcements, requests the commodity list, subscribes to one continuous
 * contract and prints a few price steps before closing. The event handlers print what arrives and
 * signal one shared AutoResetEvent. Main waits on that event, with a ten-second limit, after each
 * request. Exit code 2 means wrong arguments, 1 means the library failed to start or the login
 * failed, and 0 means the full run completed.
 */
using System;
using System.Linq;
using System.Threading;
using IxtaNia;

namespace Example
{
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.WriteLine("usage: example <data file> <id> <password>");
                return 2;
            }
            // Initial must succeed before any session is built, and every later exit path,
            // including a failed login, pairs it with Terminal.
            if (!VelreniaSession.Initial())
                return 1;
            string version = typeof(Program).Assembly.GetName().Version.ToString();
            // Starts empty, so the length check below skips the price section when no commodity
            // response arrives in time.
            CommodityRoot[] roots = new CommodityRoot[0];
            // Shared by the commodity and quotation handlers. An AutoResetEvent stays set until a
            // wait consumes it, so a response raised before WaitOne is reached still releases the
            // wait at once.
            AutoResetEvent answered = new AutoResetEvent(false);
            VelreniaSession session = new VelreniaSession(true, true);
            session.OnConnectionState += (state, description) => Console.WriteLine("連線狀態: {0} ({1})", state, description);
            // QuoteDownLoad picks the 64-bit or x86 download link to match the running process.
            session.OnAnnounceLogin += list =>
            {
                foreach (AnnounceLogin ann in list.AnnounceLogins)
                    Console.WriteLine("登入公告: {0} [{1}] 版號 {2} 警告 {3} 下載 {4}: {5}", ann.Title, ann.Condition, ann.Version, ann.IsWarningVersion, ann.QuoteDownLoad(Environment.Is64BitProcess), ann.Text);
            };
            // chkVersion reports whether the announcement's version range covers this assembly's
            // version.
            session.OnAnnounceCommon += list =>
            {
                foreach (AnnounceCommon ann in list.AnnounceCommons)
                    Console.WriteLine("一般公告: {0} {1} {2} 緊急 {3} 適用 {4} {5}: {6}", ann.Title, ann.Date, ann.Time, ann.IsUrgent, version, ann.chkVersion(version), ann.Text);
            };
            session.OnCommodityResponse += (rid, response) =>
            {
                foreach (Exchange exchange in response.Exchanges)
                    Console.WriteLine("交易所: {0}", exchange);
                foreach (CommodityRoot root in response.CommodityRoots)
                    Console.WriteLine("商品根: {0} 時段 {1} 價位 {2}", root, string.Join(" ", root.TradeSessions.Select(t => t.ToString())), string.Join(" ", root.PriceScales.Select(p => p.ToString())));
                foreach (Commodity commodity in response.Commoditys)
                    Console.WriteLine("商品: {0} {1} {2:yyyy/MM/dd} {3} {4}", commodity, commodity.DeliveryYM, commodity.ExpireDate, commodity.StrikePrice, commodity.CategoryCondition);
                // The roots are stored before Set, so Main never reads them before they are
                // assigned.
                roots = response.CommodityRoots;
                answered.Set();
            };
            session.OnQuotationChange += (quotation, state) =>
            {
                Console.WriteLine("行情: {0} {1} 交易日 {2} 漲停 {3} 跌停 {4} 昨收 {5} 參考 {6}", quotation.Commodity.Code, state, quotation.Basic.TradingDay,
                    quotation.Basic.UpperLimitPrice, quotation.Basic.LowerLimitPrice, quotation.Basic.PreClosePrice, quotation.Basic.ReferencePrice);
                answered.Set();
            };

            if (!session.Start(args[0], args[1], args[2], "example", version))
            {
                Console.WriteLine("登入失敗: {0}", session.LastErrorMessage);
                VelreniaSession.Terminal();
                return 1;
            }
            // Request id 1 with empty filters; a false return skips the wait.
            if (session.RequestCommodity(1, "", "", ""))
                answered.WaitOne(TimeSpan.FromSeconds(10));
            if (roots.Length > 0)
            {
                // Subscribes to the near-month code of the first root, with every quotation type.
                if (session.Subscribe(roots[0].ExchangeAbbr, session.ContinuousCode(roots[0].ExchangeAbbr, roots[0].Abbr), QuotationType.All))
                    answered.WaitOne(TimeSpan.FromSeconds(10));
                CommodityRoot last = roots[roots.Length - 1];
                // Starts at the top of the first price band and steps two ticks down. On a ladder
                // with 0.1 ticks below 10 and 0.5 ticks from 10, a ScopeMax of 10 becomes 9.8.
                double price = last.PriceScales[0].ScopeMax;
                VelreniaSession.PriceScaleOffset(last, ref price, -2);
                Console.Write("{0} 價位:", last.Abbr);
                // The offset sits in the loop's increment, so the first price printed is the one
                // already moved down. The example ladder prints 9.8 9.9 10.0 10.5 11.0, crossing
                // the band edge.
                for (int i = 0; i < 5; i++, VelreniaSession.PriceScaleOffset(last, ref price, 1))
                    Console.Write(" {0}", VelreniaSession.PriceString(last, price));
                Console.WriteLine();
            }
            // The connection is closed before Terminal releases the library.
            session.Close();
            VelreniaSession.Terminal();
            return 0;
        }
    }
}
