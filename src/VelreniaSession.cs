/*
 * Wraps one native market-data connection. The constructor fills a listener with callbacks,
 * creates the connection and keeps its handle, and every instance member passes that handle to the
 * matching ApiEntry function. Native callbacks are wrapped in managed response objects and raised
 * as events, so answers to requests and subscriptions arrive through events rather than return
 * values. Native result codes are reduced to bool, and the reason for a failure is read from
 * LastErrorMessage. The static price helpers need no connection and work only from a commodity
 * root's price-scale table.
 */
using System;
using System.Runtime.InteropServices;

namespace IxtaNia
{
    /// <summary>
    /// 行情連線,包裝 ApiEntry 並將回呼函式轉為事件。
    /// </summary>
    public class VelreniaSession
    {
        /// <summary>
        /// Connection identifier returned at construction; every instance member passes it back to
        /// the native side.
        /// </summary>
        private Int32 handle_;
        /// <summary>
        /// 保留回呼函式,避免被回收
        /// </summary>
        private ApiEntry.mdca_listener listener_;

        /// <summary>
        /// Handlers may be added after construction, because each callback reads the event only
        /// when it fires. A callback with no handler attached is dropped.
        /// </summary>
        public event Action<ConnectionState, string> OnConnectionState;
        public event Action<Quotation, QuotationState> OnQuotationChange;
        public event Action<uint, QuotationResponse> OnQuotationResponse;
        public event Action<uint, HistoryResponse> OnHistoryResponse;
        public event Action<uint, CommodityResponse> OnCommodityResponse;
        public event Action<uint, ContinuousResponse> OnContinuousResponse;
        public event Action<AnnounceLoginList> OnAnnounceLogin;
        public event Action<AnnounceCommonList> OnAnnounceCommon;

        /// <summary>
        /// The &amp;&amp; stops before mdca_initial when the compatibility check fails, so an
        /// incompatible library is never initialised.
        /// </summary>
        public static bool Initial()
        {
            return ApiEntry.IsCompatibility() && ApiEntry.mdca_initial();
        }

        public static bool Terminal()
        {
            return ApiEntry.mdca_terminal();
        }

        public VelreniaSession(bool autoReconnect, bool keepSubscribe)
        {
            // Each lambda ignores the native handle argument and wraps the raw pointer in its
            // managed type before raising the event.
            listener_.connection_state = (handle, state, description) => OnConnectionState?.Invoke(state, description);
            listener_.quotation_change = (handle, cpQuotation, state) => OnQuotationChange?.Invoke(new Quotation(cpQuotation), state);
            // History callbacks carry a pointer to the original request argument instead of a
            // request id, so the id set in RequestHistory is read back from that structure.
            listener_.history_response = (handle, argument, response) => OnHistoryResponse?.Invoke(((Mdcs_RequestArgument)Marshal.PtrToStructure(argument, typeof(Mdcs_RequestArgument))).RequestId, new HistoryResponse(response));
            listener_.quotation_response = (handle, rid, response) => OnQuotationResponse?.Invoke(rid, new QuotationResponse(response));
            listener_.commodity_response = (handle, rid, response) => OnCommodityResponse?.Invoke(rid, new CommodityResponse(response));
            listener_.continuous_response = (handle, rid, response) => OnContinuousResponse?.Invoke(rid, new ContinuousResponse(response));
            // The login callback receives both login entries and common announcements, and one
            // AnnounceLoginList holds both.
            listener_.announce_login = (handle, login_count, annLogins, comm_count, annComms) => OnAnnounceLogin?.Invoke(new AnnounceLoginList(login_count, annLogins, comm_count, annComms));
            listener_.announce_common = (handle, count, annComms) => OnAnnounceCommon?.Invoke(new AnnounceCommonList(count, annComms));
            // The listener is passed as a copy, so all eight delegates must be set before this
            // call.
            handle_ = ApiEntry.mdca_connection_create(listener_, autoReconnect, keepSubscribe);
        }

