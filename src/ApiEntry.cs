/*
 * Exposes a native market-data client library to managed code. Every export is declared twice,
 * once from the 32-bit DLL and once from the 64-bit DLL, and each public wrapper picks the set
 * that matches the process pointer size. A caller fills an mdca_listener with delegates and passes
 * it to mdca_connection_create to get an integer handle. That handle is then used to start,
 * subscribe, request and close, and the listener callbacks receive it as their first argument.
 * Price-scale helpers work on unmanaged item arrays the caller supplies, and small static helpers
 * convert zero-terminated byte buffers and yyyymmdd integers.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace IxtaNia
{
    /// <summary>
    /// All members are static and the class keeps no per-connection state, so the native handle is
    /// the only link between calls made for one connection.
    /// </summary>
    class ApiEntry
    {
        /// <summary>
        /// Mask that keeps bits 16 to 31 of the library version. IsCompatibility compares that part
        /// with Mdca_CurrVer, so the lower 16 bits may differ freely. Both fields are public and
        /// writable, so changing them changes what IsCompatibility accepts.
        /// </summary>
        public static long Mdca_Compatibility = 0xffff0000;
        /// <summary>
        /// Expected version value: 0x00010000 puts 1 in the masked bits and 0 below them, so any
        /// library version from 0x00010000 through 0x0001FFFF passes IsCompatibility.
        /// </summary>
        public static long Mdca_CurrVer = 0x00010000;

        /// <summary>
        /// Sequential layout with 4-byte packing fixes the field order and offsets that the native
        /// side reads, so the fields must stay in this order. Each delegate field is marshaled as a
        /// native function pointer when the struct is copied to unmanaged memory.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct mdca_listener
        {
            /// <summary>
            /// 連線狀態變更回呼函式
            /// </summary>
            public mdcal_connection_state connection_state;
            /// <summary>
            /// 初始化報價回呼函式
            /// </summary>
            public mdcal_quotation_change quotation_change;
            /// <summary>
            /// 歷史資料回覆回呼函式
            /// </summary>
            public mdcal_history_response history_response;
            /// <summary>
            /// 行情回覆回呼函式
            /// </summary>
            public mdcal_quotation_response quotation_response;
            /// <summary>
            /// 商品資訊回覆回呼函式
            /// </summary>
            public mdcal_commodity_response commodity_response;
            /// <summary>
            /// 近月月份連續合約回覆回呼函式
            /// </summary>
            public mdcal_continuous_response continuous_response;
            /// <summary>
            /// 登入角落商品公告回覆回呼函式
            /// </summary>
            public mdcal_announce_login announce_login;
            /// <summary>
            /// 一般公告回覆回呼函式
            /// </summary>
            public mdcal_announce_common announce_common;
        }

        /// <summary>
        /// 連線狀態變更回呼函式
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="state"></param>
        /// <param name="description"></param>
        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate void mdcal_connection_state(int handle, ConnectionState state, string description);

        /// <summary>
        /// 即時報價回呼函式
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="cpQuotation"></param>
        /// <param name="state"></param>
        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate void mdcal_quotation_change(int handle, IntPtr cpQuotation, QuotationState state);

        /// <summary>
        /// 歷史資料回覆回呼函式
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="argument"></param>
        /// <param name="response"></param>
        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate void mdcal_history_response(int handle, IntPtr argument, IntPtr response);

        /// <summary>
        /// Callback type for the listener's quotation_response field. The Winapi convention must
        /// match the native caller. The handler gets response as a raw pointer and must marshal the
        /// data itself.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate void mdcal_quotation_response(int handle, uint rid, IntPtr response);

        /// <summary>
        /// Same shape as the quotation reply: rid is a uint, the same type as the RequestId the
        /// request wrappers take.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate void mdcal_commodity_response(int handle, uint rid, IntPtr response);

        /// <summary>
        /// Bound to the continuous_response field; response is again a raw pointer the handler
        /// converts itself.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate void mdcal_continuous_response(int handle, uint rid, IntPtr response);

        /// <summary>
        /// login_count and comm_count are the element counts of the two native arrays at annLogins
        /// and annComms, so a handler reading those arrays is bounded by these counts.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate void mdcal_announce_login(int handle, int login_count, IntPtr annLogins, int comm_count, IntPtr annComms);

        /// <summary>
        /// count is the element count of the native array at annComms.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate void mdcal_announce_common(int handle, int count, IntPtr annComms);


        /// <summary>
        /// Both DLL names are declared, but P/Invoke binds an import only on its first call. A
        /// process therefore loads only the DLL whose wrapper branch actually runs.
        /// </summary>
        [DllImport("libVELRENIAApi32.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_version")]
        private static extern Int64 mdca_version_32();

        [DllImport("libVELRENIAApi64.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_version")]
        private static extern Int64 mdca_version_64();

        #region Global function

        /// <summary>
        /// Library-wide setup and teardown that take no connection handle; their results come back
        /// as bool.
        /// </summary>
        [DllImport("libVELRENIAApi32.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_initial")]
        private static extern bool mdca_initial_32();

        [DllImport("libVELRENIAApi64.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_initial")]
        private static extern bool mdca_initial_64();

        [DllImport("libVELRENIAApi32.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_terminal")]
        private static extern bool mdca_terminal_32();

        [DllImport("libVELRENIAApi64.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_terminal")]
        private static extern bool mdca_terminal_64();

        #endregion

        /// <summary>
        /// Takes a pointer to an unmanaged copy of mdca_listener plus the two reconnect flags. It
        /// returns the Int32 handle that the connection exports below take as their first argument.
        /// </summary>
        [DllImport("libVELRENIAApi32.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_connection_create")]
        static extern Int32 mdca_connection_create_32(IntPtr listener, bool auto_reconnect, bool keep_subscribe);

        [DllImport("libVELRENIAApi64.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_connection_create")]
        static extern Int32 mdca_connection_create_64(IntPtr listener, bool auto_reconnect, bool keep_subscribe);

        /// <summary>
        /// CharSet.Ansi makes each string argument an ANSI zero-terminated copy, so characters
        /// outside the system code page may not survive the conversion. A null string is passed as
        /// a null pointer.
        /// </summary>
        [DllImport("libVELRENIAApi32.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_connection_start")]
        static extern Result mdca_connection_start_32(int handle, string domain, string id, string password, string svcid, string ver);

        [DllImport("libVELRENIAApi64.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_connection_start")]
        static extern Result mdca_connection_start_64(int handle, string domain, string id, string password, string svcid, string ver);


        [DllImport("libVELRENIAApi32.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_connection_close")]
        static extern Result mdca_connection_close_32(int handle);

        [DllImport("libVELRENIAApi64.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_connection_close")]
        static extern Result mdca_connection_close_64(int handle);

        [DllImport("libVELRENIAApi32.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_connection_autoreconnect")]
        static extern Result mdca_connection_autoreconnect_32(int handle, bool auto_reconnect);

        [DllImport("libVELRENIAApi64.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_connection_autoreconnect")]
        static extern Result mdca_connection_autoreconnect_64(int handle, bool auto_reconnect);

        [DllImport("libVELRENIAApi32.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_connection_reconnect")]
        static extern Result mdca_connection_reconnect_32(int handle);

        [DllImport("libVELRENIAApi64.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_connection_reconnect")]
        static extern Result mdca_connection_reconnect_64(int handle);


        [DllImport("libVELRENIAApi32.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_do_error_close")]
        static extern Result mdca_do_error_close_32(int handle);

        [DllImport("libVELRENIAApi64.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_do_error_close")]
        static extern Result mdca_do_error_close_64(int handle);

        /// <summary>
        /// Returns a raw native char pointer rather than a string, so the wrapper can test it for
        /// zero before converting.
        /// </summary>
        [DllImport("libVELRENIAApi32.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_get_last_errmsg")]
        static extern IntPtr mdca_get_last_errmsg_32(int handle);

        [DllImport("libVELRENIAApi64.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_get_last_errmsg")]
        static extern IntPtr mdca_get_last_errmsg_64(int handle);

        [DllImport("libVELRENIAApi32.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_continuous_code_get")]
        static extern IntPtr mdca_continuous_code_get_32(int handle, string exchange, string commodity);

        [DllImport("libVELRENIAApi64.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_continuous_code_get")]
        static extern IntPtr mdca_continuous_code_get_64(int handle, string exchange, string commodity);

        /// <summary>
        /// Also returns a raw char pointer that the wrapper turns into a managed string.
        /// </summary>
        [DllImport("libVELRENIAApi32.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_iplist_request")]
        static extern IntPtr mdca_iplist_request_32(int handle);

        [DllImport("libVELRENIAApi64.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_iplist_request")]
        static extern IntPtr mdca_iplist_request_64(int handle);


        /// <summary>
        /// type_flag is passed as the underlying value of the QuotationType enum, so the enum
        /// values must match the native constants.
        /// </summary>
        [DllImport("libVELRENIAApi32.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_quotation_subscribe")]
        static extern Result mdca_quotation_subscribe_32(int handle, string exchange, string commodity_list, QuotationType type_flag);

        [DllImport("libVELRENIAApi64.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_quotation_subscribe")]
        static extern Result mdca_quotation_subscribe_64(int handle, string exchange, string commodity_list, QuotationType type_flag);

        [DllImport("libVELRENIAApi32.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_quotation_unsubscribe")]
        static extern Result mdca_quotation_unsubscribe_32(int handle, string exchange, string commodity_list, QuotationType type_flag);

        [DllImport("libVELRENIAApi64.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_quotation_unsubscribe")]
        static extern Result mdca_quotation_unsubscribe_64(int handle, string exchange, string commodity_list, QuotationType type_flag);



        /// <summary>
        /// Receives a pointer to an unmanaged copy of Mdcs_RequestArgument, which the wrapper frees
        /// as soon as this call returns.
        /// </summary>
        [DllImport("libVELRENIAApi32.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_history_request")]
        static extern Result mdca_history_request_32(int handle, IntPtr request_argument);

        [DllImport("libVELRENIAApi64.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_history_request")]
        static extern Result mdca_history_request_64(int handle, IntPtr request_argument);


        [DllImport("libVELRENIAApi32.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_history_unsubscribe")]
        static extern Result mdca_history_unsubscribe_32(int handle, UInt32 RequestId);

        [DllImport("libVELRENIAApi64.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_history_unsubscribe")]
        static extern Result mdca_history_unsubscribe_64(int handle, UInt32 RequestId);


        [DllImport("libVELRENIAApi32.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_quotation_request")]
        static extern Result mdca_quotation_request_32(int handle, UInt32 RequestId, string exchange, string commodity_list);

        [DllImport("libVELRENIAApi64.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_quotation_request")]
        static extern Result mdca_quotation_request_64(int handle, UInt32 RequestId, string exchange, string commodity_list);

        [DllImport("libVELRENIAApi32.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_commodity_request")]
        static extern Result mdca_commodity_request_32(int handle, UInt32 RequestId, string exchange, string commodity_root, string commodity);

        [DllImport("libVELRENIAApi64.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_commodity_request")]
        static extern Result mdca_commodity_request_64(int handle, UInt32 RequestId, string exchange, string commodity_root, string commodity);

        [DllImport("libVELRENIAApi32.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_continuous_request")]
        static extern Result mdca_continuous_request_32(int handle, UInt32 RequestId, string exchange, string commodity);

        [DllImport("libVELRENIAApi64.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_continuous_request")]
        static extern Result mdca_continuous_request_64(int handle, UInt32 RequestId, string exchange, string commodity);


        /// <summary>
        /// The price-scale exports take no connection handle. pricescale_items is an unmanaged
        /// array owned by the caller with pricescale_count elements. Results come back through ref
        /// parameters, while the return value carries the status.
        /// </summary>
        [DllImport("libVELRENIAApi32.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_string_price")]
        static extern Result mdca_string_price_32(int pricescale_count, IntPtr pricescale_items, string in_price, ref double out_price);

        [DllImport("libVELRENIAApi64.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_string_price")]
        static extern Result mdca_string_price_64(int pricescale_count, IntPtr pricescale_items, string in_price, ref double out_price);


        /// <summary>
        /// Writes text into io_buffer, which the caller must allocate. out_size is a ref int, so it
        /// is marshaled in both directions.
        /// </summary>
        [DllImport("libVELRENIAApi32.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_price_string")]
        static extern Result mdca_price_string_32(int pricescale_count, IntPtr pricescale_items, double price, IntPtr io_buffer, ref int out_size);

        [DllImport("libVELRENIAApi64.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_price_string")]
        static extern Result mdca_price_string_64(int pricescale_count, IntPtr pricescale_items, double price, IntPtr io_buffer, ref int out_size);

        /// <summary>
        /// io_price is read and written through the same reference; tick_offset is a signed Int32.
        /// </summary>
        [DllImport("libVELRENIAApi32.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_pricescale_offset")]
        static extern Result mdca_pricescale_offset_32(int pricescale_count, IntPtr pricescale_items, ref double io_price, Int32 tick_offset);

        [DllImport("libVELRENIAApi64.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_pricescale_offset")]
        static extern Result mdca_pricescale_offset_64(int pricescale_count, IntPtr pricescale_items, ref double io_price, Int32 tick_offset);


        /// <summary>
        /// out_point receives a pointer to memory on the native side and out_count its element
        /// count.
        /// </summary>
        [DllImport("libVELRENIAApi32.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_pricescale_values")]
        static extern Result mdca_pricescale_values_32(double lower_limit_price, double upper_limit_price, int pricescale_count, IntPtr pricescale_items, ref int out_count, ref IntPtr out_point);

        [DllImport("libVELRENIAApi64.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_pricescale_values")]
        static extern Result mdca_pricescale_values_64(double lower_limit_price, double upper_limit_price, int pricescale_count, IntPtr pricescale_items, ref int out_count, ref IntPtr out_point);

        [DllImport("libVELRENIAApi32.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_pricescale_strings")]
        static extern Result mdca_pricescale_strings_32(double lower_limit_price, double upper_limit_price, int pricescale_count, IntPtr pricescale_items, ref int out_count, ref IntPtr out_strings);

        [DllImport("libVELRENIAApi64.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_pricescale_strings")]
        static extern Result mdca_pricescale_strings_64(double lower_limit_price, double upper_limit_price, int pricescale_count, IntPtr pricescale_items, ref int out_count, ref IntPtr out_strings);

        /// <summary>
        /// Takes a pointer to hand back to the library for release; it has no handle or size
        /// argument.
        /// </summary>
        [DllImport("libVELRENIAApi32.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_free")]
        static extern void mdca_free_32(IntPtr point);

        [DllImport("libVELRENIAApi64.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, EntryPoint = "mdca_free")]
        static extern void mdca_free_64(IntPtr point);


        /// <summary>
        /// Tests the current process, not the operating system. A 32-bit process on 64-bit Windows
        /// has 4-byte pointers, returns false, and so uses the 32-bit DLL.
        /// </summary>
        public static bool IsWin64()
        {
            if (IntPtr.Size == 8)
                return true;
            else
                return false;
        }

        public static bool IsCompatibility()
        {
            // Calls into the native library, so the matching DLL must be loadable. If it is
            // missing, the failure surfaces as a DllNotFoundException here rather than as false.
            Int64 ver = mdca_version();

            // Example: 0x00010203 masks to 0x00010000, equals Mdca_CurrVer and is not smaller, so
            // the result is true; 0x00020000 masks to 0x00020000 and fails. The second test also
            // rejects negative values whose bits 16 to 31 happen to match.
            if (((ver & Mdca_Compatibility) == Mdca_CurrVer) && (ver >= Mdca_CurrVer))
                return true;
            else
                return false;
        }

        public static bool IsVersionEqual()
        {
            // Any exception while locating the assembly or reading the file's version information
            // is swallowed, and the method then returns false.
            try
            {
                // The DLL is looked up beside this assembly's file, so the check reads that copy
                // whatever copy the loader would actually use.
                string dllInfo = Assembly.GetExecutingAssembly().Location;
                string dllPath = Path.GetDirectoryName(dllInfo);
                string exeFile;
                if (IsWin64())
                    exeFile = dllPath + @"\libVELRENIAApi64.dll";
                else
                    exeFile = dllPath + @"\libVELRENIAApi32.dll";

                // FileVersion comes from the DLL's version resource and may be null; comparing
                // null with == gives false instead of throwing.
                string libVer = System.Diagnostics.FileVersionInfo.GetVersionInfo(exeFile).FileVersion;
                // The assembly version is rendered as dot-separated numbers, and the match
                // succeeds only when FileVersion has exactly the same text. No numeric comparison
                // is done.
                string apiVer = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                if (libVer == apiVer)
                    return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Truncates at the first zero byte, as for a fixed-size C char buffer. Example: [5, 7, 0,
        /// 9] yields a new two-byte array [5, 7], and [0, 5] yields an empty array. With no zero
        /// byte the same array object is returned, not a copy. A null argument throws on
        /// arr.Length.
        /// </summary>
        public static byte[] FixNull(byte[] arr)
        {
            for (int i = 0; i < arr.Length; ++i)
            {
                if (arr[i] == 0)
                {
                    byte[] arr2 = new byte[i];
                    if (i > 0)
                        Array.Copy(arr, arr2, i);
                    return arr2;
                }
            }
            return arr;
        }
        /// <summary>
        /// Splits an integer of the form year*10000 + month*100 + day; zero means no date and maps
        /// to DateTime.MinValue.
        /// </summary>
        public static DateTime YYYYMMDDtoDate(int yyyymmdd)
        {
            if (yyyymmdd == 0)
                return DateTime.MinValue;
            else
            {
                // Example: 12345 gives year 1, month 23 and day 45, and the DateTime constructor
                // throws ArgumentOutOfRangeException for it. The same happens for negative input,
                // which yields year 0 or below, and for a day past the month's end.
                int yyyy = yyyymmdd / 10000;
                int mm = yyyymmdd / 100 % 100;
                int dd = yyyymmdd % 100;
                return new DateTime(yyyy, mm, dd);
            }
        }

        /// <summary>
        /// Variant for optional dates: zero becomes null instead of DateTime.MinValue, and every
        /// other value goes through YYYYMMDDtoDate, including its exceptions.
        /// </summary>
        public static DateTime? YYYYMMDDtoDateNull(int yyyymmdd)
        {
            if (yyyymmdd == 0)
                return null;
            else
                return YYYYMMDDtoDate(yyyymmdd);
        }


        /// <summary>
        /// Every wrapper repeats the IntPtr.Size test on each call. The result cannot change within
        /// a process, so calls never mix the two DLLs.
        /// </summary>
        public static Int64 mdca_version()
        {
            if (IsWin64())
                return mdca_version_64();
            else
                return mdca_version_32();
        }
        public static bool mdca_initial()
        {
            if (IsWin64())
                return mdca_initial_64();
            else
                return mdca_initial_32();
        }
        public static bool mdca_terminal()
        {
            if (IsWin64())
                return mdca_terminal_64();
            else
                return mdca_terminal_32();
        }
        /// <summary>
        /// Copies the listener into an AllocHGlobal block. The caller must keep the listener's
        /// delegate instances referenced for as long as the connection can call back, because the
        /// native function pointers do not stop the garbage collector from reclaiming them.
        /// </summary>
        public static Int32 mdca_connection_create(mdca_listener listener, bool auto_reconnect, bool keep_subscribe)
        {
            IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(listener));
            // StructureToPtr converts each delegate field into a function pointer. false is passed
            // for fDeleteOld because the new block holds no earlier structure to release.
            Marshal.StructureToPtr(listener, p, false);
            if (IsWin64())
                return mdca_connection_create_64(p, auto_reconnect, keep_subscribe);
            else
                return mdca_connection_create_32(p, auto_reconnect, keep_subscribe);

        }
        /// <summary>
        /// Credentials and service fields go through as ANSI strings, and the native Result is
        /// returned unchanged.
        /// </summary>
        public static Result mdca_connection_start(Int32 handle, string domain, string id, string password, string svcid, string ver)
        {
            if (IsWin64())
                return mdca_connection_start_64(handle, domain, id, password, svcid, ver);
            else
                return mdca_connection_start_32(handle, domain, id, password, svcid, ver);
        }
        /// <summary>
        /// The handle must be one returned by mdca_connection_create.
        /// </summary>
        public static Result mdca_connection_close(Int32 handle)
        {
            if (IsWin64())
                return mdca_connection_close_64(handle);
            else
                return mdca_connection_close_32(handle);
        }
        /// <summary>
        /// Changes the reconnect flag of an existing handle, the same flag mdca_connection_create
        /// takes as auto_reconnect.
        /// </summary>
        public static Result mdca_connection_autoreconnect(int handle, bool autoreconnect)
        {
            if (IsWin64())
            {
                return mdca_connection_autoreconnect_64(handle, autoreconnect);
            }
            else
            {
                return mdca_connection_autoreconnect_32(handle, autoreconnect);
            }

        }
        public static Result mdca_connection_reconnect(int handle)
        {
            if (IsWin64())
            {
                return mdca_connection_reconnect_64(handle);
            }
            else
            {
                return mdca_connection_reconnect_32(handle);
            }

        }
        public static Result mdca_do_error_close(int handle)
        {
            if (IsWin64())
            {
                return mdca_do_error_close_64(handle);
            }
            else
            {
                return mdca_do_error_close_32(handle);
            }
        }
        /// <summary>
        /// Converts the native error-text pointer for the given handle.
        /// </summary>
        public static string mdca_get_last_errmsg(int handle)
        {
            IntPtr pointer;
            if (IsWin64())
                pointer = mdca_get_last_errmsg_64(handle);
            else
                pointer = mdca_get_last_errmsg_32(handle);
            // A zero pointer becomes an empty string, so callers can use the result without a null
            // check. Otherwise PtrToStringAnsi copies the text into a new managed string.
            if (pointer == IntPtr.Zero)
                return "";
            return Marshal.PtrToStringAnsi(pointer);
        }

        public static string mdca_continuous_code_get(int handle, string exchange, string commodity)
        {
            IntPtr pointer;
            // An extra '\0' is appended. ANSI marshaling adds its own terminator as well, so the
            // native side gets the commodity text followed by two zero bytes.
            string commodity2 = commodity + '\0';
            if (IsWin64())
                pointer = mdca_continuous_code_get_64(handle, exchange, commodity2);
            else
                pointer = mdca_continuous_code_get_32(handle, exchange, commodity2);
            // Unlike mdca_get_last_errmsg, a zero pointer is not mapped to an empty string:
            // PtrToStringAnsi returns null for it.
            return Marshal.PtrToStringAnsi(pointer);
        }
        public static string mdca_iplist_request(int handle)
        {
            IntPtr pointer;
            if (IsWin64())
                pointer = mdca_iplist_request_64(handle);
            else
                pointer = mdca_iplist_request_32(handle);
            // Same conversion: a zero pointer from the library yields null, and any other pointer
            // yields a managed copy of its text.
            return Marshal.PtrToStringAnsi(pointer);
        }

        public static Result mdca_quotation_subscribe(int handle, string exchange, string commodity_list, QuotationType type_flag)
        {
            if (IsWin64())
                return mdca_quotation_subscribe_64(handle, exchange, commodity_list, type_flag);
            else
                return mdca_quotation_subscribe_32(handle, exchange, commodity_list, type_flag);
        }

        /// <summary>
        /// Takes the same exchange, commodity_list and type_flag shape as mdca_quotation_subscribe.
        /// </summary>
        public static Result mdca_quotation_unsubscribe(int handle, string exchange, string commodity_list, QuotationType type_flag)
        {
            if (IsWin64())
                return mdca_quotation_unsubscribe_64(handle, exchange, commodity_list, type_flag);
            else
                return mdca_quotation_unsubscribe_32(handle, exchange, commodity_list, type_flag);

        }

        public static Result mdca_history_request(int handle, Mdcs_RequestArgument argument)
        {
            // Marshals the argument struct into a temporary unmanaged block that lives only for
            // the duration of the native call.
            IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(argument));
            Marshal.StructureToPtr(argument, p, false);

            // The result is kept in ret so the block can be released before the method returns.
            Result ret;
            if (IsWin64())
                ret = mdca_history_request_64(handle, p);
            else
                ret = mdca_history_request_32(handle, p);

            // After this line the pointer given to the library no longer refers to valid memory.
            Marshal.FreeHGlobal(p);

            return ret;

        }
        public static Result mdca_history_unsubscribe(int handle, UInt32 RequestId)
        {
            if (IsWin64())
                return mdca_history_unsubscribe_64(handle, RequestId);
            else
                return mdca_history_unsubscribe_32(handle, RequestId);
        }

        /// <summary>
        /// The caller supplies RequestId; the uint rid argument of the response callbacks has the
        /// same type.
        /// </summary>
        public static Result mdca_quotation_request(int handle, UInt32 RequestId, string exchange, string commodity_list)
        {
            if (IsWin64())
                return mdca_quotation_request_64(handle, RequestId, exchange, commodity_list);
            else
                return mdca_quotation_request_32(handle, RequestId, exchange, commodity_list);
        }

        public static Result mdca_commodity_request(int handle, UInt32 RequestId, string exchange, string commodity_root, string commodity)
        {
            if (IsWin64())
                return mdca_commodity_request_64(handle, RequestId, exchange, commodity_root, commodity);
            else
                return mdca_commodity_request_32(handle, RequestId, exchange, commodity_root, commodity);
        }

        public static Result mdca_continuous_request(int handle, UInt32 RequestId, string exchange, string commodity)
        {
            if (IsWin64())
                return mdca_continuous_request_64(handle, RequestId, exchange, commodity);
            else
                return mdca_continuous_request_32(handle, RequestId, exchange, commodity);
        }


        /// <summary>
        /// Parses in_price with the price-scale table; out_price is passed by reference, so the
        /// caller's variable is updated in place.
        /// </summary>
        public static Result mdca_string_price(int pricescale_count, IntPtr pricescale_items, string in_price, ref double out_price)
        {
            if (IsWin64())
                return mdca_string_price_64(pricescale_count, pricescale_items, in_price, ref out_price);
            else
                return mdca_string_price_32(pricescale_count, pricescale_items, in_price, ref out_price);
        }

        /// <summary>
        /// The caller owns io_buffer; out_size travels in both directions by reference.
        /// </summary>
        public static Result mdca_price_string(int pricescale_count, IntPtr pricescale_items, double price, IntPtr io_buffer, ref int out_size)
        {
            if (IsWin64())
                return mdca_price_string_64(pricescale_count, pricescale_items, price, io_buffer, ref out_size);
            else
                return mdca_price_string_32(pricescale_count, pricescale_items, price, io_buffer, ref out_size);
        }

        /// <summary>
        /// io_price is updated in place, shifted by tick_offset according to the table passed in.
        /// </summary>
        public static Result mdca_pricescale_offset(int pricescale_count, IntPtr pricescale_items, ref double io_price, int tick_offset)
        {
            if (IsWin64())
                return mdca_pricescale_offset_64(pricescale_count, pricescale_items, ref io_price, tick_offset);
            else
                return mdca_pricescale_offset_32(pricescale_count, pricescale_items, ref io_price, tick_offset);
        }

        /// <summary>
        /// The native side returns its own memory through out_point, with out_count elements, and
        /// this wrapper hands both back untouched for the caller to read.
        /// </summary>
        public static Result mdca_pricescale_values(double lower_limit_price, double upper_limit_price, int pricescale_count, IntPtr pricescale_items, ref int out_count, ref IntPtr out_point)
        {
            if (IsWin64())
                return mdca_pricescale_values_64(lower_limit_price, upper_limit_price, pricescale_count, pricescale_items, ref out_count, ref out_point);
            else
                return mdca_pricescale_values_32(lower_limit_price, upper_limit_price, pricescale_count, pricescale_items, ref out_count, ref out_point);
        }

        /// <summary>
        /// Same contract as mdca_pricescale_values, but out_strings points to native string data.
        /// </summary>
        public static Result mdca_pricescale_strings(double lower_limit_price, double upper_limit_price, int pricescale_count, IntPtr pricescale_items, ref int out_count, ref IntPtr out_strings)
        {
            if (IsWin64())
                return mdca_pricescale_strings_64(lower_limit_price, upper_limit_price, pricescale_count, pricescale_items, ref out_count, ref out_strings);
            else
                return mdca_pricescale_strings_32(lower_limit_price, upper_limit_price, pricescale_count, pricescale_items, ref out_count, ref out_strings);
        }

        /// <summary>
        /// Routes the pointer to the mdca_free export of the DLL matching this process, the same
        /// DLL the other wrappers call.
        /// </summary>
        public static void mdca_free(IntPtr point)
        {
            if (IsWin64())
                mdca_free_64(point);
            else
                mdca_free_32(point);
        }
    }
}
