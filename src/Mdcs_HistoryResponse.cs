/*
 * Copies a native history response, read from a pointer, into a managed object holding its error
 * code, optional ANSI error message, response data type and count.
 */
using System;
using System.Runtime.InteropServices;

namespace IxtaNia
{
    public class HistoryResponse
    {
        internal HistoryResponse(IntPtr HistoryResponse)
        {
            Mdcs_HistoryResponse obj = (Mdcs_HistoryResponse)Marshal.PtrToStructure(HistoryResponse, typeof(Mdcs_HistoryResponse));
            ErrorCode = obj.ErrorCode;
            // A zero pointer leaves ErrorMessage null rather than being read as a string.
            if (obj.ErrorMessage != IntPtr.Zero) this.ErrorMessage = Marshal.PtrToStringAnsi(obj.ErrorMessage);
            RespDataType = obj.RespDataType;
            Count = obj.Count;
        }
        public int ErrorCode { get; private set; }
        public string ErrorMessage { get; private set; }

        public ResponseDataType RespDataType { get; private set; }
        public uint Count { get; private set; }
    }
}