        /// <summary>
        /// 最後一次錯誤的原因
        /// </summary>
        public string LastErrorMessage
        {
            get { return ApiEntry.mdca_get_last_errmsg(handle_); }
        }

        public bool Start(string domain, string id, string password, string svcid, string ver)
        {
            // Any result at or above Result.Success counts as success. The first argument is the
            // connection target; Program and the tests pass a data file path there.
            return ApiEntry.mdca_connection_start(handle_, domain, id, password, svcid, ver) >= Result.Success;
        }

        public bool Close()
        {
            return ApiEntry.mdca_connection_close(handle_) >= Result.Success;
        }

        public bool AutoReconnect(bool autoReconnect)
        {
            return ApiEntry.mdca_connection_autoreconnect(handle_, autoReconnect) >= Result.Success;
        }

        public bool Reconnect()
        {
            return ApiEntry.mdca_connection_reconnect(handle_) >= Result.Success;
        }

        /// <summary>
        /// Drops the connection as an error would. With auto reconnect on, the tests show the
        /// session reconnecting and replaying kept subscriptions.
        /// </summary>
        public bool DoErrorClose()
        {
            return ApiEntry.mdca_do_error_close(handle_) >= Result.Success;
        }

        /// <summary>
        /// 近月連續合約的商品代碼
        /// </summary>
        public string ContinuousCode(string exchange, string commodity)
        {
            return ApiEntry.mdca_continuous_code_get(handle_, exchange, commodity);
        }

        /// <summary>
        /// In the tests this returns the data file path that was given to Start.
        /// </summary>
        public string IpList()
        {
            return ApiEntry.mdca_iplist_request(handle_);
        }

        /// <summary>
        /// 訂閱行情,commodityList 為以逗號分隔的商品代碼
        /// </summary>
        public bool Subscribe(string exchange, string commodityList, QuotationType type)
        {
            // Quotes arrive through OnQuotationChange, not through the return value.
            return ApiEntry.mdca_quotation_subscribe(handle_, exchange, commodityList, type) >= Result.Success;
        }

        public bool Unsubscribe(string exchange, string commodityList, QuotationType type)
        {
            return ApiEntry.mdca_quotation_unsubscribe(handle_, exchange, commodityList, type) >= Result.Success;
        }

        /// <summary>
        /// The answer arrives through OnQuotationResponse, tagged with requestId.
        /// </summary>
        public bool RequestQuotation(uint requestId, string exchange, string commodityList)
        {
            return ApiEntry.mdca_quotation_request(handle_, requestId, exchange, commodityList) >= Result.Success;
        }

        /// <summary>
        /// The answer arrives through OnCommodityResponse, tagged with requestId.
        /// </summary>
        public bool RequestCommodity(uint requestId, string exchange, string commodityRoot, string commodity)
        {
            return ApiEntry.mdca_commodity_request(handle_, requestId, exchange, commodityRoot, commodity) >= Result.Success;
        }

        /// <summary>
        /// The answer arrives through OnContinuousResponse, tagged with requestId.
        /// </summary>
        public bool RequestContinuous(uint requestId, string exchange, string commodity)
        {
            return ApiEntry.mdca_continuous_request(handle_, requestId, exchange, commodity) >= Result.Success;
        }

        public bool RequestHistory(uint requestId, string exchange, string commodity, DataType dataType, DockMode dockMode, int dockValue, bool realtime, Condition condition, int startDate, int startTime, int endDate, int endTime)
        {
            // Packs every parameter into one structure; its RequestId later returns through the
            // history_response pointer.
            Mdcs_RequestArgument argument = new Mdcs_RequestArgument();
            argument.RequestId = requestId;
            argument.ExchangeAbbr = exchange;
            argument.CommodityCode = commodity;
            argument.DataType = dataType;
            argument.DockMode = dockMode;
            // The structure stores the flag as an int, 1 for true and 0 for false.
            argument.Realtime = realtime ? 1 : 0;
            argument.DockValue = dockValue;
            argument.Condition = condition;
            argument.StartDate = startDate;
            argument.StartTime = startTime;
            argument.EndDate = endDate;
            argument.EndTime = endTime;
            return ApiEntry.mdca_history_request(handle_, argument) >= Result.Success;
        }

