/*
 * Holds announcements shown at login. Besides a title and text, each one carries a condition, an
 * expiry date, version and grade fields, and separate x64 and x86 quote and trade download links.
 * Each announcement is filled either from a native struct via an IntPtr or from a ten-column
 * tab-separated line, and ToString writes that same line back. AnnounceLoginList reads two native
 * arrays, login announcements and common ones, into separate lists. Its ToString writes both lists
 * as one \x01-separated text block, which its FormString reads back.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxtaNia
{
    public class AnnounceLogin
    {
        /// <summary>
        /// Gives the zero-based column of each field in the tab-separated line.
        /// </summary>
        private enum FSC
        {
            Title = 0,
            Condition = 1,
            ExpDate = 2,
            Version = 3,
            Grades = 4,
            x64QuoteDownLoad = 5,
            x64TradeDownLoad = 6,
            x86QuoteDownLoad = 7,
            x86TradeDownLoad = 8,
            Text = 9
        }



        public string Title { get; private set; }

        public string Condition { get; private set; }

        public string ExpDate { get; private set; }

        public string Version { get; private set; }

        public string Grades { get; private set; }

        public string x64QuoteDownLoad { get; private set; }

        public string x64TradeDownLoad { get; private set; }

        public string x86QuoteDownLoad { get; private set; }

        public string x86TradeDownLoad { get; private set; }

        public string Text { get; private set; }

        internal AnnounceLogin(IntPtr ptr)
        {
            // Reads the struct and converts each non-null ANSI pointer into a managed string; a
            // field whose pointer is null stays null.
            Mdcs_AnnounceLogin obj = (Mdcs_AnnounceLogin)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(Mdcs_AnnounceLogin));
            if (obj.Title != IntPtr.Zero) this.Title = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(obj.Title);
            if (obj.Condition != IntPtr.Zero) this.Condition = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(obj.Condition);
            if (obj.ExpDate != IntPtr.Zero) this.ExpDate = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(obj.ExpDate);
            if (obj.Version != IntPtr.Zero) this.Version = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(obj.Version);
            if (obj.Grades != IntPtr.Zero) this.Grades = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(obj.Grades);
            if (obj.x64QuoteDownLoad != IntPtr.Zero) this.x64QuoteDownLoad = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(obj.x64QuoteDownLoad);
            if (obj.x64TradeDownLoad != IntPtr.Zero) this.x64TradeDownLoad = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(obj.x64TradeDownLoad);
            if (obj.x86QuoteDownLoad != IntPtr.Zero) this.x86QuoteDownLoad = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(obj.x86QuoteDownLoad);
            if (obj.x86TradeDownLoad != IntPtr.Zero) this.x86TradeDownLoad = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(obj.x86TradeDownLoad);
            if (obj.Text != IntPtr.Zero) this.Text = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(obj.Text);
        }
        internal AnnounceLogin(String txt)
        {
            FormString(txt);
        }
        public override string ToString()
        {
            // Writes ten tab-separated columns in FSC order, matching the order FormString reads.
            return string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}",
                                Title, Condition, ExpDate, Version, Grades,
                                x64QuoteDownLoad, x64TradeDownLoad, x86QuoteDownLoad, x86TradeDownLoad, Text);
        }

        //  注意 這裡的每個欄位加入沒有檢查
        public void FormString(string txt)
        {
            // Unlike AnnounceCommon.FormString, nothing is reset first. A column that is missing
            // keeps the value the object already had, or null on a fresh object; for example
            // "a\tb" sets only Title and Condition.
            string[] strs = txt.Split('\t');

            int length = strs.Length;
            if (length > 0) this.Title = strs[0];
            if (length > 1) this.Condition = strs[1];
            if (length > 2) this.ExpDate = strs[2];
            if (length > 3) this.Version = strs[3];
            if (length > 4) this.Grades = strs[4];
            if (length > 5) this.x64QuoteDownLoad = strs[5];
            if (length > 6) this.x64TradeDownLoad = strs[6];
            if (length > 7) this.x86QuoteDownLoad = strs[7];
            if (length > 8) this.x86TradeDownLoad = strs[8];
            if (length > 9) this.Text = strs[9];
        }

        public void Setup(AnnounceLogin ann)
        {
            // Overwrites all ten fields with ann's values.
            this.Title = ann.Title;
            this.Condition = ann.Condition;
            this.ExpDate = ann.ExpDate;
            this.Version = ann.Version;
            this.Grades = ann.Grades;
            this.x64QuoteDownLoad = ann.x64QuoteDownLoad;
            this.x64TradeDownLoad = ann.x64TradeDownLoad;
            this.x86QuoteDownLoad = ann.x86QuoteDownLoad;
            this.x86TradeDownLoad = ann.x86TradeDownLoad;
            this.Text = ann.Text;
        }

        public bool IsOldVersion
        {
            get
            {
                // True only when Condition exactly equals this literal; any other value, including
                // null, gives false. The setter does nothing.
                return this.Condition == "版號拒絕";
            }
            private set
            { ;}
        }


        public bool IsWarningVersion
        {
            get
            {
                // Runs the same exact-match test against a different literal, so IsOldVersion and
                // IsWarningVersion are never both true.
                return this.Condition == "版號警告";
            }
            private set
            { ;}
        }

        public string QuoteDownLoad(bool isX64)
        {
            // Chooses the x64 or x86 quote link by the caller's flag. The result is null if the
            // source had no pointer or no column for that link.
            if (isX64)
            {
                return x64QuoteDownLoad;
            }
            else
            {
                return x86QuoteDownLoad;
            }
        }
        public string TradeDownLoad(bool isX64)
        {
            // Chooses the trade link the same way as QuoteDownLoad.
            if (isX64)
            {
                return x64TradeDownLoad;
            }
            else
            {
                return x86TradeDownLoad;
            }
        }
    }


    /// <summary>
    /// Keeps login announcements and common announcements in two separate lists that share one text
    /// format.
    /// </summary>
    public class AnnounceLoginList
    {
        public List<AnnounceLogin> AnnounceLogins { get; private set; }
        public List<AnnounceCommon> AnnounceCommons { get; private set; }
        public AnnounceLoginList(int login_count, IntPtr ann_logins, int comm_count, IntPtr ann_comms)
        {
            AnnounceLogins = new List<AnnounceLogin>();
            AnnounceCommons = new List<AnnounceCommon>();

            // The login structs are read first, with a stride of the marshaled size of
            // Mdcs_AnnounceLogin.
            long ptr = ann_logins.ToInt64();
            long size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Mdcs_AnnounceLogin));
            for (int i = 0; i < login_count; i++)
            {
                var login = new AnnounceLogin(new IntPtr(ptr));
                AnnounceLogins.Add(login);
                ptr = ptr + size;
            }
            // ptr and size are reused for the common array, which has its own start address and
            // element size.
            ptr = ann_comms.ToInt64();
            size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Mdcs_AnnounceCommon));
            for (int i = 0; i < comm_count; i++)
            {
                var comm = new AnnounceCommon(new IntPtr(ptr));
                AnnounceCommons.Add(comm);
                ptr = ptr + size;
            }

           
        }

        public AnnounceLoginList()
        {
            AnnounceLogins = new List<AnnounceLogin>();
            AnnounceCommons = new List<AnnounceCommon>();
        }
        //
        //  Print 功能 
        //
        public override string ToString()
        {
            // Output is "L\x01" and the login lines. A further \x01 and the common lines are added
            // only if the common list is non-empty. With no logins but some commons this gives
            // "L\x01\x01...", which FormString still splits into three sections.
            string str = "L\x01";
            if (AnnounceLogins.Count() != 0)
            {
                foreach (AnnounceLogin login in AnnounceLogins)
                {
                    str += login.ToString() + "\n";
                }
            }
            if (AnnounceCommons.Count() != 0)
            {
                str += "\x01";
                foreach (AnnounceCommon comm in AnnounceCommons)
                {
                    str += comm.ToString() + "\n";
                }
            }
                    
            return str;
        }
        //
        //  for Test 若字串沒做 check 可能會當 掉 
        //
        public void FormString(string txt)
        {
            // Section 0 must be "L" or nothing is parsed. Section 1 holds login lines and section
            // 2 holds common lines, each separated by newlines, and parsed entries are appended to
            // the existing lists.
            string[] lst = txt.Split('\x01');
            if (lst.Count() >= 1)
            {
                if (lst[0] != "L")
                {
                    return;
                }
            }
            if (lst.Count() >= 2)
            {
                string[] anns = lst[1].Split('\n');

                for (int i = 0; i < anns.Count() ; i++)
                {
                    // Lines of one character or less, including the empty piece after the last
                    // "\n", are skipped.
                    if (anns[i].Length <=1)
                        continue;
                    var ann = new AnnounceLogin(anns[i]);
                    AnnounceLogins.Add(ann);
                }
            }
            if (lst.Count() >= 3)
            {
                string[] anns = lst[2].Split('\n');

                for (int i = 0; i < anns.Count(); i++)
                {
                    if (anns[i].Length <= 1)
                        continue;
                    var ann = new AnnounceCommon(anns[i]);
                    AnnounceCommons.Add(ann);
                }
            }
        }
    }
}
