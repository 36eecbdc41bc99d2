/*
 * Turns a native quotation response, given as a pointer, into managed objects. The response struct
 * supplies the error code, an optional ANSI message, and a count with a base pointer to a packed
 * array; each array entry becomes a Quotation that follows its own pointers.
 */
using System;
using System.Runtime.InteropServices;

namespace IxtaNia
{
    /// <summary>
    /// 一筆行情
    /// </summary>
    public class Quotation
    {
        internal Quotation(IntPtr QuotationPtr)
        {
            Mdcs_QuotationPtr obj = (Mdcs_QuotationPtr)Marshal.PtrToStructure(QuotationPtr, typeof(Mdcs_QuotationPtr));
            // A zero pointer leaves the matching property unset instead of being dereferenced.
            if (obj.Exchange != IntPtr.Zero) Exchange = new Exchange(obj.Exchange);
            if (obj.Commodity != IntPtr.Zero) Commodity = new Commodity(obj.Commodity);
            if (obj.Basic != IntPtr.Zero) Basic = (Mdcs_Quot_Basic)Marshal.PtrToStructure(obj.Basic, typeof(Mdcs_Quot_Basic));
        }
        public Exchange Exchange { get; private set; }
        public Commodity Commodity { get; private set; }
        public Mdcs_Quot_Basic Basic { get; private set; }
    }

    public class QuotationResponse
    {
        internal QuotationResponse(IntPtr QuotationResponse)
        {
            Mdcs_QuotationResponse obj = (Mdcs_QuotationResponse)Marshal.PtrToStructure(QuotationResponse, typeof(Mdcs_QuotationResponse));
            ErrorCode = obj.ErrorCode;
            if (obj.ErrorMessage != IntPtr.Zero) this.ErrorMessage = Marshal.PtrToStringAnsi(obj.ErrorMessage);

            // With a count of zero the array is empty and the base pointer is never read.
            Quotation[] quotations = new Quotation[obj.QuotationCount];
            // Entries are contiguous, so entry i sits at the base address plus i times the
            // marshaled entry size; the 64-bit arithmetic keeps large addresses intact.
            Int64 ptr = obj.Quotation.ToInt64();
            Int64 size = Marshal.SizeOf(typeof(Mdcs_QuotationPtr));
            for (int i = 0; i < obj.QuotationCount; i++)
            {
                quotations[i] = new Quotation(new IntPtr(ptr));
                ptr = ptr + size;
            }
            Quotations = quotations;
        }
        public int ErrorCode { get; private set; }
        public string ErrorMessage { get; private set; }

        public Quotation[] Quotations { get; private set; }
    }
}