        public bool UnsubscribeHistory(uint requestId)
        {
            return ApiEntry.mdca_history_unsubscribe(handle_, requestId) >= Result.Success;
        }

        /// <summary>
        /// 依商品根的價位階梯將字串轉為價格
        /// </summary>
        public static bool StringPrice(CommodityRoot root, string text, out double price)
        {
            // An out parameter must be assigned before it can be passed by ref, so price starts at
            // 0.
            price = 0;
            // The root's price-scale table is passed as a count plus a native pointer; every price
            // helper here uses the same pair.
            return ApiEntry.mdca_string_price(root.PriceScales.Length, root.ptr_pricescale, text, ref price) >= Result.Success;
        }

        /// <summary>
        /// 依商品根的價位階梯將價格轉為字串,失敗時為 null
        /// </summary>
        public static string PriceString(CommodityRoot root, double price)
        {
            // Starts with 32 bytes. On BufferNotEnought, the native call has written the required
            // size into size, so the buffer is replaced and the call is retried once. A price such
            // as 1e40, whose text runs past 32 characters, takes this path.
            int size = 32;
            IntPtr buffer = Marshal.AllocHGlobal(size);
            Result ret = ApiEntry.mdca_price_string(root.PriceScales.Length, root.ptr_pricescale, price, buffer, ref size);
            if (ret == Result.BufferNotEnought)
            {
                Marshal.FreeHGlobal(buffer);
                buffer = Marshal.AllocHGlobal(size);
                ret = ApiEntry.mdca_price_string(root.PriceScales.Length, root.ptr_pricescale, price, buffer, ref size);
            }
            // A failure on either attempt yields null, and the buffer is freed on both paths.
            string text = ret >= Result.Success ? Marshal.PtrToStringAnsi(buffer) : null;
            Marshal.FreeHGlobal(buffer);
            return text;
        }

        /// <summary>
        /// 將價格移動 tickOffset 個升降單位
        /// </summary>
        public static bool PriceScaleOffset(CommodityRoot root, ref double price, int tickOffset)
        {
            // price is changed in place; a negative tickOffset moves it down.
            return ApiEntry.mdca_pricescale_offset(root.PriceScales.Length, root.ptr_pricescale, ref price, tickOffset) >= Result.Success;
        }

        /// <summary>
        /// 跌停價到漲停價之間的每一檔價格,失敗時為 null
        /// </summary>
        public static double[] PriceScaleValues(CommodityRoot root, double lowerLimitPrice, double upperLimitPrice)
        {
            // The native call fills point and count with the address and length of an array it
            // allocated.
            int count = 0;
            IntPtr point = IntPtr.Zero;
            if (ApiEntry.mdca_pricescale_values(lowerLimitPrice, upperLimitPrice, root.PriceScales.Length, root.ptr_pricescale, ref count, ref point) < Result.Success)
                return null;
            double[] values = new double[count];
            Marshal.Copy(point, values, 0, count);
            // The array came from the native call, so after copying it goes back through mdca_free
            // rather than Marshal.FreeHGlobal.
            ApiEntry.mdca_free(point);
            return values;
        }

        /// <summary>
        /// 跌停價到漲停價之間的每一檔價格字串,失敗時為 null
        /// </summary>
        public static string[] PriceScaleStrings(CommodityRoot root, double lowerLimitPrice, double upperLimitPrice)
        {
            int count = 0;
            IntPtr point = IntPtr.Zero;
            if (ApiEntry.mdca_pricescale_strings(lowerLimitPrice, upperLimitPrice, root.PriceScales.Length, root.ptr_pricescale, ref count, ref point) < Result.Success)
                return null;
            string[] strings = new string[count];
            for (int i = 0; i < count; i++)
                strings[i] = Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(point, i * IntPtr.Size));
            ApiEntry.mdca_free(point);
            return strings;
        }
    }
}
