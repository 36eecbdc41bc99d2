/*
 * Holds general announcements that arrive either as native structs read through an IntPtr or as
 * tab-separated text lines, and writes them back to that same line format with ToString.
 * AnnounceCommonList fills its list in one of two ways: by walking a native array of structs with
 * a fixed stride, or by parsing a text block that starts with "C" and a \x01 separator followed by
 * newline-separated entries. A filled announcement can then be filtered. chkVersion tests a dotted
 * version against a "min~max" range held in Version, and chkGrades tests a grade against a comma
 * list held in Grades.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxtaNia
{
    /// <summary>
    /// The properties have private setters, so after construction they change only through
    /// FormString or Setup.
    /// </summary>
    public class AnnounceCommon
    {
        public string Title { get; private set; }

        public string Date { get; private set; }

        public string Time { get; private set; }

        public string Version { get; private set; }

        public string Grades { get; private set; }

        public string Text { get; private set; }

        internal AnnounceCommon(IntPtr ptr)
        {
            // Copies the struct into managed memory, then turns each non-null char pointer into a
            // new managed ANSI string. A null pointer leaves that property null, whereas
            // FormString always leaves every property non-null.
            Mdcs_AnnounceCommon obj = (Mdcs_AnnounceCommon)System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, typeof(Mdcs_AnnounceCommon));
            if (obj.Title != IntPtr.Zero) this.Title = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(obj.Title);
            if (obj.Date != IntPtr.Zero) this.Date = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(obj.Date);
            if (obj.Time != IntPtr.Zero) this.Time = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(obj.Time);
            if (obj.Version != IntPtr.Zero) this.Version = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(obj.Version);
            if (obj.Grades != IntPtr.Zero) this.Grades = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(obj.Grades);
            if (obj.Text != IntPtr.Zero) this.Text = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(obj.Text);
        }
        internal AnnounceCommon (String txt)
        {
            FormString(txt);
        }
        public override string ToString()
        {
            // Writes the fields in the order FormString reads them, so FormString(ToString())
            // gives back the same values as long as no field holds a tab; null fields come out as
            // empty text.
            return string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}",
                                Title, Date, Time, Version, Grades, Text);
        }


        //  注意 這裡的每個欄位加入沒有檢查
        public void FormString(string text)
        {
            string[] strLists = text.Split('\t');

            // Resetting first means that a line with fewer columns also clears values left over
            // from an earlier call.
            Title = "";
            Date = "";
            Time = "";
            Version = "";
            Grades = "";
            Text = "";

            // Columns are taken by position and any past the sixth are ignored; for example "a\tb"
            // sets Title to "a" and Date to "b" and leaves the other four empty.
            int length = strLists.Length;
            if (length >= 1) Title = strLists[0];
            if (length >= 2) Date = strLists[1];
            if (length >= 3) Time = strLists[2];
            if (length >= 4) Version = strLists[3];
            if (length >= 5) Grades = strLists[4];
            if (length >= 6) Text = strLists[5];
        }

        public void Setup (AnnounceCommon ann)
        {
            // Overwrites all six fields with ann's values, so ann must not be null.
            Title = ann.Title;
            Date = ann.Date;
            Time = ann.Time;
            Version = ann.Version;
            Grades = ann.Grades;
            Text = ann.Text;
        }

        public bool IsUrgent
        {
            get
            {
                // An announcement with neither a Date nor a Time (null or empty) counts as urgent;
                // the private setter below does nothing.
                return string.IsNullOrEmpty(this.Date) && string.IsNullOrEmpty(this.Time);
            }
            private set
            { ;}
        }

        public bool chkVersion(string df_ver)
        {
            // With no Version, or with one that has no '~', every version matches. Otherwise min
            // and max are dotted lists in which "*" skips a part, and an empty side means no bound
            // on that side.
            if (string.IsNullOrEmpty(Version)) return true;
            string[] fsVer = Version.Split('~');
            if (fsVer.Count() < 2) return true;
            string min = fsVer[0];
            string max = fsVer[1];
            string[] df_vers = df_ver.Split('.');

            // 大於 Min
            if (min.Length != 0)
            {
                // Parts are compared from the left and the first differing non-wildcard part
                // decides. For min "1.2.0" and df_ver "1.3.5", part 1 has 2 < 3, so the bound
                // passes; for "1.1.9", 2 > 1 sets diff and the method returns false. If every part
                // is equal the bound passes, so it is inclusive.
                string[] temp = min.Split('.');
                bool diff = false;
                for (int i = 0; i < temp.Count(); i++)
                {
                    // Both sides go through Convert.ToInt32, so a non-numeric part throws
                    // FormatException, and df_ver needs at least as many parts as the bound has.
                    if (temp[i] != "*" && Convert.ToInt32(temp[i]) < Convert.ToInt32(df_vers[i]))
                    {
                        diff = false;
                        break;
                    }
                    else if (temp[i] != "*" && Convert.ToInt32(temp[i]) > Convert.ToInt32(df_vers[i]))
                    {
                        diff = true;
                        break;
                    }
                }
                if (diff)
                {
                   return false;
                }
            }
            // 小於 Max
            if (max.Length != 0)
            {
                // This mirrors the min check with the comparisons reversed. For example, max "2.*"
                // accepts "2.9": 2 equals 2, and the wildcard part is skipped.
                string[] temp = max.Split('.');
                bool diff = false;
                for (int i = 0; i < temp.Count(); i++)
                {
                    if (temp[i] != "*" && Convert.ToInt32(temp[i]) > Convert.ToInt32(df_vers[i]))
                    {
                        diff = false;
                        break;
                    }
                    else if (temp[i] != "*" && Convert.ToInt32(temp[i]) < Convert.ToInt32(df_vers[i]))
                    {
                        diff = true;
                        break;
                    }
                }
                if (diff)
                {
                   return false;
                }
            }
            return true;
        }

        public bool chkGrades(string str)
        {
            // An empty Grades means no restriction. Otherwise str must exactly equal one
            // comma-separated entry; the test is case-sensitive and nothing is trimmed, so Grades
            // "A, B" does not match "B".
            if (string.IsNullOrEmpty(Grades))
                return true;
            string[] gs = Grades.Split(',');
            if (gs.Count() == 0)
                return true;
            foreach (string g in gs)
            {
                 if (str == g)
                 {
                     return true; 
                 }
            }
            return false;
        }
    }

    /// <summary>
    /// A list of common announcements built from native memory or from the text block that ToString
    /// produces.
    /// </summary>
    public class AnnounceCommonList
    {
        public List<AnnounceCommon> AnnounceCommons;
        /// <summary>
        /// Reads count structs laid back to back from comms, the i-th at comms plus i times the
        /// marshaled size of Mdcs_AnnounceCommon. The native memory must stay valid while this loop
        /// runs.
        /// </summary>
        public AnnounceCommonList(int count, IntPtr comms)
        {
            AnnounceCommons = new List<AnnounceCommon>();
            // The address arithmetic is done in a long so that it works for both 32-bit and 64-bit
            // pointers.
            long ptr = comms.ToInt64();
            long size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Mdcs_AnnounceCommon));
            for (int i = 0; i < count; i++)
            {
                AnnounceCommons.Add(new AnnounceCommon(new IntPtr(ptr)));
                ptr = ptr + size;
            }
        }
        public AnnounceCommonList()
        {
            AnnounceCommons = new List<AnnounceCommon>();
        }
        //
        //  Print 功能 
        //
        public override string ToString()
        {
            // Output is "C", a \x01, then one tab-separated line per entry, each ending in "\n";
            // FormString parses exactly this shape.
            string str = "C\x01";
            foreach (AnnounceCommon comm in AnnounceCommons)
            {
                str += comm.ToString() + "\n";
            }
            return str;
        }
        //
        //  for Test 若字串沒做 check 可能會當 掉 
        //
        public void FormString(string text)
        {
            // Text whose first \x01 section is not "C" is ignored and leaves the list as it was.
            // Parsed entries are appended to the existing list rather than replacing it.
            string[] lst = text.Split('\x01');
            if (lst.Count() >= 1)
            {
                if (lst[0] != "C")
                {
                    return;
                }
            }
            if (lst.Count() >= 2)
            {
                string[] anns = lst[1].Split('\n');

                for (int i = 0; i < anns.Count() ; i++)
                {
                    // Skips the empty piece after the final "\n", along with any line of one
                    // character or less.
                    if (anns[i].Length <= 1)
                        continue;
                    var ann = new AnnounceCommon(anns[i]);
                    AnnounceCommons.Add(ann);
                }
            }
        }
    }
}
